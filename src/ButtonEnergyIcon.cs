/*
 * Shows an energy icon button whose child markers show its power out of five, and forwards clicks
 * to the challenge's OnClickIcon with the stored EnergyIcon.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonEnergyIcon : MonoBehaviour
{
    public EnergyIcon m_energyIcon;

    public Image iconImage;

    Button m_button;

    void Awake()
    {
        m_button = GetComponent<Button>();

        m_button.onClick.AddListener(OnClick);
    }

    public void Set(EnergyIcon e, Sprite spr)
    {
        m_energyIcon = e;

        iconImage.sprite = spr;

        // Set makes every marker under the first child active and fully opaque again, undoing an
        // earlier DisableVerticalLayout.
        foreach (Transform t in transform.GetChild(0))
        {
            t.gameObject.SetActive(true);

            Image marker = t.GetComponent<Image>();
            Color c = marker.color;
            c.a = 1f;
            marker.color = c;
        }
    }


    public void DisableVerticalLayout()
    {
        int i = m_energyIcon.GetPower();

        // Markers are counted against five; power 3 makes the first two children transparent, and
        // power 5 or more hides none.
        int howMuchEmpty = 5 - i;

        foreach (Transform t in transform.GetChild(0))
        {
            if (howMuchEmpty > 0)
            {
                t.GetComponent<Image>().color = new Color32(255, 255, 255, 0);

                howMuchEmpty -= 1;
            }
        }
    }

    public void OnClick()
    {
        Challenge_NAT_VIS_Sources_Energy_p2_1.instance.OnClickIcon(m_energyIcon);
    }
}
