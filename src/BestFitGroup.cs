/*
 * Keeps every child Text of this object at one shared font size. Start registers each child with
 * the normalizer, which turns on best fit and records the largest font size. Each frame the
 * normalizer takes the smallest size that best fit actually used and makes it every text's
 * resizeTextMaxSize.
 */
using System.Collections.Generic;
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class BestFitGroup : MonoBehaviour
{

    BestFitNormalizer normalizer = new BestFitNormalizer();
    // Use this for initialization
    void Start()
    {
        //Find all text objects.
        Text[] textChild = GetComponentsInChildren<Text>();

        for (int i = 0; i < textChild.Length; i++)
        {
            normalizer.AddText(textChild[i]);
        }

    }

    // Update is called once per frame
    void Update()
    {
        normalizer.Update();
    }
}

[Serializable]
public class BestFitNormalizer
{

    public List<Text> texts = new List<Text>();
    public int defaultSize = 0;

    public void AddText(Text txt)
    {
        // The largest registered font size is the starting point each frame, so the shared cap
        // never goes above it.
        defaultSize = Mathf.Max(defaultSize, txt.fontSize);
        txt.resizeTextForBestFit = true;
        texts.Add(txt);
    }

    public void Update()
    {
        //Local Minimum
        int calcMinimum = defaultSize;

        foreach (var item in texts)
        {

            if (!item)
            {
                return;
            }

            var gen = item.cachedTextGenerator;

            // A zero means the generator has no best-fit result yet, so it is skipped. For
            // example, used sizes 32 and 28 with a default of 40 give a cap of 28 for every text.
            if (gen.fontSizeUsedForBestFit > 0 && gen.fontSizeUsedForBestFit < calcMinimum)
            {
                calcMinimum = gen.fontSizeUsedForBestFit;
            }
        }

        foreach (var item in texts)
        {
            item.resizeTextMaxSize = calcMinimum;
        }
    }

    public void Clear()
    {
        defaultSize = 0;
        texts.Clear();
    }
}
