using UnityEngine;

/// <summary>
/// The content window (UIMenuAccountSection.canvasContentActivities), made by the parents' menu
/// CONTENT row, by a parent's first start with content and by a code just activated: it opens the
/// Main scene's activity catalogue, which the user closes as always.
/// </summary>
public class UIContentActivities : MonoBehaviour
{
    void Start()
    {
        FindObjectOfType<UIController>().uIWindowsAccessActivities.ShowWindowsAccessActivities();
        Destroy(gameObject);
    }
}
