/*
 * Represents one carousel card: Init sizes the template from blockSize, ConfigureData sets the
 * letter and draws three stars coloured by the saved win count, and FixedUpdate enlarges the card
 * and plays the drop sound as it passes the screen centre.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class ML_CarouselItem : MonoBehaviour
{
    public Text uiLetterText;
    public RectTransform rectMain;
    public RectTransform rectBorder;
    public RectTransform rectStar;
    public HorizontalLayoutGroup starsLayout;
    public Color32 starBaseColor, starCompletedColor;
    public string letter;
    int totalStars;

    float screenCenter;

    public void Init()
    {
        float blockSize = Challenge_LIN_VIS_1_Monster_Letters_2.instance.blockSize;

        //Configure size
        uiLetterText.fontSize = Mathf.RoundToInt(blockSize);

        rectMain.sizeDelta = new Vector2(blockSize*1.4f, blockSize*1.8f);
        rectBorder.sizeDelta = new Vector2(rectMain.sizeDelta.x - blockSize/10, rectMain.sizeDelta.y - blockSize/10);
        rectStar.sizeDelta = Vector2.one * blockSize/4f;
        // The star template stays hidden; GetStars clones it and activates each clone.
        rectStar.gameObject.SetActive(false);

        starsLayout.spacing = blockSize/20f;
    }

    public void ConfigureData(string l)
    {
        letter = l;
        uiLetterText.text = letter;

        GetStars();
    }

    /// <summary>
    /// Earlier stars are hidden, not destroyed, and three new ones are added on each call; with 2
    /// saved wins, stars one and two get the completed colour and the third keeps the base colour.
    /// </summary>
    public void GetStars()
    {
        foreach(Transform star in starsLayout.transform)
        {
            if(star.gameObject.activeInHierarchy)
            {
                star.gameObject.SetActive(false);
            }
        }

        int stars = PlayerPrefs.GetInt(Challenge_LIN_VIS_1_Monster_Letters_2.PREF_SAVED_STARS_ML + letter);
        for(int i = 1; i <= 3; i++)
        {
            Image ins = Instantiate(rectStar.gameObject, starsLayout.transform).GetComponent<Image>();

            //Set Color
            Color32 c = starBaseColor;
            if(i <= stars)
            {
                c = starCompletedColor;
            }
            ins.color = c;

            ins.gameObject.SetActive(true);
        }
    }

    private void FixedUpdate()
    {
        float pos = transform.position.x;
        float center = Screen.width / 2;
        float range = Challenge_LIN_VIS_1_Monster_Letters_2.instance.blockSize;

        // A card counts as centred within one blockSize of the middle: with width 1080 and
        // blockSize 270, x from 270 to 810. The sound plays only on the step the scale is still 1,
        // so once per entry.
        if(pos - range < center && pos + range > center)
        {
            if(transform.localScale.x == 1)
            {
                Challenge_LIN_VIS_1_Monster_Letters_2.instance.sounds[2].Play();
            }

            transform.localScale = Vector2.one * 1.1f;
        }
        else
        {
            transform.localScale = Vector2.one;
        }
    }
}
