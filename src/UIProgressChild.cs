using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One row of the parents' progress screen: icon, localized title and a coloured bar (a filled
/// Image) that grows to the progress, 0..100. ResetProgressBar replays the growth, first reading
/// the child's progress for this row's name when given the kind of row.
/// </summary>
public class UIProgressChild : MonoBehaviour
{
    /// <summary>
    /// Text that shows the UI text for its key.
    /// </summary>
    [Serializable]
    public class KeyText
    {
        public Text text;
        private string textKey;

        public string key
        {
            get { return textKey; }
            set
            {
                textKey = value;
                text.text = DataController.instance.GetTextUI(value);
            }
        }
    }

    public KeyText nameIntelligence;
    public Image imgIntelligence;
    public Image barProgress;
    public float fillTime = 1f;

    private float progress;
    private Coroutine filling;

    public void PrepareBar()
    {
        progress = 0;
        barProgress.fillAmount = 0;
    }

    public void SetProgress(float value)
    {
        progress = Mathf.Clamp(value, 0f, 100f);
        Fill();
    }

    /// <summary>
    /// WELVELOR rows read the child's progress in the intelligence named like this row, CX rows
    /// the progress of the book named like it; without a type the last progress set is kept.
    /// </summary>
    public void ResetProgressBar(TYPE_PROGRESS? type = null)
    {
        Children child = ChildrensController.instance.childPlaying;
        if (type.HasValue && child != null)
        {
            if (type.Value == TYPE_PROGRESS.CX)
                progress = Mathf.Clamp(child.GetCXBookProgress(name), 0f, 100f);
            else
                progress = Mathf.Clamp(child.GetGeneralProgress(name), 0f, 100f);
        }

        barProgress.fillAmount = 0;
        Fill();
    }

    void Fill()
    {
        if (filling != null)
        {
            StopCoroutine(filling);
        }
        if (gameObject.activeInHierarchy)
        {
            filling = StartCoroutine(FillBar(progress / 100f));
        }
        else
        {
            barProgress.fillAmount = progress / 100f;
        }
    }

    IEnumerator FillBar(float target)
    {
        float start = barProgress.fillAmount;
        float t = 0;
        while (t < 1f)
        {
            t += Time.deltaTime / fillTime;
            barProgress.fillAmount = Mathf.Lerp(start, target, Mathf.SmoothStep(0f, 1f, t));
            yield return null;
        }
        filling = null;
    }
}
