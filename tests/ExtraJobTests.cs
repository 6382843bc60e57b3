// The extra jobs: handwriting books, trial "more info", numbers on cubes, Calbenix pets and art extras, microphone, activity timing.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using RalraRa;
using UnityEngine;
using UnityEngine.SceneManagement;
using Vuforia;
using Xunit;

public class ExtraJobTests
{
    // A book cover as the shelf makes it (UIGridShelf.PutItemInRow).
    static UIGridCoverCX Cover(UIGridShelf shelf, string slug)
    {
        var cover = Extra.Made<UIGridCoverCX>(slug);
        cover.option = DataController.instance.GetCXMode(slug);
        cover.slugItem = slug;
        cover.shelfGrid = shelf;
        cover.info = new ItemShelfInfo { slug = slug, type = ItemShelfInfo.TYPE_ITEM.CX };
        cover.onTouch = s => { };
        cover.RefreshStatus();
        return cover;
    }

    [Fact]
    public void HandwritingBookOpensTheInstallWindowOffAndroid()
    {
        Extra.TrialInMain();
        var shelf = UnityEngine.Object.FindObjectOfType<UIController>().gridShelf;
        var install = shelf.uIWindowsCaligrafiaApp;
        install.TouchButtonBack();
        UIGridShelf.touched = false;

        // Off Android the handwriting app can't be looked up, so the tap asks to install it; the book is not opened here.
        Cover(shelf, "CAL30").TouchCover();
        Host.Run(30);

        Assert.Equal(1f, install.canvasGroup.alpha);
        Assert.Equal("", PlayerPrefs.GetString("MODE_CX"));
    }

    [Fact]
    public void TrialMoreInfoOpensTheBookPdf()
    {
        Extra.TrialInMain();
        var window = UnityEngine.Object.FindObjectOfType<UIWindowsTrialMoreInfo>();
        UIGridShelf.currentTypeItem = UIGridShelf.TYPE_ITEM.CX;
        UIGridShelf.currentItemSelected = "CICAL";
        using var log = new Extra.Log();

        window.ShowWindowsTrialMoreInfo();
        window.TouchButtonAction();

        Assert.Equal(DataController.instance.GetTextUI("ui_trial_case_books_cx_title"), window.textTitle.text);
        Assert.Equal(new[] { "https://downloads.example/downloads/interactive_book_cal.pdf" }, log.Urls);
    }

    [Fact]
    public void ActivityTimeCountsFromOpeningUntilItsChallengeCloses()
    {
        Extra.TrialInMain();
        var analytics = DataController.instance.ANA;
        var seconds = typeof(WelveLorAnalytics).GetField("secondsEventActivity", BindingFlags.NonPublic | BindingFlags.Instance);

        // A card of the activities catalogue opens a challenge.
        WelveLorInfo.instance.HubAccessActivities.OpenActivity(new ActivityInfo
        {
            slugActivity = "LIN_VIS_Sort_Alpha", slugIntelligence = "LIN", typeActivity = TYPE_ACTIVITY.CHALLENGE,
        }, true);
        Run.Until(() => SceneManager.GetActiveScene().name == "Challenge_Explanation");
        Host.Run(30);
        float opened = (float)seconds.GetValue(analytics);
        Assert.True(opened >= 1f, "seconds counted: " + opened);

        // Leaving it unfinished stops the count.
        UnityEngine.Object.FindObjectOfType<Challenge>().CloseChallengeUncompleted();
        Host.Run(30);
        float closed = (float)seconds.GetValue(analytics);
        Assert.InRange(closed, opened, opened + 0.1f);
    }
}
