using System.Collections;
using UnityEngine;

/// <summary>
/// The content window (UIMenuAccountSection.canvasContentActivities), made by the parents' menu
/// CONTENT row, by a parent's first start with content and by a code just activated: it opens the
/// Main scene's activity catalogue, which the user closes as always; then it turns the camera that
/// its makers turned off on again (UIController.RestartCameraTracking).
/// </summary>
public class UIContentActivities : MonoBehaviour
{
    IEnumerator Start()
    {
        UIController ui = FindObjectOfType<UIController>();
        ui.uIWindowsAccessActivities.ShowWindowsAccessActivities();
        yield return new WaitWhile(() => ui.uIWindowsAccessActivities.canvasGroup.blocksRaycasts);
        ui.RestartCameraTracking();
        Destroy(gameObject);
    }
}
