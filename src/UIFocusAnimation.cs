using UnityEngine;

/// <summary>
/// Pulsing highlight over a button the user has not tried yet (parents' area, activities window,
/// visual reminder). Active shows it and starts the pulse; Disable hides it.
/// </summary>
public class UIFocusAnimation : MonoBehaviour
{
    public float pulseTime = 1f;
    public float pulseScale = 1.15f;

    private bool active;

    public void Active()
    {
        active = true;
        gameObject.SetActive(true);
    }

    public void Disable()
    {
        active = false;
        transform.localScale = Vector3.one;
        gameObject.SetActive(false);
    }

    void Update()
    {
        if (active)
        {
            float t = Mathf.PingPong(Time.time * 2f / pulseTime, 1f);
            transform.localScale = Vector3.one * Mathf.Lerp(1f, pulseScale, Mathf.SmoothStep(0f, 1f, t));
        }
    }
}
