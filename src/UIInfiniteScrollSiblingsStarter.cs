using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Sets the starting order of an infinite scroll's items: the last half of the content's children
/// is moved in front of the first, so the first item starts in the middle with items on both sides
/// (e.g. A B C D E becomes D E A B C).
/// </summary>
public class UIInfiniteScrollSiblingsStarter : MonoBehaviour
{
    public void Init()
    {
        Transform content = GetComponent<ScrollRect>().content;
        int moved = content.childCount / 2;
        for (int i = 0; i < moved; i++)
        {
            content.GetChild(content.childCount - 1).SetAsFirstSibling();
        }
    }
}
