// The extra jobs: handwriting books, trial "more info", numbers on cubes, Calbenix pets and art extras, microphone, activity timing.
using System;
using System.Collections.Generic;
using System.Linq;
using RalraRa;
using UnityEngine;
using UnityEngine.SceneManagement;
using Vuforia;
using Xunit;
using static Reach;

public class ExtraJobTests
{
    // The shelf's books as the child opens it; the cover of that book, tapped.
    static void TapShelfBook(string slug)
    {
        Extra.Shelf();
        UnityEngine.Object.FindObjectsOfType<UIGridCoverCX>().Single(c => c.slugItem == slug).GetComponent<UnityEngine.UI.Button>().Tap();
    }

    [Fact]
    public void HandwritingBookOpensTheInstallWindowOffAndroid()
    {
        Extra.TrialInMain();
        var shelf = UnityEngine.Object.FindObjectOfType<UIController>().gridShelf;
        var install = shelf.uIWindowsCaligrafiaApp;

        // Off Android the handwriting app can't be looked up, so the tap asks to install it; the book is not opened here.
        TapShelfBook("CAL30");
        Host.Run(30);

        Assert.Equal(1f, install.canvasGroup.alpha);
        Assert.Equal("", PlayerPrefs.GetString("MODE_CX"));
    }

    [Fact]
    public void TrialMoreInfoOpensTheBookPdf()
    {
        Extra.TrialInMain();
        // The child picks the book on the shelf, which reopens Main in its mode.
        TapShelfBook("CICAL");
        Run.Until(() => SceneManager.GetActiveScene().name == "Main" && DataController.ARDisplay == ARDISPLAY.BOOKS);
        var window = UnityEngine.Object.FindObjectOfType<UIWindowsTrialMoreInfo>();
        int opened = Host.OpenedURLs.Count;

        UnityEngine.Object.FindObjectOfType<UIController>().adviceModeTrial.GetComponent<UnityEngine.UI.Button>().Tap();
        window.canvasGroup.transform.Find("ButtonAction").GetComponent<UnityEngine.UI.Button>().Tap();

        Assert.Equal(DataController.instance.GetTextUI("ui_trial_case_books_cx_title"), window.textTitle.text);
        Assert.Equal(new[] { "https://downloads.example/downloads/interactive_book_cal.pdf" }, Host.OpenedURLs.Skip(opened));
    }

    [Fact]
    public void ActivityTimeCountsFromOpeningUntilItsChallengeCloses()
    {
        Extra.TrialInMain();
        var analytics = DataController.instance.ANA;

        // A card of the activities catalogue opens a challenge (one the trial holds open).
        Play.OpenCard("NAT_VIS_Sources_Energy_1");
        Run.Until(() => SceneManager.GetActiveScene().name == "Challenge_Explanation");
        Host.Run(30);
        float opened = Get<float>(analytics, "secondsEventActivity");
        Assert.True(opened >= 1f, "seconds counted: " + opened);

        // Leaving it unfinished stops the count.
        ChallengeController.instance.contButtonExitScene.GetComponent<UnityEngine.UI.Button>().Tap();
        Host.Run(30);
        float closed = Get<float>(analytics, "secondsEventActivity");
        Assert.InRange(closed, opened, opened + 0.1f);
    }

    // A face of cube 6 in the marker list, as the AR scene holds it.
    static TrackableBehaviour CubeSixFace(char face) => Play.Marker(PleIQARController.Cube6.trackables[face]);

    [Fact]
    public void CubeNumberFaceShowsItsCountingScene()
    {
        Extra.TrialInMain();
        var marker = CubeSixFace('3');

        marker.SetStatus(TrackableBehaviour.Status.TRACKED);
        Host.Run(5);

        Assert.NotNull(marker.GetComponent<Number_3>());
        var loader = marker.GetComponent<VisualLoaderExperience>();
        Assert.Contains("obj/prefabs/elephant", loader.dependencies);
        Assert.Contains("obj/names/EN/elephant_s", loader.dependencies);
    }

    [Fact]
    public void CubeNumberFaceIsNotShownWithoutTheCubes()
    {
        // The parent's licence runs but its cubes' code is revoked: the account has no active code.
        Extra.ParentInMain(email => Servers.Server.Deactivate(email));
        var marker = CubeSixFace('3');

        marker.SetStatus(TrackableBehaviour.Status.TRACKED);
        Host.Run(5);

        Assert.DoesNotContain(marker.TrackableName, PleIQDataTrackable.trackableInTracking);
        Assert.Null(marker.GetComponent<Number_3>());
    }

    // The pets grid's card of the first dog (an ADIV1 pet), with the card prefab the scene holds.
    static UIGridCoverCalbenixPetSelection PetCard(UIController ui)
    {
        ui.buttoShelfPetSelection.GetComponent<UnityEngine.UI.Button>().Tap();
        var card = UnityEngine.Object.FindObjectsOfType<UIGridCoverCalbenixPetSelection>().Single(c => c.petInfo == WelveLorInfo.instance.petsInfo.petsDogs[0]);
        card.GetComponent<UnityEngine.UI.Button>().Tap();
        Host.Run(30);
        return card;
    }

    // The parent turns Calbenix mode on (which speaks Spanish: Main reopens in it on the Calbenix shelf), picks the product's
    // cover there and, the shelf closed, opens the activities catalogue: its cards.
    static UIAccessActivityElement[] CalbenixCatalogue(string product)
    {
        Extra.Shelf(APPTYPE.CALBENIX);
        var ui = UnityEngine.Object.FindObjectOfType<UIController>();
        var cover = ui.gridShelf.itemsCalbenix.Single(c => c.slugItem == product).GetComponent<UnityEngine.UI.Button>();
        cover.Tap();
        Run.Until(() => !Takes(cover));
        var catalogue = Play.OpenCatalogue();
        Host.Frame();
        return Play.Cards(catalogue.contentScrollActivities);
    }

    // The Calbenix shelf: the cover of an owned product turns Calbenix mode on.
    [Fact]
    public void CalbenixCoverOfAnOwnedProductTurnsCalbenixModeOn()
    {
        Extra.ParentInMain(email => Servers.Server.GrantCalbenixProduct(email, "ACOL1", DateTime.Today.AddYears(1)));

        using var exceptions = new Exceptions();
        var cards = CalbenixCatalogue("ACOL1");

        Assert.Equal(ARDISPLAY.CALBENIX, DataController.ARDisplay);
        Assert.Equal("ACOL1", PlayerPrefs.GetString("MODE_CALBENIX"));
        // Its catalogue, in the Main scene the mode reopens: a card for each Calbenix activity, those of ACOL1 open.
        var info = WelveLorInfo.instance.accessInfo;
        Assert.Equal(info.hubsCalbenix.Concat(info.hubsCalbenixPets).SelectMany(h => h.activities).Select(a => a.slugActivity).Distinct().OrderBy(s => s),
            cards.Select(c => c.info.slugActivity).OrderBy(s => s));
        Assert.Equal(info.hubsCalbenix.Single(h => h.type == "ACOL1").activities.Select(a => a.slugActivity).OrderBy(s => s),
            cards.Where(c => !c.locked).Select(c => c.info.slugActivity).OrderBy(s => s));
        exceptions.None();
    }

    // The pets cover of the ADIV1 book in the marker list, as the AR scene holds it.
    static TrackableBehaviour PetsCover() => Play.Marker(PleIQARController.CoverPets.trackables[0].GetName());

    [Fact]
    public void CalbenixPetChosenInTheGridIsScannedIntoAR()
    {
        Extra.ParentInMain(email => Servers.Server.GrantCalbenixProduct(email, "ADIV1", DateTime.Today.AddYears(1)));
        var ui = UnityEngine.Object.FindObjectOfType<UIController>();
        var card = PetCard(ui);
        Assert.True(card.actived);
        // The grid shows the chosen pet's realistic model, a live pet.
        Run.Until(() => ui.gridCalbenixPetSelection.contPetDog.GetComponentInChildren<PetRealistic>() != null);

        ui.gridCalbenixPetSelection.transform.Find("ButtonSeeInAR").GetComponent<UnityEngine.UI.Button>().Tap();
        var marker = PetsCover();
        marker.SetStatus(TrackableBehaviour.Status.TRACKED);
        Host.Run(5);

        // The pets cover shows the chosen pet's realistic model, with the pet controls.
        Assert.True(UIGridShelfPetsSelection.needScanPet);
        Assert.True(PleIQDataTrackable.canvasCalbenixPetAR.GetComponent<UICalbenixPetControllerAR>().isActiveAndEnabled);
        Assert.Equal("obj/realistic/" + card.petInfo.slugPet, marker.GetComponent<VisualLoaderExperience>().dependencies[0]);
    }

    [Fact]
    public void CalbenixPetWithoutItsProductAsksForACode()
    {
        Extra.ParentInMain();
        var ui = UnityEngine.Object.FindObjectOfType<UIController>();
        var activation = ui.gridShelf.uIWindowsCodeActivation;
        Assert.Equal(0f, activation.canvasGroup.alpha);
        var card = PetCard(ui);
        Assert.False(card.actived);

        ui.gridCalbenixPetSelection.transform.Find("ButtonSeeInAR").GetComponent<UnityEngine.UI.Button>().Tap();
        var marker = PetsCover();
        marker.SetStatus(TrackableBehaviour.Status.TRACKED);
        Host.Run(5);

        Assert.False(UIGridShelfPetsSelection.needScanPet);
        Assert.Equal(1f, activation.canvasGroup.alpha);
        Assert.DoesNotContain(marker.TrackableName, PleIQDataTrackable.trackableInTracking);
        Assert.Null(marker.GetComponent<VisualLoaderExperience>());
    }

    // A Calbenix art challenge opened from its card in the catalogue of that product's Calbenix mode: it opens on its grid,
    // no window over it.
    static T CalbenixChallenge<T>(string slug, string product = "ACOL1") where T : Challenge
    {
        CalbenixCatalogue(product).Single(c => c.info.slugActivity == slug).GetComponentInChildren<UnityEngine.UI.Button>().Tap();
        Run.Until(() => SceneManager.GetActiveScene().name == "Challenge_" + slug);
        Host.Run(5);
        var challenge = UnityEngine.Object.FindObjectOfType<T>();
        Assert.All(challenge.GetComponentsInChildren<MonoBehaviour>(true).Where(w => w.GetType().Name.StartsWith("UICalbenixWindows")),
            w => Assert.Equal(0f, Get<CanvasGroup>(w, "canvasGroup").alpha));
        return challenge;
    }

    // The 3D colouring challenge and its template of the flower (ACOL1) in its grid.
    static UICalbenixItemGrid3DColoring FlowerTemplate(string product = "ACOL1") =>
        CalbenixChallenge<Challenge_VIS_NAT_3D_Coloring_1>("VIS_NAT_3D_Coloring_1", product)
            .gridOptions.Single(t => t.infoObject.slugObject3D == "flower");

    [Fact]
    public void CalbenixTemplateIsEmailedItsPdfOpenedAndScanned()
    {
        Extra.ParentInMain(email => Servers.Server.GrantCalbenixProduct(email, "ACOL1", DateTime.Today.AddYears(1)));
        using var exceptions = new Exceptions();
        var template = FlowerTemplate();
        var process = template.mainScript.windowsProcess;
        // The scene's back shows over the grid and the AR view.
        var back = template.mainScript.transform.Find("ButtonBack").GetComponent<UnityEngine.UI.Button>();
        // The grid shows the templates by name, the product's open.
        Assert.Equal(new[] { "Flor", "Planeta", "Arcoíris" }, template.mainScript.gridOptions.Select(t => t.textObject.text));
        Assert.False(template.padlock.activeSelf);

        template.GetComponent<UnityEngine.UI.Button>().Tap();
        Assert.Equal(1f, process.canvasGroup.alpha);
        process.view1.transform.Find("ButtonSendEmail").GetComponent<UnityEngine.UI.Button>().Tap();
        Run.Until(() => process.view2.activeSelf);
        Assert.Contains("POST /calbenix/template3d", Servers.Server.Requests.ToArray());

        int opened = Host.OpenedURLs.Count;
        process.view2.transform.Find("ButtonOpenLink").GetComponent<UnityEngine.UI.Button>().Tap();
        Assert.Equal(new[] { "https://cdn.example/Assets/PDF/Templates/welvelor_calbenix_3d_flower.pdf" }, Host.OpenedURLs.Skip(opened));
        // Its background closes it; its scan button (in its window, open again) turns from the window and the grid to the AR view.
        template.GetComponent<UnityEngine.UI.Button>().Tap();
        process.canvasGroup.transform.Find("Background").GetComponent<UnityEngine.UI.Button>().Tap();
        Assert.Equal(0f, process.canvasGroup.alpha);
        // The parent's e-mail and the send button hide with it.
        Assert.Equal(0f, process.textEmailUser.GetComponentInParent<CanvasGroup>().alpha);
        Assert.False(Takes(process.view1.transform.Find("ButtonSendEmail").GetComponent<UnityEngine.UI.Button>()));
        template.GetComponent<UnityEngine.UI.Button>().Tap();
        process.canvasGroup.transform.Find("ButtonScan").GetComponent<UnityEngine.UI.Button>().Tap();
        Assert.Equal(1, template.mainScript.nView);
        Assert.Equal(0f, template.mainScript.uiGridShelf.alpha);
        // The back turns from the AR view to the grid, whose templates take the touch again; from the grid it leaves.
        back.Tap();
        Assert.Equal(0, template.mainScript.nView);
        Assert.True(Takes(template.GetComponent<UnityEngine.UI.Button>()));
        back.Tap();
        Run.Until(() => SceneManager.GetActiveScene().name == "Main");
        exceptions.None();
    }

    [Fact]
    public void MasterPiecesFolderIsEmailedItsPdfOpenedAndATemplatePainted()
    {
        Extra.ParentInMain(email => Servers.Server.GrantCalbenixProduct(email, "ACOL1", DateTime.Today.AddYears(1)));
        using var exceptions = new Exceptions();
        var pieces = CalbenixChallenge<Challenge_VIS_KIN_Master_Pieces_Calbenix_1>("VIS_KIN_Master_Pieces_Calbenix_1");
        var process = pieces.windowsProcess;
        var companion = UIViewsController.instance.companionMsg.textMessage;
        string shown() => companion.text + string.Concat(pieces.GetComponentsInChildren<UnityEngine.UI.Text>(true).Select(t => t.text));
        // Its template folders, each named after its own, those of ACOL1 open; no text is missing.
        Assert.Equal(new[] { "Animales", "Granja", "Pueblos originarios", "Dinosaurios" }, pieces.gridOptions.Select(f => f.textBarName.text));
        Assert.Equal(new[] { "Animales", "Granja" }, pieces.gridOptions.Where(f => f.enableProduct).Select(f => f.textBarName.text));
        Assert.DoesNotContain("<NF", shown());

        pieces.gridOptions[0].GetComponent<UnityEngine.UI.Button>().Tap();
        Run.Until(() => process.canvasGroup.alpha == 1f);
        process.view1.transform.Find("ButtonSendEmail").GetComponent<UnityEngine.UI.Button>().Tap();
        Run.Until(() => process.view2.activeSelf);
        Assert.Contains("POST /calbenix/template2d", Servers.Server.Requests.ToArray());

        int opened = Host.OpenedURLs.Count;
        process.view2.transform.Find("ButtonOpenLink").GetComponent<UnityEngine.UI.Button>().Tap();
        Assert.Equal(new[] { "https://downloads.example/Assets/PDF/CALBENIX/welvelor_calbenix_2d_animals.pdf" }, Host.OpenedURLs.Skip(opened));

        // Its window's background closes it. The folder's templates (the folder tapped again, then its window's button to them);
        // the first one chosen is painted on.
        pieces.gridOptions[0].GetComponent<UnityEngine.UI.Button>().Tap();
        Run.Until(() => process.canvasGroup.alpha == 1f);
        process.canvasGroup.transform.Find("Background").GetComponent<UnityEngine.UI.Button>().Tap();
        Assert.Equal(0f, process.canvasGroup.alpha);
        // The parent's e-mail and the send button hide with it.
        Assert.Equal(0f, process.textEmailUser.GetComponentInParent<CanvasGroup>().alpha);
        Assert.False(Takes(process.view1.transform.Find("ButtonSendEmail").GetComponent<UnityEngine.UI.Button>()));
        pieces.gridOptions[0].GetComponent<UnityEngine.UI.Button>().Tap();
        Run.Until(() => process.canvasGroup.alpha == 1f);
        process.canvasGroup.transform.Find("ButtonOpenCategory").GetComponent<UnityEngine.UI.Button>().Tap();
        pieces.contentFolder.GetComponentsInChildren<UITemplateDrawOption_Calbenix>().First(t => t.type == TypeTemplateOption.SINGLE_DRAW).GetComponent<UnityEngine.UI.Button>().Tap();
        Host.Run(2);
        Assert.Equal("template_calbenix_chilean_animals_1", pieces.rawImageTemplate.texture.name);
        Assert.Equal("¡Vamos a pintar!", companion.text);
        Assert.DoesNotContain("<NF", shown());
        // A stroke painted, undone and redone by the canvas's buttons; the back button returns to the folders.
        StrokeUndoneRedone(pieces.drawer, pieces.drawingCanvas, OnScreen(pieces.drawer, pieces.drawer.transform.position + new Vector3(0, 40, 0))); // above its tools' row
        pieces.buttonBack.GetComponent<UnityEngine.UI.Button>().Tap();
        Assert.Equal(1f, pieces.canvasGroupFolder.alpha);
        exceptions.None();
    }

    [Fact]
    public void CalbenixTemplateIsNotReportedSentWhenTheSessionHasEnded()
    {
        Extra.ParentInMain(email => Servers.Server.GrantCalbenixProduct(email, "ACOL1", DateTime.Today.AddYears(1)));
        using var exceptions = new Exceptions();
        var template = FlowerTemplate();
        var process = template.mainScript.windowsProcess;
        template.GetComponent<UnityEngine.UI.Button>().Tap();
        // The session ends on the server (the account logged out elsewhere).
        Run.Call("DELETE", "users/logout", null, DataController.instance.parent.jwt);

        process.view1.transform.Find("ButtonSendEmail").GetComponent<UnityEngine.UI.Button>().Tap();
        Run.Until(() => DataController.instance.api.sessionExpired);
        Host.Run(5);

        Assert.False(process.view2.activeSelf);
        exceptions.None();
    }

    [Fact]
    public void CalbenixTemplateWithoutItsProductAsksForACode()
    {
        Extra.ParentInMain(email => Servers.Server.GrantCalbenixProduct(email, "AMAR1", DateTime.Today.AddYears(1)));
        using var exceptions = new Exceptions();
        var template = FlowerTemplate("AMAR1");

        template.GetComponent<UnityEngine.UI.Button>().Tap();

        Assert.Equal(1f, template.mainScript.windowsActivation.canvasGroup.alpha);
        Assert.Equal(0f, template.mainScript.windowsProcess.canvasGroup.alpha);
        // Its background closes it.
        template.mainScript.windowsActivation.canvasGroup.transform.Find("Background").GetComponent<UnityEngine.UI.Button>().Tap();
        Assert.Equal(0f, template.mainScript.windowsActivation.canvasGroup.alpha);
        exceptions.None();
    }

    [Fact]
    public void ReadingAloudIsRecordedAndConfirmedWithoutAMicrophone()
    {
        Extra.TrialInMain();
        using var exceptions = new Exceptions();
        // A dynamic challenge with the parts of a challenge scene, one reading step and its sentences, as its scene holds them.
        var challenge = Extra.Made<DynamicChallenge>("Challenge");
        Scenes.ChallengeParts(challenge);
        var read = Extra.Made<SoundPlayback.SoundPlaybackReadDynamic>("read");
        read.transform.SetParent(challenge.transform, false);
        read.levelEnd = true;
        read.text = read.gameObject.AddComponent<TMPro.TextMeshPro>();
        var sentences = Extra.Made<SoundPlaybackOptionsBank>("sentences");
        sentences.options = new[] { new PlaybackData { text = "Mi mamá me mima", audioId = "read_1", optionData = new OptionData("UAC_SPRD", "read_1") } };
        read.optionsBanks = new[] { sentences };
        Host.Run(2);
        Assert.Equal("Mi mamá me mima", read.text.text);

        // The record button's second tap stops the recording and shows its playback view.
        var record = read.recordView.transform.Find("ButtonRecord").GetComponent<UnityEngine.UI.Button>();
        record.Tap();
        record.Tap();
        Assert.True(read.playbackView.activeSelf);

        Assert.False(ChallengeController.instance.finishChallenge);
        read.playbackView.transform.Find("ButtonOk").GetComponent<UnityEngine.UI.Button>().Tap();
        Run.Until(() => ChallengeController.instance.finishChallenge);
        // Its celebration plays out without an exception (but the step's congratulation, which the challenge's bundle
        // would hold: no bundle is loaded for this challenge made without a scene).
        Host.Run((int)(Challenge.timeShowLevelCompleted / Host.FrameStep) + 30);
        Assert.DoesNotContain(exceptions.All, e => !e.StackTrace.Contains("ChallengeDynamic.AudioCR"));
    }

    [Fact]
    public void RecorderWithoutAMicrophoneIsReadyAgainAfterItsPlayback()
    {
        Extra.TrialInMain();
        var recorder = Extra.Made<SoundRecorder>();

        recorder.buttonRecord.Tap();
        recorder.buttonStopRecord.Tap();
        Host.Run(2);

        Assert.True(recorder.buttonRecord.interactable);
        Assert.True(recorder.buttonContinue.interactable);
        Assert.False(recorder.buttonStop.gameObject.activeSelf);

        // Its playback stopped by its stop button leaves it ready again too.
        recorder.buttonRecord.Tap();
        recorder.buttonStopRecord.Tap();
        recorder.buttonStop.Tap();
        Host.Run(2);
        Assert.True(recorder.buttonRecord.interactable);
        Assert.False(recorder.buttonStop.gameObject.activeSelf);
    }
}
