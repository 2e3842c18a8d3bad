/*
 * Covers the intro timer, the records screen, scene changes from menu buttons after a fade, the
 * Escape key in each scene, and the overlays every scene shows. Records are seeded by writing
 * PlayerPrefs.txt into the temporary folder that Play makes the working directory, before the game
 * starts. Scene changes are checked just before and just after their delay, so any timing shift
 * fails here.
 */
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>The intro, the menu with its records and era buttons, and what overlays every scene.</summary>
public class MenuTests : Play
{
    [Fact]
    public void IntroOpensTheMenuAfterFourSeconds()
    {
        Start("Intro");
        Assert.Equal(60, Application.targetFrameRate);
        // The switch to Menu falls between 3.9 and 4.1 seconds.
        Do("wait 3.9");
        Assert.Equal("Intro", Scene);
        Assert.Contains("[scene] Menu", Do("wait 0.2"));
    }

    [Fact]
    public void MenuShowsTheSavedRecordsAsMinutesAndSeconds()
    {
        // Records are stored in seconds, so 125 reads 02:05. 6000 reads 100:00 because minutes are
        // not wrapped into hours.
        File.WriteAllText("PlayerPrefs.txt", "80s=125\n50s=59\nWildWest=6000\n2015=0\n");
        Start("Intro");
        Do("wait 4.1", "click ScoresButton");

        Assert.Equal("02:05", Text("Score80"));
        Assert.Equal("00:59", Text("Score50"));
        Assert.Equal("100:00", Text("ScoreWW"));
        Assert.Equal("00:00", Text("Score2015"));
    }

    [Fact]
    public void MenuGoesToLookAndToDriveAfterTheFade()
    {
        Start("Menu");
        // The first 1.3 seconds cover the scene's own fade-in, which reaches alpha 0 by 1.32
        // seconds in the last test. After the click, the scene changes between 0.7 and 0.9 seconds
        // later.
        Do("wait 1.3", "click LookButton", "wait 0.7");
        Assert.Equal("Menu", Scene);
        Assert.Contains("gui texture fade alpha 0.5", Do("show"));
        Do("wait 0.2");
        Assert.Equal("Look", Scene);

        Start("Menu");
        Do("click DriveButton", "wait 0.9");
        Assert.Equal("Drive", Scene);
    }

    [Fact]
    public void EraButtonsLoadTheirEraAfterTheFade()
    {
        foreach (var (button, scene, era) in new[] { ("Drive80Button", "Drive", "80s"), ("Drive50Button", "Drive_50", "50s"),
            ("DriveWWButton", "Drive_WW", "WildWest"), ("Drive2015Button", "Drive_2015", "2015") })
        {
            Start("Menu");
            Do("click " + button, "wait 0.7");
            Assert.Equal("Menu", Scene);
            Do("wait 0.2");
            Assert.Equal(scene, Scene);
            // StartPanelText in the newly loaded scene names the era whose button was clicked.
            Assert.Equal(era, Text("StartPanelText"));
        }
    }

    [Fact]
    public void EscapeQuitsFromIntroMenuAndLookButLeavesADriveForTheMenu()
    {
        foreach (var scene in new[] { "Intro", "Menu", "Look" })
        {
            Start(scene);
            Assert.Contains("[quit]", Do("key Escape"));
            Assert.True(StandIn.QuitRequested);
        }
        // In Drive, Escape goes back to Menu instead of quitting.
        Start("Drive");
        string left = Do("wait 0.5", "key Escape");
        Assert.DoesNotContain("[quit]", left);
        Assert.Contains("[scene] Menu", left);
    }

    [Fact]
    public void EachSceneFadesInAndShowsTheFrameRateAndButtonsClick()
    {
        Start("Drive");
        Assert.Contains("gui texture fade alpha 0.9", Do("wait 0.02", "show"));
        Assert.Contains("gui texture fade alpha 0.00", Do("wait 1.3", "show"));
        // 20.0 ms is 1000 / 50, the frame time that matches the rate shown.
        Assert.Contains("gui label 20.0 ms (50 fps)", Do("show"));

        Start("Menu");
        Assert.Contains("[sound] GUIAudio: click", Do("click ScoresButton"));
    }
}
