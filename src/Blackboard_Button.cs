/*
 * A touchable blackboard button that holds one SylWord, paints its child meshes with the textures
 * and colours passed to Init, and on a press bounces and hands its word to the
 * LIN_VIS_Blackboard_Sound_1 singleton. Presses are ignored while that singleton reports a word in
 * progress.
 */
using UnityEngine;

public class Blackboard_Button : MonoBehaviour
{
    public string i18;
    public string i18latam;

    SylWord word;
    Vector3 initialScale;

    void Awake()
    {
        // Stays hidden until Init has set the word, materials and scale.
        gameObject.SetActive(false);

        // Outside Chile the key is rewritten here so that later readers of i18 get the regional
        // key; a non-empty i18latam overrides even the carabinero-to-police swap.
        if (!DataController.instance.FromChile())
        {
            if (i18 == "carabinero")
            {
                i18 = "police";
            }

            if (!string.IsNullOrEmpty(i18latam))
            {
                i18 = i18latam;
            }
        }
    }

    public void Init(SylWord sw, Texture icon, Texture back, Color32 backColor, Color32 borderColor, float scale = 1)
    {
        word = sw;

        // Only direct children named SoundIcon, GreenCircle or WhiteCircle are painted, and other
        // children are left untouched; the two circles share the back texture and differ only in
        // tint.
        foreach (Transform child in transform)
        {
            switch (child.name)
            {
                case "SoundIcon":
                    child.GetComponent<MeshRenderer>().material.mainTexture = icon;
                    break;
                case "GreenCircle":
                    MeshRenderer green = child.GetComponent<MeshRenderer>();
                    green.material.mainTexture = back;
                    green.material.color = backColor;
                    break;
                case "WhiteCircle":
                    MeshRenderer white = child.GetComponent<MeshRenderer>();
                    white.material.mainTexture = back;
                    white.material.color = borderColor;
                    break;
            }
        }

        transform.localScale = Vector3.one * scale;
        // Stored after scaling so the press bounce returns to this size rather than to 1.
        initialScale = transform.localScale;
        gameObject.SetActive(true);
    }

    public void OnMouseDown()
    {
        if (LIN_VIS_Blackboard_Sound_1.instance != null && !LIN_VIS_Blackboard_Sound_1.instance.wordInProgress)
        {
            // Grows to 1.2 times over 0.5 s, then a second tween delayed 0.5 s brings it back; for
            // scale 1 that is 1 to 1.2 and back to 1.
            LeanTween.scale(gameObject, initialScale * 1.2f, 0.5f).setEase(LeanTweenType.easeOutElastic);
            LeanTween.scale(gameObject, initialScale, 0.5f).setEase(LeanTweenType.easeOutElastic).setDelay(0.5f);
            LIN_VIS_Blackboard_Sound_1.instance.OnBlackboardButtonPress(word);
        }
    }
}
