using System.Collections;
using UnityEngine;

/// <summary>
/// Looping hand over the right option of a story question. It shows after a delay, hides on a
/// right answer (HideHand) and comes back after a wrong one (EnableAgainHint).
/// </summary>
public class UIHandMove : MonoBehaviour
{
    public Transform handToMove;
    public Vector3 moveOffset = new Vector3(0, -30f, 0);
    public float cycleTime = 1f;

    private Vector3 startPosition;
    private bool hidden;
    private bool shown;

    void Awake()
    {
        startPosition = handToMove.localPosition;
        handToMove.gameObject.SetActive(false);
    }

    public IEnumerator ShowHandHint(float delay)
    {
        yield return new WaitForSeconds(delay);
        if (!hidden)
        {
            shown = true;
            handToMove.gameObject.SetActive(true);
        }
    }

    public void HideHand()
    {
        hidden = true;
        handToMove.gameObject.SetActive(false);
    }

    public void EnableAgainHint()
    {
        hidden = false;
        if (shown)
        {
            handToMove.gameObject.SetActive(true);
        }
    }

    void Update()
    {
        if (handToMove.gameObject.activeSelf)
        {
            // Goes out to moveOffset and back once per cycleTime.
            float t = Mathf.PingPong(Time.time * 2f / cycleTime, 1f);
            handToMove.localPosition = startPosition + moveOffset * Mathf.SmoothStep(0f, 1f, t);
        }
    }
}
