// The hub and challenge jobs that rest on the scene table's parts: a blocked hub's invitation, and the challenge scenes that
// are named after a scene rather than after the class their activity runs (the initial-syllable ones played to their end).
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Vuforia;
using Xunit;
using Object = UnityEngine.Object;

public class HubChallengeTests
{
    [Fact]
    public void ABlockedHubButtonOpensTheInvitationAndItsSendReachesThePromoHost()
    {
        Play.FreshDevice("blocked-hub");
        Play.TrialInMain();
        // A book chosen on the shelf that the trial's preview opens (its books row, the trial's form sent): a hub whose type the books' hub list lacks is the blocked hub,
        // with one button.
        Extra.Shelf();
        Object.FindObjectsOfType<UIGridCoverCX>().Single(c => c.slugItem == "CIMX").GetComponent<Button>().Tap();
        Run.Until(() => SceneManager.GetActiveScene().name == "Main" && DataController.ARDisplay == ARDISPLAY.BOOKS);
        Assert.Equal(APPTYPE.CX, DataController.appType);

        Play.Marker("cube_04_companion").SetStatus(TrackableBehaviour.Status.TRACKED);
        Run.Until(() => Object.FindObjectsOfType<HubButtonInfo>().Length > 0);
        var button = Object.FindObjectsOfType<HubButtonInfo>().Single();
        Assert.Equal(TYPE_ACTIVITY.NOT_CONTENT, button.infoActivity.typeActivity);
        Reach.Press(CameraLicenceTests.ARCamera, button.transform.position);
        var invitation = UIViewsController.instance.uIWindowsInvitation;
        Run.Until(() => invitation.canvasGroup.alpha == 1f);

        invitation.rectButton.GetComponent<Button>().Tap();
        invitation.inputName.Type("Ana");
        int before = Servers.Server.Requests.Count;
        // An e-mail that is no address (the same in both entries), or one not confirmed (its second entry another), sends nothing.
        foreach (var (email, confirmed) in new[] { ("ana", "ana"), ("ana@mail.example", "other@mail.example") })
        {
            invitation.inputEmail1.Type(email);
            invitation.inputEmail2.Type(confirmed);
            invitation.rectButtonSent.GetComponent<Button>().Tap();
            Host.Run(60);
            Assert.DoesNotContain("PUT /activation-code/promo", Servers.Server.Requests.ToArray().Skip(before));
        }
        invitation.inputEmail2.Type("ana@mail.example");
        invitation.rectButtonSent.GetComponent<Button>().Tap();
        Run.Until(() => PlayerPrefs.GetInt(UIWindowsInvitation.ABC_INV) == 1);

        Assert.Contains("PUT /activation-code/promo", Servers.Server.Requests.ToArray().Skip(before));
        Assert.True(invitation.contDone.activeSelf);
    }

    // Activities whose challenge scene is named otherwise than the class that runs it, the way a child opens each (its card in
    // the catalogue, or in its book's mode the hub of the book's page that lists it) and that class, with nothing thrown: the
    // scenes that LoadChallengeScene names, then later activities that reach Challenge_<slug> and run the class of their first.
    // In Spanish, which a book's mode turns on (UIController.EnableModeBook) and the only language some are listed in. The
    // later word searches, the FSC workbooks' sets' sum and stories are played to their end (Played); the zeppelin's colouring
    // shows its drawing once its page is held before the camera.
    static readonly (string slug, string book, string type)[] Renamed = new[]
    {
        ("INTER_LIN_1_Magic_Words", null, "Challenge_INTER_LIN_1_Magic_Words"),
        ("INTRA_LIN_1_Emotions", null, "Challenge_INTRA_LIN_1_Emotions"),
        ("KIN_LIN_Cursive_Letters_Uppercase", null, "Challenge_KIN_LIN_Cursive_Letters_Lower"),
        ("LIN_MAT_Count_Syllables_2", null, "Challenge_LIN_MAT_Count_Syllables"),
        ("LIN_MAT_Count_Syllables_Filling_2", null, "Challenge_LIN_MAT_Count_Syllables_Filling_1"),
        ("LIN_MAT_Count_Syllables_Filling_3", null, "Challenge_LIN_MAT_Count_Syllables_Filling_1"),
        ("LIN_VIS_Capture_Final_Syllable_1", null, "LIN_VIS_Capture_Final_Syllable_1.LIN_VIS_Capture_Final_Syllable_1"),
        ("LIN_VIS_Capture_Final_Syllable_2", null, "LIN_VIS_Capture_Final_Syllable_2"),
        ("LIN_VIS_Consonantal_Groups_Read_Gr", null, "LIN_VIS_Capture_Final_Syllable_1.Challenge_LIN_VIS_Consonantal_Groups_Read_Gr"),
        ("LIN_VIS_Found_Words_Qui_1", null, "LIN_VIS_Capture_Final_Syllable_1.Challenge_LIN_VIS_Found_Words_Qui_1"),
        ("LIN_VIS_Integration_Syllables_Space_1", null, "LIN_VIS_Integration_Syllables_Space_1.Challenge_LIN_VIS_Integration_Syllables_Space_1"),
        ("LIN_VIS_Initial_Syllable_2", null, "Challenge_LIN_VIS_Positions_Syllable_1"),
        ("LIN_VIS_Final_Syllable_1", null, "Challenge_LIN_VIS_Positions_Syllable_1"),
        ("LIN_VIS_Grid_Final_Consonantal_1", null, "Challenge_LIN_VIS_Grid_Positions_Consonantal"),
        ("LIN_VIS_Order_Words_Sentence_2", "CAL12", "Challenge_LIN_VIS_Order_Words_Sentence_1"),
        ("LIN_KIN_Classify_Words_Syllables_2", "CAL12", "Challenge_LIN_KIN_Classify_Words_Syllables_1"),
        ("LIN_VIS_Form_Words_Contain_4", "CAL12", "Challenge_LIN_VIS_Form_Words_Contain_1"),
        ("LIN_VIS_Select_Image_Article_2", "CAL11", "Challenge_LIN_VIS_Select_Image_Article_1"),
        ("LIN_KIN_Discover_Words_Start_Letter_2", "CAL11", "Challenge_LIN_KIN_Discover_Words_Start_Letter_1"),
        ("LIN_VIS_Form_Words_Contain_2", "CAL11", "Challenge_LIN_VIS_Form_Words_Contain_1"),
        ("LIN_VIS_Recognize_Words_2", "CAL11", "Challenge_LIN_VIS_Recognize_Words_1"),
        ("LIN_VIS_Recognize_Words_3", "CAL11", "Challenge_LIN_VIS_Recognize_Words_1"),
        ("LIN_VIS_Recognize_Words_6", "CAL11", "Challenge_LIN_VIS_Recognize_Words_1"),
        ("LIN_KIN_Discover_Words_Start_Letter_5", "CAL20", "Challenge_LIN_KIN_Discover_Words_Start_Letter_1"),
        ("LIN_KIN_Discover_Words_Start_Letter_6", "CAL20", "Challenge_LIN_KIN_Discover_Words_Start_Letter_1"),
        ("LIN_VIS_Form_Words_Contain_5", "CAL20", "Challenge_LIN_VIS_Form_Words_Contain_1"),
        ("LIN_VIS_Stories_FSC_2", "FSC45", "Challenge_LIN_VIS_Stories_FSC_1"),
        ("LIN_VIS_Stories_FSC_3", "FSC45", "Challenge_LIN_VIS_Stories_FSC_1"),
        ("VIS_NAT_3D_Coloring_Zeppelin", "FSC56", "ARColoringSceneBase"),
        ("MAT_VIS_3_Sum_Sets", "FSC56", "Challenge_MAT_VIS_1_Sum_Sets"),
        ("LIN_KIN_Discover_Words_Start_Letter_8", "FSC56", "Challenge_LIN_KIN_Discover_Words_Start_Letter_1"),
    };

    static System.Action Played(string slug) => slug.StartsWith("LIN_KIN_Discover_Words") ? PlayedSoundsTests.WordSearch()
        : slug.StartsWith("LIN_VIS_Stories_FSC") ? PlayedSoundsTests.StoryQuestions() : slug == "MAT_VIS_3_Sum_Sets" ? PlayedMathNatureTests.Sets() : null;

    [Fact]
    public void EachRenamedChallengeSceneRunsTheClassOfItsActivity()
    {
        Extra.ParentInMain(CameraLicenceTests.OwnEveryBook, "ES");
        foreach (var (slug, inBook, type) in Renamed)
        {
            // Main comes back on the shelf: the child picks the book again.
            if (inBook != null) CameraLicenceTests.OpenBook(inBook);
            Challenge challenge = null;
            void Open()
            {
                // (The second FSC story's hub and FSC56's word search's are held up at once: the vocalized reading page, which both
                // FSC workbooks share, and CAL11's page 14.)
                string page = slug == "LIN_VIS_Stories_FSC_2" ? "marker_fsc56_vocalized_reading" : slug.EndsWith("Letter_8") ? "marker_cal11_14" : null;
                if (page != null) Play.FromHub(slug, page);
                else Play.OpenCard(slug);
                Run.Until(() => ChallengeController.instance.challengePlayed == slug && SceneManager.GetActiveScene().name == ChallengeController.instance.newScene && GameObject.Find("Challenge") != null, 30);
                challenge = GameObject.Find("Challenge").GetComponent<Challenge>();
                Assert.Equal(type, challenge?.GetType().FullName);
                Assert.True(challenge.isActiveAndEnabled, slug);
            }
            if (Played(slug) is { } touch)
            {
                Play.ToTheEnd(slug, touch, open: Open);
                continue;
            }
            using var exceptions = new Exceptions();
            int before = Servers.Server.Requests.Count;
            Open();
            Host.Run(60);
            exceptions.None();
            System.Action exit = null;
            if (challenge is ARColoringSceneBase zeppelin)
            {
                zeppelin.objectView.marker.GetComponent<TrackableBehaviour>().SetStatus(TrackableBehaviour.Status.TRACKED);
                Assert.False(zeppelin.objectView.reminderTarget.activeSelf);
                // It hides the shared exit (ARColoringSceneBase.cs:30): the child leaves by its own back.
                exit = zeppelin.transform.Find("ButtonBack").GetComponent<Button>().Tap;
            }
            Play.Leave(before, posts: challenge is ARColoringSceneBase, exit);
            exceptions.None();
        }
    }

    // The initial-syllable challenges (one class, the words of each activity) play to their end, a wrong card touched first,
    // then each round's right card, and close back to Main.
    [Fact]
    public void TheInitialSyllableChallengesPlayToTheirEnd()
    {
        Play.FreshDevice("initial-syllable");
        Play.ParentInMain();

        foreach (var slug in new[] { "LIN_VIS_Initial_Syllable_1", "LIN_VIS_Initial_Syllable_2" })
            Play.ToTheEnd(slug, PlayedSyllablesTests.WrongThenRightCards());
    }

    // The later vowel words from the hub of CAL11's page 9, in Spanish, whose names judge the cards. Its code picks one of four
    // word sets (Challenge_LIN_VIS_Recognize_Words_1.cs:250), told by the first round's right word: the child plays it again from
    // the hub until each has come, a round of each syllable of P, a wrong card chosen first (two taps: hear, then choose), then
    // each round's right card; the wrong one judged so (PA's card posted half right, the others right), posted a card each.
    [Fact]
    public void TheVowelWordsOfCal11sPage9PlayToTheirEndFromItsHub()
    {
        Extra.ParentInMain(CameraLicenceTests.OwnEveryBook);
        CameraLicenceTests.OpenBook("CAL11");
        Assert.Equal(DataController.LANGUAGE.ES, DataController.lang);

        var sets = new System.Collections.Generic.HashSet<string>();
        for (int play = 0; sets.Count < 4; play++)
        {
            Assert.True(play < 40, "sets come: " + string.Join(", ", sets));
            bool wrong = false, named = false;
            Play.ToTheEnd("LIN_VIS_Recognize_Words_3", () =>
            {
                var card = Object.FindObjectsOfType<ChallengeCard>().FirstOrDefault(c => c.interaction && !c.IsDone() && c.IsCorrect() == wrong);
                if (card == null) return;
                if (wrong && !named) (named, _) = (true, sets.Add(card.i18id));
                card.OnPointerDown(Reach.Pointer(card));
                card.OnPointerDown(Reach.Pointer(card));
                wrong = true;
            }, open: () => Play.FromHub("LIN_VIS_Recognize_Words_3", "marker_cal11_09"));
        }
        Assert.Equal(new[] { "dove", "shovel", "straw", "umbrella" }, sets.OrderBy(s => s));

        Assert.Equal(new[] { ("UAC_RECW3PA", 50f), ("UAC_RECW3PE", 100f), ("UAC_RECW3PI", 100f), ("UAC_RECW3PO", 100f), ("UAC_RECW3PU", 100f) },
            ParentDevice.Cards().Select(c => ((string)c["slug"], (float)c["score"])).OrderBy(c => c.Item1));
    }

    // The first initial syllable from FSC45's hub (its page jcs1_06), in the workbook's mode, which shows a companion beside
    // the word (Challenge_LIN_VIS_Positions_Syllable_1.cs:580-590): a wrong card, then each round's right card, posted on its card; the
    // bull (toro) is asked by its first syllable, not whole.
    [Fact]
    public void TheInitialSyllablePlaysToItsEndFromFsc45sHub()
    {
        Extra.ParentInMain(CameraLicenceTests.Own("CXP-"));
        CameraLicenceTests.OpenBook("FSC45");

        Play.ToTheEnd("LIN_VIS_Initial_Syllable_1", PlayedSyllablesTests.WrongThenRightCards() + (() => Assert.DoesNotContain("TORO", UIViewsController.instance.companionMsg.textMessage.text)), open: () => Play.FromHub("LIN_VIS_Initial_Syllable_1", "marker_jcs1_06"));

        Assert.Equal(new[] { "UAC_RSIPC1" }, ParentDevice.Posted());
    }

    // The fourth syllable filling from VAL1's hub (its page jcs1_00): each word's object, which its bundle holds, shown over the
    // circles, rubbed in turn to its end; posted on its own card.
    [Fact]
    public void TheFourthSyllableFillingPlaysToItsEndFromVal1sHub()
    {
        Extra.ParentInMain(CameraLicenceTests.Own("CXT-"));
        CameraLicenceTests.OpenBook("VAL1");

        Play.ToTheEnd("LIN_MAT_Count_Syllables_Filling_4", PlayedSyllablesTests.SyllableFilling(), open: () => Play.FromHub("LIN_MAT_Count_Syllables_Filling_4", "marker_jcs1_00"));

        Assert.Equal(new[] { "UAC_CSF4" }, ParentDevice.Posted());
    }

    // The second word relation from VAL1's hub (its page jcs1_15), which runs the first's class: its own words (none of the
    // first's) shown over its levels and each picture's line drawn to its word to its end; posted on its own card.
    [Fact]
    public void TheSecondWordRelationPlaysItsOwnWordsToItsEndFromVal1sHub()
    {
        Extra.ParentInMain(CameraLicenceTests.Own("CXT-"));
        CameraLicenceTests.OpenBook("VAL1");
        var shown = new System.Collections.Generic.HashSet<string>();
        var line = Reach.Child(Reach.RelationLine, 1);

        Play.ToTheEnd("LIN_KIN_Read_Relation_Words_2", () => { shown.UnionWith(ChallengeTextsTests.Shown()); line(); },
            open: () => Play.FromHub("LIN_KIN_Read_Relation_Words_2", "marker_jcs1_15"));

        Assert.Subset(shown, new[] { "Pelota", "Conejo", "Tortuga", "Ventana", "Caballo", "Camisa", "Mariposa", "Elefante", "Bicicleta" }.ToHashSet());
        Assert.DoesNotContain("Gato", shown);
        Assert.Equal(new[] { "UAC_RRWCH2" }, ParentDevice.Posted());
    }

    // The information integration of FSC56's hub (its page jcs3_26), whose scene runs the first's class on its own phrases: in
    // the workbook's mode each phrase's syllables alone are counted, in Spanish, by the child from the phrase it reads, a wrong
    // number dragged to their box first, then the child's count, judged right; posted on its own card.
    [Fact]
    public void TheInformationIntegrationPlaysToItsEndFromFsc56sHub()
    {
        Extra.ParentInMain(CameraLicenceTests.Own("CXQ-"), "ES");
        CameraLicenceTests.OpenBook("FSC56");

        bool wrong = false;
        Play.ToTheEnd("LIN_VIS_Information_Integration_Cards_FSC_MX", () =>
        {
            var integration = Object.FindObjectOfType<Challenge_LIN_VIS_Information_Integration_Cards_1>();
            string syllables = integration == null ? "" : PlayedSyllablesTests.SpanishSyllables(integration.uiTextPhrase.text).ToString();
            var number = integration?.m_glgOptions.GetComponentsInChildren<Information_Integration_Number>()
                .FirstOrDefault(c => c.interactable && (c.numberText.text == syllables) == wrong);
            if (number == null) return;
            wrong = true;
            Reach.Drag(number, integration.GetComponentsInChildren<Collider2D>().First(box => box.name == "Syl"));
        }, open: () => Play.FromHub("LIN_VIS_Information_Integration_Cards_FSC_MX", "marker_jcs3_26"));

        Assert.Equal(new[] { "UAC_IICF2" }, ParentDevice.Posted());
    }

    // The word search of CAL11's page 14 as the app session's first activity (no bundle of another left loaded): from its hub,
    // in Spanish, played to its end, its card posted.
    [Fact]
    public void TheWordSearchOfCal11sPage14PlaysFirstFromItsHub()
    {
        Extra.ParentInMain(CameraLicenceTests.OwnEveryBook);
        CameraLicenceTests.OpenBook("CAL11");

        Play.ToTheEnd("LIN_KIN_Discover_Words_Start_Letter_7", PlayedSoundsTests.WordSearch(), open: () => Play.FromHub("LIN_KIN_Discover_Words_Start_Letter_7", "marker_cal11_14"));

        Assert.Equal(new[] { "UAC_DWSL7" }, ParentDevice.Posted());
    }
}
