/*
 * Checks the title scene: the timed reveal of the start text and button, where Start leads on a
 * new or passed save, and the one-time copying of saved photo flags.
 */
using UnityEngine;
using Xunit;

public class TitleTests : GameTest
{
    [Fact]
    public void StartButtonShowsAfterTheTextAndLoadsTheTutorialOnANewSave()
    {
        StartAt("Title");
        Assert.DoesNotContain("StartText", Screen());
        // The text appears after 1 s and the button 0.5 s later, 1.5 s in all.
        Play.Wait(1f);
        Assert.Contains("StartText", Screen());
        Assert.DoesNotContain("StartButton", Screen());
        Play.Wait(0.5f);
        Assert.Contains("StartButton", Screen());
        Play.Click("StartButton");
        Assert.Equal("Tutorial", Engine.SceneName);
    }

    [Fact]
    public void PassedTutorialLoadsTheMap()
    {
        StartAt("Title", ("TutorialPassed", 1));
        Play.Wait(1.5f);
        Play.Click("StartButton");
        Assert.Equal("Map", Engine.SceneName);
    }

    [Fact]
    public void FirstStartCopiesThePhotosOnce()
    {
        // The first start copies each PhotoN flag into LilithPhotoN.
        StartAt("Title", ("Photo1", 1), ("Photo3", 1));
        Assert.Equal(1, PlayerPrefs.GetInt("LilithPhoto1"));
        Assert.Equal(0, PlayerPrefs.GetInt("LilithPhoto2"));
        Assert.Equal(1, PlayerPrefs.GetInt("LilithPhoto3"));
        // A photo flag added after the first start is not copied on a later title load.
        PlayerPrefs.SetInt("Photo2", 1);
        Engine.LoadScene("Title");
        Engine.Frame();
        Assert.Equal(0, PlayerPrefs.GetInt("LilithPhoto2"));
    }
}
