/*
 * Builds and scrolls the menu strip of letter cards. Init clones a template card once per letter,
 * colours the letters in rotation and works out the scroll limits. Update tracks the first touch
 * while the menu is shown and clamps the target position; FixedUpdate moves that target with the
 * drag and eases the container toward it. The challenge reads cardWidth and carouselContainer to
 * centre a card, and calls GetNextLetter after a completed round.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class ML_Carousel : MonoBehaviour
{
    /// <summary>
    /// The card order; GetNextLetter relies on Z being the last entry.
    /// </summary>
    string[] letters = new string[] {
        "A", "B", "C", "D", "E", "F", "G", "H", "I", "J", "K", "L", "M", "N", "Ñ", "O", "P", "Q", "R", "S", "T", "U", "V", "W", "X", "Y", "Z"
    };

    List<ML_CarouselItem> items = new List<ML_CarouselItem>();
    public ML_CarouselItem baseItem;
    public ProceduralImageGroup m_proceduralImageGroup;

    public RectTransform carouselContainer;
    public Color32[] letterColors;
    int colorIndex;
    [HideInInspector]
    public float cardWidth;

    float carouselX;
    float carouselXlimitRight;
    float carouselXlimitLeft;

    bool touching;
    Vector2 touchPosition;
    float startFingerPosition;
    float swipeDetectedSpeed = 1;

    public void Init()
    {
        // Reads the challenge's blockSize, which must already be set.
        float blockSize = Challenge_LIN_VIS_1_Monster_Letters_2.instance.blockSize;
        m_proceduralImageGroup.Set(blockSize/40, blockSize/6);

        baseItem.Init();
        baseItem.gameObject.SetActive(false);

        // With blockSize 200, cards are 280 wide, separation is 20, cardWidth is 300 and the
        // container is 8100 by 400.
        float separation = blockSize/10;
        cardWidth = baseItem.rectMain.sizeDelta.x + separation;
        carouselContainer.gameObject.GetComponent<HorizontalLayoutGroup>().spacing = separation;

        carouselContainer.sizeDelta = new Vector2(cardWidth*letters.Length, blockSize*2);

        foreach(string l in letters)
        {
            ML_CarouselItem cookie = Instantiate(baseItem.gameObject, carouselContainer.transform).GetComponent<ML_CarouselItem>();
            cookie.uiLetterText.color = letterColors[colorIndex];
            cookie.ConfigureData(l);

            cookie.gameObject.SetActive(true);
            items.Add(cookie);

            // Colours cycle: with five colours, the sixth letter starts again at the first.
            if(colorIndex < letterColors.Length-1)
            {
                colorIndex ++;
            }
            else
            {
                colorIndex = 0;
            }
        }

        // With the numbers above, the right limit is -(300 * 27 - 560) = -7540 and the left limit
        // is 280.
        carouselXlimitRight = -((baseItem.rectMain.sizeDelta.x + separation) * letters.Length - baseItem.rectMain.sizeDelta.x*2);
        carouselXlimitLeft = baseItem.rectMain.sizeDelta.x;
    }

    public void UpdateStars()
    {
        foreach(ML_CarouselItem i in items)
        {
            i.GetStars();
        }
    }

    void Update()
    {
        if(Challenge_LIN_VIS_1_Monster_Letters_2.instance.gameStatus == Challenge_LIN_VIS_1_Monster_Letters_2.GameStatus.Menu)
        {
            touching = Input.touchCount > 0;
            if(touching)
            {
                touchPosition = Input.GetTouch(0).position;
                // A startFingerPosition of 0 means no drag is in progress, so the first touching
                // frame records the container's position and the finger's x as the drag origin;
                // lifting the finger sets it back to 0.
                if(startFingerPosition == 0)
                {
                    carouselX = carouselContainer.anchoredPosition.x;
                    startFingerPosition = touchPosition.x;
                }
            }
            else
            {
                startFingerPosition = 0;
            }
        }

        // Clamping runs every frame, even during a round; a target of exactly 0 is treated as
        // unset and snapped to the left limit, which also covers the time before any drag.
        if(carouselX < carouselXlimitRight)
        {
            carouselX = carouselXlimitRight;
        }
        else if(carouselX > carouselXlimitLeft || carouselX == 0)
        {
            carouselX = carouselXlimitLeft;
        }
    }

    private void FixedUpdate()
    {
        if(Challenge_LIN_VIS_1_Monster_Letters_2.instance.gameStatus == Challenge_LIN_VIS_1_Monster_Letters_2.GameStatus.Menu)
        {
            // Each fixed step moves the target 10 plus a tenth of the finger's distance from its
            // start, in the drag's direction: 200 pixels to the right adds 30 per step, so a held
            // drag keeps scrolling.
            if(touching && startFingerPosition != touchPosition.x)
            {
                if(touchPosition.x > startFingerPosition)
                {
                    swipeDetectedSpeed = (touchPosition.x - startFingerPosition) / 10;
                    carouselX += 10 + swipeDetectedSpeed;
                }
                else
                {
                    swipeDetectedSpeed = (startFingerPosition - touchPosition.x) / 10;
                    carouselX -= 10 + swipeDetectedSpeed;
                }
            }

            // Inside FixedUpdate, Time.deltaTime is the fixed step, so the container closes that
            // fraction of the gap each step, 2% with a 0.02 step.
            carouselContainer.anchoredPosition = Vector2.Lerp(
                carouselContainer.anchoredPosition,
                new Vector2(carouselX, 0),
                Time.deltaTime
            );   
        }

    }

    public string GetRandomLetter()
    {
        return letters[Random.Range(0, letters.Length)];
    }

    /// <summary>
    /// Returns the card after current; for Z, or for a current not in the list, it returns the
    /// first card, so play wraps from Z to A.
    /// </summary>
    public ML_CarouselItem GetNextLetter()
    {
        ML_CarouselItem next = items[0];
        ML_CarouselItem curr = Challenge_LIN_VIS_1_Monster_Letters_2.instance.current;

        int idx = 0;
        foreach(ML_CarouselItem i in items)
        {
            if(i == curr && i.letter != "Z")
            {
                next = items[idx+1];
            }
            idx++;
        }

        return next;
    }
}
