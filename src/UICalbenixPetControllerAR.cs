/*
 * Drives the pet action panel in AR. Start sizes the button container to the screen width. Update
 * waits until the static currentPetRealistic is set, then once plays its voice, starts a random
 * animation, hands it the joystick and sets up four buttons whose icons and click actions depend
 * on that pet's type.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Playables;

public class UICalbenixPetControllerAR : MonoBehaviour
{
    [Header("Buttons")]
    public Button button1;
    public Button button2;
    public Button button3;
    public Button button4;

    public Image imgButton1;
    public Image imgButton2;
    public Image imgButton3;
    public Image imgButton4;

    /// <summary>
    /// The setup runs only for the first pet seen, because readySetPetRealistic stays true. The
    /// click handlers read this field at click time, so they act on whichever pet it holds then.
    /// </summary>
    public static PetRealistic currentPetRealistic;
    bool readySetPetRealistic = false;

    [Header("Rect")]
    public RectTransform rectContainerButtons;

    float w;
    float wcb = 0;
    float hcb = 0;

    [Header("Joystick")]
    public Joystick joystick;

    void Start()
    {
        SetUIElements();
    }

    void Update()
    {
        if (currentPetRealistic != null && !readySetPetRealistic)
        {
            readySetPetRealistic = true;
            currentPetRealistic.PlayVoice(1f, false);
            currentPetRealistic.Animate_Random();
            currentPetRealistic.SetJoystick(joystick);
            SetUIButtons();
        }
    }

    private void SetUIElements()
    {
        UIViewsController.instance.ReviewSizeDevice();
        w = DataController.instance.width;
        // Phones get 90% of the width and tablets 70%, with the height half of that. A phone 1080
        // wide gives 972 by 486.
        if (!WelveLorInfo.IsTablet(w)) wcb = w * 90 / 100;
        else wcb = w * 70 / 100;

        hcb = wcb / 2;
        rectContainerButtons.sizeDelta = new Vector2(wcb, hcb);
    }

    void SetUIButtons()
    {
        imgButton1.gameObject.SetActive(true);
        imgButton2.gameObject.SetActive(true);
        imgButton3.gameObject.SetActive(true);
        imgButton4.gameObject.SetActive(true);
        
        // Icons load from UI/Pets/ui_pet_<type in lower case>_<action>, so each pet type needs all
        // four sprites. A missing sprite leaves its image empty.
        imgButton1.sprite = Resources.Load<Sprite>("UI/Pets/" + "ui_pet_" + currentPetRealistic.petType.ToString().ToLower() + "_eat");
        imgButton2.sprite = Resources.Load<Sprite>("UI/Pets/" + "ui_pet_" + currentPetRealistic.petType.ToString().ToLower() + "_jump");
        imgButton3.sprite = Resources.Load<Sprite>("UI/Pets/" + "ui_pet_" + currentPetRealistic.petType.ToString().ToLower() + "_sleep");
        imgButton4.sprite = Resources.Load<Sprite>("UI/Pets/" + "ui_pet_" + currentPetRealistic.petType.ToString().ToLower() + "_sit");

        // Listeners are added, not replaced. The once-only guard in Update keeps each button to a
        // single handler.
        button1.onClick.AddListener(() =>
        {
            currentPetRealistic.Animate(PetRealistic.PetAnimations.Eat, true);
        });
        button2.onClick.AddListener(() =>
        {
           currentPetRealistic.Animate(PetRealistic.PetAnimations.Jump, true);
        });
        button3.onClick.AddListener(() =>
        {
            currentPetRealistic.Animate(PetRealistic.PetAnimations.Sleep, true);
        });
        
        button4.onClick.AddListener(() =>
        {
            currentPetRealistic.Animate(PetRealistic.PetAnimations.Sit, true);
        });

    }
}
