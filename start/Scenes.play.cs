// The scene table, continued: the parts of scenes and prefabs the play screens need (markers, hubs, catalogue, shelf, a challenge, a story).
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Vuforia;

public static partial class Scenes
{
    static void Play(string scene, List<GameObject> roots)
    {
        // The inspector data a scene gives a component of the project's type (the activity catalogue, the shelf's
        // categories): Resources/SceneData/<type>, where there is one.
        foreach (var c in roots.SelectMany(r => r.GetComponentsInChildren<MonoBehaviour>(true)).Where(c => c.GetType().Assembly == Project))
        {
            var data = Resources.Load<TextAsset>("SceneData/" + c.GetType().Name);
            if (data != null) JsonUtility.FromJsonOverwrite(data.text, c);
        }
        if (scene == First)
        {
            Host.PrefabBuilder = Prefab;
            // The companion of the start screens is an animated model.
            foreach (var companion in roots.SelectMany(r => r.GetComponentsInChildren<Companion_In_Login>(true))) companion.gameObject.AddComponent<Animator>();
            var views = roots.Select(r => r.GetComponent<UIViewsController>()).First(c => c != null);
            // The message bar is an image with a shadow, tinted for advice or error.
            views.barMsg.AddComponent<Image>();
            views.barMsg.AddComponent<Shadow>();
            Banner(views.companionMsg);
            // The exit button over a challenge closes it as uncompleted; it lies in the group that shows and hides it (ShowButtonsExit).
            var challenges = roots.Select(r => r.GetComponent<ChallengeController>()).First(c => c != null);
            challenges.contButtonExitScene.SetParent(challenges.cgButtonExitScene.transform, false);
            var exit = (UIButtonExitChallenge)Add(challenges.contButtonExitScene.gameObject, "UIButtonExitChallenge");
            Serialized(exit, 0);
            // It draws nothing of its own: its companion camera field names none.
            UnityEngine.Object.DestroyImmediate(exit.camComp.gameObject);
            challenges.contButtonExitScene.gameObject.AddComponent<Button>().onClick.AddListener(exit.CloseChallengeUncompleted);
            // The level bar's marks are animated images that fade in and out; a mark's animation starts when its level is won.
            foreach (var point in new[] { challenges.leverBar.pointMiddleObj, challenges.leverBar.pointEnd })
            {
                point.AddComponent<Image>();
                point.AddComponent<Animator>().enabled = false;
                point.AddComponent<CanvasGroup>();
            }
            challenges.leverBar.gameObject.AddComponent<Animator>();
            // The invitation window checks its name field as it changes.
            var invitation = views.uIWindowsInvitation;
            invitation.inputName.onValueChanged.AddListener(_ => invitation.ReviewName(invitation.inputName.gameObject));
            // So does the play-time window its time field.
            var timer = views.uIWindowsTimerToPlay;
            timer.inputFieldTime.onValueChanged.AddListener(_ => timer.ReviewTime(timer.inputFieldTime.gameObject));
            // Its start and send buttons.
            (invitation.rectButton.GetComponent<Button>() ?? invitation.rectButton.gameObject.AddComponent<Button>()).onClick.AddListener(invitation.TouchStartButton);
            (invitation.rectButtonSent.GetComponent<Button>() ?? invitation.rectButtonSent.gameObject.AddComponent<Button>()).onClick.AddListener(invitation.TouchSentButton);
        }
        if (scene == "Challenge_Explanation")
        {
            // The camera of the 3D companion who tells the explanation, with the voice that moves its mouth.
            var camera = new GameObject("CameraChallenge3D", typeof(Camera));
            camera.SetActive(false);
            roots.Add(camera);
            Serialized(Add(Child(Child(camera, "Character"), "Companion"), "Speak"), 0);
        }
        if (scene == "Challenge_Level_Completed")
        {
            // The level-completed scene that a LevelManager shows between the levels of a challenge played over scenes: the
            // level-completed canvas in its scene form, its celebration camera and the companion who congratulates.
            var completed = UnityEngine.Object.Instantiate(Resources.Load<GameObject>("Prefabs/Challenges/CanvasChallengeLevelCompleted")).GetComponent<ChallengeLevelCompleted>();
            completed.fromScene = true;
            completed.companion3D.AddComponent<AudioSource>();
            foreach (var type in new[] { "CompanionAccesoriesSwitcher", "Speak", "Companion_In_Canvas" }) Serialized(Add(completed.companion3D, type), 0);
            var celebration = UnityEngine.Object.Instantiate(Resources.Load<GameObject>("Prefabs/Challenges/CameraChallengeLevelCompletedWin3D"));
            celebration.name = "CameraChallengeLevelCompletedWin3D";
            foreach (var root in new[] { completed.gameObject, celebration })
            {
                root.SetActive(false);
                roots.Add(root);
            }
            return;
        }
        if (scene.StartsWith("Challenge_") && scene != "Challenge_Explanation")
        {
            var challenge = roots[0].GetComponent<Challenge>();
            if (challenge == null) return;
            roots.Add(ChallengeParts(challenge));
            if (MagicWordsLevels.TryGetValue(scene, out var magicLevel)) MagicWordsLevel(challenge, magicLevel);
            if (challenge is Challenge_LIN_VIS_2_Space)
            {
                // The space letters' game is the scene's main camera, which turns with the device: a letter is picked where it
                // aims. Its letters lie in a space of their own; the letter's name is heard from Sounds/NameLetterInSpace,
                // where a touched letter finds it.
                var camera = new GameObject("Main Camera", typeof(Camera)) { tag = "MainCamera" };
                camera.SetActive(false);
                roots.Add(camera);
                camera.AddComponent<CameraGyroscope>();
                var game = (SpaceLetters)Add(camera, "SpaceLetters");
                game.cam = camera.GetComponent<Camera>();
                game.camera3D = camera;
                game.mySpace = new GameObject("Space");
                game.mySpace.SetActive(false);
                roots.Add(game.mySpace);
                var sounds = new GameObject("Sounds");
                sounds.SetActive(false);
                roots.Add(sounds);
                game.nameLetterInSpace = Child(sounds, "NameLetterInSpace").AddComponent<AudioSource>();
                Serialized(game, 0);
                Objects(game, ChallengeObjects["SpaceLetters"]);
                // The space words' scenes play it in its override mode: each activity's levels of words and pictures, its
                // instruction and its card (its inspector values, SceneData/<scene>).
                if (scene != "Challenge_LIN_VIS_2_Space") JsonUtility.FromJsonOverwrite(Resources.Load<TextAsset>("SceneData/" + scene).text, game);
            }
            // An option grid's row and card prefabs: a card is a button drawn as an image (tinted when the grid colours its cards).
            foreach (var grid in roots.SelectMany(r => r.GetComponentsInChildren<UIGridGeneric>(true)))
            {
                UnityEngine.Object.DestroyImmediate(grid.rowPrefab);
                grid.rowPrefab = Template("Row");
                UnityEngine.Object.DestroyImmediate(grid.cardPrefab.gameObject);
                grid.cardPrefab = Template("Card", "UIGridGenericCard").GetComponent<UIGridGenericCard>();
                grid.cardPrefab.gameObject.AddComponent<Button>().image = grid.cardPrefab.gameObject.AddComponent<Image>();
            }
            // A challenge that takes the syllable helper, the rounded cards' group or the sound player from its own object carries it beside it.
            foreach (var helper in new[] { typeof(SyllableController), typeof(ProceduralImageGroup), typeof(AudioPlayer) })
                if (challenge.GetType().GetFields(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public)
                        .Any(f => f.FieldType == helper) && challenge.GetComponent(helper) == null)
                    Serialized(Add(roots[0], helper.Name), 0);
            if (ChallengeObjects.TryGetValue(challenge.GetType().Name, out var carried)) Objects(challenge, carried);
            // A linear progress bar fills an image and shows its percent in a text.
            foreach (var bar in roots[0].GetComponentsInChildren<LinearProgressBar>(true))
            {
                bar.loadingBar.gameObject.AddComponent<Image>();
                bar.textIndicator.gameObject.AddComponent<Text>();
            }
            if (challenge is Challenge_LIN_VIS_Dobble_1 dobble)
            {
                // The sticker template (a button image) in the grid that lays out the copies.
                dobble.m_gridLayoutGroup = dobble.image.AddComponent<GridLayoutGroup>();
                dobble.image = Child(dobble.image, "Sticker");
                dobble.image.AddComponent<Image>();
                dobble.image.AddComponent<Button>();
                dobble.image.AddComponent<Dobble_Image>();
            }
            if (challenge is Challenge_LIN_VIS_1_Cards cards)
            {
                // Its canvas, which each card finds by name; the card prefab: a container holding the card (animated, from its
                // idle state; touched through its event trigger) with its picture and the mark shown on a right answer.
                roots[0].name = "CanvasChallengeDoubleView";
                UnityEngine.Object.DestroyImmediate(cards.cardPrefab);
                cards.cardPrefab = Template("CardContainer");
                var face = Child(cards.cardPrefab, "Card");
                face.AddComponent<Animator>().Play("Card State.card_idle");
                face.AddComponent<EventTrigger>();
                Child(face, "CardImage").AddComponent<Image>();
                Child(face, "Mark").SetActive(false);
                // The card fills its grid cell and its picture the card; the letter is shown above the grid, and the hint (its
                // picture in the container HintsController shows) beside it, hidden until a wrong answer (places the repository does not name).
                foreach (var part in new[] { face.transform, face.transform.Find("CardImage") }) Stretched((RectTransform)part);
                ((RectTransform)cards.imgLetterTop.transform).anchoredPosition = new Vector2(0, 150);
                cards.hintsController.hintImage.transform.SetParent(cards.hintsController.hintContainer.transform, false);
                ((RectTransform)cards.hintsController.hintContainer.transform).anchoredPosition = new Vector2(250, 0);
                cards.hintsController.hintContainer.SetActive(false);
            }
            if (challenge is Challenge_LIN_VIS_Positions_Syllable_1 syllables)
            {
                // The cards' grid (faded in); the letter prefab (a text) and the card prefab (animated, with its picture and
                // check mark).
                // Its columns as the code counts them (Challenge_LIN_VIS_Positions_Syllable_1.cs:916-1015).
                syllables.rectOptionsContainer.gameObject.AddComponent<GridLayoutGroup>().constraint = GridLayoutGroup.Constraint.FixedColumnCount;
                syllables.rectOptionsContainer.gameObject.AddComponent<CanvasGroup>();
                UnityEngine.Object.DestroyImmediate(syllables.letterPrefab);
                syllables.letterPrefab = Template("Letter");
                syllables.letterPrefab.AddComponent<Text>();
                syllables.letterPrefab.AddComponent<Count_Syllables_Letter>();
                UnityEngine.Object.DestroyImmediate(syllables.cardPrefab);
                syllables.cardPrefab = Template("Card", "ChallengeCard", "icon");
                syllables.cardPrefab.AddComponent<Animator>();
                // Its picture is the card's size; the cards lie below the word and its worm (a place the repository does not name).
                Filled(syllables.cardPrefab.GetComponent<ChallengeCard>());
                syllables.rectOptionsContainer.anchoredPosition = new Vector2(0, -150);
                // The medial and final scenes set where the syllable lies.
                syllables.syllableLocation = scene.Contains("Medial") ? Challenge_LIN_VIS_Positions_Syllable_1.SYLLABLE_LOCATION.medial
                    : scene.Contains("Final") ? Challenge_LIN_VIS_Positions_Syllable_1.SYLLABLE_LOCATION.final : syllables.syllableLocation;
            }
            if (challenge is Challenge_C2 tracing) Tracing(tracing);
            if (challenge is Challenge_LIN_KIN_Discover_Words_Start_Letter_1 search)
            {
                // The word search's cards lie on a grid of their own, beside the letters' grid, fitting their ratio; the mark drawn
                // over a word is a cell of the letters' ten-by-ten grid high.
                search.cardGrid = (StaticGridLayout)Carry(Child(roots[0], "cardGrid"), "StaticGridLayout");
                // Each scene names the activity it plays (its card, its instruction clip).
                search.challengeSlug = scene.Substring("Challenge_".Length);
                search.cardGrid.gameObject.AddComponent<AspectRatioFitter>();
                // (to its right: a place the repository does not name)
                ((RectTransform)search.cardGrid.transform).anchoredPosition = new Vector2(300, 0);
                search.markRT.sizeDelta = Vector2.one * search.layout.GetComponent<RectTransform>().rect.width / search.gridSize;
                // The mark, drawn over the letters, lets the pointer through to them (a setting the repository does not name).
                search.markRT.GetComponent<Graphic>().raycastTarget = false;
                // A cell's letter fills the cell; a press on the letters' grid starts the mark (its EventTrigger).
                Filled(search.cellPrefab);
                var press = new EventTrigger.Entry { eventID = EventTriggerType.PointerDown };
                UnityEditor.Events.UnityEventTools.AddVoidPersistentListener(press.callback, search.GridMouseDown);
                search.layout.gameObject.AddComponent<EventTrigger>().triggers.Add(press);
            }
            // The zeppelin colouring's marker is an image target: its tracking events come from it.
            if (challenge is ARColoringSceneBase zeppelin) zeppelin.objectView.marker.gameObject.AddComponent<Vuforia.TrackableBehaviour>();
            // The syllabic integration's drop zone, which its pieces know by name, its pictures and text its size; its pieces lie
            // below its cards (a place the repository does not name).
            if (challenge is Challenge_LIN_VIS_Manipulation_Integration_Syllabic_1 integration)
            {
                integration.dropZone.name = "DropDashed";
                Filled(integration.dropZone);
                integration.rectPiecesFirstContainer.anchoredPosition = new Vector2(0, -150);
            }
            // The card challenges' cards lie below their word, letters, pictures and clock; the phonemic analysis' letters below
            // its card and bin; the information integration's and consonantal sounds' numbers below their phrase and boxes; the
            // syllable classification's words are drawn over its buckets (places the repository does not name).
            if (challenge is Challenge_LIN_VIS_Manipulation_Sylabic_1 || challenge is Challenge_LIN_VIS_Phonemic_Integration_1 || challenge is Challenge_LIN_VIS_Objects_Syllables_1
                || challenge is Challenge_LIN_VIS_Vowel_Sequence_1 || challenge is Challenge_LIN_VIS_Initial_Consonant_Timer_1 || challenge is Challenge_LIN_VIS_Same_Final_Syllable_1)
                ((RectTransform)Get(challenge, "rectOptionsContainer")).anchoredPosition = new Vector2(0, -150);
            if (challenge is Challenge_LIN_VIS_Phonemic_Analysis_1 analysis) ((RectTransform)analysis.m_gridLayoutGroupOptions.transform).anchoredPosition = new Vector2(0, -150);
            if (challenge is Challenge_LIN_VIS_Information_Integration_Cards_1 integrationCards) ((RectTransform)integrationCards.m_glgOptions.transform).anchoredPosition = new Vector2(0, -150);
            // Each information-integration scene names the activity its class plays.
            if (challenge is Challenge_LIN_VIS_Information_Integration_Cards_1 integrationScene)
                integrationScene.activitySlug = (Challenge_LIN_VIS_Information_Integration_Cards_1.ActivitySlug)System.Enum.Parse(typeof(Challenge_LIN_VIS_Information_Integration_Cards_1.ActivitySlug), scene.Substring("Challenge_".Length));
            if (challenge is Challenge_LIN_VIS_Sound_Consonantal_Cards_1 consonantalCards) ((RectTransform)consonantalCards.m_glgOptions.transform).anchoredPosition = new Vector2(0, -150);
            // The vowels filling's vowels lie below its word's letters and its 3D picture above them (places the repository does not name).
            if (challenge is Challenge_LIN_VIS_Vocal_Medial_Final_Filling_1 vowelsFilling)
            {
                vowelsFilling.rectVowels.anchoredPosition = new Vector2(0, -150);
                ((RectTransform)vowelsFilling.raw3D.transform.parent).anchoredPosition = new Vector2(0, 150);
            }
            // The syllable classification's buckets lie below its words (a place the repository does not name); so do the F words',
            // the syllable counts', the r words' and the gender words', their words drawn over them.
            if (challenge is Challenge_LIN_VIS_Read_Words_F_1 || challenge is Challenge_LIN_VIS_Recognize_Words_Number_Syllables_1
                || challenge is Challenge_LIN_VIS_Recognize_Strong_Soft_R_2 || challenge is Challenge_LIN_VIS_Use_Gender_Words_1)
            {
                ((RectTransform)Get(challenge, "containerDropZone")).anchoredPosition = new Vector2(0, -150);
                ((Transform)Get(challenge, "containerOptions")).SetAsLastSibling();
            }
            if (challenge is Challenge_LIN_KIN_Classify_Words_Syllables_1 classify)
            {
                ((RectTransform)classify.containerDropZone).anchoredPosition = new Vector2(0, -150);
                classify.containerOptions.SetAsLastSibling();
            }
            // The nouns' shelf keeps its object template by name as it clears the copies.
            if (challenge is Challenge_LIN_VIS_Nouns_Plural_Singular nouns)
            {
                nouns.g01_shelfObject.name = "CLONE";
                // Its objects and words are dragged; its validate, singular, plural and confirm buttons answer. The one validate
                // button (made ready on the first level, :461 and :613, shown on the second, :650-660) calls Validate02, which with
                // no label chosen (the first level hides them, :459-460; each round clears it, :418) checks what Validate01 checks.
                Dragged(nouns.g01_shelfObject.GetComponent<NPS_Shelf_Object>(), nameof(Clicked), nameof(Checked));
                Dragged(nouns.toDrag.GetComponent<NPS_Word_Drag>(), nameof(Clicked), nameof(Checked));
                nouns.buttonValidate.transform.parent.GetComponent<Button>().onClick.AddListener(nouns.Validate02);
                nouns.buttonSingular.transform.parent.GetComponent<Button>().onClick.AddListener(nouns.ValidateIsSingular02);
                nouns.buttonPlural.transform.parent.GetComponent<Button>().onClick.AddListener(nouns.ValidateIsPlural02);
                nouns.g03_btnConfirm.onClick.AddListener(nouns.Validate03);
                // An object's picture and name fill it; the drop zone lies below the shelf, the dropped objects' icons in its grid (:343,
                // :606), and the validate, singular and plural buttons, each with its text filling it, in their grid (:345) below the drop
                // zone (places the repository does not name).
                Filled(nouns.g01_shelfObject.GetComponent<NPS_Shelf_Object>());
                ((RectTransform)nouns.g01_dropZone.parent).anchoredPosition = new Vector2(0, -150);
                nouns.g01_droppedImageIcon.transform.SetParent(nouns.g01_dropZone.GetChild(0), false);
                foreach (var text in new[] { nouns.buttonValidate, nouns.buttonSingular, nouns.buttonPlural }) Stretched(text).transform.parent.SetParent(nouns.g01_buttonsContainer.transform, false);
                ((RectTransform)nouns.g01_buttonsContainer.transform).anchoredPosition = new Vector2(0, -250);
                // The last level's words, each with its text filling it, lie in the shelf's grid below their slots, which lie in theirs
                // (the code sizes both grids, :330-333), each slot's text filling it.
                nouns.toDrag.transform.SetParent(nouns.g03_shelf.transform, false);
                Filled(nouns.toDrag.GetComponent<NPS_Word_Drag>());
                ((RectTransform)nouns.g03_shelf.transform).anchoredPosition = new Vector2(0, -150);
                nouns.g03_dropObject.SetParent(nouns.g03_DropObjs.transform, false);
                Stretched(nouns.g03_dropObject.GetChild(0));
            }
            if (challenge is Challenge_LIN_VIS_Qualifying_Adjective_1 adjectives)
            {
                // The description field holds its texts first, under its border; an adjective is dragged (its name heard as it is
                // picked up, validated where it is let go); a character is chosen with a tap.
                adjectives.s2_textInput.transform.Find("Border").SetAsLastSibling();
                Dragged(adjectives.s1_optPrefab.GetComponent<TaleCharacter_Option>(), nameof(AdjectivePicked), nameof(AdjectiveValidated));
                // An adjective's text fills it; the characters' cards lie side by side below the adjectives (a place the repository
                // does not name).
                Filled(adjectives.s1_optPrefab.GetComponent<TaleCharacter_Option>());
                adjectives.s1_cardPrefab.transform.parent.gameObject.AddComponent<HorizontalLayoutGroup>();
                ((RectTransform)adjectives.s1_cardPrefab.transform.parent).anchoredPosition = new Vector2(0, -100);
                adjectives.s2_characterPrefab.GetComponent<Button>().onClick.AddListener(Listener(adjectives.s2_characterPrefab.transform, nameof(CharacterTapped)));
            }
            if (challenge is Challenge_LIN_VIS_Write_Nouns_4 crossword)
            {
                // The crossword tells the challenge of its answers; its letter cell and highlight templates and its input come first;
                // it reads its input as it is typed.
                UnityEngine.Object.DestroyImmediate(crossword.crossWordEngine.eventsCallback);
                crossword.crossWordEngine.eventsCallback = crossword.gameObject;
                crossword.crossWordEngine.transform.Find("Input/Field").GetComponent<InputField>().onValueChanged.AddListener(_ => crossword.crossWordEngine.OnWordEnter());
            }
            // The notes runner's playlist: one song, as its song files read (a speed line, then a note a line: the scale, by the
            // names the code gives the notes).
            if (challenge is Challenge_MUS_VIS_1_Notes_Runner runner)
            {
                runner.GetComponent<RUN_Notes>().playlist.Add(new TextAsset("14\nC\nD\nE\nF\nG\nA\nB"));
                // Its "play again" button starts the game again (the inspector wires it).
                runner.buttonPlayAgain.onClick.AddListener(runner.StartGame);
            }
            // The pets' runner's "play again" button, on the panel that shows after a crash, runs again (the inspector wires it).
            if (challenge is Challenge_KIN_VIS_Runner_Pets_1 petsRunner) petsRunner.uiRectBtnPlayAgain.GetComponent<Button>().onClick.AddListener(petsRunner.PlayAgain);
            // Its player's ray down meets the road's ground on the road's layer (an inspector value the repository does not name).
            if (challenge is Challenge_KIN_VIS_Runner_Pets_1 roadRunner) roadRunner.layerMaskRoad = 1 << LayerMask.NameToLayer("Road");
            if (challenge is Challenge_LIN_KIN_Machine_Words_1 machine)
            {
                // The claw machine's world is the bundle's, which it makes itself.
                UnityEngine.Object.DestroyImmediate(machine.world.gameObject);
                machine.world = null;
                // Its joystick along the bottom of the screen: the arrows' panel on the left, the launch panel on the right; an
                // arrow held moves the claw its way and let go stops it (MoveClaw(0)); the launch button drops the claw.
                var bar = machine.joyControlsContainer;
                (bar.anchorMin, bar.anchorMax, bar.pivot, bar.sizeDelta) = (Vector2.zero, Vector2.right, new Vector2(0.5f, 0), Vector2.zero);
                machine.joyControls = new[] { ("Arrows", 0f), ("Launch", 0.5f) }.Select(panel =>
                {
                    var rect = Child(bar.gameObject, panel.Item1).GetComponent<RectTransform>();
                    (rect.anchorMin, rect.anchorMax, rect.sizeDelta) = (new Vector2(panel.Item2, 0), new Vector2(panel.Item2 + 0.5f, 1), Vector2.zero);
                    return rect;
                }).ToArray();
                machine.joyButtons = new[] { ("Left", 0, 0.25f, -1), ("Right", 0, 0.75f, 1), ("Launch", 1, 0.5f, 0) }.Select(button =>
                {
                    var rect = Child(machine.joyControls[button.Item2].gameObject, button.Item1).GetComponent<RectTransform>();
                    rect.anchorMin = rect.anchorMax = new Vector2(button.Item3, 0.5f);
                    rect.gameObject.AddComponent<Image>();
                    if (button.Item2 == 1) rect.gameObject.AddComponent<Button>().onClick.AddListener(machine.LaunchClaw);
                    else foreach (var (type, dir) in new[] { (EventTriggerType.PointerDown, button.Item4), (EventTriggerType.PointerUp, 0) })
                    {
                        var entry = new EventTrigger.Entry { eventID = type };
                        entry.callback.AddListener(_ => machine.MoveClaw(dir));
                        (rect.GetComponent<EventTrigger>() ?? rect.gameObject.AddComponent<EventTrigger>()).triggers.Add(entry);
                    }
                    return rect;
                }).ToArray();
            }
            if (challenge is Challenge_LIN_VIS_1_Monster_Letters monster)
            {
                // The letters' menu scrolls its row of cards, laid out once they exist; it waits, off, until the cards are made.
                var scroll = monster.lettersMenu.GetComponent<ScrollRect>();
                scroll.content = scroll.transform.Find("Content").GetComponent<RectTransform>();
                scroll.content.GetComponent<HorizontalLayoutGroup>().enabled = false;
                monster.lettersMenu.enabled = false;
                // The monster is the bundle's, which it makes itself, with the two bubble systems it takes into their slots.
                UnityEngine.Object.DestroyImmediate(monster.monsterOfCookies.gameObject);
                monster.monsterOfCookies = null;
                monster.colorBubblesParticles = new ColorBubblesParticles[2];
                // The cookies' letters are drawn with a print font and, after the first cookie of a level, a calligraphy one.
                monster.normalCookieFont = new Font { name = "Normal", material = new Material((Shader)null) };
                monster.calligraphyCookieFont = new Font { name = "Calligraphy", material = new Material((Shader)null) };
                // Its camera is the scene's main one (a cookie is dragged and dropped through it), orthographic (sized by its
                // orthographic sizes): the cookies' space spans the width it sees.
                monster.cam.tag = "MainCamera";
                monster.cam.orthographic = true;
                // It stands before the cookies (where the repository does not say), and its orthographic sizes are its own.
                monster.cam.transform.position = new Vector3(0, 0, -10);
                UnityEngine.Object.DestroyImmediate(monster.orthographicSizes.cam.gameObject);
                monster.orthographicSizes.cam = monster.cam;
                // A letter card shows the three stars earned with its letter.
                var letterCard = monster.cardModel.GetComponent<MenuCardItem>();
                letterCard.stars = Enumerable.Range(0, 3).Select(i => Child(letterCard.gameObject, "Star" + i).AddComponent<Image>()).ToArray();
            }
            // A relation challenge's sounds of a wrong and of a right line (blank clips).
            if (challenge is RelationActivityChallengeBase relation)
            {
                relation.wrongAudio.clip = new AudioClip { name = "card_wrong" };
                relation.rightAudio.clip = new AudioClip { name = "card_success" };
                // Its pictures' and matches' handles in two columns, apart (places the repository does not name).
                foreach (var (column, x) in new[] { (relation.imagesLayout, -300), (relation.lettersLayout, 300) })
                {
                    column.gameObject.AddComponent<VerticalLayoutGroup>().spacing = 20;
                    column.anchoredPosition = new Vector2(x, 250);
                }
                // Its handles' prefabs wait hidden; each passes the pointer's press, entry and exit to its handle (their EventTrigger).
                foreach (var handle in new[] { relation.imagePrefab, relation.letterPrefab }.Distinct())
                {
                    handle.transform.SetParent(Child(handle.transform.parent.gameObject, handle.name + " (prefab)").transform, false);
                    handle.transform.parent.gameObject.SetActive(false);
                    var trigger = handle.GetComponent<EventTrigger>() ?? handle.gameObject.AddComponent<EventTrigger>();
                    foreach (var (type, call) in new (EventTriggerType, UnityEngine.Events.UnityAction)[] { (EventTriggerType.PointerDown, handle.MouseDown),
                                 (EventTriggerType.PointerEnter, handle.MouseEnter), (EventTriggerType.PointerExit, handle.MouseExit) })
                    {
                        var entry = new EventTrigger.Entry { eventID = type };
                        UnityEditor.Events.UnityEventTools.AddVoidPersistentListener(entry.callback, call);
                        trigger.triggers.Add(entry);
                    }
                }
            }
            // The capture challenges' sounds of a right and of a wrong shot (blank clips); their camera turns with the device and
            // shows the gun just ahead of it.
            if (challenge is LIN_VIS_Capture_Final_Syllable_1.LIN_VIS_Capture_Final_Syllable_1 capture)
            {
                capture.rightAudio.clip = new AudioClip { name = "card_success" };
                capture.wrongAudio.clip = new AudioClip { name = "card_wrong" };
                capture.cam.gameObject.AddComponent<CameraGyroscope>();
                capture.cam.nearClipPlane = 0.01f;
            }
            // The rings' companion aims at the towers' layer.
            if (challenge is Challenge_MAT_VIS_1_Rings ringsChallenge) ringsChallenge.towerLayer = 1 << LayerMask.NameToLayer("Tower");
            // The body's slots lie on the layer that the dragged word's ray meets.
            foreach (var slot in challenge.GetComponentsInChildren<LIN_VIS_Body_Parts_BodyPieceUI>(true)) slot.gameObject.layer = LayerMask.NameToLayer("BodyPart");
            // The alphabet spiral's Play button starts a new ride; its rider starts over its road's start (Scenes.bundles.cs),
            // facing along it (a place the repository does not name).
            if (challenge is Challenge_LIN_VIS_1_Alphabet_Spiral spiral)
            {
                spiral.buttonPlay.AddComponent<Button>().onClick.AddListener(spiral.BeginGame);
                spiral.startPosition = new Vector3(-3, 1, 0);
            }
            // The kitchens' 3D camera turns with the device; the companion, who takes the plated food, stands behind it (where
            // the repository does not say), beyond the foods' ring (3.2 around it), with the collider that the camera's forward
            // ray meets on the kitchen's layer mask.
            if (challenge is Challenge_LIN_MAT_Syllable_Kitchen_1 || challenge is Challenge_LIN_KIN_Kitchen_Words_Diphthongs_1)
            {
                challenge.camera3D.AddComponent<CameraGyroscope>();
                challenge.companion.transform.position = challenge.camera3D.transform.position + new Vector3(0, 0, -5);
                challenge.companion.AddComponent<BoxCollider>();
                challenge.companion.layer = LayerMask.NameToLayer("Companion");
                if (challenge is Challenge_LIN_MAT_Syllable_Kitchen_1 syllableKitchen) syllableKitchen.layerMask = 1 << challenge.companion.layer;
                if (challenge is Challenge_LIN_KIN_Kitchen_Words_Diphthongs_1 diphthongsKitchen) diphthongsKitchen.layerMask = 1 << challenge.companion.layer;
            }
            // The letter sequence cards' sound of a right letter placed (a blank clip).
            // Its blank's picture is the blank's size.
            if (challenge is Challenge_LIN_VIS_Vowel_Sequence_Cards_1 sequenceCards)
            {
                sequenceCards.correctEffect.clip = new AudioClip { name = "card_success" };
                Filled(sequenceCards.prefabCardEmpty.GetComponent<UILetterPieceEmpty>());
            }
            // The syllables-in-space's sounds of a captured and of a missed syllable (blank clips); its camera turns with the device.
            if (challenge is LIN_VIS_Integration_Syllables_Space_1.Challenge_LIN_VIS_Integration_Syllables_Space_1 space)
            {
                space.rightAudio.clip = new AudioClip { name = "card_success" };
                space.wrongAudio.clip = new AudioClip { name = "card_wrong" };
                space.cam.gameObject.AddComponent<CameraGyroscope>();
                // It shows the gun just ahead of it.
                space.cam.nearClipPlane = 0.01f;
            }
            // The FSC stories' sounds of a right and of a wrong answer (blank clips); its canvas takes no touch until its options
            // have been read out.
            if (challenge is Challenge_LIN_VIS_Stories_FSC_1)
            {
                challenge.canvasRaycaster.enabled = false;
                challenge.sounds[2].clip = new AudioClip { name = "card_success" };
                challenge.sounds[3].clip = new AudioClip { name = "card_wrong" };
            }
            // The vowels' scratch card tells the challenge of its strokes; its second sound source plays the scratching.
            // Their word is written above the card; the card is drawn over the letter it hides.
            if (challenge is Challenge_LIN_KIN_Vocal_Initial_1 scratch) { scratch.draw.callbackGameObject = scratch.gameObject; scratch.experienceWord.rectTransform.anchoredPosition = new Vector2(0, 150); scratch.draw.transform.SetAsLastSibling(); }
            // The vowels' rubbing (the VIS one) tells the challenge of its strokes too.
            if (challenge is Challenge_LIN_VIS_Vocal_Initial_1 rubbing) { rubbing.draw.callbackGameObject = rubbing.gameObject; rubbing.experienceWord.rectTransform.anchoredPosition = new Vector2(0, 150); rubbing.draw.transform.SetAsLastSibling(); }
            // The written word of the ñ words', the vowel words' and the element group's cards stands above the cards (a place
            // the repository does not name).
            if (challenge is Challenge_LIN_VIS_Read_Words_1 || challenge is Challenge_LIN_VIS_Recognize_Words_1 || challenge is Challenge_LIN_VIS_Select_Element_Group_1)
                ((Text)Get(challenge, "wordText")).rectTransform.anchoredPosition = new Vector2(0, 150);
            // The body's zoom window shows in its frame (zoomParent, which the code sizes, places, shows and hides).
            if (challenge is Challenge_LIN_VIS_Body_Parts_1 body)
            {
                body.zoom.transform.SetParent(body.zoomParent, false);
                (body.zoom.rectTransform.anchorMin, body.zoom.rectTransform.anchorMax, body.zoom.rectTransform.sizeDelta) = (Vector2.zero, Vector2.one, Vector2.zero);
            }
            // The accent words' typing boxes are checked as their edit ends.
            if (challenge is Challenge_LIN_VIS_Identify_Esdrujulas_Words || challenge is Challenge_LIN_VIS_Identify_Serious_Words)
            {
                var box = ((GameObject)Get(challenge, "prefabInputBlock")).GetComponent<ChunkWord_Inputfield>();
                UnityEditor.Events.UnityEventTools.AddVoidPersistentListener(box.uiInput.onEndEdit, box.OnEndEdit);
            }
            // The NV, DV, BV and venir words stand in a column on the left, their rules in one on the right (places the
            // repository does not name).
            if (challenge is Challenge_LIN_VIS_Apply_Rules_NV_DV_BV_Venir rules)
            {
                ((RectTransform)rules.prefabL.transform.parent).anchoredPosition = new Vector2(-200, 150);
                ((RectTransform)rules.prefabR.transform.parent).anchoredPosition = new Vector2(200, 150);
            }
            if (challenge is Challenge_NAT_VIS_Sources_Energy_1 energy)
            {
                // The energy challenge's badge template is a text.
                Child(energy.Header, "Text").AddComponent<Text>();
                // Its relation lies in a part of the scene's canvas, which it hides when it is done; its second part, the power
                // plants' (a canvas), waits hidden beside it.
                var canvas = new GameObject("Canvas", typeof(RectTransform));
                canvas.SetActive(false);
                // That canvas takes the touches of the relation's graphics while the relation's own canvas is off (after its
                // second level the code leaves it off, Challenge.cs:230-251, as its level bar holds two levels, Challenge_NAT_VIS_Sources_Energy_1.cs:42-46).
                canvas.AddComponent<Canvas>();
                canvas.AddComponent<GraphicRaycaster>();
                roots[roots.IndexOf(energy.gameObject)] = canvas;
                energy.transform.SetParent(Child(canvas, "Part1").transform, false);
                energy.gameObject.SetActive(true);
                energy.nextPart.transform.SetParent(canvas.transform, false);
                energy.nextPart.SetActive(false);
                // That part is a challenge of its own, with its canvas, sound source, rounded cards' group and 3D camera.
                var plants = (Challenge_NAT_VIS_Sources_Energy_p2_1)Add(energy.nextPart, "Challenge_NAT_VIS_Sources_Energy_p2_1");
                plants.gameObject.AddComponent<Canvas>();
                // Its canvas takes the plants' drags (a nested canvas needs its own raycaster).
                plants.gameObject.AddComponent<GraphicRaycaster>();
                plants.sounds = new[] { plants.gameObject.AddComponent<AudioSource>() };
                Serialized(Add(plants.gameObject, "ProceduralImageGroup"), 0);
                Serialized(plants, 0);
                plants.camera3D.AddComponent<Camera>();
                // The resources' icons (shown through their group) and the plants' cards are templates in their rows; a plant is
                // dragged (its press says its name, its release checks the drop) onto the drop target, which it knows by name.
                plants.energyIcon.name = "EnergyIcon";
                plants.energyIcon.transform.SetParent(plants.iconsButtonsContainer.transform, false);
                plants.energyIcon.SetActive(false);
                plants.plantIcon.name = "PlantIcon";
                plants.plantIcon.transform.SetParent(plants.containerPlants, false);
                plants.plantIcon.SetActive(false);
                plants.dropTarget.name = "DropTarget";
                Objects(plants, ChallengeObjects["Challenge_NAT_VIS_Sources_Energy_p2_1"]);
                // A plant's picture fills its card; the plants' row is the horizontal layout that the code turns off once it has
                // placed them (:414-419).
                Filled(plants.plantIcon.GetComponent<ButtonPlantIcon>());
                UnityEngine.Object.DestroyImmediate(plants.m_horizontalLayoutGroup.gameObject);
                plants.m_horizontalLayoutGroup = plants.containerPlants.gameObject.AddComponent<HorizontalLayoutGroup>();
                plants.canvasGroupList.Add(plants.iconsButtonsContainer.GetComponent<CanvasGroup>());
                Dragged(plants.plantIcon.GetComponent<ButtonPlantIcon>(), nameof(Clicked), nameof(DropChecked));
            }
            if (challenge is Challenge_NAT_VIS_1_Ecosystem ecosystem)
            {
                // The ecosystems' ground is a drawn plane; the camera draws the sky's gradient; the answer button prefab (it scales
                // down when the answer is given).
                ecosystem.plane.gameObject.AddComponent<MeshRenderer>();
                ecosystem.animateCamera.gameObject.AddComponent<Talteto.GradientSkyCamera>();
                UnityEngine.Object.DestroyImmediate(ecosystem.optionButtonReference);
                ecosystem.optionButtonReference = Template("OptionButton", "SimpleButton");
                ecosystem.optionButtonReference.AddComponent<AnimateScaleUpDown>();
                // The answer button's pictures and text fill it.
                Filled(ecosystem.optionButtonReference.GetComponent<SimpleButton>());
                // Its "next" button fades in when an animal has found its ecosystem.
                ecosystem.buttonNext.gameObject.AddComponent<FadingUI>();
            }
            if (challenge is Challenge_MUS_LIN_1_Xylophone xylophone)
            {
                // Its three error voices and the sounds of a right and of a wrong bar (blank clips); the xylophone's bars, one a
                // note (each drawn, springing, with its checkmark, note name and letter, its collider in a row ahead of the 3D
                // camera) and the note's 3D word.
                xylophone.xylo.transform.position = xylophone.camera3D.transform.position + new Vector3(0, 0, 10);
                xylophone.error_ = Enumerable.Range(0, 3).Select(i => Child(roots[0], "error" + i).AddComponent<AudioSource>()).ToArray();
                xylophone.good.clip = new AudioClip { name = "card_success" };
                // Its canvas is the scene's, hidden over a level's celebration.
                UnityEngine.Object.DestroyImmediate(xylophone.canvasChallenge);
                xylophone.canvasChallenge = roots[0];
                xylophone.bad.clip = new AudioClip { name = "card_wrong" };
                xylophone.keys = Enumerable.Range(0, 8).Select(i =>
                {
                    var bar = Child(xylophone.xylo, "bar" + i);
                    bar.transform.localPosition = new Vector3(1.2f * (i - 3.5f), 0, 0);
                    bar.AddComponent<BoxCollider>();
                    bar.AddComponent<MeshRenderer>();
                    bar.AddComponent<PBDSpring>();
                    foreach (var part in new[] { "Checkmark", "N", "L" }) Child(bar, part).AddComponent<TextMesh>();
                    var key = (NoteKey)Add(bar, "NoteKey");
                    Serialized(key, 0);
                    return new Challenge_MUS_LIN_1_Xylophone.NoteInfo { key = key, word_3d = Child(xylophone.w3d_o, "word" + i), note = "", voice_audio_name = "" };
                }).ToArray();
            }
            if (challenge is Challenge_INTER_KIN_Lead_Flock_1 flock)
            {
                // The flock challenge's world of islands and clouds, beside it; its faces' colours (blank: white).
                roots[0].AddComponent<ALB_Enviro>();
                flock.goodColors = flock.badColors = new Color32[] { Color.white };
                // Its play button starts the game (the inspector wires it, "UIController OnClickEvents", :548).
                flock.playButton.AddComponent<Button>().onClick.AddListener(flock.OnClickPlayButton);
                // Its touch camera (orthographic: the code sizes it, :399) looks straight down on the flock from above all its
                // heights (up to 60, :434), as a touch's point on it steers the leader (ALB_bird.cs:85): a place the repository
                // does not name.
                flock.camTouch.orthographic = true;
                (flock.camTouch.transform.position, flock.camTouch.transform.rotation) = (new Vector3(0, 100, 0), Quaternion.Euler(90, 0, 0));
            }
            if (challenge is Challenge_INTRA_VIS_1_Creation_Emotions faces)
            {
                // The funny faces' parts that fade each on their own: the face's top and bottom templates (images, known by
                // their names), the cloud and its check mark, the parts' separator and the next button (hidden until shown);
                // the cloud's text fades in; the three, four and six halves that a level's buttons drag, in groups that fade in.
                foreach (var part in new[] { "faceToCreateTop", "faceToCreateBottom", "checkmark", "dialogueCloud", "facePartsSeparator", "nextButtonFading" })
                {
                    var fading = OwnFading(challenge, roots[0], part);
                    if (part.StartsWith("faceToCreate") || part == "checkmark") fading.gameObject.AddComponent<Image>();
                    // The face's top over its bottom, where the halves are dropped.
                    if (part.StartsWith("faceToCreate")) fading.transform.localPosition = new Vector3(0, part.EndsWith("Top") ? 50 : -50, 0);
                    if (part == "nextButtonFading") Hidden(fading.gameObject.AddComponent<CanvasGroup>());
                }
                faces.dialogueCloudText.gameObject.AddComponent<FadingUI>();
                foreach (var (group, halves) in new[] { (faces.threeButtonsValues, 3), (faces.fourButtonsValues, 4), (faces.sixButtonsValues, 6) })
                {
                    group.AddComponent<FadingUI>();
                    // The halves in a row below the face.
                    for (int i = 0; i < halves; i++) Child(group, "Button" + i).AddComponent<DragUI>().transform.localPosition = new Vector3(150 * i - 75 * (halves - 1), -300, 0);
                }
            }
            if (challenge is Challenge_MUS_VIS_Musical_Instruments_1 instruments)
            {
                // The instruments' "next" button; its sound button is a fading procedural image that plays the sound; the
                // answer button prefab (it scales down when the answer is given).
                instruments.buttonNext.gameObject.AddComponent<Button>();
                UnityEngine.Object.DestroyImmediate(instruments.optionButtonReference);
                instruments.optionButtonReference = Template("OptionButton", "SimpleButton");
                instruments.optionButtonReference.AddComponent<AnimateScaleUpDown>();
                instruments.audioButton.gameObject.AddComponent<UnityEngine.UI.ProceduralImage.ProceduralImage>();
                instruments.audioButton.gameObject.AddComponent<FadingUI>();
                instruments.audioButton.gameObject.AddComponent<AudioSource>();
                // The companion who plays the instruments is animated (its animator is the one the challenge triggers).
                UnityEngine.Object.DestroyImmediate(instruments.companionAnimator.gameObject);
                instruments.companionAnimator = instruments.companion.AddComponent<Animator>();
            }
            if (challenge is Challenge_NAT_KIN_Recycle_Ocean_1 ocean)
            {
                // The ocean's clock and its hand are images; its play button starts the mini game (the inspector wires it).
                ocean.playButton.AddComponent<Button>().onClick.AddListener(ocean.StartMiniGame);
                ocean.timer.AddComponent<Image>();
                ocean.timerIndicator.gameObject.AddComponent<Image>();
                // The diver's oxygen lasts two minutes a basket (the inspector's timer; the repository names no length).
                ocean.timerDuration = 120;
                // The diver's camera looks down on the seabed, where the waste lies before it, apart (minPositionRange,
                // maxPositionRange and initWasteYPosition: inspector values the repository does not name); the basket rides low
                // in its view, and the animals come to show their waste 3 ahead of it (places the repository does not name).
                var diver = ocean.camera3D.transform;
                diver.rotation = Quaternion.Euler(75, 0, 0);
                (ocean.minPositionRange, ocean.maxPositionRange, ocean.initWasteYPosition) = (new Vector3(1, 0, 0.5f), new Vector3(4, 0, 1.5f), -8);
                ocean.basketOnCameraPosition.SetParent(diver, false);
                ocean.basketOnCameraPosition.localPosition = new Vector3(0, -0.45f, 1.5f);
                foreach (var place in new[] { ocean.crabCameraPosition, ocean.sharkCameraPosition, ocean.turtleCameraPosition, ocean.fishCameraPosition, ocean.octopusCameraPosition })
                {
                    place.SetParent(diver, false);
                    place.localPosition = new Vector3(0, 0, 3);
                }
            }
            if (challenge is Challenge_NAT_KIN_1_Recycle recycle)
            {
                // The recycling companion, who speaks (with no residue to fetch yet); the residues' highlight (drawn); the
                // camera; the containers' row, with the ground line a carried residue shrinks toward; the sounds of a right
                // and of a wrong container (blank clips).
                UnityEngine.Object.DestroyImmediate(recycle.comp.nt.gameObject);
                recycle.comp.nt = null;
                UnityEngine.Object.DestroyImmediate(recycle.companion);
                recycle.companion = recycle.comp.gameObject;
                Serialized(Add(recycle.companion, "CompanionSound"), 0);
                recycle.recycle_hl.AddComponent<MeshRenderer>();
                // Its camera is the scene's main and 3D one, a child's height over the beach and looking down on it, turned by
                // a drag (OrientationMan: NoGyro's island branch); just before it (nearer than any residue's touch sphere
                // reaches) the containers' row low on the screen, and the place above it where a fetched residue is raised,
                // the size of a container or so (places and sizes the repository does not name).
                UnityEngine.Object.DestroyImmediate(recycle.camera3D);
                (recycle.camera3D, recycle.camComp, recycle.main.tag) = (recycle.main, recycle.main.AddComponent<Camera>(), "MainCamera");
                (recycle.main.transform.position, recycle.main.transform.rotation) = (new Vector3(0, 1.5f, 0), Quaternion.Euler(30, 0, 0));
                recycle.camComp.nearClipPlane = 0.1f;
                recycle.main.AddComponent<OrientationMan>();
                recycle.container_parent.transform.SetParent(recycle.main.transform, false);
                (recycle.container_parent.transform.localPosition, recycle.container_parent.transform.localScale) = (new Vector3(0, -0.105f, 0.3f), Vector3.one * 0.3f);
                recycle.trash_up.transform.SetParent(recycle.main.transform, false);
                recycle.trash_up.transform.localPosition = new Vector3(0, 0.03f, 0.3f);
                recycle.r2d_size = 0.06f;
                Serialized(Add(recycle.container_parent, "NAT_KIN_1_Recycle.ContainerSet"), 0);
                recycle.correct_sound.clip = new AudioClip { name = "card_success" };
                recycle.incorrect_sound.clip = new AudioClip { name = "card_wrong" };
            }
            if (challenge is Challenge_INTER_LIN_1_Inclusion_Values inclusion)
            {
                // The citizen model wears the faces it is given, in their wrapper; the value clouds' slots in each layout, in a
                // row below the land, drawn over the planet and its citizens; the land is the image the clouds are dropped on,
                // found by the canvas's raycaster.
                inclusion.citizenModel.AddComponent<FaceExpressionUIController>().emotionsWrapper = Child(inclusion.citizenModel, "Emotions").transform;
                inclusion.twoButtons = Slots(inclusion.twoButtonsContainer, 2);
                inclusion.threeButtonsV1 = Slots(inclusion.threeButtonsContainerV1, 3);
                inclusion.threeButtonsV2 = Slots(inclusion.threeButtonsContainerV2, 3);
                inclusion.fourButtons = Slots(inclusion.fourButtonsContainer, 4);
                foreach (var slots in new[] { inclusion.twoButtons, inclusion.threeButtonsV1, inclusion.threeButtonsV2, inclusion.fourButtons })
                {
                    slots[0].parent.SetAsLastSibling();
                    for (int i = 0; i < slots.Length; i++) slots[i].localPosition = new Vector3(250 * i - 125 * (slots.Length - 1), -300, 0);
                }
                UnityEngine.Object.DestroyImmediate(inclusion.planetLandImage.gameObject);
                inclusion.planetLandImage = inclusion.planetLand.gameObject.AddComponent<Image>();
                UnityEngine.Object.DestroyImmediate(inclusion.graphicRaycaster.gameObject);
                inclusion.graphicRaycaster = roots[0].GetComponent<GraphicRaycaster>();
            }
            if (challenge is Challenge_MAT_VIS_1_Balloons balloons)
            {
                // It plays on its own canvas, which its bubble finds by name, as its balloons find its 3D camera.
                UnityEngine.Object.DestroyImmediate(balloons.canvas);
                balloons.canvas = roots[0];
                roots[0].name = "CanvasChallengeEmptyView";
                balloons.camera3D.name = "CameraChallenge63D";
                // Its companion, animated and wearing its accessories, speaks the instructions.
                balloons.companion.AddComponent<Animator>();
                foreach (var type in new[] { "CompanionAccesoriesSwitcher", "Speak", "Companion_In_Canvas" }) Serialized(Add(balloons.companion, type), 0);
            }
            // The emotion machine's 3D camera, the scene's main one, stands before the machine (its front, to which the arm carries a
            // toy, RoboticArmController.cs:421) and looks back at it, so the arm slides as far as half its view is wide at the arm
            // (:126-127); its slider's centre, to which it returns, is 0 (:222-230): a place and a range the repository does not name.
            if (challenge is Challenge_INTRA_VIS_Emotion_Machine_1 emotionMachine)
            {
                (emotionMachine.camera3D.transform.position, emotionMachine.camera3D.transform.rotation) = (new Vector3(0, 3, 15), Quaternion.Euler(0, 180, 0));
                emotionMachine.robot.slider.minValue = -1;
            }
            if (challenge is Challenge_MAT_VIS_Comparing_Weights_1 weights)
            {
                // The balance and the two bubbles over it, ahead of the 3D camera, the scene's main one, that their drags go through.
                weights.camera3D.tag = "MainCamera";
                weights.scaleContainer.position = new Vector3(0, -1, 10);
                weights.bubbleContainerLeft.position = new Vector3(-3, 1.5f, 10);
                weights.bubbleContainerRight.position = new Vector3(3, 1.5f, 10);
            }
            if (challenge is Challenge_MAT_VIS_1_Sequence sequence)
            {
                // The bar's grid lays out the number tiles; the hole prefab (its pipe an image, touched through its collider)
                // and the option prefab (a tile holding the draggable number on its own canvas).
                sequence.optionBar.gameObject.AddComponent<GridLayoutGroup>();
                UnityEngine.Object.DestroyImmediate(sequence.prefabHole);
                sequence.prefabHole = Template("Hole", "Challenge_MAT_VIS_1_Hole");
                sequence.prefabHole.AddComponent<BoxCollider2D>();
                sequence.prefabHole.GetComponent<Challenge_MAT_VIS_1_Hole>().pipe.gameObject.AddComponent<Image>();
                // The hole's flash on a right tile is an image; the water's material scrolls along the pipes.
                sequence.prefabHole.GetComponent<Challenge_MAT_VIS_1_Hole>().fxHoleCorrect.gameObject.AddComponent<Image>();
                sequence.waterMaterialShader = new Material((Shader)null);
                UnityEngine.Object.DestroyImmediate(sequence.optionPrefab);
                sequence.optionPrefab = Template("Option");
                var tile = Stretched(Child(sequence.optionPrefab, "Tile").transform).gameObject;
                tile.AddComponent<Canvas>();
                tile.AddComponent<GraphicRaycaster>();
                tile.AddComponent<BoxCollider2D>();
                var option = tile.AddComponent<Seq_Option>();
                option.uiBackground = tile.AddComponent<Image>();
                option.uiNumber = Stretched(Child(tile, "Number").AddComponent<Text>());
            }
            if (challenge is Challenge_MAT_NAT_1_Cells cells)
            {
                // Its camera, the scene's main one, looks at the cells' plane from before it (orthographic: the cells spread over its
                // view) and plays the background stream; the cells' container watches them, with its own sound source.
                cells.cameraObj.AddComponent<Camera>().orthographic = true;
                cells.cameraObj.tag = "MainCamera";
                cells.cameraObj.transform.position = new Vector3(0, 0, -10);
                cells.cameraObj.AddComponent<AudioSource>();
                cells.CellsContainer.AddComponent<AudioSource>();
                Serialized(Add(cells.CellsContainer, "Cells.CellsWatcher"), 0);
            }
            if (challenge is Challenge_MAT_VIS_1_Rings rings)
            {
                // Its canvas, which the thrown ring finds by name; its companion is animated.
                roots[0].name = "CanvasChallenge";
                rings.companion.AddComponent<Animator>();
            }
            // The animals' count plays on its canvas, where it finds the canvas by name to lay out its cards.
            if (challenge is Challenge_MAT_NAT_1_Animals) roots[0].name = "CanvasChallengeDoubleView";
            // The sets' sum and subtraction: the row that lays out the groups and the grid of the number cards.
            if (challenge is Challenge_MAT_VIS_1_Sum_Sets || challenge is Challenge_MAT_VIS_1_Subtraction_Sets)
            {
                ((Transform)Get(challenge, "cardsContainer")).gameObject.AddComponent<HorizontalLayoutGroup>();
                ((Transform)Get(challenge, "optionsContainer")).gameObject.AddComponent<GridLayoutGroup>();
                // The number cards' grid lies below the groups and the sum (a place the repository does not name).
                ((RectTransform)Get(challenge, "optionsContainer")).anchoredPosition = new Vector2(0, -200);
            }
            // The sets' hub plays on the scene's UI canvas, which the opening of a chosen card finds by name to hide it, under
            // the scene's camera (ARCamera, by name), which holds the opening's white circle.
            if (challenge is Challenge_MAT_VIS_Sets_Hub)
            {
                roots[0].name = "CanvasUI";
                var camera = new GameObject("ARCamera", typeof(Camera));
                camera.SetActive(false);
                roots.Add(camera);
            }
            // The sum's answer row is the mark (tagged HIT) that the groups' lines lean to.
            if (challenge is Challenge_MAT_VIS_1_Sum_Sets sum) sum.cardsContainer2.gameObject.tag = "HIT";
            // A drawing surface paints over its image's texture (blank art).
            foreach (var draw in roots.SelectMany(r => r.GetComponentsInChildren<DrawInTexture>(true)))
                draw.GetComponent<RawImage>().texture = new Texture2D(64, 64);
            // Underline_Word's words are underlined by a slider whose fill and handle are images; the word reads its slider as
            // it moves.
            if (challenge is Challenge_LIN_VIS_Underline_Word_1 underline)
                foreach (var mark in underline.prefabText.GetComponentsInChildren<Slider>(true))
                {
                    mark.fillRect = Child(mark.gameObject, "Fill").AddComponent<Image>().rectTransform;
                    mark.handleRect = Child(mark.gameObject, "Handle").AddComponent<Image>().rectTransform;
                    mark.onValueChanged.AddListener(Listener<float>(underline.prefabText.GetComponent<UnderlineMark>(), nameof(SliderMoved)));
                }
            if (challenge is Challenge_LIN_MAT_Count_Syllables count)
            {
                // The number cards' grid; the letter prefab (a text) and the number card prefab (animated, with its text and picture,
                // and its check mark, hidden until a right answer).
                count.rectOptionsContainer.gameObject.AddComponent<GridLayoutGroup>();
                UnityEngine.Object.DestroyImmediate(count.letterPrefab);
                count.letterPrefab = Template("Letter", "Count_Syllables_Letter");
                count.letterPrefab.AddComponent<Text>();
                UnityEngine.Object.DestroyImmediate(count.numberPrefab);
                count.numberPrefab = Template("Number", "Count_Syllables_Number");
                count.numberPrefab.AddComponent<Animator>();
                Child(count.numberPrefab, "CardCheckmark").SetActive(false);
                // A card's text and picture are its size; the cards lie below the word (a place the repository does not name).
                Filled(count.numberPrefab.GetComponent<Count_Syllables_Number>());
                count.rectOptionsContainer.anchoredPosition = new Vector2(0, -150);
            }
            if (challenge is Challenge_LIN_MAT_Count_Syllables_Filling_1 filling)
            {
                // The circles' grid; the letter prefab (a text) and the circle to fill (its mask, brush, background and hint).
                filling.rectOptionsContainer.gameObject.AddComponent<GridLayoutGroup>();
                UnityEngine.Object.DestroyImmediate(filling.letterPrefab);
                filling.letterPrefab = Template("Letter", "Count_Syllables_Letter");
                filling.letterPrefab.AddComponent<Text>();
                UnityEngine.Object.DestroyImmediate(filling.fillHolePrefab);
                filling.fillHolePrefab = Template("FillHole", "Count_Syllable_Filling_Hole");
                // A circle's parts are its size; the circles lie below the word (a place the repository does not name).
                Filled(filling.fillHolePrefab.GetComponent<Count_Syllable_Filling_Hole>());
                filling.rectOptionsContainer.anchoredPosition = new Vector2(0, -150);
                // Each scene names the activity it plays.
                filling.slug = (Challenge_LIN_MAT_Count_Syllables_Filling_1.Slug)System.Enum.Parse(typeof(Challenge_LIN_MAT_Count_Syllables_Filling_1.Slug), scene.Substring("Challenge_".Length));
            }
            // The pets' and stickers' challenges and the other classes whose later activities' scenes run them: each scene names the
            // activity its class plays (the class's slug).
            if (challenge is Challenge_VIS_NAT_Feed_Pet_1 || challenge is Challenge_VIS_NAT_Pet_Take_Care_1 || challenge is Challenge_INTER_VIS_Home_Care_1
                || challenge is Challenge_VIS_NAT_Stickers_Histories_1 || challenge is Challenge_KIN_VIS_Runner_Pets_1
                || challenge is Challenge_LIN_KIN_Classify_Words_Syllables_1 || challenge is Challenge_LIN_VIS_Order_Words_Sentence_1
                || challenge is Challenge_LIN_VIS_Form_Words_Contain_1 || challenge is Challenge_LIN_VIS_Recognize_Words_1
                || challenge is Challenge_LIN_VIS_Identify_Article_1 || challenge is Challenge_LIN_VIS_Complete_Word_1 || challenge is Challenge_LIN_VIS_Select_Element_Group_1)
                Set(challenge, "slug", System.Enum.Parse(challenge.GetType().GetField("slug").FieldType, scene.Substring("Challenge_".Length)));
            // The image-article scenes name the activity they play and give it its option sets (its inspector data, SceneData/<scene>).
            if (challenge is Challenge_LIN_VIS_Select_Image_Article_1)
            {
                Set(challenge, "slug", scene.Substring("Challenge_".Length));
                JsonUtility.FromJsonOverwrite(Resources.Load<TextAsset>("SceneData/" + scene).text, challenge);
            }
            // The syllables' colouring's colours (numbers) are buttons that they handle (InteractiveElement.OnTouch).
            if (challenge is Challenge_LIN_VIS_Coloring_Syllables_2 syllablesColouring)
                UnityEditor.Events.UnityEventTools.AddVoidPersistentListener(syllablesColouring.colorItemPrefab.AddComponent<Button>().onClick, syllablesColouring.colorItemPrefab.GetComponent<InteractiveElement>().OnTouch);
            // The syllables' colouring's third and fourth scenes: the class of the second with their own activity's inspector values.
            if (challenge is Challenge_LIN_VIS_Coloring_Syllables_2 later && (scene.EndsWith("_3") || scene.EndsWith("_4")))
            {
                string n = scene.Substring(scene.Length - 1);
                (later.challengeSlug, later.instructionSlug, later.acSlug) = ("LIN_VIS_Coloring_Syllables_" + n, "companion_coloring_syllables_" + n + "_intro", "UAC_SOSC" + n);
            }
            // The word relation's second scene: the first's class with its own inspector values (questions, card, slug), SceneData/<scene>.
            if (challenge is Challenge_LIN_KIN_Read_Relation_Words_1 && scene.EndsWith("_2"))
                JsonUtility.FromJsonOverwrite(Resources.Load<TextAsset>("SceneData/" + scene).text, challenge);
            // The cursive letters' uppercase scene traces the capitals.
            if (challenge is Challenge_KIN_LIN_Cursive_Letters_Lower cursive && scene.EndsWith("_Upper")) cursive.typeCursiveLetter = CURSIVE_LETTER.UPPER;
            // The cursive letters' picker: its letter button (drawn with the letter's picture) waits hidden.
            if (Get(challenge, "uIGridCursivesLetters") is UIGridCursivesLetters picker)
            {
                picker.letterButtonPrefab.image = picker.letterButtonPrefab.gameObject.AddComponent<Image>();
                picker.letterButtonPrefab.gameObject.SetActive(false);
            }
            // The initial letter's words: the scene names the activity its class plays.
            if (challenge is Challenge_LIN_VIS_Association_Initial_Letter_Word_4 letterWords)
            {
                letterWords.slug = (Challenge_LIN_VIS_Association_Initial_Letter_Word_4.ActivitySlug)System.Enum.Parse(typeof(Challenge_LIN_VIS_Association_Initial_Letter_Word_4.ActivitySlug), scene.Substring("Challenge_".Length));
                // A letter's button gives the challenge its letter's text; a word is dragged to a category (its press says it).
                var letterButton = letterWords.stageSelectionPrefab.GetComponentInChildren<Text>(true);
                letterWords.stageSelectionPrefab.GetComponent<Button>().onClick.AddListener(Listener(letterButton, nameof(LetterPicked)));
                Dragged(letterWords.optionPrefab.GetComponent<Initial_Letter_Word_4_Opt>(), nameof(LetterWordPressed), nameof(Checked));
                // The letters lie in their grid on the stage selection's group, the categories and the words in theirs on the play's
                // group (groups the code fades and lets the pointer through in turn, :348, :382, :537-542), the words below the
                // categories; a letter's and a word's text fills it (places the repository does not name).
                foreach (var (item, grid, group) in new[] { (letterWords.stageSelectionPrefab, letterWords.m_stageSelectionGridLayoutGroup, letterWords.canvasGroupStageSelection),
                    (letterWords.categoryPrefab, letterWords.m_CategoriesHorizontalLayoutGroup, letterWords.canvasGroupGameplay), (letterWords.optionPrefab, letterWords.m_optionsGridLayoutGroup, letterWords.canvasGroupGameplay) })
                {
                    grid.transform.SetParent(group.transform, false);
                    item.transform.SetParent(grid.transform, false);
                }
                Stretched(letterButton);
                Stretched(letterWords.optionPrefab.transform.GetChild(0));
                ((RectTransform)letterWords.m_optionsGridLayoutGroup.transform).anchoredPosition = new Vector2(0, -150);
                // The target letter and the countdown's texts, 40 by 20, lie above the categories (places and sizes the repository does
                // not name).
                foreach (var (text, x, y) in new[] { (letterWords.textTargetLetter, 0, 100), (letterWords.textCountdown, -25, 75), (letterWords.textCountdownBest, 25, 75) })
                    (text.rectTransform.anchoredPosition, text.rectTransform.sizeDelta) = (new Vector2(x, y), new Vector2(40, 20));
            }
            // The dogs' size order lines its dogs up in a 3D layout group.
            if (challenge is Challenge_VIS_KIN_Order_Size_Dogs_1 dogs) dogs.container3d.gameObject.AddComponent<LayoutGroup3D>();
            // Its 3D camera is the scene's main camera, 10 before the dogs, as a dragged dog's depth takes it (Challenge_VIS_KIN_Dog.cs:66-68).
            if (challenge is Challenge_VIS_KIN_Order_Size_Dogs_1)
                (challenge.camera3D.tag, challenge.camera3D.transform.position) = ("MainCamera", new Vector3(0, 0, -10));
            // The stickers' scroll view: its viewport and the content that holds the stickers.
            if (challenge is Challenge_VIS_NAT_Stickers_Histories_1 stickers)
            {
                stickers.stickersScroll.viewport = Child(stickers.stickersScroll.gameObject, "Viewport").GetComponent<RectTransform>();
                stickers.stickersScroll.content = Child(stickers.stickersScroll.viewport.gameObject, "Content").GetComponent<RectTransform>();
                // Its back button steps back (from the canvas its exit window asks first, whose exit button goes back without
                // saving) and its animate button plays the stickers: buttons the inspector wires, named where the repository does not.
                stickers.buttonBack.AddComponent<Button>().onClick.AddListener(() => stickers.GoBackSelector(false));
                Child(stickers.exitWindowContainer, "ButtonExit").AddComponent<Button>().onClick.AddListener(() => stickers.GoBackSelector(true));
                Child(stickers.drawingCanvas, "ButtonAnimate").AddComponent<Button>().onClick.AddListener(stickers.AnimateStickers);
                // Its undo and redo buttons and its drawing as Master Pieces' (Drawing); its selectors' step starts at the
                // first's, 0 (an inspector value: at the field's -1, BeginPaint hides no selector,
                // UITemplateDrawOption_Stickers.cs:80-93, and the templates stay over the canvas).
                Drawing(stickers, stickers.Undo, stickers.Redo);
                stickers.indexCanvas = 0;
            }
            // The serious and esdrújulas words challenges' two stages (the picking and the typing), faded in turn.
            if (challenge is Challenge_LIN_VIS_Identify_Serious_Words || challenge is Challenge_LIN_VIS_Identify_Esdrujulas_Words)
                Set(challenge, "stages", new[] { Child(roots[0], "Stage0").AddComponent<CanvasGroup>(), Child(roots[0], "Stage1").AddComponent<CanvasGroup>() });
            if (challenge is Challenge_LIN_VIS_Form_New_Words_1 newWords)
            {
                // The card prefab (animated, with its picture) and the five groups faded in turn (the two cards' take the first two).
                UnityEngine.Object.DestroyImmediate(newWords.cardPrefab);
                newWords.cardPrefab = Template("Card", "ChallengeCard", "icon");
                newWords.cardPrefab.AddComponent<Animator>();
                newWords.canvasGroupFade = Enumerable.Range(0, 5).Select(i => Child(roots[0], "Fade" + i).AddComponent<CanvasGroup>()).ToArray();
            }
            // The colouring challenges' two pictures side by side: each one's image (which scales up while its word is read), its
            // place and its container; the palette and the drawing bump when touched out of turn or filled.
            if (challenge is Challenge_LIN_VIS_Coloring_Syllables_1 || challenge is Challenge_LIN_VIS_Coloring_Consonantal_1 || challenge is Challenge_LIN_VIS_Coloring_Final_Syllable_1)
            {
                foreach (var (field, type) in new[] { ("images", typeof(RawImage)), ("split_rects", typeof(RectTransform)), ("containers", typeof(RectTransform)) })
                {
                    var array = System.Array.CreateInstance(type, 2);
                    for (int i = 0; i < 2; i++) { var side = Child(roots[0], field + i); array.SetValue(side.GetComponent(type) ?? side.AddComponent(type), i); }
                    Set(challenge, field, array);
                }
                foreach (var image in (RawImage[])Get(challenge, "images")) image.gameObject.AddComponent<AnimatedScaleHL>();
                // Each picture is a button that picks it (SelectImage with its index).
                var select = challenge.GetType().GetMethod("SelectImage");
                for (int i = 0; i < 2; i++)
                {
                    int id = i;
                    ((RawImage[])Get(challenge, "images"))[i].gameObject.AddComponent<Button>().onClick.AddListener(() => select.Invoke(challenge, new object[] { id }));
                }
                foreach (var part in new[] { "colorPalette", "fillView" }) ((Component)Get(challenge, part)).gameObject.AddComponent<AnimatedScaleHL>();
            }
            // A word's syllables view: its syllable, a letter that animates, drawn with a font (the editor gives every text one).
            foreach (var view in roots[0].GetComponentsInChildren<WordSyllabeView>(true))
            {
                if (view.syllabePrefab.font == null) view.syllabePrefab.font = new Font { name = "Arial" };
                if (view.syllabePrefab.GetComponent<Count_Syllables_Letter>() == null) Serialized(Add(view.syllabePrefab.gameObject, "Count_Syllables_Letter"), 0);
            }
            // A colour palette's swatch prefab (the drawing's and the colouring challenges'): its colour an image, its name a sound.
            foreach (var palette in roots[0].GetComponentsInChildren<Challenge_VIS_NAT_1.ColorPalette>(true))
            {
                UnityEngine.Object.DestroyImmediate(palette.button_prefab);
                palette.button_prefab = Template("ColorButton", "Challenge_VIS_NAT_1.ColorButton");
                palette.button_prefab.AddComponent<AudioSource>();
                // A swatch is a button that it handles (ColorButton.OnClick).
                UnityEditor.Events.UnityEventTools.AddVoidPersistentListener(palette.button_prefab.AddComponent<Button>().onClick, palette.button_prefab.GetComponent<Challenge_VIS_NAT_1.ColorButton>().OnClick);
            }
            // A text selector (the interrogative phrases', the nouns' and the personal pronouns') marks the TextMesh Pro text on its
            // own object.
            foreach (var selector in roots[0].GetComponentsInChildren<TMP_Selector>(true)) selector.textMesh = selector.gameObject.AddComponent<TMPro.TextMeshPro>();
            if (challenge is Challenge_LIN_VIS_Apply_Plural_Words_3 plural)
            {
                // The plural words challenge plays its card sounds on its third sound source; a card's tap turns it over; the
                // typed plural is checked as it is typed.
                challenge.sounds = Enumerable.Range(0, 3).Select(i => roots[0].AddComponent<AudioSource>()).ToArray();
                var pluralCard = plural.cardPrefab.GetComponent<APW_Card>();
                pluralCard.GetComponent<Button>().onClick.AddListener(pluralCard.Show);
                plural.uiInput.onValueChanged.AddListener(_ => plural.OnInput());
            }
            // The sobresdrújulas challenge's three games, one a level.
            if (challenge is Challenge_LIN_VIS_Identify_Sobresdrujulas_Words sobresdrujulas)
            {
                Set(challenge, "games", Enumerable.Range(0, 3).Select(i => Child(roots[0], "Game" + i).AddComponent<CanvasGroup>()).ToArray());
                // Its typed word is checked as it is typed; a syllable's underline slider runs from 0 to 100.
                sobresdrujulas.uiInput.onValueChanged.AddListener(_ => sobresdrujulas.CheckWordInput());
                // Its first game's "well written" and "badly written" buttons, low in a row (places the repository does not name).
                foreach (var (verdict, x) in new[] { (true, -120), (false, 120) })
                {
                    var verdictButton = Child(sobresdrujulas.games[0].gameObject, verdict ? "ButtonWellWritten" : "ButtonBadlyWritten");
                    ((RectTransform)verdictButton.transform).anchoredPosition = new Vector2(x, -300);
                    verdictButton.AddComponent<Button>().image = verdictButton.AddComponent<Image>();
                    verdictButton.GetComponent<Button>().onClick.AddListener(() => sobresdrujulas.ValidateButtonPress(verdict));
                }
                var syllable = sobresdrujulas.textSylPrefab.GetComponent<LIN_VIS_ISDW_Slider>();
                syllable.uiSlider.maxValue = 100;
                // The syllables stand in a row, each slider (drawn) over its text (places the repository does not name); let go, the
                // slider tells its syllable (its pointer-up trigger).
                syllable.uiSlider.transform.SetAsLastSibling();
                syllable.uiSlider.image = syllable.uiSlider.gameObject.AddComponent<Image>();
                var up = new EventTrigger.Entry { eventID = EventTriggerType.PointerUp };
                UnityEditor.Events.UnityEventTools.AddVoidPersistentListener(up.callback, syllable.OnUp);
                syllable.uiSlider.gameObject.AddComponent<EventTrigger>().triggers.Add(up);
            }
            // The final consonant challenge's syllable: a letter, its text drawn with a font (the editor gives every text one).
            if (challenge is Challenge_LIN_VIS_Final_Consonant_Sound_1 consonant)
            {
                consonant.syllabeView.syllabePrefab.font = new Font { name = "Arial" };
                Serialized(Add(consonant.syllabeView.syllabePrefab.gameObject, "Count_Syllables_Letter"), 0);
                // Its second answer card, a card of its own beside the first (animated, with its sound).
                consonant.card1 = (ChallengeCard2)Carry(Child(consonant.card0.transform.parent.gameObject, "card1"), "ChallengeCard2");
                consonant.card1.gameObject.AddComponent<Animator>();
                consonant.card1.gameObject.AddComponent<AudioSource>();
                ((RectTransform)consonant.card0.transform).anchoredPosition = new Vector2(-60, 0);
                ((RectTransform)consonant.card1.transform).anchoredPosition = new Vector2(60, 0);
            }
            // The lost pets' joystick is its rect's (the knob its handle, its picture taking the touch), low on the left, clear of the map.
            if (challenge is Challenge_VIS_NAT_Home_Adopt_1 adopt)
            {
                adopt.cameraPet.joystick = adopt.joyRect.gameObject.AddComponent<Joystick>();
                adopt.cameraPet.joystick.handle = (RectTransform)adopt.joyRect.GetChild(0);
                adopt.joyRect.gameObject.AddComponent<Image>();
                adopt.joyRect.anchoredPosition = new Vector2(-400, -300);
            }
            if (challenge is Challenge_LIN_VIS_Identifies_Synonyms_1 synonyms)
            {
                // The synonyms challenge's two phrase pieces, each with its text filling it: the base word's, and the synonym's, whose
                // collider takes the dropped word (the piece is named after the answer); the words' template lies in the
                // options' grid, among its copies, its text filling it.
                synonyms.phrasePieces = Enumerable.Range(0, 2).Select(i => { var piece = Child(roots[0], "PhrasePiece" + i); Stretched(Child(piece, "Text").AddComponent<Text>()); return piece.GetComponent<RectTransform>(); }).ToArray();
                synonyms.phrasePieces[1].gameObject.AddComponent<BoxCollider2D>();
                foreach (var text in new[] { synonyms.baseWord, synonyms.synonymWord }) UnityEngine.Object.DestroyImmediate(text.gameObject);
                synonyms.baseWord = synonyms.phrasePieces[0].GetComponentInChildren<Text>(true);
                synonyms.synonymWord = synonyms.phrasePieces[1].GetComponentInChildren<Text>(true);
                synonyms.prefabWord.SetParent(synonyms.containerOptions, false);
                Dragged(synonyms.prefabWord.GetComponent<ISyn_Option>());
                Filled(synonyms.prefabWord.GetComponent<ISyn_Option>());
            }
            // The diminutive words' dragged word fills its cell and shows its text; the words lie below the cards (a place the
            // repository does not name), drawn over them (a word let go on the wrong card stays there).
            if (challenge is Challenge_LIN_VIS_Identify_Diminutive_Words_1 diminutive)
            {
                var word = diminutive.prefabWord.GetComponentInChildren<IDW_Word>(true);
                word.texts = new[] { Stretched(Child(Stretched(word).gameObject, "Text").AddComponent<Text>()) };
                ((RectTransform)diminutive.containerOptions).anchoredPosition = new Vector2(0, -150);
                diminutive.containerOptions.SetAsLastSibling();
                Dragged(word, nameof(Picked), nameof(Dropped));
            }
            // The conjunctions' option meets no phrase until it is dragged onto one.
            if (challenge is Challenge_LIN_VIS_Identify_Conjunctions conjunctions)
            {
                var option = conjunctions.prefabOption.GetComponent<LVIConjuntions_Option>();
                UnityEngine.Object.DestroyImmediate(option.tr.gameObject);
                option.tr = null;
                Dragged(option, nameof(Clicked), nameof(Up));
                // The options are made in the column that places them as they come (:205-324), below the phrase, each 40 by 15 with its
                // text filling it (a place and size the repository does not name).
                option.transform.SetParent(conjunctions.verticalLayoutGroup.transform, false);
                ((RectTransform)conjunctions.verticalLayoutGroup.transform).anchoredPosition = new Vector2(0, -150);
                ((RectTransform)option.transform).sizeDelta = new Vector2(40, 15);
                Stretched(option.transform.GetChild(0));
            }
            // The interrogative phrases' mode button picks the kind of word to select.
            if (challenge is Challenge_LIN_VIS_Interrog_Phrases_1 interrogative)
            {
                interrogative.buttons[0].AddComponent<Button>().onClick.AddListener(() => interrogative.SelectMode(0));
                // Below the text (the repository names no place).
                ((RectTransform)interrogative.buttons[0].transform).anchoredPosition = new Vector2(0, -300);
            }
            // The articles' dragged options tell the challenge when they are taken and let go.
            if (challenge is Challenge_LIN_VIS_Article_Definite_Indefinite articles)
            {
                var drag = articles.prefabOptionLv2.GetComponent<UniversalDragNDrop>();
                drag.onDown.AddListener(articles.OnOptionDown);
                drag.onUp.AddListener(articles.OnOptionUp);
                // They are made in the options' row, which places them as they come (:271-296), below the phrase, each 40 by 20 with its
                // text filling it (a place and size the repository does not name).
                articles.prefabOptionLv2.transform.SetParent(articles.horizontalLayoutGroupOptions.transform, false);
                ((RectTransform)articles.horizontalLayoutGroupOptions.transform).anchoredPosition = new Vector2(0, -150);
                ((RectTransform)articles.prefabOptionLv2.transform).sizeDelta = new Vector2(40, 20);
                Stretched(articles.prefabOptionLv2.transform.GetChild(0));
                // The first level's article buttons each give the challenge the button touched.
                articles.prefabOptionLv1.GetComponent<Button>().onClick.AddListener(Listener(articles.prefabOptionLv1.transform, nameof(ArticleTouched)));
            }
            // The article dropped on the word's article box is judged there.
            if (challenge is Challenge_LIN_VIS_Associate_Articles_1 associate)
            {
                associate.uiArticleTop.GetComponent<UniversalTrigger>().onDrop.AddListener(associate.Evaluate);
                // The articles, their card and its text filling each, are made in the grid that places them as they come (:216-235),
                // below the word (a place the repository does not name).
                associate.prefabArticle.transform.SetParent(associate.m_gridLayoutGroup.transform, false);
                ((RectTransform)associate.m_gridLayoutGroup.transform).anchoredPosition = new Vector2(0, -150);
                Stretched(Stretched(associate.prefabArticle.transform.Find("Card")).GetChild(0));
            }
            if (challenge is Challenge_LIN_VIS_Complete_Word_1 completeWord)
            {
                // The word's phrase is the hit area its syllables are dropped on; a syllable, filling its cell, shows its text. They are
                // made in the grid below (which places them as they come, :353-379), under the word (a place the repository does not name).
                completeWord.phrase.gameObject.tag = "HIT";
                var syllable = completeWord.prefabDrag.GetComponentInChildren<UIDragIA2>(true);
                syllable.textValue = new[] { Stretched(Child(Stretched(syllable).gameObject, "Text").AddComponent<Text>()) };
                completeWord.prefabDrag.transform.SetParent(completeWord.bottom.transform, false);
                ((RectTransform)completeWord.bottom.transform).anchoredPosition = new Vector2(0, -150);
                Dragged(syllable, nameof(Clicked), nameof(DropChecked));
            }
            if (challenge is Challenge_LIN_VIS_Completed_Words_Bl_1 completed)
            {
                // A syllable's slot is its own drop area (named after its syllable as it is set); the dragged syllable, filling its cell,
                // with its text, meets it with its own collider; the syllables lie below the word (a place the repository does not name).
                OwnCollider(completed.dropPrefab.GetComponent<Order_Words_Slot>(), "boxCollider2");
                var syllable = completed.optionPrefab.GetComponentInChildren<Completed_Words_Drag>(true);
                OwnCollider(syllable, "boxCollider2");
                syllable.texts = new[] { Stretched(Child(Stretched(syllable).gameObject, "Text").AddComponent<Text>()) };
                ((RectTransform)completed.optionsContainer.transform).anchoredPosition = new Vector2(0, -150);
                Dragged(syllable, nameof(Picked), nameof(Dropped));
            }
            if (challenge is Challenge_LIN_VIS_Form_Words_Contain_1 formWords)
            {
                // A word's syllable slot is the hit area its syllables are dropped on; a dragged syllable fills its cell and shows its
                // text. The card's picture lies in the card's grid above the word, the syllables below it (places the repository does
                // not name).
                formWords.prefabDrop.tag = "HIT";
                var syllable = formWords.prefabDrag.GetComponentInChildren<UIDragSyllableFormWords>(true);
                syllable.textValue = new[] { Stretched(Child(Stretched(syllable).gameObject, "Text").AddComponent<Text>()) };
                formWords.cardImage.transform.SetParent(formWords.cardContainer, false);
                ((RectTransform)formWords.cardContainer).anchoredPosition = new Vector2(0, 150);
                ((RectTransform)formWords.bottomContainer.transform).anchoredPosition = new Vector2(0, -150);
                Dragged(syllable, nameof(Clicked), nameof(DropChecked));
            }
            if (challenge is Challenge_LIN_VIS_Identify_Article_1 identifyArticle)
            {
                // The phrase is the hit area its articles are dropped on; a dragged article fills its cell and shows its text.
                identifyArticle.phraseText.gameObject.tag = "HIT";
                var articleDrag = identifyArticle.optionPrefab.GetComponentInChildren<UIDragIA1>(true);
                articleDrag.textValue = new[] { Stretched(Child(Stretched(articleDrag).gameObject, "Text").AddComponent<Text>()) };
                // It is made in the options' grid, below the phrase, filling its cell; the card's picture lies in its grid ("Card"),
                // above the phrase: the code sizes both grids and turns them on as it deals (:289-295, :372-374); places the repository
                // does not name.
                var articleOptions = identifyArticle.optionsContainer.gameObject.AddComponent<GridLayoutGroup>();
                var articleCard = Child(identifyArticle.gameObject, "Card").AddComponent<GridLayoutGroup>();
                identifyArticle.cardImage.transform.SetParent(articleCard.transform, false);
                identifyArticle.glgs = new[] { articleOptions, articleCard };
                ((RectTransform)articleOptions.transform).anchoredPosition = new Vector2(0, -150);
                ((RectTransform)articleCard.transform).anchoredPosition = new Vector2(0, 150);
                Dragged(articleDrag, nameof(Clicked), nameof(DropChecked));
            }
            if (challenge is Challenge_LIN_VIS_Correct_Use_AHA aha)
            {
                // The AHA options are dragged; the phrase's typed word is checked as it is typed.
                Dragged(aha.prefabAHA.GetComponent<AHAOpt>(), nameof(Down), nameof(Up));
                // They are made in the options' grid, which places them as they come (:342-377), below the phrase, each with its text
                // filling it (a place the repository does not name).
                aha.prefabAHA.transform.SetParent(aha.gridLayoutGroupOptions.transform, false);
                ((RectTransform)aha.gridLayoutGroupOptions.transform).anchoredPosition = new Vector2(0, -150);
                Stretched(aha.prefabAHA.transform.GetChild(0));
                aha.uiInput.onValueChanged.AddListener(_ => aha.CheckInputField());
            }
            // The consonant grid's own back button goes back to its grid, and from the grid out of the challenge.
            if (challenge is Challenge_LIN_VIS_Grid_Positions_Consonantal consonantGrid) consonantGrid.buttonBack.GetComponent<Button>().onClick.AddListener(consonantGrid.BackButton);
            // The esdrújulas' and serious words' picture cards each tell the challenge that they were touched.
            if (challenge is Challenge_LIN_VIS_Identify_Esdrujulas_Words esdrujulas)
                esdrujulas.elementPrefab.GetComponent<Button>().onClick.AddListener(Listener(esdrujulas.elementPrefab.transform, nameof(EsdrujulaTouched)));
            if (challenge is Challenge_LIN_VIS_Identify_Serious_Words serious)
                serious.elementPrefab.GetComponent<Button>().onClick.AddListener(Listener(serious.elementPrefab.transform, nameof(SeriousTouched)));
            if (challenge is Challenge_LIN_VIS_Identify_Subject_Predicate subjects)
            {
                // A phrase's subject and predicate parts tell the challenge which one was touched; a phrase piece is dragged
                // onto another; the Ready, Retry and End buttons show the joined phrases, deal them again and go on (Ready in the
                // drag level, Retry and End in the stats panel, which show them).
                foreach (var part in new[] { "Phrase/Subject", "Phrase/Predicate" })
                {
                    var piece = subjects.prefabItemList.transform.Find(part);
                    piece.GetComponent<Button>().onClick.AddListener(Listener(piece, nameof(SubjectOrPredicateTouched)));
                }
                Dragged(subjects.prefabItemDrag.GetComponent<ISP_Drag>(), nameof(Down), nameof(Up));
                // The phrase pieces are made beside their template in the grid that lays them out
                // (Challenge_LIN_VIS_Identify_Subject_Predicate.cs:486-494), below the stars (a place the repository does not name).
                subjects.prefabItemDrag.transform.SetParent(subjects.gridLayoutGroupDragItems.transform, false);
                ((RectTransform)subjects.gridLayoutGroupDragItems.transform).anchoredPosition = new Vector2(0, -150);
                subjects.uiButtonReady.onClick.AddListener(subjects.ShowStats);
                subjects.uiButtonRetry.onClick.AddListener(subjects.OnRetry);
                subjects.uiButtonEnd.onClick.AddListener(subjects.OnContinue);
                subjects.uiButtonReady.transform.SetParent(subjects.levels[1].transform, false);
                foreach (var button in new[] { subjects.uiButtonRetry, subjects.uiButtonEnd }) button.transform.SetParent(subjects.levels[2].transform, false);
            }
            if (challenge is Challenge_LIN_VIS_Identify_Verb_Tenses_1 tenses)
            {
                // The verbs are dragged to the phrase's blank; the tense buttons each tell which tense they are; a verb's or tense's text
                // fills it; they lie below the phrase (a place the repository does not name). The time indicator's text lies in its
                // rect, which the code hides and shows (:313, :333), filling it.
                ((RectTransform)tenses.containerOptions).anchoredPosition = new Vector2(0, -150);
                Dragged(tenses.optionPrefab.GetComponent<IVT_Option>(), nameof(Picked), nameof(Released));
                foreach (var option in new[] { tenses.optionPrefab, tenses.optionPrefabButton }) Filled(option.GetComponent<IVT_Option>());
                tenses.timeIndicatorText.transform.SetParent(tenses.timeIndicatorRect, false);
                Stretched(tenses.timeIndicatorText);
                var tense = tenses.optionPrefabButton.GetComponent<IVT_Option>();
                tense.GetComponent<Button>().onClick.AddListener(Listener(tense, nameof(TensePressed)));
            }
            // The verb time's verbs and phrase pieces are dragged onto their place.
            if (challenge is Challenge_LIN_VIS_Identify_Verb_Time verbTime)
            {
                foreach (var option in new[] { verbTime.prefabOption, verbTime.prefabArrowDrag }) Dragged(option.GetComponent<IVTime_Option>(), nameof(Down), nameof(Up));
                // The verbs and the phrase pieces are made in their grids (which the code turns on as it fills them, :372, :403), below
                // the picture and the boxes, 30 by 15 each with its text filling it; the pieces' places in a row above them, as big
                // (places and sizes the repository does not name).
                foreach (var (option, grid) in new[] { (verbTime.prefabOption, verbTime.gridOptionsVerbWord), (verbTime.prefabArrowDrag, verbTime.gridLayoutGroupArrowDrag) })
                {
                    option.transform.SetParent(grid.transform, false);
                    Stretched(option.transform.GetChild(0));
                    ((RectTransform)grid.transform).anchoredPosition = new Vector2(0, -150);
                    grid.cellSize = new Vector2(30, 15);
                }
                verbTime.prefabArrowDrop.transform.parent.gameObject.AddComponent<HorizontalLayoutGroup>();
                ((RectTransform)verbTime.prefabArrowDrop.transform).sizeDelta = new Vector2(30, 15);
                Stretched(verbTime.prefabArrowDrop.transform.GetChild(0));
                // Its phrases' time buttons, low in a row (places the repository does not name).
                foreach (var (time, x) in new[] { ("past", -120), ("present", 0), ("future", 120) })
                {
                    var timeButton = Child(verbTime.gameObject, "Button_" + time);
                    ((RectTransform)timeButton.transform).anchoredPosition = new Vector2(x, -300);
                    timeButton.AddComponent<Button>().image = timeButton.AddComponent<Image>();
                    timeButton.GetComponent<Button>().onClick.AddListener(() => verbTime.OnClickTime(time));
                }
            }
            if (challenge is Challenge_LIN_VIS_Noun_Gender nounGender)
            {
                // The phrase, named after its answer, takes the pills dropped on it with its own collider; a pill is dragged.
                UnityEngine.Object.DestroyImmediate(nounGender.boxColPhrase.gameObject);
                nounGender.boxColPhrase = nounGender.phraseText.gameObject.AddComponent<BoxCollider2D>();
                Dragged(nounGender.pill.GetComponent<Noun_Gender_Option>(), nameof(PillClicked), nameof(Checked));
                // The pills, each with its text filling it, are made in the grid that places them as they come (:298-328), below the
                // phrase and its card (a place the repository does not name).
                nounGender.gridLayouts = new[] { nounGender.pill.transform.parent.gameObject.AddComponent<GridLayoutGroup>() };
                ((RectTransform)nounGender.pill.transform.parent).anchoredPosition = new Vector2(0, -150);
                Stretched(nounGender.pill.transform.GetChild(0));
            }
            if (challenge is Challenge_LIN_VIS_Order_Words_1 orderWords)
            {
                // A word's slot is its own drop area (named after its word as it is set); the dragged word, filling its cell, with
                // its text, meets it with its own collider; the words lie below the phrase (a place the repository does not name).
                ((RectTransform)orderWords.optionContainer).anchoredPosition = new Vector2(0, -150);
                OwnCollider(orderWords.phraseWordPrefab.GetComponent<Order_Words_Slot>(), "boxCollider2");
                var orderWord = orderWords.phraseWordDragPrefab.GetComponentInChildren<Order_Words_Drag_B>(true);
                OwnCollider(orderWord, "boxCollider2");
                orderWord.texts = new[] { Stretched(Child(Stretched(orderWord).gameObject, "Text").AddComponent<Text>()) };
                Dragged(orderWord, nameof(Picked), nameof(Dropped));
            }
            // The completed phrases' options are dragged, each filling its handle (which the option sizes, CWCR_Opt.cs:36-40), in a
            // row below the phrases (a place the repository does not name).
            if (challenge is Challenge_LIN_VIS_Complete_Word_CR_1 phrases)
            {
                Dragged(Stretched(phrases.optionPrefab.GetComponentInChildren<CWCR_Opt>(true)));
                ((RectTransform)phrases.optionPrefab.parent).anchoredPosition = new Vector2(0, -150);
            }
            // The hiatus words' pills each give the challenge the pill touched.
            if (challenge is Challenge_LIN_VIS_Identify_Hiatus_Words hiatus)
                hiatus.prefabPill.GetComponent<Button>().onClick.AddListener(Listener(hiatus.prefabPill.transform, nameof(HiatusTouched)));
            // The Fl words' answer cards.
            if (challenge is Challenge_LIN_VIS_Read_Words_Fl_1 fl) fl.cards = Cards(roots[0], 2);
            // The F words' colour (white), as a colour and as the hex its syllables' rich text takes.
            if (challenge is Challenge_LIN_VIS_Read_Words_F_1 readF) { readF.colors = new Color32[] { Color.white }; readF.hexColors = new[] { "FFFFFF" }; }
            // The right and wrong answer's sounds of the J and RR words, the article's pictures and the Fl words (blank clips).
            if (challenge is Challenge_LIN_VIS_Select_Words_J_1 || challenge is Challenge_LIN_VIS_Select_Words_RR_1
                || challenge is Challenge_LIN_VIS_Select_Image_Article_1 || challenge is Challenge_LIN_VIS_Read_Words_Fl_1)
            {
                ((AudioSource)Get(challenge, "rightAudio")).clip = new AudioClip { name = "card_success" };
                ((AudioSource)Get(challenge, "wrongAudio")).clip = new AudioClip { name = "card_wrong" };
            }
            // The volumes' and visual patterns' sounds of a right and of a wrong answer (blank clips); their check mark, error mark
            // and finish button fade each on its own, hidden until shown (the finish button after the last level).
            if (challenge is Challenge_VIS_KIN_Identify_Volumes_1 || challenge is VIS_KIN_Identify_Patterns_1)
            {
                foreach (var mark in new[] { "checkmark", "errormark", "nextButtonFading" })
                    Hidden(OwnFading(challenge, roots[0], mark).gameObject.AddComponent<CanvasGroup>());
                // Its groups of three, four and six buttons wait hidden until a level shows one, each a row of its buttons below
                // the picture (a place the repository does not name).
                foreach (var group in new[] { "threeButtonsValues", "fourButtonsValues", "sixButtonsValues" }.Select(g => ((GameObject)Get(challenge, g)).transform))
                {
                    for (int i = 0; i < group.childCount; i++) group.GetChild(i).localPosition = new Vector3(110 * i - 55 * (group.childCount - 1), -150, 0);
                    group.gameObject.SetActive(false);
                }
                ((AudioSource)Get(challenge, "rightAudio")).clip = new AudioClip { name = "card_success" };
                ((AudioSource)Get(challenge, "wrongAudio")).clip = new AudioClip { name = "card_wrong" };
            }
            // The step drawing's number cards' looks (blank art) and its sounds of a right and of a wrong number (blank clips).
            if (challenge is Challenge_VIS_MAT_Step_Drawing_1 stepDrawing)
            {
                stepDrawing.numberCardVariations = Sprites(1).ToArray();
                // Its number cards' grid lies below the shape they count the sides of (a place the repository does not name), each
                // card's number filling it.
                ((RectTransform)stepDrawing.numberCardsContainer).anchoredPosition = new Vector2(0, -200);
                Stretched(stepDrawing.numberCardPrefab.GetComponentInChildren<Text>(true));
                stepDrawing.rightAudio.clip = new AudioClip { name = "card_success" };
                stepDrawing.wrongAudio.clip = new AudioClip { name = "card_wrong" };
            }
            // The clay's buttons' sounds (blank clips): the start's and a step's; its finish window's button, which opens the
            // model's AR view (UICalbenixWindowsFinish.OnArButtonPress), has the scene's label: AR.
            if (challenge is Challenge_KIN_VIS_Modeling_Clay_1 clay)
            {
                clay.audioClips = new List<AudioClip> { new AudioClip { name = "button_start" }, new AudioClip { name = "button_step" } };
                clay.windowsFinish.rectButton.GetComponentInChildren<Text>(true).text = "AR";
            }
            // The 3D colouring's AR view, its picture in it, waits hidden until the scan shows it (DisplayARView).
            if (challenge is Challenge_VIS_NAT_3D_Coloring_1 colouring3D)
            {
                colouring3D.viewAR.imgObject.transform.SetParent(colouring3D.viewAR.canvasGroup.transform, false);
                Hidden(colouring3D.viewAR.canvasGroup);
            }
            // The pets' feeding: its pet and its feeding world are the code's to make (the scene leaves them unset).
            if (challenge is Challenge_VIS_NAT_Feed_Pet_1 feed)
            {
                UnityEngine.Object.DestroyImmediate(feed.obj3dPet.gameObject);
                UnityEngine.Object.DestroyImmediate(feed.m_feedPetWorld.gameObject);
                feed.obj3dPet = null;
                feed.m_feedPetWorld = null;
                // Its 3D camera is the scene's main camera, which the bag's and ball's drags go through; it stands back from the
                // world (made at the origin) and a little above it, looking on: a place the repository does not name.
                feed.camera3D.tag = "MainCamera";
                feed.camera3D.transform.position = new Vector3(0, 0.5f, -1.5f);
                // Its foods are lined up as the dogs' container lines its dogs, each a food's box (Feed_Pet_Food_Option.cs:16) apart.
                var foods = feed.containerFoods.gameObject.AddComponent<LayoutGroup3D>();
                (foods.ElementDimensions, foods.Spacing) = (Vector3.one * 0.1f, 0.1f);
            }
            // The cognates' boxes in a row, a unit box each, half a unit apart, ahead of the 3D camera and below it; the face parts'
            // boy ahead of it, behind the indicator's depth (1, Challenge_LIN_VIS_Face_Parts_1.cs:161): where the repository does not say.
            if (challenge is Challenge_LIN_VIS_Apply_Cognates_1 cognates)
            {
                cognates.containerBoxes.gameObject.AddComponent<LayoutGroup3D>().Spacing = 0.5f;
                cognates.containerBoxes.position = challenge.camera3D.transform.position + new Vector3(0, -1, 6);
            }
            if (challenge is Challenge_LIN_VIS_Face_Parts_1 faceParts) faceParts.bodyContainer.position = challenge.camera3D.transform.position + new Vector3(0, 0, 1.2f);
            // The colour mixer's minigame shapes move about the origin, within a canvas's width and height over 100
            // (VIS_MAT_MovingObj.cs:34-35): its 3D camera stands back (where the repository does not say) so a full-screen
            // canvas's area shows whole.
            if (challenge is Challenge_VIS_MAT_Color_Mixer mixer)
            {
                challenge.camera3D.transform.position = new Vector3(0, 0, -20);
                // Its buckets' row lies below its texts (a place the repository does not name).
                ((RectTransform)mixer.uiBucketContainer).anchoredPosition = new Vector2(0, -200);
            }
            // The adoption walks its 3D camera (which it puts at the start spot, Challenge_VIS_NAT_Home_Adopt_1.cs:302-305) with the
            // joystick; the lost pets' spots stand around the start spot, 10 away, 60 degrees apart (places the repository does not name).
            if (challenge is Challenge_VIS_NAT_Home_Adopt_1 adoption)
            {
                challenge.camera3D.AddComponent<CharacterController>();
                var walker = challenge.camera3D.AddComponent<VIS_NAT_Home_Adopt_Camera>();
                walker.joystick = adoption.cameraPet.joystick;
                UnityEngine.Object.DestroyImmediate(adoption.cameraPet.gameObject);
                adoption.cameraPet = walker;
                for (int spot = 0; spot < adoption.petLocations.childCount; spot++)
                    adoption.petLocations.GetChild(spot).position = Quaternion.Euler(0, 60 * spot, 0) * new Vector3(0, 0, 10);
            }
            // The bath's 3D camera stands back from its pet (in its container at the origin) as the feeding's does.
            if (challenge is Challenge_INTER_NAT_Home_Shower_1) challenge.camera3D.transform.position = new Vector3(0, 0.5f, -1.5f);
            // The vet's part names are dragged: let go, each is judged where it lies.
            // Their grid lies below the pet's parts' boxes (a place the repository does not name), each name's text filling it.
            if (challenge is Challenge_VIS_NAT_Pet_Take_Care_1 vet)
            {
                vet.prefabDrag.GetComponent<UniversalDragNDrop>().onUp.AddListener(Listener<UniversalDragNDrop>(vet.prefabDrag.GetComponent<VIS_NAT_Pet_Take_Care_Drag>(), nameof(PetPartDropped)));
                ((RectTransform)vet.glgDragOptions.transform).anchoredPosition = new Vector2(0, -200);
                Stretched(vet.prefabDrag.GetComponentInChildren<Text>(true));
            }
            // The J and RR words' answer cards, each with its word.
            if (challenge is Challenge_LIN_VIS_Select_Words_J_1 j) j.cardTexts = (j.cards = Cards(roots[0], 2)).Select(c => c.GetComponentInChildren<Text>(true)).ToArray();
            if (challenge is Challenge_LIN_VIS_Select_Words_RR_1 rr) rr.cardTexts = (rr.cards = Cards(roots[0], 2)).Select(c => c.GetComponentInChildren<Text>(true)).ToArray();
            // The article's picture cards, two in each level's container (shown when its level comes).
            if (challenge is Challenge_LIN_VIS_Select_Image_Article_1 article)
                article.containersPerLevel = Enumerable.Range(0, 3).Select(i => { var level = Child(roots[0], "Level" + i); Cards(level, 2); level.SetActive(i == 0); return level.transform; }).ToArray();
            // The singular and plural words: each dragged word fills its option and shows its text and is dragged, its press and
            // release heard by it; the boxes, their names filling them, lie below the words (a place the repository does not name),
            // which are drawn over them.
            if (challenge is Challenge_LIN_VIS_Words_Singular_Plural_1 numbers)
            {
                foreach (var word in new[] { numbers.prefabOption, numbers.prefabOption2 }.Select(o => o.GetComponentInChildren<WSP_Opt>(true)))
                {
                    word.uiText = new[] { Stretched(Child(Stretched(word).gameObject, "Text").AddComponent<Text>()) };
                    Dragged(word);
                }
                Stretched(numbers.prefabBox.GetComponent<WSP_Box>().uiText);
                ((RectTransform)numbers.prefabBox.parent).anchoredPosition = new Vector2(0, -150);
                numbers.prefabOption.parent.SetAsLastSibling();
            }
            // The CL words' syllables: each fills its option, shows its text and is dragged, its press and release heard by it.
            if (challenge is Challenge_LIN_VIS_Read_Words_CL_1 cl)
            {
                var syllable = cl.prefabOptions.GetComponentInChildren<RWCL_Opt>(true);
                syllable.uiText = new[] { Stretched(Child(Stretched(syllable).gameObject, "Text").AddComponent<Text>()) };
                Dragged(syllable);
            }
            // The gender words' pills are answered by a tap.
            if (challenge is Challenge_LIN_VIS_Use_Gender_Words_1 gender)
            {
                var pill = gender.prefabPill.GetComponent<UGW_Pill>();
                pill.GetComponent<Button>().onClick.AddListener(pill.OnPressCircle);
            }
            if (challenge is Challenge_LIN_VIS_Select_Demonstrative_Adjectives demonstrative)
            {
                // A picture card and a phrase pill answer with themselves when tapped; the typed adjective is checked as it is typed.
                foreach (var answer in new[] { demonstrative.prefabCard, demonstrative.prefabTextPill })
                    answer.GetComponent<Button>().onClick.AddListener(Listener(answer.transform, nameof(DemonstrativeTapped)));
                demonstrative.uiInput.onValueChanged.AddListener(_ => demonstrative.CheckInputField());
            }
            // The common and proper nouns' colour key: a button a kind of noun (kind 0, common; 1, proper), each of its own colour,
            // that picks the colour the selection marks.
            if (challenge is Challenge_LIN_VIS_Recognize_Common_Proper_Nouns_1 commonProper)
                for (int i = 0; i < commonProper.buttons.Length; i++)
                {
                    int kind = i;
                    commonProper.buttons[i].transform.Find("Color").GetComponent<Image>().color = i == 0 ? Color.blue : Color.red;
                    commonProper.buttons[i].GetComponent<Button>().onClick.AddListener(() => commonProper.SelectMode(kind));
                    // Side by side below the text (the repository names no place).
                    ((RectTransform)commonProper.buttons[i].transform).anchoredPosition = new Vector2(i * 200 - 100, -300);
                }
            if (challenge is Challenge_LIN_VIS_Order_Words_Sentence_1 sentence)
            {
                // A slot (named after its word) and a word tile each take their trigger on their own collider; the tile fills its cell,
                // shows its word and is dragged, its drag and drop heard by it; the tiles lie below the phrase (a place the repository
                // does not name).
                ((RectTransform)sentence.optionContainer).anchoredPosition = new Vector2(0, -150);
                var slot = sentence.phraseWordPrefab.GetComponent<Order_Words_Slot>();
                slot.boxCollider2 = OwnCollider(slot, slot.boxCollider2);
                var tile = sentence.phraseWordDragPrefab.GetComponentInChildren<Order_Words_Drag>(true);
                tile.boxCollider2 = OwnCollider(tile, tile.boxCollider2);
                tile.texts = new[] { Stretched(Child(Stretched(tile).gameObject, "Text").AddComponent<Text>()) };
                Dragged(tile, nameof(Picked), nameof(Dropped));
            }
            if (challenge is Challenge_LIN_VIS_Sort_Alpha sort)
            {
                // A word shows its name on its text (its first child, filling it), has met no drop box yet, and is dragged: picked, then
                // validated where it is let go.
                var word = sort.prefabOption.GetComponent<Sort_Alpha_Option>();
                UnityEngine.Object.DestroyImmediate(word.text.gameObject);
                word.text = Stretched(sort.prefabOption.transform.GetChild(0).GetComponent<Text>());
                UnityEngine.Object.DestroyImmediate(word.obj.gameObject);
                word.obj = null;
                Dragged(word, nameof(PickedWord), nameof(Validated));
            }
            if (challenge is Challenge_LIN_VIS_Replace_Subject_Personal_Pronoun pronoun)
            {
                // A pronoun button answers with itself when tapped; a dragged pronoun is heard as it is picked up and validated where
                // it is let go.
                pronoun.prefab.GetComponent<Button>().onClick.AddListener(Listener(pronoun.prefab.transform, nameof(PronounTapped)));
                var piece = pronoun.pieceDrag.GetComponent<UniversalDragNDrop>();
                piece.onDown.AddListener(Listener<UniversalDragNDrop>(piece, nameof(PronounPicked)));
                piece.onUp.AddListener(pronoun.ValidateDrag);
                // The typed pronoun is checked as its field's edit ends (the keyboard's Done).
                UnityEditor.Events.UnityEventTools.AddVoidPersistentListener(pronoun.uiInput.onEndEdit, pronoun.ValidateTextInput);
                // The dragged pronouns, each 40 by 20 with its text filling it, lie in a row below the phrase (a place and size the
                // repository does not name).
                pronoun.pieceDrag.transform.parent.gameObject.AddComponent<HorizontalLayoutGroup>();
                ((RectTransform)pronoun.pieceDrag.transform.parent).anchoredPosition = new Vector2(0, -150);
                ((RectTransform)pronoun.pieceDrag.transform).sizeDelta = new Vector2(40, 20);
                Stretched(pronoun.pieceDrag.transform.GetChild(0));
            }
            // An adjective's or product's button answers with itself when tapped.
            if (challenge is Challenge_LIN_VIS_Use_Qualifying_Adjectives_Correctly adjectivesUse)
                adjectivesUse.prefab.GetComponent<Button>().onClick.AddListener(Listener(adjectivesUse.prefab.transform, nameof(AdjectiveTapped)));
            // The read-and-select words' option answers with itself when tapped.
            if (challenge is Challenge_LIN_KIN_Read_Understand_Select_1 readSelect)
                readSelect.prefabOption.GetComponent<Button>().onClick.AddListener(Listener(readSelect.prefabOption, nameof(ReadOptionTapped)));
            // The GL words: each fills its option, shows its text and is dragged, its press and release heard by it; they lie below
            // the picture (a place the repository does not name).
            if (challenge is Challenge_LIN_VIS_Read_Words_GL_1 gl)
            {
                ((RectTransform)gl.prefabOption.parent).anchoredPosition = new Vector2(0, -150);
                var glWord = gl.prefabOption.GetComponentInChildren<LVRW_GL_Opt>(true);
                glWord.uiTexts = new[] { Stretched(Child(Stretched(glWord).gameObject, "Text").AddComponent<Text>()) };
                Dragged(glWord);
            }
            if (challenge is Challenge_LIN_VIS_Read_Description_Word_1 description)
            {
                // A description (named after its word) takes the dropped card on its own collider; a card, its picture and text filling
                // it, is dragged, its drag and drop heard by it.
                foreach (var phrase in new[] { description.rdp1, description.rdp2 }) phrase.bc2D = OwnCollider(phrase, phrase.bc2D);
                Dragged(description.card.GetComponent<Read_Description_Drag>(), nameof(Picked), nameof(Dropped));
                Filled(description.card.GetComponent<Read_Description_Drag>());
            }
            if (challenge is Challenge_LIN_VIS_Recognize_Strong_Soft_R_1 rWords)
            {
                // The three words side by side, each coloured on its drawing (its image) with a pen a tenth of its size; the strong
                // button's colour is red and the soft one's blue, as the instruction names them, each picked with a tap.
                foreach (var canvas in rWords.textCanvas)
                {
                    canvas.transform.localPosition = new Vector3((System.Array.IndexOf(rWords.textCanvas, canvas) - 1) * 150, 0, 0);
                    canvas.imageView = canvas.GetComponent<RawImage>();
                    canvas.penThickness = 0.1f;
                    canvas.penColor = Color.white;
                }
                rWords.buttonStrong.transform.Find("Color").GetComponent<Image>().color = Color.red;
                rWords.buttonWeak.transform.Find("Color").GetComponent<Image>().color = Color.blue;
                rWords.buttonStrong.GetComponent<Button>().onClick.AddListener(rWords.OnStrongSelect);
                rWords.buttonWeak.GetComponent<Button>().onClick.AddListener(rWords.OnWeakSelect);
            }
            // The room's place to order (the shelf, which the code names): what the camera looks at (its target the second
            // child, before the shelf and over it, where the repository does not say), three slots over it and three under
            // it, each side's slots in that side's drop area, a unit apart along the shelf (its drop box's long side,
            // Challenge_LIN_VIS_Position_Objects_1.cs:331), the upper area a unit and a half above the lower.
            if (challenge is Challenge_LIN_VIS_Position_Objects_1 position)
            {
                var place = Child(roots[0], "shelf");
                var look = Child(place, "LookAt");
                foreach (var point in new[] { "Look", "Camera" }) Child(look, point);
                look.transform.localPosition = new Vector3(0, 0.75f, 0);
                look.transform.GetChild(1).localPosition = new Vector3(-4, 2, 0);
                // Its 3D camera is the scene's main one, through which an object is dragged and dropped.
                challenge.camera3D.tag = "MainCamera";
                position.places = new List<Challenge_LIN_VIS_Position_Objects_1.Place> { new Challenge_LIN_VIS_Position_Objects_1.Place {
                    id = "shelf", lookAtLocation = look.transform, over = Slots(Child(place, "Over"), 3), under = Slots(Child(place, "Under"), 3) } };
                position.places[0].over[0].parent.localPosition = new Vector3(0, 1.5f, 0);
                foreach (var slot in position.places[0].over.Concat(position.places[0].under)) slot.localPosition = new Vector3(0, 0, slot.GetSiblingIndex() - 1);
            }
            // The build-words challenge's syllables take a touch; its slots notice a dragged syllable entering and leaving; its
            // letters are drawn in black; its right and wrong sounds (blank).
            if (challenge is Challenge_LIN_VIS_Build_Words_Syllables_1 build)
            {
                build.lettersColor = Color.black;
                build.rightAudio.clip = new AudioClip { name = "card_success" };
                build.wrongAudio.clip = new AudioClip { name = "card_wrong" };
                // The dragged syllable follows the finger and lets the slots under it be entered.
                build.draggedSyllable.GetComponent<Text>().raycastTarget = false;
                // Its syllables in a row below, its slots in a row above.
                foreach (var (row, y) in new[] { (build.sourceSyllablesContainer, -150), (build.destSyllablesContainer, 150) })
                {
                    row.AddComponent<HorizontalLayoutGroup>();
                    ((RectTransform)row.transform).anchoredPosition = new Vector2(-200, y);
                }
                foreach (var (template, events) in new[] { (build.srcSyllablePrefab, new[] { EventTriggerType.PointerDown }),
                                                           (build.dstSyllablePrefab, new[] { EventTriggerType.PointerEnter, EventTriggerType.PointerExit }) })
                    template.GetComponent<EventTrigger>().triggers.AddRange(events.Select(e => new EventTrigger.Entry { eventID = e }));
            }
            // The phonemic synthesis' pictures take a drag; the picture that follows the finger waits hidden; the question's picture
            // is above the target, the two answers' below it, left and right (places the repository does not name).
            if (challenge is Challenge_LIN_VIS_Phonemic_Synthesis_1 pictures)
            {
                pictures.imagePrefab.GetComponent<EventTrigger>().triggers.Add(new EventTrigger.Entry { eventID = EventTriggerType.Drag });
                pictures.upImage.gameObject.SetActive(false);
                foreach (var (place, x, y) in new[] { (pictures.imageQuestion, 0, 150), (pictures.imageLeft, -150, -150), (pictures.imageRight, 150, -150) }) place.anchoredPosition = new Vector2(x, y);
            }
            // The phonemic synthesis cards' boxes and number buttons take a drag; each row lies side by side, the numbers' below
            // the boxes, each box's glow and number's text its size (places the repository does not name).
            if (challenge is Challenge_LIN_VIS_Phonemic_Synthesis_Cards_1 synthesis)
            {
                foreach (var trigger in synthesis.squareContainer.GetComponentsInChildren<EventTrigger>(true).Concat(synthesis.numbersContainer.GetComponentsInChildren<EventTrigger>(true)))
                {
                    trigger.triggers.Add(new EventTrigger.Entry { eventID = EventTriggerType.Drag });
                    ((RectTransform)trigger.transform).anchoredPosition = new Vector2((trigger.transform.GetSiblingIndex() - 2) * 120, 0);
                    foreach (var part in trigger.GetComponentsInChildren<Graphic>(true).Where(g => g.gameObject != trigger.gameObject)) Stretched(part.rectTransform);
                }
                ((RectTransform)synthesis.numbersContainer.transform).anchoredPosition = new Vector2(0, -150);
            }
            if (challenge is Challenge_VIS_KIN_Master_Pieces_Calbenix_1 pieces) Drawing(pieces, pieces.Undo, pieces.Redo);
            // The first Master Pieces' windows serve it (the scene's challenge), not a Calbenix one of their own.
            if (challenge is Challenge_VIS_KIN_1_Master_Pieces first)
                foreach (var window in new Component[] { first.windowsProcess, first.windowsActivation })
                {
                    UnityEngine.Object.DestroyImmediate((Component)Get(window, "mainScript"));
                    Set(window, "mainScript", first);
                }
        }
        if (scene == "Story")
        {
            // The story's page text on its page view; its title text and picture (in a frame the code hides without one) on
            // its title view; and its page buttons.
            var story = roots[0].GetComponent<Story>();
            story.pageText = Child(story.pageView, "PageText").AddComponent<TMPro.TextMeshPro>();
            story.titleText = Child(story.titleView, "TitleText").AddComponent<TMPro.TextMeshPro>();
            story.titleImage.transform.SetParent(Child(story.titleView, "TitleImageFrame").transform, false);
            story.ui.imagePage.gameObject.AddComponent<RawImage>();
            foreach (var button in new[] { story.ui.buttonNext, story.ui.buttonBack, story.ui.buttonBegin })
                button.AddComponent<Button>().image = button.AddComponent<Image>();
            // "Begin" on the title page and "next" turn the page; "back" turns it back.
            story.ui.buttonBegin.GetComponent<Button>().onClick.AddListener(story.GoNextPage);
            story.ui.buttonNext.GetComponent<Button>().onClick.AddListener(story.GoNextPage);
            story.ui.buttonBack.GetComponent<Button>().onClick.AddListener(story.GoPrevPage);
            // The page turn's sound (blank), whose length the turn waits for.
            story.passPageSound.clip = new AudioClip { name = "PassPage" };
            // The story's own companion banner.
            Banner(story.bannerCompanion);
            StoryQuestions(story);
        }
        if (scene != "Main") return;
        var ui = roots.Select(r => r.GetComponent<UIController>()).FirstOrDefault(c => c != null);
        if (ui == null) return;
        // The AR controller with the marker sets, on its own object.
        var ar = new GameObject("PleIQARController");
        ar.SetActive(false);
        roots.Add(ar);
        var controller = Add(ar, "PleIQARController");
        Serialized(controller, 0);
        // The companion model shown in the hubs and experiences is animated, wears its accessories, speaks and turns its eyes
        // to what it looks at; it has its shadow and a body that holds what it wears.
        var model = ((PleIQARController)controller).companionPreprocessed;
        model.AddComponent<Animator>();
        Serialized(Add(model, "CompanionAccesoriesSwitcher"), 0);
        Serialized(Add(model, "Speak"), 0);
        Serialized(Add(model, "CompanionEyes"), 0);
        Child(model, "Companion_Shadow").AddComponent<MeshRenderer>();
        Child(Child(Child(model, "Companion_Container"), "Body_Controller"), "Body");
        Set(controller, "objVisualLoaderExp", Template("VisualLoaderExperience", "VisualLoaderHandler"));
        // The image targets, one for each marker of the marker list (a marker listed under two books is one target), each with its tracking handler.
        var markers = Resources.Load<TextAsset>(PleIQARController.TRACKABLES_RESOURCE);
        foreach (string name in Regex.Matches(markers?.text ?? "", "\"trackable\"\\s*:\\s*\"([^\"]+)\"").Select(m => m.Groups[1].Value).Distinct())
        {
            var target = new GameObject(name);
            target.SetActive(false);
            roots.Add(target);
            target.AddComponent<TrackableBehaviour>().TrackableName = name;
            Add(target, "PleIQTrackableEventHandler");
        }
        // The menu button sits first in the bottom-left bar; the test-access matrix has three rows.
        Child(ui.contMenuBottomLeft, "ButtonMenu");
        ui.matrixOptionRowsLayouts = Enumerable.Range(0, 3).Select(i => Child(ui.matrixOption, "Row" + i).AddComponent<HorizontalLayoutGroup>()).ToArray();
        // The flags of the three app languages (es, en, pt).
        ui.flagSpritesLanguage = Sprites(3);
        // The catalogue's cards: a tap on a card's face plays its activity (the blank cells that fill a row's end are copies
        // with no face).
        var windows = ui.uIWindowsAccessActivities;
        windows.cardActivityPhone = windows.cardActivityTablet = Template("CardActivity", "UIAccessActivityElement");
        var card = windows.cardActivityPhone.GetComponent<UIAccessActivityElement>();
        card.background.gameObject.AddComponent<Button>().onClick.AddListener(card.PlayAccess);
        // Each tab's grid lies in the tab's pane, which the tab shows and hides.
        foreach (var (grid, pane) in new[] { (windows.contentScrollActivities, windows.contentActivities), (windows.contentScrollBooks, windows.contentBooks),
                                             (windows.contentScrollExperiences, windows.contentExperiences), (windows.contentScrollResources, windows.contentResources) })
            grid.SetParent(pane, false);
        // The printable resources' cards: a tap opens the resource.
        windows.cardResourcePhone = windows.cardResourceTablet = Template("CardResource", "UIAccessResourceElement");
        windows.cardResourcePhone.AddComponent<Button>().onClick.AddListener(windows.cardResourcePhone.GetComponent<UIAccessResourceElement>().TouchSeeResource);
        // The experiences' cards: the picture downloads into the card's image; a tap tells where to scan the experience.
        windows.cardExperience = Template("CardExperience", "UIAccessExperienceElement", "imgDownload");
        var experience = windows.cardExperience.GetComponent<UIAccessExperienceElement>();
        experience.imgDownload.imageView = experience.imageTrackable;
        windows.cardExperience.AddComponent<Button>().onClick.AddListener(experience.TouchCard);
        // The shelf's title rows are texts; its cards: a tap picks the cubes or the book.
        var shelf = ui.gridShelf;
        foreach (var row in new[] { shelf.rowLineTitle, shelf.rowLineSubTitle, ui.gridPreview.rowLineTitle }) row.AddComponent<Text>();
        shelf.cardWelveLor = Template("CardCubes", "UIGridItemPleIQ");
        shelf.cardWelveLor.AddComponent<Button>().onClick.AddListener(shelf.cardWelveLor.GetComponent<UIGridItemPleIQ>().TouchItemPleIQ);
        shelf.cardCXBookVertical = shelf.cardCXBookHorizontal = shelf.cardCXBookSquare = Template("CardBook", "UIGridCoverCX", "imgDownload");
        shelf.cardCXBookVertical.AddComponent<Button>().onClick.AddListener(shelf.cardCXBookVertical.GetComponent<UIGridCoverCX>().TouchCover);
        // The code window and the catalogue's "where to find it" window show the book's cover.
        foreach (var book in new[] { shelf.uIWindowsCodeActivation.bookVertical, shelf.uIWindowsCodeActivation.bookHorizontal, windows.bookVertical, windows.bookHorizontal })
            Serialized(Add(book, "UIGridCoverCX"), 0);
        // Its "where to find the code" line is a text that is also a button.
        var whereFound = shelf.uIWindowsCodeActivation.textWhereFound.gameObject;
        whereFound.AddComponent<Text>();
        whereFound.AddComponent<Button>();
        // The idle reminder speaks from its own source, and its picture's mask is animated.
        ui.reminderTracking.gameObject.AddComponent<AudioSource>();
        ui.reminderTracking.maskVisualReminder.AddComponent<Animator>();
        // The AR-mode switch's icon is its button's image.
        ui.swichModeAR.buttonIcon.gameObject.AddComponent<Button>();
        // A scene's buttons and controls draw with an image of their own.
        foreach (var root in roots)
            foreach (var control in root.GetComponentsInChildren<Selectable>(true))
                if (control.image == null) control.image = control.gameObject.GetComponent<Image>() ?? control.gameObject.AddComponent<Image>();
    }

    /// <summary>
    /// What a challenge scene holds around its challenge: the canvas it plays on (taking touches through its raycaster), its
    /// sound sources and its 3D camera (turned back on after a level's celebration); and, as a root of their own, the
    /// preprocessed objects, the companion first, that a level's celebration borrows and gives back.
    /// </summary>
    public static GameObject ChallengeParts(Challenge challenge)
    {
        var root = challenge.gameObject;
        if (root.GetComponent<RectTransform>() == null) root.AddComponent<RectTransform>();
        root.AddComponent<Canvas>();
        root.AddComponent<GraphicRaycaster>();
        root.AddComponent<CanvasGroup>();
        challenge.sounds = new[] { root.AddComponent<AudioSource>() };
        if (challenge.camera3D != null && challenge.camera3D.GetComponent<Camera>() == null) challenge.camera3D.AddComponent<Camera>();
        // The companion camera field names the 3D camera (Challenge.ActiveCameraLightsSecundary), not a camera of its own.
        if (challenge.camComp != null) UnityEngine.Object.DestroyImmediate(challenge.camComp.gameObject);
        challenge.camComp = challenge.camera3D != null ? challenge.camera3D.GetComponent<Camera>() : null;
        var preprocessed = new GameObject("ObjectsPreprocessed");
        Child(preprocessed, "Companion").SetActive(false);
        return preprocessed;
    }

    // What the objects of a challenge's scene carry besides what its fields give, by the challenge's class: parts as in
    // BundleParts, each path from the object a field of the challenge holds (no path: the challenge's own object;
    // "^Name": a holder of that name put between the object and its parent; "..": the parent; "=field": the prefab the
    // field holds; "field[N]": an array field of N objects; "inactive": a template that waits hidden).
    static readonly Dictionary<string, string> ChallengeObjects = new Dictionary<string, string>
    {
        ["Challenge_NAT_VIS_Sources_Energy_p2_1"] = "iconsButtonsContainer: CanvasGroup; " + string.Concat(Enumerable.Range(0, 5).Select(i => $"energyIcon/Power/Part{i}: Image; ")) +
            "energyIcon: Button ButtonEnergyIcon; plantIcon: CircleCollider2D Button ButtonPlantIcon; dropTarget: CircleCollider2D",
        ["Challenge_LIN_VIS_Information_Integration_Cards_1"] = "rectPhraseIcon: Image; uiCardWord/^CardWord: Button; uiCardSyl/^CardSyl: Button; wordsDrop/Words: BoxCollider2D; m_glgDropZone/Syl: BoxCollider2D",
        ["Challenge_LIN_VIS_Noun_Gender"] = "sounds[2]; pill: inactive; pill/Text: Text; pill: BoxCollider2D Noun_Gender_Option; cards[1]; cards0: Image",
        ["Challenge_LIN_VIS_Order_Words_1"] = "phraseContainer: GridLayoutGroup; optionContainer: GridLayoutGroup; =phraseWordPrefab: Order_Words_Slot; =phraseWordDragPrefab/DRAG: Order_Words_Drag_B",
        ["Challenge_LIN_VIS_Order_Words_Sentence_1"] = "phraseContainer: GridLayoutGroup; optionContainer: GridLayoutGroup; =phraseWordPrefab: Order_Words_Slot; =phraseWordDragPrefab/DRAG: Order_Words_Drag",
        ["Challenge_LIN_VIS_Phonemic_Integration_1"] = "rectOptionsContainer: GridLayoutGroup CanvasGroup; rectGusContainer: GridLayoutGroup CanvasGroup; rawImageGus: Button; cam3D/Gus; =cardPrefab: ChallengeCard Animator",
        // The positions-syllable challenges' worm in its holder, and their celebration companion: FSC45's mode hides the worm's
        // holder and shows a copy of the companion beside the word (Challenge_LIN_VIS_Positions_Syllable_1.cs:582-587).
        ["Challenge_LIN_VIS_Positions_Syllable_1"] = "wormObject/^Worm; companionLevelCompleted: Animator CompanionAccesoriesSwitcher Speak Companion_In_Canvas",
        ["Challenge_LIN_VIS_Position_Objects_1"] = "placeIndicator: HorizontalLayoutGroup CanvasGroup; sounds[2]; dropBox: MeshRenderer BoxCollider",
        ["Challenge_LIN_VIS_Read_Description_Word_1"] = "card: inactive BoxCollider2D UniversalDragNDrop Read_Description_Drag; card/^Cards: GridLayoutGroup",
        ["Challenge_LIN_VIS_Read_Words_Fl_1"] = "image: AudioSource InteractiveElement",
        ["Challenge_LIN_VIS_Select_Words_J_1"] = "image: AudioSource",
        ["Challenge_LIN_VIS_Select_Image_Article_1"] = "text: AudioSource InteractiveElement; cardPrefab: inactive",
        ["Challenge_LIN_VIS_Read_Words_1"] = "cardsContainer: GridLayoutGroup; =cardPrefab: ChallengeCard Animator",
        // The clay's tutorial's start button (its icon) and its finish window's button (its text).
        ["Challenge_KIN_VIS_Modeling_Clay_1"] = "viewTutorial/btnStart/Icon: Image; windowsFinish/rectButton/Text: Text",
        // The step drawing's object's picture, its shape (its picture and name) and number card (a card with its number), laid out by the cards' grid.
        ["Challenge_VIS_MAT_Step_Drawing_1"] = "imageViewImage: Image; =shapeViewPrefab/ImageObject: Image; =shapeViewPrefab/Name: Text; =numberCardPrefab: ChallengeCard Animator; " +
            "=numberCardPrefab/Number: Text; numberCardsContainer: StaticGridLayout",
        ["Challenge_LIN_VIS_Read_Words_DR_1"] = ": VerticalLayoutGroup; prefabBlock: inactive LVRW_DR1_Block; prefabBlock/..: VerticalLayoutGroup; prefabBlock/btnTrue: Image; prefabBlock/btnTrue/Text: Text; prefabBlock/btnFalse: Image; prefabBlock/btnFalse/Text: Text; prefabBlock/top: HorizontalLayoutGroup; prefabBlock/uiTextPhrase: BoxCollider2D Button",
        ["Challenge_LIN_VIS_Read_Words_F_1"] = "containerOptions: GridLayoutGroup; containerDropZone: GridLayoutGroup",
        ["Challenge_LIN_VIS_Read_Words_GL_1"] = "prefabOption: inactive; prefabOption/^Options: GridLayoutGroup; uiImageCard/^Card: GridLayoutGroup; prefabDrop: BoxCollider2D; prefabOption/Opt: BoxCollider2D UniversalDragNDrop LVRW_GL_Opt",
        ["Challenge_LIN_VIS_Recognize_Words_1"] = "cardsContainer: GridLayoutGroup CanvasGroup; =cardPrefab: ChallengeCard Animator",
        ["Challenge_LIN_VIS_Same_Final_Syllable_1"] = "rectOptionsContainer: GridLayoutGroup CanvasGroup; rawGusContainer: CanvasGroup Button; =cardPrefab: ChallengeCard Animator",
        ["Challenge_LIN_VIS_Vocal_Medial_Final_Filling_1"] = "rectOptions: GridLayoutGroup; rectVowels: GridLayoutGroup; raw3D/^Experience: GridLayoutGroup; raw3D: Button",
        ["Challenge_LIN_VIS_Manipulation_Integration_Syllabic_1"] = "rectOptionsFirstContainer: GridLayoutGroup; rectPiecesFirstContainer: GridLayoutGroup; rectOptionsSecondContainer: GridLayoutGroup; cgDropZone: GridLayoutGroup; =cardPrefab: ChallengeCard Animator; dropZone: BoxCollider2D Image",
        ["Challenge_LIN_VIS_Manipulation_Sylabic_1"] = "rectOptionsContainer: GridLayoutGroup CanvasGroup; =cardPrefab: ChallengeCard Animator",
        ["Challenge_LIN_VIS_Objects_Syllables_1"] = "rectOptionsContainer: GridLayoutGroup; =cardPrefab: ChallengeCard Animator",
        ["Challenge_LIN_VIS_Phonemic_Analysis_1"] = "m_gridLayoutGroupCards: CanvasGroup; m_gridLayoutGroupOptions: CanvasGroup; m_gridLayoutGroupDropZone: CanvasGroup; m_gridLayoutGroupDropZone/drop_area: BoxCollider2D; =cardPrefab: ChallengeCard Animator; =letterPrefab: BoxCollider2D SimpleCharCard; =letterPrefab/m_background: Shadow",
        ["Challenge_LIN_VIS_Sound_Consonantal_Cards_1"] = "m_glgExperience: CanvasGroup; m_hlgBoxSyllables: CanvasGroup; m_hlgBoxSounds: CanvasGroup; m_glgDropZone: CanvasGroup; m_glgDropZone/syllable: BoxCollider2D; m_glgDropZone/letter: BoxCollider2D; m_glgOptions: CanvasGroup",
        ["Challenge_LIN_VIS_Vowel_Sequence_1"] = "rectOptionsContainer: GridLayoutGroup CanvasGroup; raw3DTop/^Top: GridLayoutGroup; raw3DBottom/^Bottom: GridLayoutGroup; =cardPrefab: ChallengeCard Animator; =letterPrefab: Text Count_Syllables_Letter",
        ["Challenge_LIN_VIS_Initial_Consonant_Timer_1"] = "rectOptionsContainer: GridLayoutGroup CanvasGroup; clockLayout: CanvasGroup; =cardPrefab: ChallengeCard Animator",
        ["Challenge_LIN_VIS_Recognize_Strong_Soft_R_1"] = "buttonStrong: Image Button; buttonStrong/Color: Image; buttonWeak: Image Button; buttonWeak/Color: Image; textCanvas[3]; textImages[3]; images[3]" +
            string.Concat(Enumerable.Range(0, 3).Select(i => $"; textCanvas{i}: RawImage AspectRatioFitter; textCanvas{i}/Checkmark: inactive Image; textCanvas{i}/X: inactive Image; images{i}: AudioSource")),
        ["Challenge_LIN_VIS_Recognize_Strong_Soft_R_2"] = "containerOptions: GridLayoutGroup; containerDropZone: GridLayoutGroup; sounds[2]",
        ["Challenge_LIN_VIS_Recognize_Synonym_1"] = "optionPrefab: inactive Button LIN_VIS_Recognize_Synonym_Opt; optionPrefab/^Options: HorizontalLayoutGroup; centerImage: Image",
        ["Challenge_LIN_VIS_Recognize_Words_Number_Syllables_1"] = "containerOptions: GridLayoutGroup; containerDropZone: GridLayoutGroup",
        ["Challenge_LIN_VIS_Stories_FSC_1"] = "sounds[4]",
        ["Challenge_LIN_KIN_Discover_Words_Start_Letter_1"] = "markRT: UI.ProceduralImage.ProceduralImage",
        ["Challenge_LIN_VIS_Interrog_Phrases_1"] = "buttons[1]; buttons0: Image; buttons0/Color: Image",
        ["Challenge_LIN_VIS_Recognize_Common_Proper_Nouns_1"] = "buttons[2]; buttons0: Image Button; buttons0/Color: Image; buttons1: Image Button; buttons1/Color: Image",
        ["Challenge_LIN_VIS_Select_Element_Group_1"] = "cardsContainer: GridLayoutGroup; =cardPrefab: ChallengeCard Animator",
        ["Challenge_LIN_VIS_Underline_Word_1"] = "phraseContainer: CanvasGroup HorizontalLayoutGroup; =prefabText: Text UnderlineMark",
        ["Challenge_LIN_VIS_Use_Gender_Words_1"] = "containerOptions: GridLayoutGroup; containerDropZone: GridLayoutGroup; prefabPill: inactive UI.Image UI.Button UGW_Pill",
        ["Challenge_LIN_VIS_Vocabulary_Professions_1"] = "prefabOption: inactive Image Button; prefabOption/^Options: HorizontalLayoutGroup; imageCard: Image",
        ["Challenge_LIN_VIS_Words_Singular_Plural_1"] = "prefabOption/^Options: GridLayoutGroup; prefabOption2/^Options2: HorizontalLayoutGroup; prefabBox/^Boxes: GridLayoutGroup; uiTextPhrase: BoxCollider2D; activityParts[3]; " +
            "prefabOption/DragOpt: Image BoxCollider2D WSP_Opt; prefabOption/DragOpt/..: inactive; prefabOption2/DragOpt: Image BoxCollider2D WSP_Opt; prefabOption2/DragOpt/..: inactive; " +
            "prefabBox: Image BoxCollider2D WSP_Box; prefabBox/uiText/..: inactive",
        ["Challenge_LIN_VIS_Sort_Alpha"] = "sounds[2]; prefabDropBox: inactive; prefabDropBox/^DropBoxes: GridLayoutGroup; prefabDropBox/Text: Text; prefabDropBox/Icon/Image: Image; prefabDropBox: GridLayoutGroup BoxCollider2D; " +
            "prefabOption: inactive; prefabOption/^Options: GridLayoutGroup; prefabOption: BoxCollider2D; prefabOption/Text: Text; prefabOption: Image Sort_Alpha_Option",
        ["Challenge_LIN_VIS_Phonemic_Synthesis_Cards_1"] = "objectContainer: AudioSource" + string.Concat(Enumerable.Range(0, 5).Select(i => $"; squareContainer/Part{i}: Image EventTrigger; " +
            $"squareContainer/Part{i}/glow: Image; numbersContainer/Part{i}: AudioSource EventTrigger; numbersContainer/Part{i}/Text: Text; numbersContainer/Part{i}/checkmark")),
        ["Challenge_LIN_VIS_Phonemic_Synthesis_1"] = "=imagePrefab: Image AudioSource EventTrigger InteractiveElement; =imagePrefab/check_mark: inactive",
        ["Challenge_LIN_VIS_Coloring_Syllables_2"] = "=colorItemPrefab: Image AudioSource InteractiveElement; =colorItemPrefab/Text: Text; fillView: AnimatedScaleHL",
        ["Challenge_LIN_VIS_Riddle_1"] = "sounds[2]; companion: Animator CompanionAccesoriesSwitcher Speak Companion_In_Canvas; prefabOption: inactive Image Button; prefabOption/Check: inactive Image",
        ["Challenge_LIN_VIS_Use_Qualifying_Adjectives_Correctly"] = "sounds[2]; prefab: inactive Image Button; prefab/Image: Image; prefab/Text: Text; uiPlayer/Image: Image; uiPlayer/Text: Text",
        ["Challenge_LIN_VIS_Vowel_Sequence_Cards_1"] = "=prefabCardFilled: UILetterPiece; =prefabCardEmpty: UILetterPieceEmpty",
        ["Challenge_LIN_VIS_Select_Demonstrative_Adjectives"] = "levels[3]; prefabCard: inactive Image Button; prefabTextPill: inactive Button; prefabTextPill/Text: Text",
        ["Challenge_LIN_VIS_Replace_Subject_Personal_Pronoun"] = "levels[3]; prefab: inactive Image Button; prefab/Text: Text; pieceDrag: inactive Image BoxCollider2D UniversalDragNDrop; pieceDrag/Text: Text; " +
            "pieceLeft: Image BoxCollider2D; pieceLeft/Text: Text; pieceRight/Text: Text; pieceLeft2: Image; pieceLeft2/Text: Text; pieceRight2/Text: Text",
        ["Challenge_LIN_KIN_Classify_Words_Syllables_1"] = "containerOptions: GridLayoutGroup; containerDropZone: GridLayoutGroup",
        ["Challenge_LIN_VIS_Body_Parts_1"] = "bodyPartsUI: GridLayoutGroup CanvasGroup; optionsContainer: GridLayoutGroup; sounds[2]" + string.Concat(new[] { "leg", "foot", "knee", "elbow", "wrist", "ankle", "thumb", "chest" }
            .Select(part => $"; bodyPartsUI/{part}: UI.Image BoxCollider2D LIN_VIS_Body_Parts_BodyPieceUI")),
        ["Challenge_LIN_VIS_Form_New_Words_1"] = "rectOptionsContainer: GridLayoutGroup; rect3DContainer: GridLayoutGroup; =letterPrefab: Text Count_Syllables_Letter; " +
            "canvas3DExperience[2]; buttonResponses[2]; buttonResponses0: Button; buttonResponses1: Button",
        ["Challenge_LIN_VIS_Grid_Positions_Consonantal"] = "optionsContainer: GridLayoutGroup CanvasGroup; wordContainer: GridLayoutGroup; =cardPrefab: ChallengeCard Animator; buttonBack: Image Button",
        ["Challenge_LIN_VIS_Identify_Diminutive_Words_1"] = "containerOptions: GridLayoutGroup; containerCards: GridLayoutGroup; prefabCard: inactive Image BoxCollider2D IDW_Card; " +
            "prefabWord: inactive; prefabWord/Drag: BoxCollider2D IDW_Word",
        ["Challenge_LIN_VIS_Identify_Verb_Tenses_1"] = "containerOptions: HorizontalLayoutGroup CanvasGroup; containerPhrase: HorizontalLayoutGroup; " +
            "textPrefab: BoxCollider2D LayoutElement IVT_Word; optionPrefab: BoxCollider2D Image IVT_Option; optionPrefabButton: BoxCollider2D Image Button IVT_Option",
        ["Challenge_LIN_VIS_Associate_Articles_1"] = "uiArticleTop: BoxCollider2D UniversalTrigger; prefabArticle: inactive BoxCollider2D; prefabArticle/Card/Text: Text; prefabArticle: UniversalDragNDrop",
        ["Challenge_LIN_VIS_Complete_Word_1"] = "phrase: BoxCollider2D UIOptionaIA3; bottom: CanvasGroup; prefabDrag: inactive; prefabDrag/DRAG: Image BoxCollider2D UniversalDragNDrop UIDragIA2",
        ["Challenge_LIN_VIS_Association_Initial_Letter_Word_4"] = "optionPrefab: inactive BoxCollider2D Image; optionPrefab/Text: Text; optionPrefab: Initial_Letter_Word_4_Opt; categoryPrefab: inactive BoxCollider2D Image; categoryPrefab/Text: Text; " +
            "stageSelectionPrefab: inactive Image Button; stageSelectionPrefab/Text: Text",
        ["Challenge_LIN_VIS_Identify_Verb_Time"] = "sounds[2]; prefabArrowDrag: inactive Image; prefabArrowDrag/Text: Text; prefabArrowDrop: inactive Image; prefabArrowDrop/Text: Text; " +
            "prefabBox: inactive; prefabBox/Text: Text; prefabOption: inactive; prefabOption/Text: Text; prefabArrowDrag: BoxCollider2D IVTime_Option; " +
            "prefabArrowDrop: BoxCollider2D; prefabBox/Text: BoxCollider2D; prefabOption: BoxCollider2D IVTime_Option",
        ["Challenge_LIN_VIS_Complete_Word_CR_1"] = "phrasePrefab: inactive; optionPrefab: inactive; phrasePrefab/..: VerticalLayoutGroup; optionPrefab: VerticalLayoutGroup; optionPrefab/..: HorizontalLayoutGroup; " +
            "optionPrefab/Option/OptionDrag: BoxCollider2D CWCR_Opt; optionPrefab/Part1; phrasePrefab: BoxCollider2D CWCR_Phrase",
        ["Challenge_LIN_VIS_Identifies_Synonyms_1"] = "containerOptions: GridLayoutGroup; prefabWord: inactive BoxCollider2D ISyn_Option",
        ["Challenge_LIN_VIS_Form_Words_Contain_1"] = "topContainer: GridLayoutGroup; bottomContainer: GridLayoutGroup; cardContainer: GridLayoutGroup; " +
            "=prefabDrop: BoxCollider2D UIOptionSyllableFormWords; =prefabDrag/DRAG: BoxCollider2D UniversalDragNDrop UIDragSyllableFormWords",
        ["Challenge_LIN_VIS_Completed_Words_Bl_1"] = "dropContainer: GridLayoutGroup; optionsContainer: GridLayoutGroup; =dropPrefab: Order_Words_Slot; =optionPrefab/DRAG: UniversalDragNDrop Completed_Words_Drag",
        ["Challenge_LIN_VIS_Article_Definite_Indefinite"] = "sounds[2]; prefabOptionLv1: inactive Image Button; prefabOptionLv1/Text: Text; prefabOptionLv2: inactive; prefabOptionLv2/Text: Text; " +
            "prefabOptionLv2: BoxCollider2D UniversalDragNDrop; uiPhraseText: BoxCollider2D",
        ["Challenge_LIN_VIS_Correct_Use_AHA"] = "prefabAHA: inactive; prefabAHA/Text: Text; prefabAHA: BoxCollider2D AHAOpt; uiPhrase: BoxCollider2D; sounds[2]",
        ["Challenge_LIN_VIS_Identify_Subject_Predicate"] = "prefabItemList: inactive; prefabItemList/Phrase/Subject/Text: Text; prefabItemList/Phrase/Predicate/Text: Text; " +
            "prefabItemList/Picture: Image; prefabItemList/Phrase/Subject: Image Button; prefabItemList/Phrase/Predicate: Image Button; prefabItemDrag: inactive; prefabItemDrag/Text: Text; " +
            "prefabItemDrag: Image BoxCollider2D Rigidbody2D UniversalDragNDrop ISP_Drag; uiButtonReady: Image; uiButtonRetry: Image; uiButtonEnd: Image; levels[3]; stars[3]",
        ["Challenge_LIN_VIS_Identify_Conjunctions"] = "prefabOption: inactive; prefabOption/Text: Text; prefabOption: BoxCollider2D LVIConjuntions_Option; uiTextMain: BoxCollider2D",
        ["Challenge_LIN_VIS_Read_Words_CL_1"] = "prefabOptions: inactive; prefabOptions/..: GridLayoutGroup; prefabOptions/Opt: Image BoxCollider2D RWCL_Opt; uiTextPhrase: BoxCollider2D",
        ["Challenge_LIN_VIS_Apply_Rules_NV_DV_BV_Venir"] = "currentLineDetect: Image; currentLineDetect/Text: Text; prefabL: inactive; prefabL/Text: Text; prefabL: Image LineDraw; " +
            "prefabR: inactive; prefabR/Text: Text; prefabR: Image LineDetect; sounds[2]; prefabL/..: VerticalLayoutGroup; prefabR/..: VerticalLayoutGroup",
        ["Challenge_LIN_VIS_Identify_Esdrujulas_Words"] = "elementPrefab: inactive Image Button; elementPrefab/Check: inactive; prefabInputBlock: inactive ChunkWord_Inputfield",
        ["Challenge_LIN_VIS_Identify_Article_1"] = "phraseText: BoxCollider2D UIPhraseTextDrop; =optionPrefab/DRAG: Image BoxCollider2D UniversalDragNDrop UIDragIA1",
        ["Challenge_LIN_KIN_Read_Understand_Select_1"] = "prefabOption: inactive Button; prefabOption/..: VerticalLayoutGroup CanvasGroup; prefabOption/Part0; prefabOption/Text: Text; prefabOption/Part2: inactive",
        ["Challenge_LIN_VIS_Apply_Plural_Words_3"] = "cardPrefab: inactive UI.Image UI.Button APW_Card; horizontalCardPrefab: inactive; horizontalCardPrefab/Picture: Image; horizontalCardPrefab/Text: Text",
        ["Challenge_LIN_VIS_Apply_Cognates_1"] = "prefabBox: inactive MeshRenderer BoxCollider LVAC_Box",
        ["Challenge_LIN_VIS_Face_Parts_1"] = "partIndicatorTransform: MeshRenderer",
        ["Challenge_LIN_VIS_Final_Consonant_Sound_1"] = "card0: Animator AudioSource",
        ["Challenge_LIN_VIS_Build_Words_Syllables_1"] = "=srcSyllablePrefab: Text AudioSource EventTrigger; =dstSyllablePrefab: Text EventTrigger AudioSource InteractiveElement; " +
            "=dstSyllablePrefab/Hint: inactive; =dstSyllablePrefab/Checkmark: inactive; " +
            "modelContainer: InteractiveElement AudioSource; draggedSyllable: Text",
        ["Challenge_LIN_MAT_Syllable_Kitchen_1"] = "=letterPrefab: Text Count_Syllables_Letter",
        ["Challenge_LIN_KIN_Kitchen_Words_Diphthongs_1"] = "companion: Speak",
        ["Challenge_LIN_VIS_Identify_Hiatus_Words"] = "prefabPill: inactive Image Button; prefabPill/Part0; prefabPill/Part1: Text",
        ["Challenge_LIN_VIS_Identify_Sobresdrujulas_Words"] = "textSylPrefab: inactive LIN_VIS_ISDW_Slider; textSylPrefab/..: HorizontalLayoutGroup",
        ["Challenge_LIN_VIS_Identify_Serious_Words"] = "elementPrefab: inactive Image Button; elementPrefab/Label/Text: Text; prefabInputBlock: inactive ChunkWord_Inputfield",
        // The volumes' and visual patterns' answer groups of three, four and six buttons, fading in; the colour mixer's paint rain
        // (drawn), its colour name's shadow, its buckets' grid, the cameras of its six option buckets, its three splashes and its
        // pour's drop (a rounded image copied for each drop).
        ["Challenge_VIS_KIN_Identify_Volumes_1"] = "threeButtonsValues: FadingUI; fourButtonsValues: FadingUI; sixButtonsValues: FadingUI" + AnswerButtons,
        ["VIS_KIN_Identify_Patterns_1"] = "threeButtonsValues: FadingUI; fourButtonsValues: FadingUI; sixButtonsValues: FadingUI" + AnswerButtons,
        ["Challenge_VIS_MAT_Color_Mixer"] = "psDropRain: ParticleSystemRenderer; uiTextColorName: Shadow; uiBucketContainer: GridLayoutGroup; uiBucketsCamera[6]; uiImageSplash[3]; " +
            "pourEffect: inactive UI.ProceduralImage.ProceduralImage",
        ["Challenge_LIN_KIN_Machine_Words_1"] = "sounds[3]",
        ["Challenge_LIN_VIS_Identify_Syllable_Word_1"] = "letterPrefab/CardBase: ProceduralImage.ProceduralImage",
        ["Challenge_LIN_VIS_Nouns_Plural_Singular"] = "g01_shelfObject: inactive BoxCollider2D NPS_Shelf_Object; g01_shelfObject/..: GridLayoutGroup; g03_shelfObject: inactive BoxCollider2D; " +
            "g03_shelfObject/Text: Text; g03_shelfObject/..: GridLayoutGroup; g03_dropObject: inactive BoxCollider2D; g03_dropObject/Text: Text; g01_dropZone/^DropZones: GridLayoutGroup; " +
            "g01_dropZone/Drop: GridLayoutGroup BoxCollider2D; buttonValidate/^Validate: Button; buttonSingular/^Singular: Image Button; buttonPlural/^Plural: Image Button; toDrag: inactive BoxCollider2D NPS_Word_Drag; " +
            "g01_droppedImageIcon: inactive",
        ["Challenge_LIN_VIS_Qualifying_Adjective_1"] = "stepsGameObjects[3]; s1_cardPrefab/Grid: GridLayoutGroup; s1_cardPrefab/Grid/Adjective/Text: Text; " +
            "s1_cardPrefab: inactive Image BoxCollider2D TaleCharacter_Card; s1_cardPrefab/qualifyOpt/Text: Text; s1_optPrefab: inactive BoxCollider2D TaleCharacter_Option; " +
            "s1_optPrefab/..: GridLayoutGroup; s2_box: GridLayoutGroup; s2_confirmButton: Image Button; s2_confirmButton/Text: Text; s3_confirmButton: Image Button; " +
            "s3_confirmButton/Text: Text; s2_characterPrefab: inactive Image Button; s2_characterPrefab/..: GridLayoutGroup",
        ["Challenge_LIN_VIS_Write_Nouns_4"] = "crossWordEngine/Cell: inactive; crossWordEngine/Cell/Text: Text; crossWordEngine/Highlight: inactive Image Button; " +
            "crossWordEngine/Input/Field: InputField; uiCountdown/^Countdown",
        ["Challenge_MUS_VIS_1_Notes_Runner"] = ": RUN_Notes RUN_Obstacles",
        // The free tracing's helper circle at a stroke's end is animated.
        // The cursive letters' camera, which a level's celebration takes as the challenge's 3D camera.
        ["Challenge_KIN_LIN_Cursive_Letters_Lower"] = "dynamic/helperCircle: Animator; cameraChallenge: Camera",
        ["Challenge_KIN_LIN_Cursive_Letters_Pair"] = "dynamic/helperCircle: Animator; cameraChallenge: Camera",
        // The pattern trace's dot that the trace copies along the stroke, holding its picture.
        ["Challenge_KIN_VIS_Pattern_Trace_1"] = "dynamic/helperCircle: Animator; funnyDotPrefab/Dot: Image",
        // The instruments' special rigs (the harp, xylophone, organ, piano and cello played on the platform), each animated
        // on its first child.
        ["Challenge_MUS_VIS_Musical_Instruments_1"] = string.Join("; ", new[] { "harp", "xylophone", "organ", "piano", "cello" }.Select(rig => rig + "Animation/Part0: Animator")),
        ["Challenge_LIN_VIS_1_Cards"] = "imgLetterTop: AudioSource; companion: Animator AudioSource CompanionAccesoriesSwitcher Speak Companion_In_Canvas",
        // The space letters' capsule over a taken letter and the link between two (drawn; they fade), the explosion, the letter
        // card (an image) of the word's bar, the bar's background (animated) and the word's card shown when it is spelled.
        ["SpaceLetters"] = "=letter_capsule: MeshRenderer; =explosion; =link: LetterLink; =link/head: MeshRenderer; =link/tail: MeshRenderer; " +
            "=letter_card_prov: Image SpaceLetterCard; letters_backg: Animator; cardWinner/Card: RawImage",
        ["Challenge_LIN_VIS_1_Monster_Letters"] = "starModel: Image FadingUI; starModel/Image: Image; " +
            "=cardModel: MenuCardItem ScrollRectSnapItem CanvasGroup; lettersMenu: ScrollRect AudioSource UIInfiniteScrollSiblingsStarter Extensions.UI_InfiniteScroll; lettersMenu/Content: HorizontalLayoutGroup",
        ["Challenge_VIS_NAT_Feed_Pet_1"] = "sounds[2]; buttonPrefab: inactive Image Button; buttonPrefab/Icon: Image; buttonContinue: Button; companion: Speak",
        ["Challenge_VIS_NAT_Pet_Take_Care_1"] = "buttonPrefab: inactive Image Button; buttonPrefab/Icon: Image; buttonContinue: Button; companion: Speak CompanionEyes; " +
            "prefabDrop: inactive BoxCollider2D; prefabDrop/Text: Text; prefabDrop/Part1; prefabDrop/Part2; prefabDrag: inactive BoxCollider2D UniversalDragNDrop VIS_NAT_Pet_Take_Care_Drag; prefabDrag/Text: Text; cgIntroductory: Canvas",
        ["Challenge_INTER_VIS_Home_Care_1"] = "buttonPrefab: inactive Image Button; buttonPrefab/Icon: Image; buttonContinue: Button; companion: Speak; optionCardPrefab: inactive Image Button DCCard",
        ["Challenge_INTER_NAT_Home_Shower_1"] = "m_cursor: Image; buttonPrefab: inactive Image Button; buttonPrefab/Icon: Image; buttonContinue: Button; companion: Speak; optionCardPrefab: inactive Image Button DCCard2",
        ["Challenge_VIS_NAT_Home_Adopt_1"] = "sounds[4]; cameraPet: CharacterController; joyRect/Knob; btnTryAgain/Text: Text; playerStartLocations/Part0; " +
            "weatherRain: ParticleSystemRenderer; mapIndicatorPlayer: MeshRenderer; mapIndicatorPetLocation: MeshRenderer" +
            string.Concat(Enumerable.Range(0, 6).Select(i => $"; petLocations/Part{i}")) + "; optionPrefab: inactive Image Button VIS_NAT_Home_Adopt_Answer",
        ["Challenge_VIS_KIN_Order_Size_Dogs_1"] = "arrowsTexts[2]",
        ["Challenge_KIN_VIS_Runner_Pets_1"] = "sounds[3]; scoreContainer: HorizontalLayoutGroup; cameraTransform: Camera Talteto.GradientSkyCamera; uiRectBtnPlayAgain: Image Button",
        ["Challenge_VIS_NAT_Stickers_Histories_1"] = "sounds[3]; stickerPrefab: inactive Image Button; " +
            "stickerElement: inactive Image Outline CircleCollider2D Lean.Touch.LeanSelectable StickerElement",
        ["Challenge_LIN_KIN_Vocal_Initial_1"] = "sounds[2]",
        ["Challenge_LIN_VIS_Memorice_Initial_Syllable_1"] = "gridLayout: AspectRatioFitter",
    };

    /// <summary>
    /// A drawing challenge's (Master Pieces', the stickers') undo and redo buttons on its drawing canvas, found by name, side by
    /// side at its top; the drawing (its drawer) on that canvas, beneath its tools, over the challenge's other parts but under
    /// its folders' and templates' grids, which lie in the canvas groups that show and hide them (ShowTemplateSelector; places
    /// the repository does not name).
    /// </summary>
    static void Drawing(Challenge challenge, UnityEngine.Events.UnityAction undo, UnityEngine.Events.UnityAction redo)
    {
        var canvas = (GameObject)Get(challenge, "drawingCanvas");
        foreach (var (name, action, x) in new[] { ("undoButton", undo, -60), ("redoButton", redo, 60) })
        {
            var button = Tappable(Child(canvas, name));
            button.onClick.AddListener(action);
            ((RectTransform)button.transform).anchoredPosition = new Vector2(x, 250);
        }
        var drawer = ((Component)Get(challenge, "drawer")).transform;
        drawer.SetParent(canvas.transform, false);
        drawer.SetAsFirstSibling();
        canvas.transform.SetAsLastSibling();
        foreach (var (content, group) in new[] { ("contentInitial", "canvasGroupSelector"), ("contentFolder", "canvasGroupFolder") })
        {
            var shown = ((Component)Get(challenge, group)).transform;
            ((Transform)Get(challenge, content)).SetParent(shown, false);
            shown.SetAsLastSibling();
        }
    }

    static string AnswerButtons => string.Concat(new[] { ("three", 3), ("four", 4), ("six", 6) }
        .SelectMany(group => Enumerable.Range(0, group.Item2).Select(i => $"; {group.Item1}ButtonsValues/Part{i}: UI.ProceduralImage.ProceduralImage ClickUI")));

    static void Objects(Challenge challenge, string parts)
    {
        foreach (var part in parts.Split(';'))
        {
            var go = challenge.gameObject;
            System.Reflection.FieldInfo prefabField = null;
            string[] at = part.Split(':');
            var array = Regex.Match(at[0].Trim(), @"^(\w+)\[(\d+)\]$");
            if (array.Success)
            {
                // An array field of that many of the challenge's objects (its own sound sources, or children of its object).
                var field = challenge.GetType().GetField(array.Groups[1].Value);
                var items = System.Array.CreateInstance(field.FieldType.GetElementType(), int.Parse(array.Groups[2].Value));
                for (int i = 0; i < items.Length; i++)
                {
                    var item = field.FieldType == typeof(AudioSource[]) ? go : Child(go, field.Name + i);
                    items.SetValue(field.FieldType == typeof(GameObject[]) ? item : (object)item.AddComponent(field.FieldType.GetElementType()), i);
                }
                field.SetValue(challenge, items);
                continue;
            }
            foreach (var name in at[0].Trim().Split('/', System.StringSplitOptions.RemoveEmptyEntries))
                if (name.StartsWith("="))
                {
                    // A prefab the field holds (made once, as Template makes one).
                    prefabField = challenge.GetType().GetField(name.Substring(1));
                    var old = prefabField.GetValue(challenge) as UnityEngine.Object;
                    go = old as GameObject ?? (old as Component)?.gameObject;
                    if (go?.transform.parent?.name == name.Substring(1) + " (prefab)") continue;
                    if (go != null) UnityEngine.Object.DestroyImmediate(go);
                    go = Template(name.Substring(1));
                }
                else if (go == challenge.gameObject && challenge.GetType().GetField(name)?.GetValue(challenge) is UnityEngine.Object held)
                    go = held as GameObject ?? ((Component)held).gameObject;
                else if (name.StartsWith("^")) go = Holder(go, name.Substring(1));
                else if (name == "..") go = go.transform.parent.gameObject;
                else go = go.transform.Find(name)?.gameObject ?? Child(go, name);
            var saved = building.ToList();
            if (prefabField != null) building.Clear();
            foreach (var type in at.Length > 1 ? at[1].Split(' ', System.StringSplitOptions.RemoveEmptyEntries) : new string[0])
                if (type == "inactive")
                {
                    // A hidden template lies in a container of its own, which the code fills with its copies and clears.
                    if (!at[0].Contains('/')) go.transform.SetParent(Child(go.transform.parent.gameObject, at[0].Trim() + "Container").transform, false);
                    go.SetActive(false);
                }
                else
                {
                    var c = Carry(go, type);
                    // A prefab's component holds none of the project's components: the code gives each copy those.
                    foreach (var f in SerializedFields(c.GetType()).Where(f => prefabField != null && f.FieldType.Assembly == Project))
                        if (f.GetValue(c) is Component held) { UnityEngine.Object.DestroyImmediate(held.gameObject); f.SetValue(c, null); }
                }
            if (prefabField == null) continue;
            building.Clear();
            building.AddRange(saved);
            var prefab = go;
            while (!prefab.transform.parent.name.EndsWith(" (prefab)")) prefab = prefab.transform.parent.gameObject;
            prefabField.SetValue(challenge, prefabField.FieldType == typeof(GameObject) ? prefab : (object)prefab.GetComponent(prefabField.FieldType));
        }
    }

    // The Magic Words' level scenes that a book's mode plays (it opens level 3, ChallengeController.cs:908-913; the cubes'
    // level 1 has no script in src): each carries its level's script, a LevelManager (its level of the six, the scene that
    // follows) and an ActionManager, and the option it records (OptionInfo, on the magic word's card: inspector values the
    // repository does not name); the question levels carry their answers.
    static readonly Dictionary<string, (string parts, int level, string next, string option, string card, string wrong)> MagicWordsLevels =
        new Dictionary<string, (string, int, string, string, string, string)>
    {
        ["Challenge_INTER_LIN_1_Magic_Words_Level_3_A"] = ("Level3a LevelManager ActionManager OptionInfo", 3, "Challenge_INTER_LIN_1_Magic_Words_Level_3_B", "Let's share", "UAC_CCCO", null),
        ["Challenge_INTER_LIN_1_Magic_Words_Level_3_B"] = ("Level3b LevelManager ActionManager EventsManager SetAnimatorParameter", 4, "Challenge_INTER_LIN_1_Magic_Words_Level_4_D", "Excuse me", "UAC_RCCE", "Sorry"),
        ["Challenge_INTER_LIN_1_Magic_Words_Level_4_D"] = ("Level4d LevelManager ActionManager", 5, "", "Good night", "UAC_ABNC", "Good morning"),
    };

    static void MagicWordsLevel(Challenge challenge, (string parts, int level, string next, string option, string card, string wrong) magic)
    {
        var root = challenge.gameObject;
        var manager = root.GetComponent<LevelManager>();
        (manager.level, manager.levels, manager.tasks, manager.nextLevelScene) = (magic.level, 6, 1, magic.next);
        // The scene's 3D camera is its main camera, standing back from the level's world (at the origin).
        challenge.camera3D.tag = "MainCamera";
        challenge.camera3D.transform.position = new Vector3(0, 1, -4);
        // Its characters are animated, and so are its animated cards; the companions' voices are blank clips by language.
        foreach (var c in root.GetComponentsInChildren<MonoBehaviour>(true).Where(c => c is SetAnimatorParameter || c is PleiqMiniCharacter || c is WelvelorCharacter))
            if (c.GetComponent<Animator>() == null) c.gameObject.AddComponent<Animator>();
        foreach (var voices in root.GetComponentsInChildren<AudioManager>(true))
        {
            voices.gameObject.AddComponent<AudioSource>();
            voices.audioClips = Enumerable.Range(0, 6).Select(i => new AudioArrayI18N
            {
                languages = new[] { "EN", "ES", "PT" }.Select(l => new AudioClipI18N { lang_code = l, clip = new AudioClip { name = "companion_voice_" + i } }).ToArray(),
                onAudioClipFinish = new UnityEngine.Events.UnityEvent()
            }).ToArray();
        }
        // A path the characters follow: one point ahead of them.
        foreach (var f in SerializedFields(root.GetComponents<CLevel>().Single().GetType()).Where(f => f.FieldType == typeof(GameObject[]) && f.Name.Contains("path")))
            f.SetValue(root.GetComponent<CLevel>(), new[] { Child(root, f.Name + "0") });
        if (root.GetComponent<Level3a>() is Level3a stack)
        {
            // The cubes to stack (each with the collider a touch meets), left of the stacking point, and the four places of the stack.
            stack.cube_set = Enumerable.Range(0, 4).Select(i =>
            {
                var cube = new GameObject("cube" + i, typeof(BoxCollider));
                cube.GetComponent<BoxCollider>().size = Vector3.one * 0.25f;
                cube.transform.SetParent(root.transform, false);
                cube.transform.position = new Vector3(-1.5f + i * 0.3f, 0, 0);
                return cube;
            }).ToArray();
            stack.target_sec = Enumerable.Range(0, 4).Select(i => Child(root, "target" + i)).ToArray();
            stack.cube_root.transform.position = new Vector3(1, 0, 0);
            stack.cube_offset = new Vector3(0, 0.3f, 0);
            stack.players = 2;
        }
        var option = root.GetComponent<OptionInfo>() ?? root.AddComponent<OptionInfo>();
        (option.nameOption, option.idAchievementCard, option.optionCorrect) = (magic.option, magic.card, true);
        if (magic.wrong == null) return;
        // A question level's answers: the magic word that the level asks for and another; each records its option, and the right
        // one answers the level's question.
        var level = root.GetComponent<CLevel>();
        foreach (var (word, right) in new[] { (magic.option, true), (magic.wrong, false) })
        {
            var answer = Child(root, "Answer " + word);
            answer.AddComponent<Image>();
            Child(answer, "Text").AddComponent<Text>().text = word;
            var info = answer.AddComponent<OptionInfo>();
            (info.nameOption, info.idAchievementCard, info.optionCorrect) = (word, magic.card, right);
            var button = answer.AddComponent<Button>();
            button.onClick.AddListener(() => info.ProcessOption(info));
            if (right) button.onClick.AddListener(() => level.SendMessage("QuestionAnswered"));
        }
        // The second level's scene goes on once its characters have gone: its action 1 counts the task and loads the next level.
        if (root.GetComponent<EventsManager>() is EventsManager events)
        {
            var next = new UnityEngine.Events.UnityEvent();
            next.AddListener(root.GetComponent<ActionManager>().AddTaskCompleted);
            next.AddListener(manager.LoadNextLevel);
            (events.events, events.eventByAction, events.timesToInvokeEventAtSameIndex) =
                (new[] { new UnityEngine.Events.UnityEvent(), next }, new[] { new EventByAction { actionIndex = 1, eventIndex = 1 } }, new int[0]);
        }
        if (level is Level4d room) (room.night, room.obtName) = (true, "Lamp");
    }

    // The challenge scenes that LoadChallengeScene names after a scene, not after the class the activity runs: scene -> class.
    static readonly Dictionary<string, string> ChallengeClasses = new Dictionary<string, string>
    {
        ["Challenge_INTER_LIN_1_Magic_Words_Level_1_A"] = "Challenge_INTER_LIN_1_Magic_Words",
        ["Challenge_INTER_LIN_1_Magic_Words_Level_3_A"] = "Challenge_INTER_LIN_1_Magic_Words",
        ["Challenge_INTER_LIN_1_Magic_Words_Level_3_B"] = "Challenge_INTER_LIN_1_Magic_Words",
        ["Challenge_INTER_LIN_1_Magic_Words_Level_4_D"] = "Challenge_INTER_LIN_1_Magic_Words",
        ["Challenge_INTRA_LIN_1_Emotions_Lv_01_room"] = "Challenge_INTRA_LIN_1_Emotions",
        ["Challenge_KIN_LIN_Cursive_Letters_Upper"] = "Challenge_KIN_LIN_Cursive_Letters_Lower",
        ["Challenge_LIN_MAT_Count_Syllables_1"] = "Challenge_LIN_MAT_Count_Syllables",
        ["Challenge_LIN_MAT_Count_Syllables_Filling_2"] = "Challenge_LIN_MAT_Count_Syllables_Filling_1",
        ["Challenge_LIN_MAT_Count_Syllables_Filling_3"] = "Challenge_LIN_MAT_Count_Syllables_Filling_1",
        ["Challenge_LIN_MAT_Count_Syllables_Filling_4"] = "Challenge_LIN_MAT_Count_Syllables_Filling_1",
        ["Challenge_LIN_VIS_Capture_Final_Syllable_1"] = "LIN_VIS_Capture_Final_Syllable_1.LIN_VIS_Capture_Final_Syllable_1",
        ["Challenge_LIN_VIS_Capture_Final_Syllable_2"] = "LIN_VIS_Capture_Final_Syllable_2",
        ["Challenge_LIN_VIS_Consonantal_Groups_Read_Gr"] = "LIN_VIS_Capture_Final_Syllable_1.Challenge_LIN_VIS_Consonantal_Groups_Read_Gr",
        ["Challenge_LIN_VIS_Found_Words_Qui_1"] = "LIN_VIS_Capture_Final_Syllable_1.Challenge_LIN_VIS_Found_Words_Qui_1",
        ["Challenge_LIN_VIS_Integration_Syllables_Space_1"] = "LIN_VIS_Integration_Syllables_Space_1.Challenge_LIN_VIS_Integration_Syllables_Space_1",
        ["Challenge_LIN_VIS_Initial_Syllable_1"] = "Challenge_LIN_VIS_Positions_Syllable_1",
        ["Challenge_LIN_VIS_Medial_Syllable_1"] = "Challenge_LIN_VIS_Positions_Syllable_1",
        ["Challenge_LIN_VIS_Final_Syllable_1"] = "Challenge_LIN_VIS_Positions_Syllable_1",
        ["Challenge_LIN_VIS_Grid_Initial_Consonantal"] = "Challenge_LIN_VIS_Grid_Positions_Consonantal",
        // Activities that reach their scene by their own slug (LoadChallengeScene's default), run by the class of their first.
        ["Challenge_KIN_VIS_Runner_Pets_2"] = "Challenge_KIN_VIS_Runner_Pets_1",
        ["Challenge_VIS_NAT_Feed_Pet_2"] = "Challenge_VIS_NAT_Feed_Pet_1",
        ["Challenge_LIN_VIS_Coloring_Syllables_3"] = "Challenge_LIN_VIS_Coloring_Syllables_2",
        ["Challenge_LIN_VIS_Coloring_Syllables_4"] = "Challenge_LIN_VIS_Coloring_Syllables_2",
        ["Challenge_LIN_KIN_Read_Relation_Words_2"] = "Challenge_LIN_KIN_Read_Relation_Words_1",
        ["Challenge_LIN_VIS_Information_Integration_Cards_FSC_MX"] = "Challenge_LIN_VIS_Information_Integration_Cards_1",
        ["Challenge_VIS_NAT_Pet_Take_Care_2"] = "Challenge_VIS_NAT_Pet_Take_Care_1",
        ["Challenge_INTER_VIS_Home_Care_2"] = "Challenge_INTER_VIS_Home_Care_1",
        ["Challenge_VIS_NAT_Stickers_Histories_2"] = "Challenge_VIS_NAT_Stickers_Histories_1",
        ["Challenge_VIS_NAT_Stickers_Histories_3"] = "Challenge_VIS_NAT_Stickers_Histories_1",
        ["Challenge_LIN_KIN_Classify_Words_Syllables_2"] = "Challenge_LIN_KIN_Classify_Words_Syllables_1",
        ["Challenge_LIN_VIS_Order_Words_Sentence_2"] = "Challenge_LIN_VIS_Order_Words_Sentence_1",
        ["Challenge_LIN_VIS_Select_Image_Article_2"] = "Challenge_LIN_VIS_Select_Image_Article_1",
        ["Challenge_LIN_VIS_Identify_Article_2"] = "Challenge_LIN_VIS_Identify_Article_1",
        ["Challenge_LIN_VIS_Identify_Article_3"] = "Challenge_LIN_VIS_Identify_Article_1",
        ["Challenge_LIN_VIS_Complete_Word_2"] = "Challenge_LIN_VIS_Complete_Word_1",
        ["Challenge_LIN_VIS_Complete_Word_3"] = "Challenge_LIN_VIS_Complete_Word_1",
        ["Challenge_LIN_VIS_Select_Element_Group_2"] = "Challenge_LIN_VIS_Select_Element_Group_1",
        ["Challenge_LIN_KIN_Discover_Words_Start_Letter_2"] = "Challenge_LIN_KIN_Discover_Words_Start_Letter_1",
        ["Challenge_LIN_KIN_Discover_Words_Start_Letter_3"] = "Challenge_LIN_KIN_Discover_Words_Start_Letter_1",
        ["Challenge_LIN_KIN_Discover_Words_Start_Letter_4"] = "Challenge_LIN_KIN_Discover_Words_Start_Letter_1",
        ["Challenge_LIN_KIN_Discover_Words_Start_Letter_5"] = "Challenge_LIN_KIN_Discover_Words_Start_Letter_1",
        ["Challenge_LIN_KIN_Discover_Words_Start_Letter_6"] = "Challenge_LIN_KIN_Discover_Words_Start_Letter_1",
        ["Challenge_LIN_KIN_Discover_Words_Start_Letter_7"] = "Challenge_LIN_KIN_Discover_Words_Start_Letter_1",
        ["Challenge_LIN_KIN_Discover_Words_Start_Letter_8"] = "Challenge_LIN_KIN_Discover_Words_Start_Letter_1",
        ["Challenge_LIN_VIS_Form_Words_Contain_2"] = "Challenge_LIN_VIS_Form_Words_Contain_1",
        ["Challenge_LIN_VIS_Form_Words_Contain_3"] = "Challenge_LIN_VIS_Form_Words_Contain_1",
        ["Challenge_LIN_VIS_Form_Words_Contain_4"] = "Challenge_LIN_VIS_Form_Words_Contain_1",
        ["Challenge_LIN_VIS_Form_Words_Contain_5"] = "Challenge_LIN_VIS_Form_Words_Contain_1",
        ["Challenge_LIN_VIS_2_Space_Words_DR"] = "Challenge_LIN_VIS_2_Space",
        ["Challenge_LIN_VIS_2_Space_Words_K"] = "Challenge_LIN_VIS_2_Space",
        ["Challenge_LIN_VIS_2_Space_Words_FSC_1"] = "Challenge_LIN_VIS_2_Space",
        ["Challenge_LIN_VIS_Recognize_Words_2"] = "Challenge_LIN_VIS_Recognize_Words_1",
        ["Challenge_LIN_VIS_Recognize_Words_3"] = "Challenge_LIN_VIS_Recognize_Words_1",
        ["Challenge_LIN_VIS_Recognize_Words_4"] = "Challenge_LIN_VIS_Recognize_Words_1",
        ["Challenge_LIN_VIS_Recognize_Words_5"] = "Challenge_LIN_VIS_Recognize_Words_1",
        ["Challenge_LIN_VIS_Recognize_Words_6"] = "Challenge_LIN_VIS_Recognize_Words_1",
        ["Challenge_VIS_KIN_Identify_Patterns_1"] = "VIS_KIN_Identify_Patterns_1",
        ["Challenge_VIS_NAT_3D_Coloring_Zeppelin"] = "ARColoringSceneBase",
    };


    /// <summary>
    /// A story's question views, hidden until a chapter's end asks one: the options (prefabs, each a button) lie out on a grid;
    /// the ordering question drags four number cards, each in its own slot, onto four option slots; each view's "next"
    /// button checks its answer.
    /// </summary>
    static void StoryQuestions(Story story)
    {
        var multi = story.uiQuestionMulti;
        var ordering = story.uiQuestionOrdering;
        foreach (var view in new Component[] { story.uiQuestion, multi, ordering }) view.gameObject.SetActive(false);
        foreach (var held in new Component[] { story.uiQuestion.optionPrefab, multi.optionPrefabText, multi.optionPrefabImage })
            UnityEngine.Object.DestroyImmediate(held.gameObject);
        story.uiQuestion.optionPrefab = Template("OptionTextual", "OptionTextual", "handHint").GetComponent<OptionTextual>();
        multi.optionPrefabText = Template("OptionText", "UIOptionMultipleSelectionText").GetComponent<UIOptionMultipleSelectionText>();
        multi.optionPrefabImage = Template("OptionImage", "UIOptionMultipleSelectionImage").GetComponent<UIOptionMultipleSelectionImage>();
        story.uiQuestion.optionPrefab.gameObject.AddComponent<Button>().onClick.AddListener(story.uiQuestion.optionPrefab.Touch);
        multi.optionPrefabText.gameObject.AddComponent<Button>().onClick.AddListener(multi.optionPrefabText.Touch);
        multi.optionPrefabImage.gameObject.AddComponent<Button>().onClick.AddListener(multi.optionPrefabImage.Touch);
        foreach (var container in new[] { multi.optionsContainer, ordering.optionsContainer }) container.gameObject.AddComponent<StaticGridLayout>();
        for (int i = 0; i < 4; i++)
        {
            var slot = Child(ordering.cardsContainer.gameObject, "CardSlot" + i);
            var card = Child(slot, "Card").AddComponent<UICardOrderSequence>();
            card.referenceSlot = slot.GetComponent<RectTransform>();
            card.background = card.gameObject.AddComponent<Image>();
            card.text = Child(card.gameObject, "Number").AddComponent<Text>();
            card.audioSource = card.gameObject.AddComponent<AudioSource>();
            var option = Child(ordering.optionsContainer.gameObject, "Option" + i).AddComponent<UIOptionOrderSequence>();
            option.background = option.gameObject.AddComponent<Image>();
            option.text = Child(option.gameObject, "Text").AddComponent<Text>();
            option.cardSlot = Child(option.gameObject, "CardSlot").transform;
            option.button = option.gameObject.AddComponent<Button>();
            option.button.onClick.AddListener(option.Touch);
        }
        ordering.buttonNext = (UIButtonNextStory)Add(Child(ordering.gameObject, "buttonNext"), "UIButtonNextStory");
        Serialized(ordering.buttonNext, 1);
        multi.buttonNext.gameObject.AddComponent<Button>().onClick.AddListener(multi.TouchButtonNext);
        ordering.buttonNext.gameObject.AddComponent<Button>().onClick.AddListener(ordering.TouchButtonNext);
    }

    /// <summary>
    /// The tracing challenge: its canvas, which the levels and draw canvases find by name; its levels in order (the numbers'
    /// third and fourth trace two digits on two canvases). A level: its card (a picture, then a colour card with its number),
    /// the letter's background and its draw canvas slots, each loading the draw canvas (the letter's image, the drawing over
    /// its base, the guide point and the feedback objects); the word level also spells its word.
    /// </summary>
    static void Tracing(Challenge_C2 tracing)
    {
        tracing.gameObject.name = "CanvasChallengeDoubleView";
        // Its companion on the canvas (found by name), animated, wearing its accessories, who says the congratulations.
        tracing.companion.name = "companion_in_canvas";
        tracing.companion.AddComponent<Animator>();
        tracing.companion.AddComponent<AudioSource>();
        foreach (var type in new[] { "CompanionAccesoriesSwitcher", "Speak", "Companion_In_Canvas" }) Serialized(Add(tracing.companion, type), 0);
        var letter = Template("LetterCanvas").AddComponent<LetterCanvas>();
        var draw = Child(letter.gameObject, "DrawCanvas").AddComponent<Challenge_C2_Draw>();
        draw.letter_image = Child(letter.gameObject, "ImageLetter").AddComponent<RawImage>();
        draw.draw_canvas = draw.gameObject.AddComponent<RTCanvas>();
        draw.gameObject.AddComponent<RawImage>();
        draw.base_canvas = Child(letter.gameObject, "BaseCanvas").AddComponent<RTCanvas>();
        draw.base_canvas.gameObject.AddComponent<RawImage>();
        letter.rectImageLetter = draw.letter_image.rectTransform;
        letter.rectDrawCanvas = draw.GetComponent<RectTransform>();
        letter.rectBaseCanvas = draw.base_canvas.GetComponent<RectTransform>();
        draw.guide_point = Child(draw.gameObject, "GuidePoint").GetComponent<RectTransform>();
        draw.bad_object = Child(draw.gameObject, "Bad");
        draw.good_object = Child(draw.gameObject, "Good");
        draw.letter_object = Child(draw.gameObject, "Letter");
        draw.good_job = Child(draw.gameObject, "GoodJob");
        foreach (var feedback in new[] { draw.bad_object, draw.good_object, draw.letter_object, draw.good_job }) feedback.SetActive(false);
        GameObject Level(string type, params string[] slots)
        {
            var level = Template(type, type);
            var card = Child(level, "CardWord");
            Child(card, "Picture").AddComponent<RawImage>();
            var color = Child(card, "ColorImageCard");
            color.AddComponent<RawImage>();
            Child(color, "Number").AddComponent<Text>();
            Child(level, "Background Letter").AddComponent<Image>();
            foreach (var slot in slots)
            {
                var instancer = Child(level, slot).AddComponent<Instancer>();
                instancer.prefab = letter.gameObject;
                instancer.GetComponent<RectTransform>().sizeDelta = new Vector2(256, 256);
            }
            return level;
        }
        var one = Level("Challenge_C2_Level_1", "LetterCanvasContainer");
        var two = Level("Challenge_C2_Level_2", "LetterCanvasContainer");
        var three = Level("Challenge_C2_Level_3", "LetterCanvasContainer");
        var digits = Level("Challenge_C2_Level_3_4N", "LetterCanvasContainer1", "LetterCanvasContainer2");
        var words = Level("Challenge_C2_Level_4", "LetterCanvasContainer");
        var word = Child(words, "Word").AddComponent<Chall2Word>();
        word.tmpl = Template("Symbol");
        word.tmpl.AddComponent<RawImage>();
        tracing.levelsLetters = new[] { one, two, three, words };
        tracing.levelsNumbers = new[] { one, two, digits, digits };
        tracing.levelsShapes = new[] { one, two, three, Level("Challenge_C2_Level_4S", "LetterCanvasContainer") };
    }

    /// <summary>The companion's message banner (the First scene's and a story's own).</summary>
    static void Banner(UICompanionMessage banner)
    {
        // The banner's pictures (companion, Sytaro, Beto).
        banner.imagesCharacters = Sprites(3);
        // The banner scales itself in and out: its animation is its own AnimateScaleUpDown.
        UnityEngine.Object.DestroyImmediate(banner.anim.gameObject);
        banner.anim = banner.gameObject.AddComponent<AnimateScaleUpDown>();
        // Its banner image is the banner's own.
        UnityEngine.Object.DestroyImmediate(banner.imgBanner.gameObject);
        banner.imgBanner = banner.bannerMessage.gameObject.AddComponent<Image>();
    }

    /// <summary>Gives a component's collider field the collider of its own object (the object the code names and a drop meets).</summary>
    static void OwnCollider(Component c, string field)
    {
        if (Get(c, field) is Component held && held.gameObject != c.gameObject) UnityEngine.Object.DestroyImmediate(held.gameObject);
        Set(c, field, c.GetComponent<BoxCollider2D>() ?? c.gameObject.AddComponent<BoxCollider2D>());
    }

    /// <summary>
    /// Gives a challenge's fading field a FadingUI on an object of its own under the root, named after the field (the table
    /// makes one of each of the project's types in a scene, so the parts that fade each on their own would share one).
    /// </summary>
    static FadingUI OwnFading(Component challenge, GameObject root, string field)
    {
        var fading = Child(root, field).AddComponent<FadingUI>();
        Set(challenge, field, fading);
        return fading;
    }

    /// <summary>
    /// A listener that the inspector wires to a component's method with no argument of its own: a delegate bound to the
    /// component (so each copy of a prefab calls its own), through one of the static methods below.
    /// </summary>
    static UnityEngine.Events.UnityAction<T> Listener<T>(Component target, string method) =>
        (UnityEngine.Events.UnityAction<T>)System.Delegate.CreateDelegate(typeof(UnityEngine.Events.UnityAction<T>), target,
            typeof(Scenes).GetMethod(method, System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic));

    /// <summary>A listener with no argument, bound to the component (so each copy of a prefab passes its own).</summary>
    static UnityEngine.Events.UnityAction Listener(Component target, string method) =>
        (UnityEngine.Events.UnityAction)System.Delegate.CreateDelegate(typeof(UnityEngine.Events.UnityAction), target,
            typeof(Scenes).GetMethod(method, System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic));

    static void PetPartDropped(VIS_NAT_Pet_Take_Care_Drag part, UniversalDragNDrop drag) => part.OnDrop();
    static void DemonstrativeTapped(Transform card) => Challenge_LIN_VIS_Select_Demonstrative_Adjectives.instance.CheckButtonResponse(card);
    static void PronounTapped(Transform option) => Challenge_LIN_VIS_Replace_Subject_Personal_Pronoun.instance.ValidateOption(option);
    static void PronounPicked(UniversalDragNDrop piece, UniversalDragNDrop drag) => Challenge_LIN_VIS_Replace_Subject_Personal_Pronoun.instance.PlaySound(piece.transform);
    static void ReadOptionTapped(Transform option) => Challenge_LIN_KIN_Read_Understand_Select_1.instance.OnPressButton(option);
    static void AdjectiveTapped(Transform option) => Challenge_LIN_VIS_Use_Qualifying_Adjectives_Correctly.instance.OnButtonPress(option);
    static void AdjectivePicked(TaleCharacter_Option adjective, UniversalDragNDrop drag) => adjective.PlayName();
    static void AdjectiveValidated(TaleCharacter_Option adjective, UniversalDragNDrop drag) => adjective.Validate();
    static void CharacterTapped(Transform character) => Challenge_LIN_VIS_Qualifying_Adjective_1.instance.Phase2_SetCharacterSelection(character);
    static void SliderMoved(UnderlineMark mark, float value) => mark.GetSliderValue();
    static void EsdrujulaTouched(Transform card) => Challenge_LIN_VIS_Identify_Esdrujulas_Words.instance.OnSelectElement(card);
    static void SeriousTouched(Transform card) => Challenge_LIN_VIS_Identify_Serious_Words.instance.OnSelectElement(card);
    static void SubjectOrPredicateTouched(Transform part) => Challenge_LIN_VIS_Identify_Subject_Predicate.instance.CheckSubject(part);
    static void TensePressed(IVT_Option tense) => tense.OnButtonPress();
    static void ArticleTouched(Transform button) => Challenge_LIN_VIS_Article_Definite_Indefinite.instance.OnButtonsPress(button);
    static void HiatusTouched(Transform pill) => Challenge_LIN_VIS_Identify_Hiatus_Words.instance.Validate(pill);
    static void LetterPicked(Text letter) => Challenge_LIN_VIS_Association_Initial_Letter_Word_4.instance.OnClickButtonStageSelection(letter);
    static void LetterWordPressed(Component word, UniversalDragNDrop drag) =>
        Challenge_LIN_VIS_Association_Initial_Letter_Word_4.instance.OnClickOpt(word.transform.GetChild(0).GetComponent<Text>());
    static void Clicked(Component option, UniversalDragNDrop drag) => option.SendMessage("OnClick");
    static void PillClicked(Component option, UniversalDragNDrop drag) => option.SendMessage("Click");
    static void DropChecked(Component option, UniversalDragNDrop drag) => option.SendMessage("CheckDrop");
    static void Checked(Component option, UniversalDragNDrop drag) => option.SendMessage("Validate");
    static void Down(Component option, UniversalDragNDrop drag) => option.SendMessage("OnDown");
    static void Up(Component option, UniversalDragNDrop drag) => option.SendMessage("OnUp");
    static void Pressed(Component option, UniversalDragNDrop drag) => option.SendMessage("OnPress");
    static void Released(Component option, UniversalDragNDrop drag) => option.SendMessage("OnRelease");
    static void PickedWord(Sort_Alpha_Option word, UniversalDragNDrop drag) => word.OnPick();
    static void Validated(Sort_Alpha_Option word, UniversalDragNDrop drag) => word.Validate();
    static void Picked(Component option, UniversalDragNDrop drag) => option.GetType().GetMethod("OnDrag", System.Type.EmptyTypes).Invoke(option, null);
    static void Dropped(Component option, UniversalDragNDrop drag) => option.GetType().GetMethod("OnDrop", System.Type.EmptyTypes).Invoke(option, null);

    /// <summary>A component's collider on the component's own object (where the code's trigger and name checks find it), not on a child of its own.</summary>
    static BoxCollider2D OwnCollider(Component owner, BoxCollider2D held)
    {
        if (held != null && held.gameObject != owner.gameObject) UnityEngine.Object.DestroyImmediate(held.gameObject);
        return owner.GetComponent<BoxCollider2D>() ?? owner.gameObject.AddComponent<BoxCollider2D>();
    }

    /// <summary>
    /// An option dragged by its UniversalDragNDrop, whose press and release the inspector sends to the option's own methods
    /// (OnPress and OnRelease, unless named).
    /// </summary>
    static void Dragged(Component option, string pressed = nameof(Pressed), string released = nameof(Released))
    {
        var drag = option.GetComponent<UniversalDragNDrop>() ?? option.gameObject.AddComponent<UniversalDragNDrop>();
        drag.onDown.AddListener(Listener<UniversalDragNDrop>(option, pressed));
        drag.onUp.AddListener(Listener<UniversalDragNDrop>(option, released));
    }

    /// <summary>A picture or text that fills its parent's rect, as a stretched child of a prefab does.</summary>
    static T Stretched<T>(T part) where T : Component
    {
        var rect = (RectTransform)part.transform;
        (rect.anchorMin, rect.anchorMax, rect.sizeDelta) = (Vector2.zero, Vector2.one, Vector2.zero);
        return part;
    }

    static Transform[] Slots(GameObject parent, int count) => Enumerable.Range(0, count).Select(i => Child(parent, "Slot" + i).transform).ToArray();

    /// <summary>Answer cards on the challenge's canvas, side by side, each animated, with its sound, its word (a text) and, as a scene gives it, its picture and check mark.</summary>
    static ChallengeCard[] Cards(GameObject parent, int count) => Enumerable.Range(0, count).Select(i =>
    {
        var card = Child(parent, "Card" + i);
        ((RectTransform)card.transform).anchoredPosition = new Vector2((i - (count - 1) / 2f) * 120, 0);
        card.AddComponent<Animator>();
        card.AddComponent<AudioSource>();
        Child(card, "Text").AddComponent<Text>();
        return (ChallengeCard)Carry(card, "ChallengeCard");
    }).ToArray();

    static List<Sprite> Sprites(int count) =>
        Enumerable.Range(0, count).Select(i => Sprite.Create(new Texture2D(2, 2), new Rect(0, 0, 2, 2), Vector2.zero)).ToList();

    /// <summary>
    /// A prefab: an object carrying the project's component of that type (if any), its fields given as a scene gives them;
    /// of the fields that hold the project's components, only those named as its parts keep theirs (the code gives each copy
    /// the others). It is kept under an inactive holder, so it runs nothing itself; its copies (Instantiate) are live.
    /// </summary>
    static GameObject Template(string name, string typeName = null, params string[] parts)
    {
        var saved = building.ToList();
        building.Clear();
        var holder = new GameObject(name + " (prefab)");
        holder.SetActive(false);
        var prefab = Child(holder, name);
        if (typeName != null)
        {
            var c = Add(prefab, typeName);
            Serialized(c, 0);
            foreach (var f in SerializedFields(c.GetType()).Where(f => f.FieldType.Assembly == Project && !parts.Contains(f.Name)))
                if (f.GetValue(c) is Component held)
                {
                    // At once: copies made in the scene's first frame must not copy these.
                    UnityEngine.Object.DestroyImmediate(held.gameObject);
                    f.SetValue(c, null);
                }
        }
        building.Clear();
        building.AddRange(saved);
        return prefab;
    }

    // The 3D letters and balloons loaded so far, by path (a scene's; they go with it).
    static readonly Dictionary<string, GameObject> Letters = new Dictionary<string, GameObject>();

    /// <summary>The prefabs that Resources holds at these paths and the code loads by path.</summary>
    static GameObject Prefab(string path)
    {
        switch (path)
        {
            case "Prefabs/Experiences/Cube In All/Hub":
                // The ring of activity buttons around a hub: its base colours the middle row of three parts; a button is two
                // coloured rows, a spacer and the logo.
                var hub = Template("Hub", "HubGeneration", "look");
                var generation = hub.GetComponent<HubGeneration>();
                hub.AddComponent<AudioSource>();
                generation.prefabHubBase = Parts(Template("HubBase"), 4);
                Parts(generation.prefabHubBase.transform.GetChild(3).gameObject, 3);
                generation.hubButton = Parts(Template("HubButton"), 4);
                // A button lies flat on the ring, four units out from the hub's middle, past its hint (the code turns each
                // about the middle, clear of the character that stands there); its first row, which carries the button's info,
                // takes the touch: a thin tile, small enough that a ring of 2 degrees a button (the trial's linguistic hub
                // holds 139) keeps each apart.
                foreach (Transform part in generation.hubButton.transform) part.localPosition = new Vector3(0, 0, -4);
                generation.hubButton.transform.GetChild(0).gameObject.AddComponent<BoxCollider>().size = new Vector3(0.1f, 0.02f, 0.1f);
                // A button scales up and back as it is tapped (the blocked hub's button plays it).
                var tap = generation.hubButton.AddComponent<AnimateScaleUpDown>();
                tap.scaleSizeTarget = 1.1f;
                tap.secondsToTarget = tap.secondsToOrigin = 0.1f;
                return hub;
            case "Prefabs/UI/ButtonWindowsLogin":
                // The login window's button, drawn as an image.
                var login = Template("ButtonWindowsLogin");
                login.AddComponent<Button>().image = login.AddComponent<Image>();
                return login;
            case "Prefabs/Relationship/CubeLink":
                // The link drawn between two related objects on cubes in view.
                return Template("CubeLink", "CubeConnection");
            case "Prefabs/Transitions/WhiteCircleIntro":
                // The white circle that closes over the camera before an activity.
                var intro = Template("WhiteCircleIntro", "WhiteCircleIntro");
                intro.AddComponent<Animator>();
                Child(intro, "Circle").AddComponent<MeshRenderer>();
                return intro;
            case "Prefabs/Challenges/CameraChallengeLevelCompletedWin3D":
                // The camera of the level-completed celebration, with its lights and particles.
                var win = Template("CameraChallengeLevelCompletedWin3D");
                win.AddComponent<Camera>();
                foreach (var part in new[] { "Lights", "confetti_particles", "star_particles" }) Child(win, part).SetActive(false);
                return win;
            case "Prefabs/UI/CanvasCalbenixPetControllerAR":
                // A scanned pet's controls: four action buttons with their icons, their container and the joystick that walks it.
                var pet = Template("CanvasCalbenixPetControllerAR", "UICalbenixPetControllerAR", "joystick");
                pet.AddComponent<Canvas>();
                return pet;
            case "Prefabs/Challenges/CanvasChallengeLevelCompleted":
                // The level-completed canvas: its level ring with the activity's logo, the continue module, and its
                // "play again" and exit buttons.
                var canvas = Template("CanvasChallengeLevelCompleted", "ChallengeLevelCompleted", "continueChallenge", "coinsIndicator");
                canvas.AddComponent<Canvas>();
                var ring = Child(canvas, "RadialProgressBar");
                var bar = (RadialLevelBar)Add(ring, "RadialLevelBar");
                Serialized(bar, 0);
                bar.speed = 50; // percent a second, an inspector value the repository does not name
                bar.textIndicator.gameObject.AddComponent<Text>();
                bar.loadingBar.gameObject.AddComponent<Image>();
                Child(ring, "Image_Challenge").AddComponent<Image>();
                var completed = canvas.GetComponent<ChallengeLevelCompleted>();
                // The ring is the celebration's: the results view destroys it with the old view (DestroyOldView).
                UnityEngine.Object.DestroyImmediate(completed.radialPogressBar);
                completed.radialPogressBar = ring;
                // Its texts: the coins won, the time played and the best time.
                foreach (var text in new[] { completed.textCube, completed.testTimesNew, completed.textTimesOld }) text.AddComponent<Text>();
                completed.buttonReset.AddComponent<Button>().onClick.AddListener(completed.ResetChallenge);
                completed.buttonExit.AddComponent<Button>().onClick.AddListener(completed.ExitChallenge);
                // The new record's bar and ring wait hidden until a record shows them.
                completed.newRecordBar.SetActive(false);
                completed.newRecordRing.SetActive(false);
                // A new record's treasure: a chest, with its two sounds and its animator, that the child taps open and taps
                // again to close.
                UnityEngine.Object.DestroyImmediate(completed.canvasTreasure);
                completed.canvasTreasure = Template("CanvasChallengeLevelCompletedTreasure", "ChallengeLevelCompletedTreasure");
                foreach (var part in new[] { typeof(Canvas), typeof(AudioSource), typeof(AudioSource), typeof(Animator) }) completed.canvasTreasure.AddComponent(part);
                var treasure = completed.canvasTreasure.GetComponent<ChallengeLevelCompletedTreasure>();
                treasure.textBonusTime.AddComponent<Text>();
                treasure.textBonusTime.AddComponent<CanvasGroup>();
                completed.canvasTreasure.AddComponent<Button>().onClick.AddListener(treasure.OpenChest);
                return canvas;
            case "Prefabs/UI/CanvasLevelBarRainbow":
                // The rainbow level bar: a canvas whose bar copies its numbered button template (a rounded image with one
                // rounded edge, a button, its number's text) into a grid row; its colours, SceneData/LevelBarRainbow.
                var rainbow = Template("CanvasLevelBarRainbow", "LevelBarRainbow", "barButton");
                rainbow.AddComponent<Canvas>();
                var rainbowBar = rainbow.GetComponent<LevelBarRainbow>();
                JsonUtility.FromJsonOverwrite(Resources.Load<TextAsset>("SceneData/LevelBarRainbow").text, rainbowBar);
                if (rainbowBar.barButton != null) UnityEngine.Object.DestroyImmediate(rainbowBar.barButton);
                rainbowBar.barButton = Child(Child(rainbow, "Bar").AddComponent<GridLayoutGroup>().gameObject, "ButtonLBColor");
                rainbowBar.barButton.AddComponent<Button>().image = rainbowBar.barButton.AddComponent<UnityEngine.UI.ProceduralImage.ProceduralImage>();
                rainbowBar.barButton.AddComponent<OnlyOneEdgeModifier>();
                Child(rainbowBar.barButton, "Number").AddComponent<Text>();
                rainbowBar.barButton.SetActive(false);
                return rainbow;
            case "Prefabs/Challenges/NumberCard":
                // A number card (animated, from its idle state; touched through its event trigger): its colour picture holding its
                // number, a text.
                var numberCard = Template("NumberCard");
                numberCard.AddComponent<Animator>().Play("Card State.card_idle");
                numberCard.AddComponent<EventTrigger>();
                Stretched(Child(Child(numberCard, "ColorImageCard").AddComponent<RawImage>().gameObject, "Number").AddComponent<Text>());
                return numberCard;
            case "Prefabs/Challenges/C1/CardCheckmark":
                // The check mark put over a right card: an image.
                var checkmark = Template("CardCheckmark");
                checkmark.AddComponent<Image>();
                return checkmark;
            case "Prefabs/UI/PleIQCanvasHandHint":
                // The hand-hint canvas: its hand, an image.
                var hintCanvas = Template("PleIQCanvasHandHint");
                hintCanvas.AddComponent<Canvas>();
                var hand = Child(hintCanvas, "HandHint").AddComponent<UIHandHint>();
                hand.handImage = hand.gameObject.AddComponent<Image>();
                return hintCanvas;
            case "prefabs/challenges/NumberCardDragAndDrop":
                // A number card that the sets' challenges drag: its number, background and borders; a rounded card with the
                // collider it is dropped with (the challenge gives each copy itself).
                var number = Template("NumberCardDragAndDrop");
                var drag = number.AddComponent<ChallengeNumberCardDrag>();
                drag.uiText = Stretched(Child(number, "Number").AddComponent<Text>());
                drag.bg = Child(number, "Background").GetComponent<RectTransform>();
                drag.borders = Child(number, "Borders").GetComponent<RectTransform>();
                number.AddComponent<ProceduralImageGroup>();
                number.AddComponent<BoxCollider2D>();
                return number;
            case var letter when letter.StartsWith("Prefabs/Letters Numbers/letter_") || letter.StartsWith("Prefabs/Challenges/C6/Balloon"):
                // A 3D letter or balloon: a drawn model, one asset a path however often it is loaded (the space letters load
                // one for each of their 600 letters).
                if (Letters.TryGetValue(letter, out var loaded) && loaded != null) return loaded;
                var model = Template(letter.Substring(letter.LastIndexOf('/') + 1));
                model.AddComponent<MeshRenderer>();
                return Letters[letter] = model;
            case "Prefabs/CX/lin_vis_medial_consonant_exp_1":
                // The kites' game (BundleParts): the UI controller it hides is the scene's, which it finds by name.
                var kites = BundlePrefab(path);
                var game = kites.GetComponentInChildren<LIN_VIS_Medial_Consonant_Exp_1>(true);
                UnityEngine.Object.DestroyImmediate(game.uicontroller.gameObject);
                game.uicontroller = null;
                return kites;
            default:
                return BundlePrefab(path);
        }
    }

    /// <summary>Gives the object that many drawn parts (Part0, Part1, ...).</summary>
    static GameObject Parts(GameObject parent, int count)
    {
        for (int i = 0; i < count; i++) Child(parent, "Part" + i).AddComponent<MeshRenderer>();
        return parent;
    }
}
