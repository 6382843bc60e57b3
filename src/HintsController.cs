using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Visual hint of the cards challenge: after a wrong answer it shows the right card's picture,
/// and hides it again once answered right.
/// </summary>
public class HintsController : MonoBehaviour
{
    public GameObject hintContainer;
    public Image hintImage;

    public void SetSpriteHint(Sprite sprite)
    {
        hintImage.sprite = sprite;
    }

    public void ShowHint()
    {
        hintContainer.SetActive(true);
    }

    public void HideHint()
    {
        hintContainer.SetActive(false);
    }
}
