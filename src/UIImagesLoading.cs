/*
 * Runs a loading screen that shows one of several background views and animates a localized word
 * under it. Start picks the view. On the first start in a run it shuffles the shared `positions`
 * order and shows view 0. Later starts step through that order, or repeat the last view when
 * `keepView` is set. SetView applies the sprite and color and takes the word key, then RunWord
 * lays out one prefab per letter. The LaunchTime coroutine then pulses the letters one at a time.
 * The logo is picked from the "TYPE_APP" player preference.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UIImagesLoading : MonoBehaviour
{
    [Header("UI ELEMENTS")]
    public Image logo;
    public Image colorBackgroud;
    public Image currentImg;
    public RectTransform rectContainerWord;
    public GameObject prefabLetterWordLoading;


    [Header("SPRITES")]
    public Sprite logoWelveLor;
    public Sprite logoPleIQCX;
    public Sprite logoWelveLorCalbenix;
    public Text textEA;

    [Header("DATA")]
    public List<ViewLoading> views;

    string currentWord = "";

    /// <summary>
    /// Visiting order shared by every instance and shuffled once per run. Its entries are used as
    /// indexes into `views`, so `views` needs at least five entries.
    /// </summary>
    static int[] positions = { 0, 1, 2, 3, 4 };
    static bool firstOpen;
    static int position;
    String idWord;

    /// <summary>
    /// When set before the next Start, that Start shows the previous view again and clears the
    /// flag.
    /// </summary>
    public static bool keepView;

    float sizeLetter;
    float spaceLetter;
    float space;

    List<Transform> letters;
    Transform newLetter;
    Transform oldLetter;

    void Start()
    {
        SetImageLogo();

        // `firstOpen` is static, so the shuffle and the first view happen once per run; `position`
        // is left pointing at the next slot.
        if (!firstOpen)
        {
            firstOpen = true;
            DisorderPositions(positions);

            SetView(0);
            position++;
            return;
        }

        if (!keepView)
        {
            SetView(position);
            position++;
        }
        else
        {
            // `position` is incremented after every show, so `position - 1` is the slot shown
            // last.
            SetView(position - 1);
            keepView = false;
        }
    }

    //SET LOGO BY APP TYPE
    void SetImageLogo()
    {
        if (DataController.instance != null)
        {
            // Any value other than the three checked ones falls back to the WelveLor logo with
            // `textEA` shown.
            if (PlayerPrefs.GetString("TYPE_APP") == "WELVELOR")
            {
                textEA.gameObject.SetActive(true);
                logo.sprite = logoWelveLor;
            }
            else if (PlayerPrefs.GetString("TYPE_APP") == "CX")
            {
                textEA.gameObject.SetActive(false);
                logo.sprite = logoPleIQCX;
            }
            else if (PlayerPrefs.GetString("TYPE_APP") == "CALBENIX")
            {
                textEA.gameObject.SetActive(false);
                logo.sprite = logoWelveLorCalbenix;
            }
            else
            {
                textEA.gameObject.SetActive(true);
                logo.sprite = logoWelveLor;
            } 
        }
    }

    //UPDATES BACKGROUND VIEW 
    void SetView(int i)
    {
        // Nothing is shown when `position` is past `views.Count`.
        if (views != null && position <= views.Count)
        {
            // Wraps the cycle. For example, with five views and `position` 5, view slot 0 is shown
            // and Start then moves `position` to 1.
            if(position >= views.Count)
            {
                position = 0;
                i = 0;
            }

            if (i < 0)
            {
                i = 0;
            }

            if (i < positions.Length)
            {
                ViewLoading view;

                // The slot is mapped through the shuffled order, so consecutive slots show views
                // in random order.
                view = views[positions[i]];
                

                currentImg.sprite = view.sprite;
                colorBackgroud.color = view.color;
                idWord = view.name;

            }

            RunWord();
        }
    }

    //BUILDS THE ANIMATED WORD
    public void RunWord()
    {
        // Letter size follows canvas height. For example, a height of 1000 gives letters 35 wide,
        // gaps of about 11.67, and a step of about 46.67.
        float height = GameObject.Find("CanvasUI").gameObject.GetComponent<RectTransform>().rect.height;
        sizeLetter = height * 3.5f / 100;
        spaceLetter = sizeLetter / 3;

        space = sizeLetter + spaceLetter;

        if (!String.IsNullOrEmpty(idWord) && DataController.instance != null)
        {
            // Without a key or a DataController, the previously built word is reused.
            currentWord = DataController.instance.GetTextUI(idWord).ToUpper();
        }


        if (!String.IsNullOrEmpty(currentWord))
        {
            if (rectContainerWord.childCount > 0)
            {
                DestroyChilds(rectContainerWord.gameObject);
            }

            int total = currentWord.Length;

            // Centers the word on x = 0. For example, 3 letters of 30 with gaps of 10 give a width
            // of 110 and letters at -40, 0 and 40.
            float sizeText = (spaceLetter * (total - 1)) + (sizeLetter * (total));
            // This local `position` shadows the static view counter and holds only the x offset of
            // the next letter.
            float position = (sizeText / -2.0f) + (sizeLetter / 2.0f);

            letters = new List<Transform>();

            for (int i = 0; i < total; i++)
            {
                GameObject newLetter = Instantiate(prefabLetterWordLoading);
                newLetter.GetComponent<Text>().text = currentWord[i].ToString();
                newLetter.transform.SetParent(rectContainerWord.transform, false);

                RectTransform rect = newLetter.GetComponent<RectTransform>();
                rect.sizeDelta = new Vector2(sizeLetter, sizeLetter);

                rect.anchoredPosition = new Vector2(position, 0);


                position = position + space;

                letters.Add(newLetter.transform);
            }

            StartCoroutine(LaunchTime());
        }

    }
    /// <summary>
    /// Loops for as long as the object lives. It scales each letter to 2x for 0.2 s, then restores
    /// it and moves on, wrapping to the first letter. It relies on `letters` matching
    /// `currentWord`'s length.
    /// </summary>
    IEnumerator LaunchTime()
    {
        int i = 0;

        while (true)
        {
            if (i > currentWord.Length - 1)
            {
                i = 0;
            }

            newLetter = letters[i];

            newLetter.localScale = new Vector2(2f, 2f);

            yield return new WaitForSeconds(0.2f);

            newLetter.localScale = new Vector2(1f, 1f);

            i++;
        }

    }

    /// <summary>
    /// Swaps in place, so passing the static `positions` changes the order for every later view.
    /// </summary>
    public static void DisorderPositions(int[] options)
    {
        for (int i = 0; i < options.Length; i++)
        {
            int random = UnityEngine.Random.Range(0, options.Length - 1);

            int t = options[i];
            options[i] = options[random];
            options[random] = t;
        }
    }

    public void DestroyChilds(GameObject obj)
    {
        GameObject newLetter;

        // Destroy takes effect at the end of the frame, so `childCount` stays constant while this
        // loop runs.
        for (int i = 0; i < obj.transform.childCount; i++)
        {
            newLetter = obj.transform.GetChild(i).gameObject;
            if (newLetter != null)
            {
                Destroy(newLetter);
            }
        }
    }

}

/// <summary>
/// Serializable so views are set in the Inspector; `name` is the key passed to GetTextUI.
/// </summary>
[System.Serializable]
public class ViewLoading
{
    public Sprite sprite;
    public Color color;
    public String name;
}
