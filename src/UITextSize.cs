/*
 * Sets the best-fit font size bounds of the Text on the same object once, using tablet or standard
 * values, and then destroys the component so the sizing does not run again.
 */
using UnityEngine;
using UnityEngine.UI;

public class UITextSize : MonoBehaviour
{
    private Text text;
    public int standardSize;
    public int tabletSize;
    public int iphoneXSize;
    public bool debugIphoneX;

    public bool minSize;
    public int standardPhoneMinSize;
    public int tabletMinSize;
    public int iphoneXMinSize;

    public bool maxSize;
    public int standardPhoneMaxSize;
    public int tabletMaxSize;
    public int iphoneXMaxSize;

    private void Awake()
    {
        // Must be cached before Update runs, since Update writes to text directly.
        text = GetComponent<Text>();
        // Runs the sizing when the component wakes, rather than waiting for the first frame.
        Update();
    }

	void Update () {
        if (WelveLorInfo.IsTablet())
        {
            Debug.Log("Is tablet");
            // resizeTextMaxSize caps best-fit sizing. The minimum is only overwritten when minSize
            // is set; otherwise the minimum already on the Text stays.
            text.resizeTextMaxSize = tabletSize;
            if (minSize)
            {
                text.resizeTextMinSize = tabletMinSize;
            }
        }
        else
        {
            text.resizeTextMaxSize = standardSize;
            if (minSize)
            {
                text.resizeTextMinSize = standardPhoneMinSize;
            }
        }

        Destroy(this);
        if (Application.isPlaying)
        {
            Destroy(this);
        }
    }
}
