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
        // A book chosen on the shelf (Main reopens in its mode): a hub whose type the books' hub list lacks is the blocked hub,
        // with one button.
        Object.FindObjectOfType<UIController>().DisplayShelfProductsCX();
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
        invitation.inputEmail1.Type("ana@mail.example");
        invitation.inputEmail2.Type("ana@mail.example");
        invitation.rectButtonSent.GetComponent<Button>().Tap();
        Run.Until(() => PlayerPrefs.GetInt(UIWindowsInvitation.ABC_INV) == 1);

        Assert.Contains("PUT /activation-code/promo", Servers.Server.Requests.ToArray());
        Assert.True(invitation.contDone.activeSelf);
    }

    // Activities whose challenge scene is named otherwise than the class that runs it, the way a child opens each (its card in
    // the catalogue, or the hub of a page of its book: book and page) and that class: the scenes that LoadChallengeScene
    // names, then later activities that reach Challenge_<slug> and run the class of their first.
    static readonly (string slug, string book, int page, string type)[] Renamed = new[]
    {
        ("INTER_LIN_1_Magic_Words", null, 0, "Challenge_INTER_LIN_1_Magic_Words"),
        ("INTRA_LIN_1_Emotions", null, 0, "Challenge_INTRA_LIN_1_Emotions"),
        ("KIN_LIN_Cursive_Letters_Uppercase", null, 0, "Challenge_KIN_LIN_Cursive_Letters_Lower"),
        ("LIN_MAT_Count_Syllables_2", null, 0, "Challenge_LIN_MAT_Count_Syllables"),
        ("LIN_MAT_Count_Syllables_Filling_2", null, 0, "Challenge_LIN_MAT_Count_Syllables_Filling_1"),
        ("LIN_MAT_Count_Syllables_Filling_3", null, 0, "Challenge_LIN_MAT_Count_Syllables_Filling_1"),
        ("LIN_VIS_Capture_Final_Syllable_1", null, 0, "LIN_VIS_Capture_Final_Syllable_1.LIN_VIS_Capture_Final_Syllable_1"),
        ("LIN_VIS_Capture_Final_Syllable_2", null, 0, "LIN_VIS_Capture_Final_Syllable_2"),
        ("LIN_VIS_Consonantal_Groups_Read_Gr", null, 0, "LIN_VIS_Capture_Final_Syllable_1.Challenge_LIN_VIS_Consonantal_Groups_Read_Gr"),
        ("LIN_VIS_Found_Words_Qui_1", null, 0, "LIN_VIS_Capture_Final_Syllable_1.Challenge_LIN_VIS_Found_Words_Qui_1"),
        ("LIN_VIS_Integration_Syllables_Space_1", null, 0, "LIN_VIS_Integration_Syllables_Space_1.Challenge_LIN_VIS_Integration_Syllables_Space_1"),
        ("LIN_VIS_Initial_Syllable_2", null, 0, "Challenge_LIN_VIS_Positions_Syllable_1"),
        ("LIN_VIS_Final_Syllable_1", null, 0, "Challenge_LIN_VIS_Positions_Syllable_1"),
        ("LIN_VIS_Grid_Final_Consonantal_1", null, 0, "Challenge_LIN_VIS_Grid_Positions_Consonantal"),
        ("LIN_VIS_Order_Words_Sentence_2", "CAL12", 19, "Challenge_LIN_VIS_Order_Words_Sentence_1"),
        ("LIN_KIN_Classify_Words_Syllables_2", "CAL12", 10, "Challenge_LIN_KIN_Classify_Words_Syllables_1"),
        ("LIN_VIS_Form_Words_Contain_4", "CAL12", 9, "Challenge_LIN_VIS_Form_Words_Contain_1"),
        ("LIN_VIS_Select_Image_Article_2", "CAL11", 10, "Challenge_LIN_VIS_Select_Image_Article_1"),
        ("LIN_KIN_Discover_Words_Start_Letter_2", "CAL11", 11, "Challenge_LIN_KIN_Discover_Words_Start_Letter_1"),
        ("LIN_KIN_Discover_Words_Start_Letter_7", "CAL11", 14, "Challenge_LIN_KIN_Discover_Words_Start_Letter_1"),
        ("LIN_VIS_Form_Words_Contain_2", "CAL11", 23, "Challenge_LIN_VIS_Form_Words_Contain_1"),
        ("LIN_VIS_Recognize_Words_2", "CAL11", 13, "Challenge_LIN_VIS_Recognize_Words_1"),
        ("LIN_VIS_Recognize_Words_3", "CAL11", 9, "Challenge_LIN_VIS_Recognize_Words_1"),
        ("LIN_VIS_Recognize_Words_6", "CAL11", 22, "Challenge_LIN_VIS_Recognize_Words_1"),
        ("LIN_KIN_Discover_Words_Start_Letter_5", "CAL20", 1, "Challenge_LIN_KIN_Discover_Words_Start_Letter_1"),
        ("LIN_KIN_Discover_Words_Start_Letter_6", "CAL20", 16, "Challenge_LIN_KIN_Discover_Words_Start_Letter_1"),
        ("LIN_VIS_Form_Words_Contain_5", "CAL20", 12, "Challenge_LIN_VIS_Form_Words_Contain_1"),
        ("VIS_NAT_3D_Coloring_Zeppelin", "FSC56", 14, "ARColoringSceneBase"),
    };

    [Fact]
    public void EachRenamedChallengeSceneRunsTheClassOfItsActivity()
    {
        Extra.ParentInMain(CameraLicenceTests.OwnEveryBook);
        foreach (var (slug, inBook, page, type) in Renamed)
        {
            if (inBook == null)
            {
                var catalogue = Object.FindObjectOfType<UIController>().uIWindowsAccessActivities;
                Play.OpenCatalogue();
                Host.Frame();
                Play.Cards(catalogue.contentScrollActivities).Single(c => c.info.slugActivity == slug).GetComponentInChildren<Button>().Tap();
            }
            else
            {
                // Main comes back on the shelf: the child picks the book again, then scans the page.
                CameraLicenceTests.OpenBook(inBook);
                Play.Marker(((RalraRa.WelveLorBookCX)typeof(PleIQARController).GetField("CX_" + inBook).GetValue(null)).trackables[page].nameTrackable).SetStatus(TrackableBehaviour.Status.TRACKED);
                Run.Until(() => Object.FindObjectsOfType<HubButtonInfo>().Any(b => b.infoActivity.slugActivity == slug));
                Reach.Press(CameraLicenceTests.ARCamera, Object.FindObjectsOfType<HubButtonInfo>().First(b => b.infoActivity.slugActivity == slug).transform.position);
            }
            Run.Until(() => ChallengeController.instance.challengePlayed == slug && SceneManager.GetActiveScene().name == ChallengeController.instance.newScene && GameObject.Find("Challenge") != null, 30);
            var challenge = GameObject.Find("Challenge").GetComponent<Challenge>();
            Assert.Equal(type, challenge?.GetType().FullName);
            Assert.True(challenge.isActiveAndEnabled, slug);
            ChallengeController.instance.contButtonExitScene.GetComponent<UnityEngine.UI.Button>().Tap();
            Run.Until(() => SceneManager.GetActiveScene().name == "Main");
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

    // Catalogue challenges listed in English that open from a licensed parent's catalogue and run their first frames with no
    // exception, on the scene table's parts and their bundles' assets.
    static readonly string[] Running =
    {
        "LIN_VIS_Vowel_Final_Relation_1", "KIN_LIN_Cursive_Letters_Pair_Vocals", "KIN_LIN_Cursive_Letters_Pair_Consonants",
        "KIN_LIN_Cursive_Letters_Pair_Consonants_2", "KIN_LIN_Script_Letters_Pair_Vocals",
        "KIN_LIN_Script_Letters_Pair_Consonants", "KIN_LIN_Script_Letters_Pair_Consonants_2",
        "KIN_LIN_Cursive_Letters_Pair_TLN3", "KIN_LIN_Script_Letters_Pair_Consonants_TLN3",
        "LIN_VIS_Integration_Syllables_Space_1", "NAT_VIS_Sources_Energy_1", "NAT_KIN_1_Recycle", "NAT_VIS_1_Ecosystem",
        "NAT_KIN_Recycle_Ocean_1", "MUS_LIN_1_Xylophone", "MUS_VIS_Musical_Instruments_1", "INTER_LIN_1_Inclusion_Values",
        "INTER_KIN_Lead_Flock_1", "INTRA_LIN_1_Emotions", "INTRA_VIS_1_Creation_Emotions", "INTRA_VIS_Emotion_Machine_1",
        "MAT_VIS_Sets_Hub_Sum", "MAT_VIS_Sets_Hub_Subtraction", "MAT_VIS_1_Sum_Sets", "MAT_VIS_2_Sum_Sets",
        "MAT_VIS_3_Sum_Sets", "MAT_VIS_1_Subtraction_Sets", "MAT_VIS_2_Subtraction_Sets", "MAT_VIS_3_Subtraction_Sets",
        "MAT_VIS_1_Balloons", "MAT_VIS_1_Sequence", "VIS_KIN_1_Master_Pieces", "MAT_NAT_1_Cells",
        "MAT_VIS_Comparing_Weights_1", "MAT_VIS_1_Rings", "MAT_NAT_1_Animals", "LIN_VIS_Medial_Syllable_2", "LIN_VIS_Vocal_Initial_1", "LIN_VIS_Noun_Gender", "LIN_VIS_Read_Words_DR_1", "LIN_VIS_Order_Words_1", "LIN_VIS_Order_Words_Sentence_1",
        "LIN_VIS_Recognize_Strong_Soft_R_1", "LIN_VIS_Recognize_Synonym_1", "LIN_VIS_Vocabulary_Professions_1",
        "LIN_VIS_Sort_Alpha", "LIN_VIS_Objects_Syllables_2", "LIN_VIS_Objects_Syllables_3", "LIN_VIS_Read_Words_GL_1",
        "LIN_VIS_Read_Description_Word_1", "LIN_VIS_Phonemic_Analysis_1", "LIN_VIS_Information_Integration_Cards_1", "LIN_VIS_Sound_Consonantal_Cards_1",
        "LIN_VIS_Vocal_Medial_Final_Filling_1", "LIN_VIS_Phonemic_Synthesis_1",
        "LIN_VIS_Phonemic_Integration_1", "LIN_VIS_Phonemic_Integration_2", "LIN_VIS_Underline_Word_1", "LIN_VIS_Riddle_1", "LIN_VIS_Use_Qualifying_Adjectives_Correctly",
        "LIN_VIS_Select_Demonstrative_Adjectives", "LIN_VIS_Replace_Subject_Personal_Pronoun", "LIN_MAT_Count_Syllables_1",
        "LIN_MAT_Count_Syllables_2", "LIN_MAT_Count_Syllables_3", "LIN_MAT_Count_Syllables_Filling_1",
        "LIN_MAT_Count_Syllables_Filling_2", "LIN_MAT_Count_Syllables_Filling_3", "LIN_VIS_Identify_Hiatus_Words",
        "LIN_VIS_Identify_Serious_Words", "LIN_VIS_Associate_Articles_1", "LIN_VIS_Identify_Verb_Time",
        "LIN_VIS_Complete_Word_1", "LIN_VIS_Association_Initial_Letter_Word_4",
        "LIN_VIS_Form_Words_Contain_1", "LIN_VIS_Identifies_Synonyms_1", "LIN_VIS_Complete_Word_CR_1",
        "LIN_VIS_Identify_Verb_Tenses_1", "LIN_VIS_Article_Definite_Indefinite", "LIN_VIS_Correct_Use_AHA",
        "LIN_VIS_Identify_Esdrujulas_Words", "LIN_VIS_Apply_Rules_NV_DV_BV_Venir",
        "LIN_VIS_Identify_Diminutive_Words_1", "LIN_KIN_Read_Understand_Select_1", "LIN_VIS_Apply_Plural_Words_3",
        "LIN_VIS_Identify_Sobresdrujulas_Words", "LIN_VIS_Apply_Cognates_1", "LIN_VIS_Final_Consonant_Sound_1",
        "LIN_VIS_Build_Words_Syllables_1", "LIN_VIS_Consonant_Sequence_Cards_1", "LIN_VIS_Consonant_Sequence_Cards_2",
        "LIN_KIN_Kitchen_Words_Diphthongs_1", "LIN_VIS_Form_New_Words_1",
        "LIN_KIN_Vocal_Initial_1", "LIN_KIN_Vocal_Initial_2", "LIN_VIS_Vowel_Sequence_Cards_2",
        "LIN_VIS_Vowel_Initial_Relation_1",
        "LIN_VIS_Vowel_Initial_Relation_2", "LIN_VIS_Syllable_Medial_Relation_1", "KIN_LIN_Cursive_Letters_Uppercase",
        "KIN_LIN_Cursive_Letters_Lowercase", "KIN_VIS_Pattern_Trace_1", "LIN_VIS_Manipulation_Sylabic_1",
        "LIN_VIS_Manipulation_Sylabic_2",
        "LIN_VIS_Phonemic_Synthesis_Cards_1", "LIN_VIS_Vowel_Sequence_Cards_3",
        "LIN_VIS_Grid_Initial_Consonantal_1",
        "LIN_VIS_Grid_Final_Consonantal_1", "LIN_VIS_Grid_Medial_Consonantal_1", "LIN_VIS_Grid_Positions_Consonantal",
        "LIN_VIS_Final_Syllable_1",
        "LIN_VIS_Identify_Conjunctions", "LIN_VIS_Identify_Subject_Predicate", "LIN_VIS_Read_Words_CL_1",
        "LIN_KIN_Listening_Relation_Words_1", "LIN_KIN_Read_Relation_1", "LIN_KIN_Read_Relation_Words_1",
        "LIN_KIN_Words_Rhyme_Relation_1", "LIN_VIS_Body_Parts_1", "LIN_VIS_Recognize_Strong_Soft_R_2",
        "LIN_VIS_Use_Gender_Words_1", "KIN_LIN_1_Uppercase", "KIN_LIN_2_Lowercase", "KIN_MAT_1_Numbers",
        "KIN_MAT_2_Shapes", "KIN_MAT_2_Numbers", "VIS_KIN_Identify_Volumes_1", "VIS_KIN_Identify_Patterns_1",
        "VIS_MAT_Color_Mixer_1", "VIS_MAT_Color_Mixer_2", "VIS_MAT_Step_Drawing_1", "LIN_VIS_Position_Objects_1",
        "LIN_VIS_Read_Words_Fl_1", "LIN_VIS_Recognize_Common_Proper_Nouns_1", "LIN_VIS_Select_Image_Article_1",
        "LIN_VIS_Select_Words_J_1", "LIN_VIS_Select_Words_RR_1", "LIN_VIS_Words_Singular_Plural_1",
        "LIN_VIS_identify_Personal_Pronouns_1", "LIN_VIS_1_Monster_Letters", "LIN_KIN_Machine_Words_1",
        "LIN_VIS_Identify_Syllable_Word_1", "LIN_VIS_Nouns_Plural_Singular", "LIN_VIS_Qualifying_Adjective_1",
        "LIN_VIS_Write_Nouns_4", "MUS_VIS_1_Notes_Runner", "LIN_VIS_Coloring_Syllables_1",
        "LIN_VIS_Coloring_Consonantal_1", "LIN_VIS_Coloring_Final_Syllable_1", "LIN_VIS_Stories_FSC_1",
        "LIN_VIS_Stories_FSC_2", "LIN_VIS_Stories_FSC_3", "LIN_KIN_Discover_Words_Start_Letter_1", "LIN_VIS_Face_Parts_1",
        "LIN_VIS_Found_Words_Qui_1", "LIN_VIS_Interrog_Phrases_1", "VIS_NAT_1_Draw", "VIS_NAT_Feed_Pet_1",
        "VIS_NAT_Feed_Pet_2", "VIS_NAT_Pet_Take_Care_1", "VIS_NAT_Pet_Take_Care_2", "INTER_VIS_Home_Care_1",
        "INTER_VIS_Home_Care_2", "INTER_NAT_Home_Shower_1", "VIS_NAT_Home_Adopt_1", "KIN_VIS_Runner_Pets_1",
        "KIN_VIS_Runner_Pets_2", "VIS_KIN_Order_Size_Dogs_1", "VIS_NAT_Stickers_Histories_1",
        "VIS_NAT_Stickers_Histories_2", "VIS_NAT_Stickers_Histories_3", "LIN_VIS_Consonantal_Groups_Find_Fr_Fl",
        "LIN_VIS_Consonantal_Groups_Read_Gr", "LIN_VIS_Identify_Words_Start_Capital_Letter_1",
        "LIN_VIS_Space_Letters_Handwritten_1", "LIN_VIS_Capture_Final_Syllable_1", "LIN_VIS_Capture_Final_Syllable_2",
        "LIN_VIS_1_Alphabet_Spiral", "LIN_MAT_Syllable_Kitchen_1", "LIN_VIS_Coloring_Syllables_2",
        "LIN_VIS_Objects_Syllables_1", "LIN_VIS_Memorice_Initial_Syllable_1", };

    [Fact]
    public void CatalogueChallengesOpenAndRunWithNoException()
    {
        Play.FreshDevice("running");
        Play.ParentInMain();
        foreach (var slug in Running) OpenAndRun(slug);
    }

    // The element group challenge finds its right card by the word's name in the app's language, from the Spanish and
    // Portuguese words its code lists: the catalogue has it in those languages, and in Spanish each round has its card.
    // The bl words' challenge hides the bl syllable at a place its code gives for the Spanish words: Spanish only.
    [Fact]
    public void ASpanishAndPortugueseChallengeRunsInSpanish()
    {
        Play.FreshDevice("running-es");
        Play.ParentInMain("ES");
        Assert.False(Play.Activity("LIN_VIS_Select_Element_Group_1").EnableForLanguage("EN"));
        OpenAndRun("LIN_VIS_Select_Element_Group_1");
        Assert.False(Play.Activity("LIN_VIS_Completed_Words_Bl_1").EnableForLanguage("EN"));
        OpenAndRun("LIN_VIS_Completed_Words_Bl_1");
    }

    // Opens a catalogue challenge, runs its first 300 frames with no exception and goes back to Main.
    static void OpenAndRun(string slug)
    {
        using var exceptions = new Exceptions();
        Play.OpenCard(slug);
        Run.Until(() => SceneManager.GetActiveScene().name is var s && s.StartsWith("Challenge_") && s != "Challenge_Explanation");
        Host.Run(300);
        Assert.True(exceptions.All.Count == 0, slug + " threw:\n" + string.Join("\n", exceptions.All));
        ChallengeController.instance.contButtonExitScene.GetComponent<UnityEngine.UI.Button>().Tap();
        Run.Until(() => SceneManager.GetActiveScene().name == "Main");
    }
}
