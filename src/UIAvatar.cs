/*
 * Displays one selectable avatar: a background image tinted with a PleIQColor, and a ring that
 * turns grey when the avatar is touched. The static lastAvatar is shared by all instances, so
 * touching one avatar clears the ring of the avatar touched before it.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIAvatar : MonoBehaviour {

    public GameObject backgroundColor;
    public GameObject greyRing;
    public PleIQColor color;
    /// <summary>
    /// Shared across every UIAvatar. It is null until the first touch, and after that it holds the
    /// avatar whose ring is grey.
    /// </summary>
    public static GameObject lastAvatar;

    public Children childrenProfile;
    public bool nameValidated;
    public bool ageValidated;
    public int pos;

    Color grey;
    Color transparent;

    void Start() {
        SetColor();
    }

    /// <summary>
    /// The previous ring is cleared when lastAvatar is set; this avatar then becomes lastAvatar.
    /// </summary>
    public void AvatarTouch() {
        if (lastAvatar != null) {
            lastAvatar.GetComponent<UIAvatar>().ActiveGreyRing(false);
        }
        lastAvatar = this.gameObject;
        ActiveGreyRing(true);
    }

    public void SetDataChildrenProfile(string n, int a) {
        childrenProfile.name  = n;
        childrenProfile.age = a;
    }

    public void ActiveGreyRing(bool act) {
        
        if (act) {
            greyRing.GetComponent<Image>().color = grey;
        } else {
            greyRing.GetComponent<Image>().color = transparent;
        }
    }

    public void SetAvatarColor(PleIQColor color) {
        this.color = color;
        backgroundColor.GetComponent<Image>().color = color.color;
    }

    /// <summary>
    /// grey and transparent get their values only here, and this runs from Start, so ring changes
    /// made before Start use default Colors.
    /// </summary>
    public void SetColor() {
        grey = new Color();
        transparent = new Color();
        ColorUtility.TryParseHtmlString("#E4E4E4FF",out grey);
        ColorUtility.TryParseHtmlString("#FFFFFF00", out transparent);
    }
}
