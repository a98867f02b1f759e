/*
 * Exercises the rating dialog, the daily login and rating-panel counters, JSON table loading, the
 * device helpers, the colour chooser and the sound manager against the test host. RatingDialog
 * builds the panel hierarchy by hand, so a hover on a star handler, the panel's OK and close
 * actions and the grade kept in PlayerPrefs can be checked together. What the game prints for the
 * browser, device and speaker is collected through TestGame.Capture and searched for tagged lines.
 * Tests that write the saved grade delete it at the end so it does not leak into later tests.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using com.evsaza.util;
using EasyMobile.Demo;
using LitJson;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

public class DialogAndHelperTests
{
    /// <summary>A rating panel with its StarChanging and OK button, and five star buttons under the
    /// StarChanging, each with its star image.</summary>
    static (RatingPanel, StarChanging, StarClickHandler[]) RatingDialog()
    {
        GameObject panelObject = new GameObject("RatingPanel");
        RatingPanel panel = panelObject.AddComponent<RatingPanel>();
        GameObject starsObject = new GameObject("StarChanging");
        starsObject.transform.SetParent(panelObject.transform);
        StarChanging stars = panel.StarChanging = starsObject.AddComponent<StarChanging>();
        // One Button is shared by the panel and its StarChanging, so a hover on a star can enable
        // the same OK button that the panel later disables.
        stars.OKBtn = panel.OKBtn = new GameObject("OK").AddComponent<Button>();
        panel.OKBtn.transform.SetParent(panelObject.transform);
        // Starts disabled, so an interactable OK button after a hover shows that the hover enabled
        // it.
        panel.OKBtn.interactable = false;
        stars.Stars = new GameObject[5];
        StarClickHandler[] handlers = new StarClickHandler[5];
        for (int i = 0; i < 5; i++)
        {
            GameObject button = new GameObject("Star" + (i + 1));
            button.transform.SetParent(starsObject.transform);
            handlers[i] = button.AddComponent<StarClickHandler>();
            // Grades run 1 to 5, index plus one, so handlers[3] grades 4 and handlers[4] grades 5.
            handlers[i].Grade = i + 1;
            stars.Stars[i] = new GameObject("StarImage" + (i + 1));
            stars.Stars[i].transform.SetParent(button.transform);
            // All star images start hidden, so the lit stars after a hover are exactly those the
            // hover turned on.
            stars.Stars[i].SetActive(false);
        }
        return (panel, stars, handlers);
    }

    [Fact]
    public void HoveringAStarLightsTheStarsUpToItAndOkSavesTheGradeAndCloses()
    {
        var (panel, stars, handlers) = RatingDialog();
        int rated = 0;
        panel.OnRatingOKBtnClick = grade => rated = grade;

        // Hovering the fourth star should light stars one to four and enable OK.
        handlers[3].OnPointerEnter(new PointerEventData());
        Assert.Equal(new[] { true, true, true, true, false }, stars.Stars.Select(s => s.activeSelf));
        Assert.True(panel.OKBtn.interactable);
        // A grade under five is expected to save the grade and close without printing a browser
        // line.
        string output = TestGame.Capture(() => panel.OnOKClick());

        Assert.Equal(4, rated);
        Assert.Equal(4, PlayerPrefs.GetInt("comentgrade", 0));
        Assert.DoesNotContain("[browser]", output);
        Assert.False(panel.gameObject.activeSelf);
        Assert.All(stars.Stars, s => Assert.False(s.activeSelf));
        Assert.False(panel.OKBtn.interactable);
        PlayerPrefs.DeleteKey("comentgrade");
    }

    [Fact]
    public void FiveStarsOpenTheStorePageAndCloseRunsItsCallback()
    {
        var (rated, _, handlers) = RatingDialog();
        handlers[4].OnPointerEnter(new PointerEventData());
        // With all five stars lit, OK is expected to open RatingPanel.URL, seen as a browser line
        // in the captured output.
        string output = TestGame.Capture(() => rated.OnOKClick());
        // A second, fresh dialog tests the close button, apart from the one already closed by OK.
        var (closed, _, _) = RatingDialog();
        bool callback = false;
        closed.OnRatingCloseBtnClick = () => callback = true;

        closed.OnCloseClick();

        Assert.Contains("[browser] opens " + RatingPanel.URL, output);
        Assert.True(callback);
        Assert.False(closed.gameObject.activeSelf);
        PlayerPrefs.DeleteKey("comentgrade");
    }

    [Fact]
    public void AGradeOutsideOneToFiveIsLoggedAsAnError()
    {
        var (_, stars, _) = RatingDialog();

        string output = TestGame.Capture(() =>
        {
            // Grades 0 and 6 lie one either side of the 1 to 5 range, and each should log an error
            // naming the grade.
            stars.ChangeStar(0);
            stars.ChangeStar(6);
        });

        Assert.Contains("Error: Grade Error:0", output);
        Assert.Contains("Error: Grade Error:6", output);
        // The test expects every star image to be active after the two out-of-range calls, though
        // all started hidden.
        Assert.All(stars.Stars, s => Assert.True(s.activeSelf));
    }

    [Fact]
    public void ThePanelShowsOnceADayUntilItIsGradedLowOrFive()
    {
        // Zeroing the session's show count leaves the saved grade as the only thing the loop
        // varies.
        PropCtrl.s_RatingShowCount = 0;
        // Unrated (0) and grades 3 and 4 keep the panel due; grades 1, 2 and 5 stop it.
        foreach (var (grade, shown) in new[] { (0, true), (1, false), (2, false), (3, true), (4, true), (5, false) })
        {
            PlayerPrefs.SetInt("comentgrade", grade);
            Assert.Equal(shown, RatingPanel.IsShouldShowPanel());
        }

        // Showing the panel should record one showing under rating_show_count.
        PropCtrl.OnShowRatingPanel();

        Assert.Equal(1, PlayerPrefs.GetInt("rating_show_count", 0));
        Assert.False(RatingPanel.IsShouldShowPanel());
        PlayerPrefs.DeleteKey("comentgrade");
    }

    [Fact]
    public void LoginCountsANewDayOnceAndResetsTheRatingCountOnlyThen()
    {
        // The last login is stored as DateTime ticks in text; one day back makes this call a new
        // day, so login_days goes from 3 to 4 and the rating count resets from 2 to 0.
        PlayerPrefs.SetString("last_loginTime", DateTime.Now.AddDays(-1).Ticks.ToString());
        PlayerPrefs.SetInt("login_days", 3);
        PlayerPrefs.SetInt("rating_show_count", 2);

        PropCtrl.InitLogin();
        Assert.Equal(4, PropCtrl.s_LoginDays);
        Assert.Equal(0, PropCtrl.s_RatingShowCount);

        // This second call falls on the same day as the login just recorded, so login_days stays 4
        // and the rating count is read back as the saved 1.
        PlayerPrefs.SetInt("rating_show_count", 1);
        PropCtrl.InitLogin();
        Assert.Equal(4, PropCtrl.s_LoginDays);
        Assert.Equal(1, PropCtrl.s_RatingShowCount);
    }

    [Fact]
    public void AnotherDayIsALaterCalendarDayWhateverTheHour()
    {
        // One minute before and one minute after midnight count as another day, while two times
        // within one day do not.
        Assert.True(PropCtrl.IsAnotherDay(new DateTime(2026, 3, 1, 23, 59, 0), new DateTime(2026, 3, 2, 0, 1, 0)));
        Assert.False(PropCtrl.IsAnotherDay(new DateTime(2026, 3, 1, 0, 1, 0), new DateTime(2026, 3, 1, 23, 59, 0)));
        // Order matters: a second date earlier than the first is not another day, even across a
        // year boundary.
        Assert.False(PropCtrl.IsAnotherDay(new DateTime(2026, 5, 2), new DateTime(2026, 5, 1)));
        Assert.True(PropCtrl.IsAnotherDay(new DateTime(2025, 12, 31), new DateTime(2026, 1, 1)));
        Assert.False(PropCtrl.IsAnotherDay(new DateTime(2026, 1, 1), new DateTime(2025, 12, 31)));
    }

    [Fact]
    public void AJsonTableIsReadFromResourcesAndAMissingOneThrows()
    {
        // The file goes under Resources/JsonFile relative to the working directory, where
        // LoadTableJsonData is expected to find the table by its name plus .json.
        Directory.CreateDirectory("Resources/JsonFile");
        File.WriteAllText("Resources/JsonFile/levels.json", "[{\"level\":1,\"knives\":5}]");

        JsonData table = DataMgr.LoadTableJsonData("levels");

        Assert.Equal(5, (int)table[0]["knives"]);
        // A table with no file is expected to throw NullReferenceException rather than return
        // null.
        Assert.Throws<NullReferenceException>(() => DataMgr.LoadTableJsonData("missing"));
    }

    [Fact]
    public void TheDeviceHelpersReachTheDevice()
    {
        // Both screen-size helpers are expected to hand back the size set here unchanged.
        Util.ScreenWidth = 720;
        Util.ScreenHeight = 1280;

        string output = TestGame.Capture(() =>
        {
            // The common info is written one entry per line, each ended by a newline, after the
            // subject; the custom variant adds its two texts after the subject.
            GG0Util.sendEmailWithCommonInfo("help@example.com", "Feedback", new List<string> { "v1.0", "Android 14" });
            GG0Util.sendEmailWithCustomCommonInfo("help@example.com", "Idea", new List<string> { "v1.0" }, "Tell us", "Info");
            // The duration is in milliseconds, as the captured line shows.
            GG0Util.Vibrator(40);
        });

        Assert.Contains("[device] mail to help@example.com, subject Feedback:\nv1.0\nAndroid 14\n", output);
        Assert.Contains("[device] mail to help@example.com, subject Idea, Tell us / Info:\nv1.0\n", output);
        Assert.Contains("[device] vibrates 40 ms", output);
        Assert.Equal(new Vector2Int(720, 1280), GG0Util.GetScreenSize());
        Assert.Equal(new Vector2Int(720, 1280), GG0Util.GetScreenSizeForAdmob());
    }

    [Fact]
    public void AClickOnAColourChooserRaisesItsColour()
    {
        ColorChooser chooser = new GameObject("ColorChooser").AddComponent<ColorChooser>();
        Color red = new Color(1, 0, 0, 1);
        chooser.GetComponent<Image>().color = red;
        Color? chosen = null;
        Action<Color> choose = color => chosen = color;
        ColorChooser.colorSelected += choose;
        // One host frame runs the chooser's start-up before the click.
        TestGame.Run(0.02f);

        chooser.GetComponent<Button>().onClick.Invoke();
        // Unsubscribes from the static event so the handler does not outlive this test.
        ColorChooser.colorSelected -= choose;

        Assert.Equal(red, chosen);
    }

    [Fact]
    public void TheFirstSoundManagerStaysAndPlaysAndASecondDestroysItself()
    {
        SoundManager first = new GameObject("SoundManager").AddComponent<SoundManager>();
        // The second instance is expected to destroy its own GameObject and leave the first as
        // Instance.
        new GameObject("SecondSoundManager").AddComponent<SoundManager>();

        string output = TestGame.Capture(() => SoundManager.Instance.PlaySound(new AudioClip { name = "click" }));

        Assert.Same(first, SoundManager.Instance);
        Assert.Null(GameObject.Find("SecondSoundManager"));
        Assert.Contains("[speaker] plays click", output);
    }
}
