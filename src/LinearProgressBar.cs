/*
 * Animates a fill image and a percentage label toward targetAmount at speed units per second, in
 * either direction. Setters only move the target and restart the animation; Update snaps to the
 * target once it is reached or passed, then stops.
 */
using UnityEngine;
using UnityEngine.UI;

public class LinearProgressBar : MonoBehaviour
{
    bool go = true;

    public Transform loadingBar;

    public Transform textIndicator;

    public float currentAmount;

    public float targetAmount;

    public float speed;

    Text textComponent;
    Image imageBar;


    // Use this for initialization
    void Start()
    {
        textComponent = textIndicator.GetComponent<Text>();
        textComponent.text = "   0 %";

        imageBar = loadingBar.GetComponent<Image>();

        SetProgress(0);
    }

    // Update is called once per frame
    void Update()
    {
        // Text and colour update only while animating; the fill amount follows currentAmount every
        // frame.
        if (go)
        {
            if (currentAmount < targetAmount)
            {
                currentAmount += speed * Time.deltaTime;

                if (currentAmount >= targetAmount)
                {
                    go = false;
                    currentAmount = targetAmount;
                }
            }
            else if (currentAmount > targetAmount)
            {
                currentAmount += -speed * Time.deltaTime;

                if (currentAmount <= targetAmount)
                {
                    go = false;
                    currentAmount = targetAmount;
                }
            }

            textComponent.text = "  " + ((int)currentAmount).ToString() + " %";

            // The label turns white from 60 upward and grey below 60.
            if (currentAmount >= 60f)
            {
                textComponent.color = Color.white;
            }

            if (currentAmount < 60f)
            {
                textComponent.color = Color.grey;
            }

        }

        imageBar.fillAmount = currentAmount / 100;
    }

    public void SetProgress(float cant)
    {
        targetAmount = cant;
        go = true;
    }

    /// <summary>
    /// Sets current and target together, so there is nothing to animate and the fill shows the
    /// value on the next frame.
    /// </summary>
    public void SetProgressImmediate(float cant)
    {
        targetAmount = currentAmount = cant;
    }

    public void AddProgress(float cant)
    {
        targetAmount += cant;

        // Targets above 99.5 become exactly 100, so 99.6 shows as a full bar.
        if (targetAmount > 99.5f)
        {
            targetAmount = 100f;
        }

        go = true;
    }
}
