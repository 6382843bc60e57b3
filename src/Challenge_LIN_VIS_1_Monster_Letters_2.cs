/*
 * Runs a letter-sound game with two phases: a menu carousel of letter cards, and a round in which
 * the player feeds a monster cookies that match the chosen letter's sound. Start builds asset
 * lookups for the current language, spawns the monster, sizes everything from a quarter of the
 * canvas width and plays spoken instructions. Choosing a card calls StartCookieGame, which hides
 * the menu and hands the card to the cookie manager. Drops are reported back through OnDropCorrect
 * and OnDropWrong, which count wins and keep the best count per letter in PlayerPrefs. Three wins
 * end the round and start the next letter automatically, while EndCookieGame returns to the menu.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Challenge_LIN_VIS_1_Monster_Letters_2 : Challenge
{
    /// <summary>
    /// Prefix for PlayerPrefs keys; the drop id or card letter is appended, so each letter keeps
    /// its own best win count, which the carousel cards read back as stars.
    /// </summary>
    public static string PREF_SAVED_STARS_ML = "PREF_SAVED_STARS_ML";
    /// <summary>
    /// Set in Awake; cards, the carousel and the bubble button read blockSize, current, gameStatus
    /// and sounds through it, so none of them may use it before this object has woken.
    /// </summary>
    public static Challenge_LIN_VIS_1_Monster_Letters_2 instance;

    public enum ActivitySlug  {LIN_VIS_1_Monster_Letters }
    public ActivitySlug slug;
    /// <summary>
    /// Menu lets the carousel take touch input and scroll; Game freezes both.
    /// </summary>
    public GameStatus gameStatus;
    public enum GameStatus {Menu, Game }

    public ML_Carousel carousel;

    [Space]
    public Transform monsterContainer;
    public ML_Monster monster;
    public ML_CookieManager cookieManager;

    [Space]
    public GameObject uiButtonReturnToMenu;

    AudioPlayer m_audioPlayer;
    CanvasGroup m_canvasGroupMain;

    VFS vfs;
    VFS soundsVfs;

    /// <summary>
    /// A quarter of the canvas width, set in Start before the carousel is built; the carousel and
    /// every card size themselves from it.
    /// </summary>
    [HideInInspector]
    public float blockSize;

    /// <summary>
    /// The card being played; set by StartCookieGame and read by GetNextLetter and the bubble
    /// button.
    /// </summary>
    [HideInInspector]
    public ML_CarouselItem current;

    NorriRex.Level[] challengeLevels;
    /// <summary>
    /// Correct drops in the current round; set back to zero whenever a round ends.
    /// </summary>
    int wins;

    private void Awake()
    {
        instance = this;

        m_audioPlayer = GetComponent<AudioPlayer>();
        if(m_audioPlayer == null)
        {
            m_audioPlayer = gameObject.AddComponent<AudioPlayer>();
        }
        
        m_canvasGroupMain = GetComponent<CanvasGroup>();
    }

    private void Start()
    {
        // Inside the Windows editor the language is forced to ES before any path is built, since
        // every language path below embeds it.
        if(Application.platform == RuntimePlatform.WindowsEditor)
        {
            DataController.lang = DataController.LANGUAGE.ES;
        }
        
        complexity = TypeComplexity.Moderate;

        vfs = new VFS();
        soundsVfs = new VFS();
 
        if (ABManager.GetInstance() != null)
        {
            vfs.useAB = true;
            soundsVfs.useAB = true;

            vfs.AddLocation("/");
            vfs.AddLocation("/" + DataController.lang.ToString().ToUpper() + "/");
            soundsVfs.AddLocation("/" + DataController.lang.ToString().ToUpper() + "/");
            soundsVfs.AddLocation("/" + DataController.lang.ToString().ToUpper() + "/Sounds/");
            soundsVfs.AddLocation("/" + DataController.lang.ToString().ToUpper() + "/Sounds/Instructions/");
            soundsVfs.AddLocation("/Sounds/");
        }
        else
        {
            vfs.AddLocation(
                "AssetBundle/Challenges/LIN_VIS_1_Monster_Letters/"
            );
            vfs.AddLocation(
                "AssetBundle/Challenges/LIN_VIS_1_Monster_Letters/" + DataController.lang.ToString().ToUpper() + "/"
            );
            vfs.AddLocation(
                "AssetBundle/Challenges/LIN_VIS_1_Monster_Letters/prefabs/"
            );
            
            soundsVfs.AddLocation(
                "AssetBundle/Challenges/LIN_VIS_1_Monster_Letters/" + DataController.lang.ToString().ToUpper() + "/Sounds/"
            );
            soundsVfs.AddLocation(
                "AssetBundle/Challenges/LIN_VIS_1_Monster_Letters/" + DataController.lang.ToString().ToUpper() + "/Sounds/Instructions/"
            );
            soundsVfs.AddLocation(
                "AssetBundle/Challenges/LIN_VIS_1_Monster_Letters/Sounds/"
            );
            // Only the folder-based branch adds the phonetics folder that letter sounds may come
            // from.
            soundsVfs.AddLocation(
                "AssetBundle/Sounds Teacher/Phonetics/" + DataController.lang.ToString().ToUpper() + "/"
            );
        }  

        GetSizesCanvas(gameObject);
        UIViewsController.instance.companionMsg.SetBannerBlueColours();
        ShowButtonsReturnToMenu(false);

        aEnv.clip = Resources.Load<AudioClip>("Sounds/Background/babys_adventure");
        aEnv.loop = true;
        aEnv.Play();
        
        // The monster is spawned and given the sound lookup here, before PlayInstructions can make
        // it burp.
        monster = Instantiate(vfs.Get<GameObject>("prefab_monster"), monsterContainer).GetComponent<ML_Monster>();
        monster.Init(soundsVfs);
        // sounds[2] becomes the drop effect that carousel cards play as they pass the screen
        // centre.
        sounds[2].clip = soundsVfs.Get<AudioClip>("fx/water_drop");

        // Must run before carousel.Init, which reads it through the static instance; an 800-wide
        // canvas gives 200.
        blockSize = widthCanvas / 4f;
        carousel.Init();

        cookieManager.Init(vfs, soundsVfs);
        // The main canvas starts hidden and inert; PlayInstructions shows it and enables input
        // only after the spoken message has ended.
        m_canvasGroupMain.interactable = false;
        m_canvasGroupMain.alpha = 0;

        gameStatus = GameStatus.Menu;

        StartCoroutine(PlayInstructions());

        challengeLevels = new NorriRex.Level[]{
            new NorriRex.Level(1, 3)
        };
    }

    IEnumerator PlayInstructions()
    {
        m_canvasGroupMain.alpha = 1f;
        ChallengeController.instance.ShowUICanvas();

        float msgDelay = 0.0f;
        // Range(0, 100) yields 0 to 99, so the cookie message plays for 51 to 99, about 49 times
        // in 100.
        if(UnityEngine.Random.Range(0, 100) > 50)
        {
            msgDelay = UIViewsController.instance.companionMsg.ShowMessageByID("our_friend_likes_cookies_with_letters_that_sound", soundsVfs);
        }
        else
        {
            msgDelay = UIViewsController.instance.companionMsg.ShowMessageByID("lets_play_with_letter_sounds", soundsVfs);
        }
        
        // Waits for the duration the message call returns before the monster burps and the menu
        // accepts touches.
        yield return new WaitForSeconds(msgDelay);

        monster.AnimateBurp();
        m_canvasGroupMain.interactable = true;
    }

    public void StartCookieGame(ML_CarouselItem item)
    {
        ShowButtonsReturnToMenu(true);

        // The two half-card terms cancel, so the container ends at -x + 2 * blockSize, which is
        // half the canvas width: with blockSize 200 and the card at x 1000 it moves to -600,
        // bringing that card toward the middle.
        float i = -item.GetComponent<RectTransform>().anchoredPosition.x + carousel.cardWidth / 2;

        carousel.carouselContainer.anchoredPosition = new Vector2(i - carousel.cardWidth/2 + blockSize * 2, 0);

        Color32 c = item.uiLetterText.color;
        // The background is tinted 30% of the way from white toward the letter's colour.
        Camera.main.backgroundColor = Color32.Lerp(Color.white, c, 0.3f);

        ChallengeController.instance.leverBar.SetLevelInfo(challengeLevels, 0);

        gameStatus = GameStatus.Game;
        current = item;

        UIViewsController.instance.companionMsg.SetLinesByLeght(
            DataController.instance.GetTextActivities("help_our_friend_to_find_the_cookies_with_the_sound") + " " + current.letter + "."
        );
        // The instruction clip is followed by the letter's own sound; the returned duration keeps
        // the text on screen for the same time.
        float msgDuration = m_audioPlayer.PlaySequence(
            sounds[0],
            new AudioClip[]
            {
                soundsVfs.Get<AudioClip>("help_our_friend_to_find_the_cookies_with_the_sound"),
                GetAudioLetter(current.letter)
            }
        );
        UIViewsController.instance.companionMsg.ShowMessage(msgDuration);

        // The menu fades out over one second and stops taking input while the round runs.
        LeanTween.alphaCanvas(m_canvasGroupMain, 0f, 1f);
        m_canvasGroupMain.interactable = false;
        m_canvasGroupMain.blocksRaycasts = false;

        cookieManager.StartGame(current);
        // Lowers the monster into playing position; both end methods raise it back to -0.17.
        LeanTween.moveY(monsterContainer.gameObject, -0.71f, 1f).setEaseInOutSine();
    }

    /// <summary>
    /// Leaves a round for the menu: clears wins and the level bar, resets the cookies, redraws
    /// every card's stars from PlayerPrefs and restores the menu canvas.
    /// </summary>
    public void EndCookieGame()
    {
        wins = 0;
        ChallengeController.instance.leverBar.SetLevelInfo(challengeLevels, 0);
        ChallengeController.instance.leverBar.ResetLevelBar();
        ChallengeController.instance.leverBar.HideLevelBar();
        ShowButtonsReturnToMenu(false);

        gameStatus = GameStatus.Menu;

        cookieManager.Restart();
        carousel.UpdateStars();

        LeanTween.alphaCanvas(m_canvasGroupMain, 1f, 1f);
        m_canvasGroupMain.interactable = true;
        m_canvasGroupMain.blocksRaycasts = true;

        LeanTween.moveY(monsterContainer.gameObject, -0.17f, 1f).setEaseInOutSine();
    }

    /// <summary>
    /// Called after three wins. It does the same clean-up as EndCookieGame but leaves gameStatus at
    /// Game and the canvas inert, so the carousel cannot be dragged while the next letter is slid
    /// in and started.
    /// </summary>
    public void EndCookieGameFromCompleteGame()
    {
        wins = 0;
        ChallengeController.instance.leverBar.SetLevelInfo(challengeLevels, 0);
        ChallengeController.instance.leverBar.ResetLevelBar();
        ChallengeController.instance.leverBar.HideLevelBar();
        ShowButtonsReturnToMenu(false);

        cookieManager.Restart();
        carousel.UpdateStars();

        LeanTween.alphaCanvas(m_canvasGroupMain, 1f, 1f);
        m_canvasGroupMain.interactable = false;
        m_canvasGroupMain.blocksRaycasts = false;

        LeanTween.moveY(monsterContainer.gameObject, -0.17f, 1f).setEaseInOutSine();

        StartCoroutine(AutoStartNewGameNextLetter());
    }

    IEnumerator AutoStartNewGameNextLetter()
    {
        // After 1.5 seconds the container is lerped to the same target StartCookieGame computes,
        // over about one second as t grows by frame time, so the snap inside StartCookieGame lands
        // where the slide ended.
        yield return new WaitForSeconds(1.5f);
        ML_CarouselItem item = carousel.GetNextLetter();
        
        float i = -item.GetComponent<RectTransform>().anchoredPosition.x + carousel.cardWidth / 2;
        float t = 0;
        Vector2 from = carousel.carouselContainer.anchoredPosition;
        Vector2 to = new Vector2(i - carousel.cardWidth/2 + blockSize * 2, from.y);

        while(t < 1)
        {
            t += Time.deltaTime;
            carousel.carouselContainer.anchoredPosition = Vector2.Lerp(from, to, t);
            yield return null;
        }

        StartCookieGame(item);
    }

    /// <summary>
    /// The return-to-menu button and the exit buttons are always shown oppositely; during a round
    /// only return-to-menu is visible.
    /// </summary>
    void ShowButtonsReturnToMenu(bool show)
    {
        uiButtonReturnToMenu.SetActive(show);
        UIViewsController.instance.ShowButtonsExit(!show);
    }

    //.AC
    bool IsLetterNN(char l)
    {
        Debug.Log("<ac> IsLetterNN() " + l + " " + (l == (char)65533) );
        // Only the code point 65533 counts; callers then map it to the name nn.
        if(l == (char)65533)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    //AC
    enum cards { UAC_IFMA, UAC_IFM };
    /// <summary>
    /// Builds UNAME_AC from the case of the first character and the upper-cased value: "b" gives
    /// UAC_IFMB, "B" gives UAC_IFMAB, and the 65533 character gives the prefix followed by NN.
    /// </summary>
    void SetACBySlug(string value)
    {
        Debug.Log("<ac> SetACBySlug() [" + value + "] " + slug + " [" + current.letter + "]");

        // Only the one slug is handled; any other value leaves UNAME_AC as it was.
        switch (slug)
        {
            case ActivitySlug.LIN_VIS_1_Monster_Letters:

                bool lIsUpper = Char.IsUpper(value[0]);
                string c = lIsUpper ? cards.UAC_IFMA.ToString() : cards.UAC_IFM.ToString();
                string v ="";
                if(IsLetterNN(value.ToUpper().ToCharArray()[0]))
                {
                    v = "NN";
                }
                else 
                {
                    v =  value.ToUpper();
                }
                UNAME_AC = c + v;

                Debug.Log("<ac> SetACBySlug() isUpper: " + lIsUpper + " " + UNAME_AC);
                break;
        }
    }

    private string UNAME_AC = "";

    /// <summary>
    /// Reports the card, makes the monster cheer, fills the level bar and counts the win.
    /// </summary>
    public void OnDropCorrect(string id)
    {

        SetACBySlug(id); //ac
        if (!string.IsNullOrEmpty(UNAME_AC)) 
        {
            ChallengeController.instance.SetOptionInCard(id, true, UNAME_AC); 
        }

        monster.AnimateSequenceHappy();
        m_audioPlayer.PlaySequence(sounds[0],
            new AudioClip[]{
                GetAudioClip("Touch/card_success", "EN")
            }
        );
        ChallengeController.instance.leverBar.IncreaseLevelBar();
        
        wins++;
        // GetInt gives 0 for a missing key, so the saved value only rises: with 2 stored, wins 1
        // keeps 2 and wins 3 saves 3.
        if(PlayerPrefs.GetInt(PREF_SAVED_STARS_ML + id) <= wins)
        {
            PlayerPrefs.SetInt(PREF_SAVED_STARS_ML + id, wins);
        }

        // Equality rather than >=, so only the third correct drop starts CheckProgression; later
        // drops in the same round do not start it again.
        if (wins == 3)
        {
            StartCoroutine(CheckProgression());
        }
    }

    /// <summary>
    /// Wrong drops only report and react; wins is left unchanged.
    /// </summary>
    public void OnDropWrong(string id)
    {
        SetACBySlug(id); //ac
        if (!string.IsNullOrEmpty(UNAME_AC)) 
        {
            ChallengeController.instance.SetOptionInCard(id, false, UNAME_AC); 
        }

        monster.AnimateAngry();
        m_audioPlayer.PlaySequence(sounds[0],
            new AudioClip[]{
                GetAudioClip("Touch/card_wrong", "EN")
            }
        );
    }

    IEnumerator CheckProgression()
    {
        yield return new WaitForSeconds(1);
        // Started only by the drop that makes exactly three wins, and checked again after a delay
        // in case the round was left in the meantime.
        if(wins >= 3)
        {
            // Together with the first wait, the round ends five seconds after the third correct
            // drop.
            yield return new WaitForSeconds(4);
            EndCookieGameFromCompleteGame();
        }
    }

    /// <summary>
    /// Lower-cases the letter and maps the 65533 character to nn, then tries the plain name, name_1
    /// and name_2 in that order, returning the first clip found or null when none exists.
    /// </summary>
    AudioClip GetAudioLetter(string letter)
    {
        letter = letter.ToLower();

        if(IsLetterNN(letter.ToUpper().ToCharArray()[0]))
        {
            letter = "nn";
        }
        
        //This is to get repited versions of the same sound.
        AudioClip letterClip = soundsVfs.Get<AudioClip>(letter, true);
        if(letterClip == null) {
            letterClip = soundsVfs.Get<AudioClip>(letter+"_1", true);
        }
        if(letterClip == null) {
            letterClip = soundsVfs.Get<AudioClip>(letter+"_2", true);
        }

        return letterClip;
    }

    public void PlayAudioLetter(string letter)
    {
        AudioClip letterClip = GetAudioLetter(letter);
        if(letterClip != null)
        {
            // PlayOneShot lets the letter overlap whatever sounds[0] is already playing.
            sounds[0].PlayOneShot(letterClip);
        }
    }
}
