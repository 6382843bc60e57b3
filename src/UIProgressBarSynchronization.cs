using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The progress bar of the Synchronization scene, also used by the content download and the
/// Loader: the fill follows the target amount (0 to 100) at speed per second, and ready turns
/// true once it is full.
/// </summary>
public class UIProgressBarSynchronization : MonoBehaviour
{
    public static bool ready;

    public Image imageBar;
    public float speed = 100f;

    private float currentAmount;
    private float targetAmount;

    void Awake()
    {
        ready = false;
    }

    void Update()
    {
        currentAmount = Mathf.MoveTowards(currentAmount, targetAmount, speed * Time.deltaTime);
        imageBar.fillAmount = currentAmount / 100;
        if (currentAmount >= 100f)
        {
            ready = true;
        }
    }

    public void SetProgress(float amount)
    {
        targetAmount = Mathf.Clamp(amount, 0f, 100f);
    }

    public void AddProgress(float amount)
    {
        targetAmount += amount;

        // Shares that do not add up exactly, such as three thirds, still fill the bar.
        if (targetAmount > 99.5f)
        {
            targetAmount = 100f;
        }
    }
}
