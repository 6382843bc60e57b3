/*
 * Runs a tracing exercise that steps through a list of letters, numbers or shape codes, one item
 * per round. Each level's Start picks the list, either its built-in array passed through
 * DisorderStringOptions or the options of the shared Challenge_C2's gridGeneric. It then fills the
 * card for the first item, hands that item to a Challenge_C2_Draw canvas and registers callbacks
 * on it. On the canvas's callbacks, FailIntent records a miss, and PreWinIntent records
 * successCount hits, advances the index l and plays companion audio. WinIntent either closes the
 * level or loads the item at l. Every branch is chosen by whether challengePlayed contains
 * "Numbers", "Shapes" or neither (letters).
 */
using UnityEngine;
using System;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Collections.Generic;

/// <summary>
/// Base for the three levels; holds the card, audio and reminder helpers their callbacks share.
/// </summary>
public class Challenge_C2_Level : Challenge_C2
{
    /// <summary>
    /// Assigned in Start from the "CardWord" child; child 0 carries the RawImage filled by
    /// SetImageCard, and Start toggles child 0 and child 1 per mode.
    /// </summary>
    public GameObject cardImage;
    /// <summary>
    /// Item being traced; in Numbers and Shapes modes it is passed to int.Parse, so it must hold
    /// digits there.
    /// </summary>
    public string currentLetter;
    public string currentWord;
    public Challenge_C2_Draw letterCanvas;
	public Challenge_C2_Draw digitCanvasOne;
	public Challenge_C2_Draw digitCanvasTwo;
	public Challenge_C2 challengeC2;
    public bool visual_help;
    /// <summary>
    /// Index of the next item in the level's list, advanced with wraparound in PreWinIntent and
    /// read by WinIntentRoutine.
    /// </summary>
    public int l;
    /// <summary>
    /// Static, so one value is shared by every level instance; only Challenge_C2_Level_1.Start
    /// assigns it, and the other levels read whatever was last set (false if never set).
    /// </summary>
    public static bool isUppercase;

    private AudioSource audioComp;
    /// <summary>
    /// Static list reloaded from WelveLorInfo on every AddInfoToNumberCard call; GetColorNumber
    /// results index into it.
    /// </summary>
    public static List<Texture> textureColorsSourcesList = new List<Texture>();

    [HideInInspector]
    public string currentSlugExp;
    /// <summary>
    /// Flips between 0 and 1 on each qualifying fail so the pattern reminder sounds only every
    /// second time.
    /// </summary>
    int countMustFollow;

    /// <summary>
    /// Picks the picture for str and puts it on the card's first child. Numbers mode asks for a
    /// number texture. Otherwise, a string longer than one character is used as its own slug. A
    /// single letter gets the slug of its first enabled experience after ReviewARSlug, except "l"
    /// or "L" in Cx mode, which is forced to "lion".
    /// </summary>
    public void SetImageCard(string str)
    {
        Texture texture = null;

        if (ChallengeController.instance.challengePlayed.Contains("Numbers"))
        {
            texture = WelveLorInfo.GetNumberTexture(str);
        }
        else
        {
            // Multi-character input, such as a whole word, skips the per-letter experience lookup.
            if (str.Length > 1) {
                currentSlugExp = str;
                texture = WelveLorInfo.GetLetterTexture(str, currentSlugExp);
            }
            else {
                currentSlugExp = ReviewARSlug(WelveLorInfo.GetFirstExperiencesEnabledForLetter(str));
                // ToLower lets both cases match, so uppercase and lowercase L take the same
                // override.
                if (str.ToLower() == "l" && DataController.instance.IsCxMode())
                {
                    currentSlugExp = "lion";
                }
                texture = WelveLorInfo.GetLetterTexture(str, currentSlugExp);
            }
        }

        

        // A null texture is written too, clearing the picture left from the previous item instead
        // of showing it under a new one.
        if (texture != null)
        {
            cardImage.transform.GetChild(0).GetComponent<RawImage>().texture = texture;
        }
        else
        {
            cardImage.transform.GetChild(0).GetComponent<RawImage>().texture = null;
        }

        
    }
    /// <summary>
    /// Colours and labels a number card for n. In Shapes mode n is first replaced by the parsed
    /// value of GetNumberSegmentShape(n), so the colour, name and label all follow that value
    /// rather than the shape code.
    /// </summary>
    public void AddInfoToNumberCard(GameObject card, int n) {
        Debug.Log("<> AddInfoToNumberCard() "+ card.name+" "+ n);

        textureColorsSourcesList = WelveLorInfo.GetListColorTextureNumbers();

        // las imagenes son los determinados numeros que integran la tabla de color para segmentos

        if (ChallengeController.instance.challengePlayed.Contains("Shapes"))
            n = int.Parse(WelveLorInfo.GetNumberSegmentShape(n));

        GameObject childImage = card.transform.Find("ColorImageCard").gameObject;
        // The colour index from GetColorNumber must fall inside textureColorsSourcesList, or the
        // indexer throws.
        childImage.GetComponent<RawImage>().texture = textureColorsSourcesList[(WelveLorInfo.GetColorNumber(n.ToString()))];
        // The card is renamed to the final n; in Shapes mode this can differ from currentLetter.
        card.name = n.ToString();

        string textNumber = n.ToString();

        // Outside normal mode the label becomes the text GetStringNumber returns for n instead of
        // plain digits.
        if (!DataController.instance.IsNormalMode()) {
            textNumber = WelveLorInfo.GetStringNumber(textNumber, n);
        }

        // Checked after the mode conversion so it wins: with IsLNN3 true the label is always plain
        // digits, whatever the mode.
        if (PleIQDataTrackable.IsLNN3())
        {
            textNumber = n.ToString();
        }

        Debug.Log("<> AddInfoToNumberCard() textNumber: " + textNumber);
        childImage.transform.GetChild(0).GetComponent<Text>().text = textNumber;
    }

    /// <summary>
    /// Coroutine run after a successful item. In Shapes mode with a code given, it first plays an
    /// article clip on challengeC2.sounds[0], then restores and plays the original clip, waiting
    /// out each one. Then, in every mode, it plays a random congratulation through the companion.
    /// </summary>
    public System.Collections.IEnumerator PlaySoundCompanion(string opt = null)
    {
        Debug.Log("<sound><companion> - PlaySoundCompanion() " + opt);

        //sonido para el caso de las formas preguntas, sonido a, en o

        if (ChallengeController.instance.challengePlayed.Contains("Shapes") && opt != null)
        {
            // Keeps the original clip so it can be put back; otherwise sounds[0] would keep the
            // article clip for later rounds.
            AudioClip au = challengeC2.sounds[0].clip;
            if (DataController.lang == DataController.LANGUAGE.EN)
            {
                // English picks "Is_An" only for shape codes 7, 10, 13 and 18; every other code,
                // and every other language, gets "Is_A".
                if (opt == "7" || opt == "10" || opt == "13" || opt == "18")
                {
                    challengeC2.sounds[0].clip = GetAudioClip("Is_An", "ST");
                }
                else
                {
                    challengeC2.sounds[0].clip = GetAudioClip("Is_A", "ST");
                }
            }
            else
            {
                challengeC2.sounds[0].clip = GetAudioClip("Is_A", "ST");
            }

            // Adds both clip lengths to the canvas's time; for example, a 0.8 s article and a 1.2
            // s original clip add 2.0.
            letterCanvas.AddTime(challengeC2.sounds[0].clip.length + au.length);
            challengeC2.sounds[0].Play();
            // Waits out the article before swapping the clip back, so the two play one after the
            // other rather than cutting each other off.
            yield return new WaitForSeconds(challengeC2.sounds[0].clip.length);
            challengeC2.sounds[0].clip = au;
            challengeC2.sounds[0].Play();
            yield return new WaitForSeconds(challengeC2.sounds[0].clip.length);

        }

        // Requires an active object named "companion_in_canvas"; it is looked up again on every
        // call.
        companion = GameObject.Find("companion_in_canvas").gameObject;
        var companionCanvasCTR    =    companion.GetComponent<Companion_In_Canvas>();
        audioComp = companion.GetComponent<AudioSource>();

        // Without an AudioSource on the companion, no congratulation plays and the coroutine ends
        // at once.
        if ( audioComp != null ){
            audioComp.clip = ChallengeController.instance.GetAudioClipRandomCongratulation(false);
            companionCanvasCTR.sequenceVoice = new VoiceSeq(audioComp.clip);
            companionCanvasCTR.speakCompanion.PlayVoiceSeq(companionCanvasCTR.sequenceVoice, false);
            yield return new WaitForSeconds( audioComp.clip.length );
        }
    }   

    /// <summary>
    /// Plays the follow-the-pattern reminder on every second call, and only for UPPER or LOWER
    /// category activities. Starting from 0, the first call sets the counter to 1 silently, and the
    /// second plays the clip and sets it back to 0. A clip missing from Resources still resets the
    /// counter.
    /// </summary>
    public void PlayMustFollowPattern()
    {

        if (ChallengeController.instance.currentAccessInfo.categoryActivity == CATEGORY_ACTIVITY.UPPER
            || ChallengeController.instance.currentAccessInfo.categoryActivity == CATEGORY_ACTIVITY.LOWER)
        {
            // Reuses the companion already found, for example by PlaySoundCompanion, and searches
            // only when none is set.
            if(companion == null)
            companion = GameObject.Find("companion_in_canvas").gameObject;
            var companionCanvasCTR = companion.GetComponent<Companion_In_Canvas>();
            audioComp = companion.GetComponent<AudioSource>();

            if (countMustFollow == 1)
            {
                // The clip path is built from the current language, so each language needs its own
                // copy under Resources.
                AudioClip audioClip = Resources.Load<AudioClip>("Sounds/" + DataController.lang + "/Companion/KIN_LIN_Cursive_Letters/" + "you_must_follow_the_pattern_letter");
                if (audioClip != null)
                {
                    audioComp.clip = audioClip;
                    companionCanvasCTR.sequenceVoice = new VoiceSeq(audioComp.clip);
                    companionCanvasCTR.speakCompanion.PlayVoiceSeq(companionCanvasCTR.sequenceVoice, false);
                }
                countMustFollow = 0;
            }
            else
            {
                countMustFollow = 1;
            }
        }
    }

}


//-------------------------------LEVELS

public class Challenge_C2_Level_1 : Challenge_C2_Level
{
    /// <summary>
    /// Built-in lists used only in a WELVELOR run outside school; otherwise Start replaces them
    /// with gridGeneric.options.
    /// </summary>
    string[] letters = new string[] { "A", "E", "I", "O", "U"};
    string[] numbers = new string[] { "0", "1", "2", "3", "4"};
    string[] shapes = new string[] { "7", "10", "13", "18"};



    /// <summary>
    /// Finds the shared Challenge_C2 and the drawing canvas, picks the item list for the mode,
    /// shows the first item, then wires the canvas callbacks. The first item must be set before the
    /// callbacks can fire on it.
    /// </summary>
    void Start()
    {
        visual_help = true;
        // Requires an object named "CanvasChallengeDoubleView" that carries a Challenge_C2.
        challengeC2 = GameObject.Find("CanvasChallengeDoubleView").GetComponent<Challenge_C2>();
        camera3D = challengeC2.camera3D;
        challengeC2.canvas = challengeC2.gameObject.GetComponent<Canvas>();
        Instancer instancer = GetComponentInChildren<Instancer>();


        // Load runs before the Challenge_C2_Draw lookup, which searches the instancer's children
        // as they stand after loading.
        instancer.Load();
        letterCanvas = instancer.GetComponentInChildren<Challenge_C2_Draw>();

        // visual_help was just set true, so this level keeps the canvas's own difficulty.
        if (!visual_help)
        {
            letterCanvas.difficulty = 2;
        }

        cardImage = transform.Find("CardWord").gameObject;

        // Only a WELVELOR run outside school uses the built-in arrays; every other run takes its
        // items from the grid options.
        if( DataController.appType == APPTYPE.WELVELOR && !DataController.instance.IsASchool()){
            if (ChallengeController.instance.challengePlayed.Contains("Numbers"))
            {
                cardImage.transform.GetChild(0).gameObject.SetActive(false);
                cardImage.transform.GetChild(1).gameObject.SetActive(true);

                DisorderStringOptions(numbers);
                // The chained assignment gives the canvas and currentLetter the same first item.
                letterCanvas.letter = currentLetter =  numbers[0];
                AddInfoToNumberCard(cardImage, int.Parse(currentLetter));


            }
            else if (ChallengeController.instance.challengePlayed.Contains("Shapes"))
            {

                cardImage.transform.GetChild(0).gameObject.SetActive(false);
                cardImage.transform.GetChild(1).gameObject.SetActive(true);

                DisorderStringOptions(shapes);
                letterCanvas.letter = currentLetter =  shapes[0];
                AddInfoToNumberCard(cardImage, int.Parse(currentLetter));
            }  
            else
            {
                if (ChallengeController.instance.challengePlayed.Contains("Uppercase"))
                {
                    isUppercase =  true;
                }
                else
                {
                    isUppercase =  false;
                }

                cardImage.transform.GetChild(0).gameObject.SetActive(true);
                cardImage.transform.GetChild(1).gameObject.SetActive(false);

                DisorderStringOptions(letters);
                letterCanvas.letter = currentLetter =  letters[0];
                SetImageCard(currentLetter);
            }
        }
        else if(ChallengeController.instance.challengePlayed.Contains("Numbers"))
        {
            // Replaces the array reference, so the wraparound in PreWinIntent uses the grid's
            // length.
            numbers = challengeC2.gridGeneric.options;

            cardImage.transform.GetChild(0).gameObject.SetActive(false);
            cardImage.transform.GetChild(1).gameObject.SetActive(true);

            letterCanvas.letter = currentLetter =  numbers[0];
            AddInfoToNumberCard(cardImage, int.Parse(currentLetter));
        }

        else  if(ChallengeController.instance.challengePlayed.Contains("Shapes")){

            shapes = challengeC2.gridGeneric.options;

            cardImage.transform.GetChild(0).gameObject.SetActive(false);
            cardImage.transform.GetChild(1).gameObject.SetActive(true);

            letterCanvas.letter = currentLetter =  shapes[0];

            // A WELVELOR school run always shows the number card; other runs show it only when
            // challengeC2.isShape is false, and hide the card otherwise.
            if ( DataController.appType == APPTYPE.WELVELOR && DataController.instance.IsASchool() ){
                AddInfoToNumberCard(cardImage, int.Parse(currentLetter));
            } else {
                if( !challengeC2.isShape){
                    AddInfoToNumberCard(cardImage, int.Parse(currentLetter));
                }else{
                    cardImage.SetActive(false);
                }
            }
        }
        else
        {
            letters = challengeC2.gridGeneric.options;
            if (ChallengeController.instance.challengePlayed.Contains("Uppercase"))
            {
                isUppercase = true;
            }
            else
            {
                isUppercase = false;
            }

            cardImage.transform.GetChild(0).gameObject.SetActive(true);
            cardImage.transform.GetChild(1).gameObject.SetActive(false);

            letterCanvas.letter = currentLetter = letters[0];
            SetImageCard(currentLetter);
        }
        

        // Callbacks are registered after the first item is in place.
        letterCanvas.SetPreFailCallback(FailIntent);
        letterCanvas.SetPreWinCallback(PreWinIntent);
        letterCanvas.SetWinCallback(WinIntent);
        letterCanvas.SetSegmentCompletedCallback(SegmentCompleted);

        // Takes the first child of "ObjectsPreprocessed" as the level-completed companion.
        companionLevelCompleted = GameObject.Find("ObjectsPreprocessed").transform.GetChild(0).gameObject;

    }

    /// <summary>
    /// Records the finished item successCount times in the card, advances l, starts the companion
    /// audio, then zeroes successCount and raises the level bar.
    /// </summary>
    private void PreWinIntent()
    {
        if (ChallengeController.instance.challengePlayed.Contains("Numbers"))
        {
            // With successCount 3 this records three hits; with 0 it records none.
            for(int i = 0; i < Challenge_C2.successCount; i++)
                ChallengeController.instance.SetOptionInCard(currentLetter, true, ID_N + currentLetter);

            // With five numbers and l at 4, l becomes (4 + 1) % 5 = 0, so the list wraps to its
            // start.
            l =  (l + 1) % numbers.Length;
            StartCoroutine(PlaySoundCompanion(null));

        }
        else if (ChallengeController.instance.challengePlayed.Contains("Shapes"))
        {
            for (int i = 0; i < Challenge_C2.successCount; i++)
                ChallengeController.instance.SetOptionInCard(challengeC2.GetShapeInfo(int.Parse(currentLetter)).ac, true, ID_S + currentLetter);

            l =  (l + 1) % shapes.Length;
            StartCoroutine(PlaySoundCompanion(currentLetter));

        }
        else
        {
            // ReviewNN's result is also written back to currentLetter, so later calls see the
            // reviewed letter.
            string letterSelected = currentLetter = ReviewNN(currentLetter);

            for (int i = 0; i < Challenge_C2.successCount; i++)
                if (isUppercase)
                {
                    ChallengeController.instance.SetOptionInCard(letterSelected, true, ID_UL + letterSelected);
                }
                else
                {
                    ChallengeController.instance.SetOptionInCard(letterSelected, true, ID_LL + letterSelected);
                }

            l =  (l + 1) % letters.Length;
            StartCoroutine(PlaySoundCompanion(null));
        }
        // Zeroed here so the next item's count starts fresh.
        Challenge_C2.successCount = 0;
        ChallengeController.instance.leverBar.IncreaseLevelBar();
    }

    private void WinIntent()
    {
        StartCoroutine(WinIntentRoutine()); 
    }
    /// <summary>
    /// When CheckIfWin holds, it closes the level, shows the completed view for the finished level,
    /// waits timeShowLevelCompleted, and then restarts the level unless the challenge is finishing.
    /// Otherwise it loads the item at l onto the canvas and card.
    /// </summary>
    IEnumerator WinIntentRoutine() {
        if (level.CheckIfWin())
        {
            
            level.ReviewDoneChallenge();

            level.numLevel++;
            ChallengeController.instance.HideUICanvas();

            // numLevel was already incremented, so numLevel - 1 is the level just finished; moving
            // from 1 to 2 passes 1.
            SetCameraElements3DInLevelCompleted(level.numLevel-1, challengeC2.canvas);

            yield
            return new WaitForSeconds(timeShowLevelCompleted);

            FinishLevelCompleted(challengeC2.canvas, level.numLevel - 1);

            // Only this level checks finishChallenge; levels 2 and 3 always call SetLevel and show
            // the UI again.
            if (!ChallengeController.instance.finishChallenge)
            {
                challengeC2.SetLevel(level);

                ChallengeController.instance.ShowUICanvas();
            }
        }


        else if (ChallengeController.instance.challengePlayed.Contains("Numbers"))
        {
            // l holds the value PreWinIntent left, so this shows the next item in the list.
            letterCanvas.SetLetter(numbers[l]);
            currentLetter = numbers[l];
            AddInfoToNumberCard(cardImage, int.Parse(currentLetter));

        }
        else if (ChallengeController.instance.challengePlayed.Contains("Shapes"))
        {
            letterCanvas.SetLetter(shapes[l]);
            currentLetter = shapes[l];
            AddInfoToNumberCard(cardImage, int.Parse(currentLetter));

        }
        else
        {
            letterCanvas.SetLetter(letters[l]);
            currentLetter = letters[l];
            SetImageCard(currentLetter);
        }
    }

    /// <summary>
    /// Records one miss for the current item, resets the level bar in a WELVELOR run outside
    /// school, and then may play the pattern reminder.
    /// </summary>
    private void FailIntent()
    {
        if (ChallengeController.instance.challengePlayed.Contains("Numbers"))
        {
            ChallengeController.instance.SetOptionInCard(currentLetter, false, ID_N + currentLetter);
        }
        else if (ChallengeController.instance.challengePlayed.Contains("Shapes"))
        {

            ChallengeController.instance.SetOptionInCard(challengeC2.GetShapeInfo(int.Parse(currentLetter)).ac, false, ID_S + currentLetter);

        }
        else
        {
            string letterSelected = currentLetter = ReviewNN(currentLetter);

            if (isUppercase)
            {
                ChallengeController.instance.SetOptionInCard(letterSelected, false, ID_UL + letterSelected);
            }
            else
            {
                ChallengeController.instance.SetOptionInCard(letterSelected, false, ID_LL + letterSelected);
            }
        }

        if( DataController.appType == APPTYPE.WELVELOR && !DataController.instance.IsASchool()){
            ChallengeController.instance.leverBar.ResetLevelBar();
        }

        PlayMustFollowPattern();
    }




}

public class Challenge_C2_Level_2 : Challenge_C2_Level
{
    /// <summary>
    /// Consonant list for non-Spanish apps; lettersES is the same list with Ñ added after L.
    /// </summary>
    string[] letters = new string[] {
        "B", "C", "D", "F", "G", "H", "J", "K", "L", "M",
        "N", "P", "Q", "R", "S", "T", "V", "W", "X", "Y", "Z" };

    string[] lettersES = new string[] {
        "B", "C", "D", "F", "G", "H", "J", "K", "L", "Ñ", "M",
        "N", "P", "Q", "R", "S", "T", "V", "W", "X", "Y", "Z" };

    /// <summary>
    /// Digits for this level; Level_1 covers 0 to 4 and this level covers 5 to 9.
    /// </summary>
    string[] numbers = new string[] { "5", "6", "7", "8", "9"};
    string[] shapes = new string[] { "5", "7", "9", "18", "19"};



        /// <summary>
        /// Like Level_1.Start, but it always uses its built-in arrays and never assigns
        /// isUppercase.
        /// </summary>
        void Start()
        {

        // This match is exact and case-sensitive, while Level_3 compares ignoring case, so "es"
        // switches lists only there.
        if (WelveLorInfo.instance.LANGUAGE_APP == "ES")
        {
            letters = lettersES;
        }

        visual_help = true;
            challengeC2 = GameObject.Find("CanvasChallengeDoubleView").GetComponent<Challenge_C2>();
            camera3D = challengeC2.camera3D;
            challengeC2.canvas = challengeC2.gameObject.GetComponent<Canvas>();
            Instancer instancer = GetComponentInChildren<Instancer>();


            instancer.Load();
            letterCanvas = instancer.GetComponentInChildren<Challenge_C2_Draw>();

            if (!visual_help)
            {
                letterCanvas.difficulty = 2;
            }

            cardImage = transform.Find("CardWord").gameObject;



            if (ChallengeController.instance.challengePlayed.Contains("Numbers"))
            {
                cardImage.transform.GetChild(0).gameObject.SetActive(false);
                cardImage.transform.GetChild(1).gameObject.SetActive(true);

                DisorderStringOptions(numbers);
                letterCanvas.letter = currentLetter = numbers[0];
                AddInfoToNumberCard(cardImage, int.Parse(currentLetter));


            }           
            else if (ChallengeController.instance.challengePlayed.Contains("Shapes"))
            {

                cardImage.transform.GetChild(0).gameObject.SetActive(false);
                cardImage.transform.GetChild(1).gameObject.SetActive(true);


                DisorderStringOptions(shapes);
                letterCanvas.letter = currentLetter = shapes[0];

                AddInfoToNumberCard(cardImage, int.Parse(currentLetter));

            }   
            else
            {
                cardImage.transform.GetChild(0).gameObject.SetActive(true);
                cardImage.transform.GetChild(1).gameObject.SetActive(false);

                DisorderStringOptions(letters);
                letterCanvas.letter = currentLetter = letters[0];

                SetImageCard(currentLetter);

            }

            letterCanvas.SetPreFailCallback(FailIntent);
            letterCanvas.SetPreWinCallback(PreWinIntent);
            letterCanvas.SetWinCallback(WinIntent);
            letterCanvas.SetSegmentCompletedCallback(SegmentCompleted);

            companionLevelCompleted = GameObject.Find("ObjectsPreprocessed").transform.GetChild(0).gameObject;

        }

        /// <summary>
        /// Same flow as Level_1: successCount hits are recorded, l wraps over the active list, then
        /// the count is zeroed and the bar raised.
        /// </summary>
        private void PreWinIntent()
        {
            if (ChallengeController.instance.challengePlayed.Contains("Numbers"))
            {
                for (int i = 0; i < Challenge_C2.successCount; i++)
                    ChallengeController.instance.SetOptionInCard(currentLetter, true, ID_N + currentLetter);

                l = (l + 1) % numbers.Length;

                StartCoroutine(PlaySoundCompanion(null));
            }
            else if (ChallengeController.instance.challengePlayed.Contains("Shapes"))
            {
                for (int i = 0; i < Challenge_C2.successCount; i++)
                    ChallengeController.instance.SetOptionInCard(challengeC2.GetShapeInfo(int.Parse(currentLetter)).ac, true, ID_S + currentLetter);

                l = (l + 1) % shapes.Length;

                StartCoroutine(PlaySoundCompanion(currentLetter));

            }
            else
            {
                string letterSelected = currentLetter = ReviewNN(currentLetter);

                for (int i = 0; i < Challenge_C2.successCount; i++)
                    if (isUppercase)
                    {
                        ChallengeController.instance.SetOptionInCard(letterSelected, true, ID_UL + letterSelected);
                    }
                    else
                    {
                        ChallengeController.instance.SetOptionInCard(letterSelected, true, ID_LL + letterSelected);
                    }

                l = (l + 1) % letters.Length;

                StartCoroutine(PlaySoundCompanion(null));
            }
            Challenge_C2.successCount = 0;
            ChallengeController.instance.leverBar.IncreaseLevelBar();
        }

        private void WinIntent()
        {
        StartCoroutine(WinIntentRoutine());
        }

        /// <summary>
        /// Like Level_1's routine, but it calls SetLevel and ShowUICanvas without checking
        /// finishChallenge.
        /// </summary>
        IEnumerator WinIntentRoutine()
        {
            if (level.CheckIfWin())
            {
                level.ReviewDoneChallenge();

                level.numLevel++;
                ChallengeController.instance.HideUICanvas();
            
                SetCameraElements3DInLevelCompleted(level.numLevel-1, challengeC2.canvas);

                yield
                return new WaitForSeconds(timeShowLevelCompleted);

                FinishLevelCompleted(challengeC2.canvas, level.numLevel - 1);
                challengeC2.SetLevel(level);

                ChallengeController.instance.ShowUICanvas();

            }


            else if (ChallengeController.instance.challengePlayed.Contains("Numbers"))
            {
                letterCanvas.SetLetter(numbers[l]);
                currentLetter = numbers[l];
                AddInfoToNumberCard(cardImage, int.Parse(currentLetter));

            }
            else if (ChallengeController.instance.challengePlayed.Contains("Shapes"))
            {
                letterCanvas.SetLetter(shapes[l]);
                currentLetter = shapes[l];

                AddInfoToNumberCard(cardImage, int.Parse(currentLetter));

            }
            else
            {
                letterCanvas.SetLetter(letters[l]);
                currentLetter = letters[l];
                SetImageCard(currentLetter);
            }
        }

        /// <summary>
        /// Records one miss, resets the bar in a WELVELOR run outside school, then may play the
        /// pattern reminder in every mode.
        /// </summary>
        private void FailIntent()
        {
            if (ChallengeController.instance.challengePlayed.Contains("Numbers"))
            {
                ChallengeController.instance.SetOptionInCard(currentLetter, false, ID_N + currentLetter);
            }
            else if (ChallengeController.instance.challengePlayed.Contains("Shapes"))
            {

                ChallengeController.instance.SetOptionInCard(challengeC2.GetShapeInfo(int.Parse(currentLetter)).ac, false, ID_S + currentLetter);

            }
            else
            {
                string letterSelected = currentLetter = ReviewNN(currentLetter);

                if (isUppercase)
                {
                    ChallengeController.instance.SetOptionInCard(letterSelected, false, ID_UL + letterSelected);
                }
                else
                {
                    ChallengeController.instance.SetOptionInCard(letterSelected, false, ID_LL + letterSelected);
                }
            }

            if( DataController.appType == APPTYPE.WELVELOR && !DataController.instance.IsASchool()){
                ChallengeController.instance.leverBar.ResetLevelBar();
            }

            PlayMustFollowPattern();
        }
}

public class Challenge_C2_Level_3 : Challenge_C2_Level
{
    /// <summary>
    /// Full alphabet; lettersES adds Ñ after L.
    /// </summary>
    string[] letters = new string[] { "A", "B", "C", "D", "E", "F", "G",
        "H", "I", "J", "K", "L", "M", "N", "O", "P", "Q", "R", "S", "T", "U", "V", "W", "X", "Y", "Z" };

    string[] lettersES = new string[] { "A", "B", "C", "D", "E", "F", "G",
        "H", "I", "J", "K", "L", "Ñ", "M", "N", "O", "P", "Q", "R", "S", "T", "U", "V", "W", "X", "Y", "Z" };

    /// <summary>
    /// Shape codes for this level; there is no numbers list, so Numbers mode is not handled here.
    /// </summary>
    string[] shapes = new string[] { "6", "8", "10", "12", "13", "15"};


    /// <summary>
    /// Sets visual_help to false, so the canvas gets difficulty 2. Only Shapes and letters are
    /// handled, and the built-in arrays are always used.
    /// </summary>
    void Start()
    {

        if (string.Equals(WelveLorInfo.instance.LANGUAGE_APP, "ES", StringComparison.OrdinalIgnoreCase))
        {
            letters = lettersES;        
        }

        visual_help = false;
        challengeC2 = GameObject.Find("CanvasChallengeDoubleView").GetComponent<Challenge_C2>();
        camera3D = challengeC2.camera3D;
        challengeC2.canvas = challengeC2.gameObject.GetComponent<Canvas>();
        Instancer instancer = GetComponentInChildren<Instancer>();
        instancer.Load();
        letterCanvas = instancer.GetComponentInChildren<Challenge_C2_Draw>();

        if (!visual_help)
        {
            letterCanvas.difficulty = 2;
        }

        cardImage = transform.Find("CardWord").gameObject;

        // Letter layout by default, overwritten by whichever branch follows.
        cardImage.transform.GetChild(0).gameObject.SetActive(true);
        cardImage.transform.GetChild(1).gameObject.SetActive(false);

        if (ChallengeController.instance.challengePlayed.Contains("Shapes"))
        {
            cardImage.transform.GetChild(0).gameObject.SetActive(false);
            cardImage.transform.GetChild(1).gameObject.SetActive(true);


            DisorderStringOptions(shapes);
            letterCanvas.letter = currentLetter = shapes[0];

            AddInfoToNumberCard(cardImage, int.Parse(currentLetter));
            
        }
        else
        {
            cardImage.transform.GetChild(0).gameObject.SetActive(true);
            cardImage.transform.GetChild(1).gameObject.SetActive(false);

            DisorderStringOptions(letters);
            letterCanvas.letter = currentLetter = letters[0];

            SetImageCard(currentLetter);

        }

        letterCanvas.SetPreFailCallback(FailIntent);
        letterCanvas.SetPreWinCallback(PreWinIntent);
        letterCanvas.SetWinCallback(WinIntent);
        letterCanvas.SetSegmentCompletedCallback(SegmentCompleted);

        companionLevelCompleted = GameObject.Find("ObjectsPreprocessed").transform.GetChild(0).gameObject;


    }

    /// <summary>
    /// Shapes or letters only: records the hits, wraps l, plays the companion audio, then zeroes
    /// the count and raises the bar.
    /// </summary>
    private void PreWinIntent()
    {
        if (ChallengeController.instance.challengePlayed.Contains("Shapes"))
        {
            for (int i = 0; i < Challenge_C2.successCount; i++)
                ChallengeController.instance.SetOptionInCard(challengeC2.GetShapeInfo(int.Parse(currentLetter)).ac, true, ID_S + currentLetter);

            // With six shapes and l at 5, l wraps to 0.
            l =    (l + 1) % shapes.Length;
 
            StartCoroutine(PlaySoundCompanion(currentLetter));

        }
        else
        {
            string letterSelected = currentLetter = ReviewNN(currentLetter);
            // Logs the reviewed letter before the hits are recorded.
            Debug.Log("<challenge> "+letterSelected);

            for (int i = 0; i < Challenge_C2.successCount; i++)
                if (isUppercase)
            {
                ChallengeController.instance.SetOptionInCard(letterSelected, true, ID_UL + letterSelected);
            }
            else
            {
                ChallengeController.instance.SetOptionInCard(letterSelected, true, ID_LL + letterSelected);
            }

            l =   (l + 1) % letters.Length;

            StartCoroutine(PlaySoundCompanion(null));
        }
        Challenge_C2.successCount = 0;
        ChallengeController.instance.leverBar.IncreaseLevelBar();

    }

    private void WinIntent() 
    {
        StartCoroutine(WinIntentRoutine());
    }



    /// <summary>
    /// Closes the level and restarts it without checking finishChallenge; otherwise it loads the
    /// shape or letter at l.
    /// </summary>
    IEnumerator WinIntentRoutine()
    {
        if (level.CheckIfWin())
        {

            level.ReviewDoneChallenge();

            level.numLevel++;

            ChallengeController.instance.HideUICanvas();

            SetCameraElements3DInLevelCompleted(level.numLevel -1, challengeC2.canvas);


            yield
            return new WaitForSeconds(timeShowLevelCompleted);

            FinishLevelCompleted(challengeC2.canvas, level.numLevel - 1);
            challengeC2.SetLevel(level);

            ChallengeController.instance.ShowUICanvas();

        }

        else if (ChallengeController.instance.challengePlayed.Contains("Shapes"))
        {
            letterCanvas.SetLetter(shapes[l]);
            currentLetter = shapes[l];
            AddInfoToNumberCard(cardImage, int.Parse(currentLetter));

        }
        else
        {
            letterCanvas.SetLetter(letters[l]);
            currentLetter = letters[l];
            SetImageCard(currentLetter);
        }
    }

    /// <summary>
    /// Records one miss; the pattern reminder is tried only in letter mode, and the bar reset
    /// follows in both modes.
    /// </summary>
    private void FailIntent()
    {
        if (ChallengeController.instance.challengePlayed.Contains("Shapes"))
        {

            ChallengeController.instance.SetOptionInCard(challengeC2.GetShapeInfo(int.Parse(currentLetter)).ac, false, ID_S + currentLetter);

        }

        else
        {
            string letterSelected = currentLetter = ReviewNN(currentLetter);

            if (isUppercase)
            {
                ChallengeController.instance.SetOptionInCard(letterSelected, false, ID_UL + letterSelected);
            }
            else
            {
                ChallengeController.instance.SetOptionInCard(letterSelected, false, ID_LL + letterSelected);
            }

            PlayMustFollowPattern();
        }

        if( DataController.appType == APPTYPE.WELVELOR && !DataController.instance.IsASchool()){
            ChallengeController.instance.leverBar.ResetLevelBar();
        }
    }
}
