/*
 * Shows a hub grid of three set-arithmetic activities, chosen by the static operationType ("SUM"
 * or "SUB"). Start sets up two VFS lookups, one for images and prefabs and one for sounds. These
 * point at asset bundles when an ABManager instance exists and at local AssetBundle folders
 * otherwise. Start then loads the child's achievement card data, builds the grid and plays the
 * companion instructions. Picking a card hands its slug to the hub, which opens that activity.
 * RefreshStarsAndLocks walks the cards in grid order and locks some zero-star cards based on the
 * stars of earlier cards.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Challenge_MAT_VIS_Sets_Hub : Challenge
{
    /// <summary>
    /// Static, so it can be set before the scene loads. Any value other than "SUM" or "SUB" leaves
    /// optionsGrid empty.
    /// </summary>
    public static string operationType = "SUB";

    public UIGridGeneric gridGeneric;
    public RectTransform viewPortRect;

    List<string> optionsGrid = new List<string>();
    List<GameObject> locksList = new List<GameObject>();
    List<Transform> cardOrderInGrid = new List<Transform>();
    CanvasGroup m_canvasGroupGenericGrid;
    private VFS vfs;
    private VFS soundsVfs;

    void Awake()
    {
        // The canvas group is added in Awake so it already exists when a card is chosen and input
        // is disabled.
        m_canvasGroupGenericGrid = gridGeneric.gameObject.AddComponent<CanvasGroup>();
    }
    
    // Use this for initialization
    void Start()
    {
        vfs = new VFS();
        soundsVfs = new VFS();

        if (ABManager.GetInstance() != null)
        {
            vfs.useAB = true;
            soundsVfs.useAB = true;
            vfs.AddLocation("/" + DataController.lang.ToString().ToUpper() + "/");
            vfs.AddLocation("/");
            soundsVfs.AddLocation("/" + DataController.lang.ToString().ToUpper() + "/Sounds/");
            soundsVfs.AddLocation("/" + DataController.lang.ToString().ToUpper() + "/");
        }
        else
        {
            vfs.AddLocation("AssetBundle/Challenges/MAT_VIS_Sets_Hub/");
            vfs.AddLocation("AssetBundle/Challenges/MAT_VIS_Sets_Hub/" + DataController.lang.ToString().ToUpper() + "/");
            soundsVfs.AddLocation("AssetBundle/Challenges/MAT_VIS_Sets_Hub/" + DataController.lang.ToString().ToUpper() + "/Sounds/");
        }

        string voiceOver = "";
        switch (operationType)
        {
            case "SUM":
                gridGeneric.specificACs = new List<string> { "UAC_SDC05", "UAC_SDC610", "UAC_SDC1120" };
                DataController.instance.LoadArchievementsCardsData(ChildrensController.instance.childPlaying.id, "MAT_VIS_1_Sum_Sets", true);
                DataController.instance.LoadArchievementsCardsData(ChildrensController.instance.childPlaying.id, "MAT_VIS_2_Sum_Sets", true);
                DataController.instance.LoadArchievementsCardsData(ChildrensController.instance.childPlaying.id, "MAT_VIS_3_Sum_Sets", true);
                voiceOver = "companion_lets_learn_sum_groups";
                optionsGrid = new List<string> { "MAT_VIS_1_Sum_Sets", "MAT_VIS_2_Sum_Sets", "MAT_VIS_3_Sum_Sets" };
                break;
            case "SUB":
                gridGeneric.specificACs = new List<string> { "UAC_RDC05", "UAC_RDC610", "UAC_RDC1120" };
                DataController.instance.LoadArchievementsCardsData(ChildrensController.instance.childPlaying.id, "MAT_VIS_1_Subtraction_Sets", true);
                DataController.instance.LoadArchievementsCardsData(ChildrensController.instance.childPlaying.id, "MAT_VIS_2_Subtraction_Sets", true);
                DataController.instance.LoadArchievementsCardsData(ChildrensController.instance.childPlaying.id, "MAT_VIS_3_Subtraction_Sets", true);
                voiceOver = "companion_lets_learn_sub_groups";
                optionsGrid = new List<string> { "MAT_VIS_1_Subtraction_Sets", "MAT_VIS_2_Subtraction_Sets", "MAT_VIS_3_Subtraction_Sets" };
                break;
        }

        // The viewport is pushed down by 1.5 banner heights. For example, a 100-unit banner puts
        // it at y = -150.
        float heightDif = UIViewsController.instance.companionMsg.bannerMessage.rect.height * 1.5f;
        viewPortRect.anchoredPosition = new Vector2(0, -heightDif);

        gridGeneric.ShowGrid();
        SetInfoGrid(TYPE_GRID.Other);

        // text over
        UIViewsController.instance.companionMsg.SetLinesByLeght(DataController.instance.GetTextActivities(voiceOver));
        UIViewsController.instance.companionMsg.ShowMessage(0, false);

        UIViewsController.instance.ShowButtonsExit(true);

        aEnv.clip = soundsVfs.Get<AudioClip>("instructions/" + voiceOver);
        aEnv.Play();
    }

    private void SetInfoGrid(TYPE_GRID typeGrid)
    {
        gridGeneric.letterColor = Color.white;
        // Images are set before BuildGrid, in the same order as optionsGrid. RefreshStarsAndLocks
        // runs after BuildGrid because it reads the built card transforms.
        gridGeneric.SetImgs(GetImageLetters(optionsGrid));
        gridGeneric.BuildGrid(optionsGrid, HandleActionCX, typeGrid, "", true);

        RefreshStarsAndLocks();
    }

    // Getting icons for grid
    public List<Sprite> GetImageLetters(List<string> letters)
    {
        List<Sprite> imgsLetters = new List<Sprite>();

        if(letters == null)
        {
            Debug.LogError("<challenge> - NULL");
        }

        foreach (string l in letters)
        {
            imgsLetters.Add(vfs.Get<Sprite>("textures/" + l));
        }
        return imgsLetters;
    }

    void HandleActionCX(string option)
    {
        // The challenge card lists are replaced with empty ones before the activity opens.
        ChallengeController.instance.cardsComposed = new List<ACComposed>();
        ChallengeController.instance.cardsUnique = new List<ACUnique>();

        aEnv.Stop();
        // Input to the grid is turned off so no second card can be picked while the activity
        // opens.
        m_canvasGroupGenericGrid.interactable = false;
        UIViewsController.instance.companionMsg.HideMessageNow();

        Debug.Log("<challenge> - Open Challenge_" + option);
        // Both sum and subtraction slugs go through this one static field.
        Challenge_MAT_VIS_1_Sum_Sets.activitySlug = option;
        ActivityInfo singleInfo = ChallengeController.instance.GetActivityInfo(option);
        WelveLorInfo.instance.HubAccessActivities.OpenActivity(singleInfo);

    }

    void RefreshStarsAndLocks()
    {
        Debug.Log("<grid><stars> = RefreshStarsAndLocks()");
        // The flag carries from card to card, so it is reset before each pass, and old lock
        // overlays are destroyed so they do not pile up.
        lockEverythingAfter = false;
        foreach (var l in locksList) Destroy(l);
        locksList = new List<GameObject>();

        // The first pass records the cards row by row from the scroll content. Later passes reuse
        // that stored order, which the lock rule depends on.
        if(cardOrderInGrid.Count == 0)
        {
            //get cards
            foreach (Transform row in gridGeneric.contenScrollView)
            {
                foreach (Transform c in row)
                {
                    cardOrderInGrid.Add(c);
                    HandleLocks(c);
                }
            }
        } else
        {
            foreach (Transform c in cardOrderInGrid)
            {
                HandleLocks(c);
            }
        }
    }

    bool lockEverythingAfter = false;
    /// <summary>
    /// A card with zero stars is locked if an earlier card left the flag set. Zero stars or one
    /// star sets the flag, and two or more stars clears it. Example: stars 3, 1, 0 lock the third
    /// card. Stars 0, 0, 0 leave the first card open and lock the other two. Cards that have stars
    /// are never locked.
    /// </summary>
    private void HandleLocks(Transform c)
    {
        UIGridGenericCard card = c.GetComponent<UIGridGenericCard>();
        int stars = card.starsNumber;
        Debug.Log("<grid><stars> = HandleLocks() ns: " + stars);
        if(stars == 0)
        {
            if(lockEverythingAfter)
            {
                //bloquear
                c.GetComponent<Button>().interactable = false;
                // The lock prefab is placed at the card's centre and sized to match the card.
                var lockbtn = Instantiate(vfs.Get<GameObject>("prefabs/CardLocked"), c);
                var rectBtn = lockbtn.GetComponent<RectTransform>();
                var rectParent = c.GetComponent<RectTransform>();
                rectBtn.anchoredPosition3D = Vector3.zero;
                rectBtn.sizeDelta = rectParent.sizeDelta;
                locksList.Add(lockbtn);
            }
            lockEverythingAfter = true;
        } else if (stars > 0)
        {
            if(stars < 2)
            {
                lockEverythingAfter = true;
            } else
            {
                lockEverythingAfter = false;
            }

            // This uses integer division before the conversion to float: 1 star gives 33, 2 give
            // 66 and 3 give 100.
            float progress = stars * 100 / 3;
            card.SetStars(progress);
        }
    }

}
