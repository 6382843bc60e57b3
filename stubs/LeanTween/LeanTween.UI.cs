// Stands in for LeanTween's tweens of UI parts (CanvasGroup alpha, Graphic colour and alpha).
using UnityEngine;
using UnityEngine.UI;

public partial class LeanTween
{
    public static LTDescr alphaCanvas(CanvasGroup canvasGroup, float to, float time)
    {
        float from = 0f;
        return push(canvasGroup.gameObject, time,
            () => from = canvasGroup.alpha,
            t => canvasGroup.alpha = Lerp(from, to, t));
    }

    /// <summary>Fades the UI graphic (Image, Text...) on the RectTransform.</summary>
    public static LTDescr alpha(RectTransform rectTrans, float to, float time)
    {
        Graphic graphic = rectTrans.GetComponent<Graphic>();
        float from = 0f;
        return push(rectTrans.gameObject, time,
            () => { if (graphic != null) from = graphic.color.a; },
            t =>
            {
                if (graphic == null)
                    return;
                Color c = graphic.color;
                c.a = Lerp(from, to, t);
                graphic.color = c;
            });
    }

    /// <summary>Changes the colour of the UI graphic (Image, Text...) on the RectTransform.</summary>
    public static LTDescr color(RectTransform rectTrans, Color to, float time)
    {
        Graphic graphic = rectTrans.GetComponent<Graphic>();
        Color from = to;
        return push(rectTrans.gameObject, time,
            () => { if (graphic != null) from = graphic.color; },
            t =>
            {
                if (graphic != null)
                    graphic.color = new Color(Lerp(from.r, to.r, t), Lerp(from.g, to.g, t), Lerp(from.b, to.b, t), Lerp(from.a, to.a, t));
            });
    }
}
