using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A letter card of the Monster Letters scroll menu: its letter id, its picture and three stars
/// for the progress already earned with that letter.
/// </summary>
public class MenuCardItem : MonoBehaviour
{
    public string itemId;
    public Image iconImage;
    public Image[] stars;
    public Color starOffColor = new Color(0, 0, 0, 0.25f);
    public Color starOnColor = new Color32(242, 201, 76, 255);

    /// <summary>
    /// Lights the first count stars (1..3) at once, for progress loaded from earlier games.
    /// </summary>
    public void SetCardInitActiveStars(int count)
    {
        for (int i = 0; i < stars.Length; i++)
        {
            stars[i].color = i < count ? starOnColor : starOffColor;
        }
    }

    /// <summary>
    /// Lights star index (0..2) with a short pop, for a star just earned.
    /// </summary>
    public IEnumerator ActivateStar(int index)
    {
        Image star = stars[index];
        Transform t = star.transform;
        float duration = 0.5f;
        float interpolator = 0;
        while (interpolator < 1)
        {
            interpolator += Time.deltaTime / duration;
            float k = Mathf.Clamp01(interpolator);
            star.color = Color.Lerp(starOffColor, starOnColor, k);
            t.localScale = Vector3.one * (1f + 0.5f * Mathf.Sin(k * Mathf.PI));
            yield return null;
        }
        t.localScale = Vector3.one;
    }
}
