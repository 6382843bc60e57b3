/*
 * A drop bucket for phase 1 cards. Set gives it its "singular" or "plural" id, a label and a
 * sprite, and SetColliders sizes its trigger after layout. WSP_Opt calls SetAlpha while hovering
 * and Animate on a correct drop.
 */
using UnityEngine;
using UnityEngine.UI;

public class WSP_Box : MonoBehaviour
{
    public string id;
    public Text uiText;
    Image uiImage;

    #region Methods

    public void Set(string i, string w, Sprite spr, int fSize)
    {
        id = i;
        uiText.fontSize = fSize;
        uiText.text = w;
        // uiImage is assigned only here, so SetAlpha needs Set to have run first.
        uiImage = GetComponent<Image>();
        uiImage.sprite = spr;
    }

    public void SetColliders()
    {
        float w = transform.GetComponent<RectTransform>().sizeDelta.x;
        float h = transform.GetComponent<RectTransform>().sizeDelta.y;
        gameObject.GetComponent<BoxCollider2D>().size = new Vector2(w / 4, h);
    }

    public void Animate()
    {
        LeanTween.scale(gameObject, Vector2.one * 1.1f, 0.2f).setEaseInOutSine().setLoopPingPong(1);
    }

    public void SetAlpha(byte a)
    {
        uiImage.color = new Color32(255, 255, 255, a);
    }
    #endregion
}
