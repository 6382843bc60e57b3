/*
 * Drives a row of UI bars from the spectrum of an AudioSource each frame. Start derives a height
 * multiplier from the canvas width, SetColor recolours the bars and flattens them, and Update
 * rescales each bar's height.
 */
using UnityEngine;
using UnityEngine.UI;

public class AudioVisualizer : MonoBehaviour
{
    [Range(64, 8192)]
    public int numberOfSamples = 1024;

    public RectTransform[] audioSpectrumObjects;
    public FFTWindow fftWindow;
    public RectTransform canvasSize;
    private float mult;
    private float res;
    public AudioSource audio;

    private float levelHeightBar = 2.5f;
    public float lerpTime = 1;

    // Use this for initialization
    void Start()
    {
        if(canvasSize != null)
        {
            // Example: a 1000-unit canvas gives 1000 * 40 / 100 = 400, then 400 * 2.5 = 1000 as
            // the multiplier.
            mult = canvasSize.rect.width * 40/100;
            mult = mult * levelHeightBar;
        } else
        {
            Debug.LogError("<challenge> - Need set canvas in inspector");
        }
    }

    public void SetColor(Color c)
    {
        foreach (var obj in audioSpectrumObjects)
        {
            obj.GetComponent<Image>().color = c;
            obj.sizeDelta = new Vector2(obj.sizeDelta.x, 0);
        }
    }
    // Update is called once per frame
    void Update()
    {
        // Unity's GetSpectrumData needs a power-of-two length, which the 64 to 8192 range does not
        // enforce by itself. Bar i reads sample i, so there must be no more bars than samples.
        float[] spectrum = new float[numberOfSamples];
        audio.GetSpectrumData(spectrum, 0, fftWindow);

        for (int i = 0; i < audioSpectrumObjects.Length; i++)
        {
            RectTransform obj = audioSpectrumObjects[i];
            float res = WelveLorInfo.GetSizeByDpi(spectrum[i] * mult * 100);
            // With the default lerpTime of 1, Lerp returns res exactly, so the bar jumps straight
            // to the new height. Smaller values smooth the motion.
            float dif1 = Mathf.Lerp(obj.sizeDelta.y, res, lerpTime);
            obj.sizeDelta = new Vector2(obj.sizeDelta.x, dif1);
        }
    }
}
