/*
 * Unity component for a seesaw scene. On Start it hides both speech bubbles and, if an object
 * named "ARCamera" exists, points the pets' and companions' eyes and the pets' head-look at it;
 * when DataController reports that mode enabled, it also spawns a prefab from the parent loader's
 * bank. Each click flips the up flag and swaps the "up"/"down" animator bools. The girl's bubble
 * and companion follow the side, and the celebrating companion changes.
 */
using UnityEngine;

public class Cover_BN3_Balancin : MonoBehaviour
{
    public Animator anim;
    /// <summary>
    /// Starts true, so the first click takes the else branch and sends the seesaw down.
    /// </summary>
    bool up = true;

    [Header("Bubbles")]
    public Cover_BN3_Bubble bubbleGirl;
    public Cover_BN3_Bubble bubbleBoy;

    [Header("Companions")]
    public CompanionEyes companion_girl;
    public CompanionEyes companion_boy;
    public Cover_BN3_Balancin_Companion companionGirl;
    public Cover_BN3_Balancin_Companion companionBoy;

    [Header("Pets")]
    public CompanionEyes eyesCat;
    public CompanionEyes eyesDog;

    public CharacterLook lookDog;
    public CharacterLook lookCat;

    bool usingGirl;
    bool pass;

    // Start is called before the first frame update
    void Start()
    {
        bubbleBoy.gameObject.SetActive(false);
        bubbleGirl.gameObject.SetActive(false);

        GameObject arCamera = GameObject.Find("ARCamera");
        
        if (arCamera != null)
        {
            eyesCat.SetEyesTarget(arCamera);
            eyesDog.SetEyesTarget(arCamera);

            lookDog.target = lookCat.target = arCamera;
            lookDog.delay = lookCat.delay = 0.5f;
            lookDog.velocity = lookCat.velocity = 0.5f;

            companion_girl.SetEyesTarget(arCamera);
            companion_boy.SetEyesTarget(arCamera);
        }

        AsyncExperienceLoader loader = GetComponentInParent<AsyncExperienceLoader>();

        if (DataController.instance.IsEnabledForEldalinMode())
        {
            Rosario_Vera.fromHub = false;
            GameObject rosario = Instantiate(loader.bank.GetAsset<GameObject>("/Objects/rosario_vera")) as GameObject;
            // Passing false keeps the prefab's own local transform, so the position and scale set
            // next are relative to this object.
            rosario.transform.SetParent(gameObject.transform, false);
            rosario.transform.localPosition = new Vector3(-1.8f, 0f, 0.7f);
            rosario.transform.localScale = new Vector3(2f, 2f, 2f);
        }
    }

    public void OnMouseDown()
    {
        // Both bools are set each time, so exactly one of them is true after any click.
        if (!up)
        {
            anim.SetBool("up", true);
            anim.SetBool("down", false);
            up = true;
            bubbleGirl.SetUp();
            companionGirl.PlayUp();
            companionGirl.SetCelebration();
            companionBoy.SetIdle();
        }
        else
        {
            anim.SetBool("down", true);
            anim.SetBool("up", false);
            up = false;
            bubbleGirl.SetDown();
            companionGirl.PlayDown();
            companionGirl.SetIdle();
            companionBoy.SetCelebration();
        }
    }
}
