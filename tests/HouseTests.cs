/*
 * Covers the house's hallway of doors, the girls' rooms where answers lead through dialogue blocks
 * and can buy a photo, and the gallery of earned photos. Tests either load a scene with saved ints
 * through StartAt or enter a room through StartInRoom. StartInRoom writes the girl's name and the
 * moment of the day the way the hallway's door does. Tests then drive taps and clicks and read
 * PlayerPrefs and the screen dump.
 */
using System;
using UnityEngine;
using Xunit;

public class HouseTests : GameTest
{
    // The room on the save the hallway's door writes: the girl, the moment of the day, and more.
    static void StartInRoom(string girl, params (string key, int value)[] save)
    {
        Play.Start(null);
        PlayerPrefs.SetString("CurrentGirlPhoto", girl);
        foreach (var (key, value) in save) PlayerPrefs.SetInt(key, value);
        Engine.LoadScene("Room");
        Engine.Frame();
        // The wait and the tap that follows bring up the room's first dialogue line, which each
        // test checks.
        Play.Wait(1f);
        Play.Tap(null);
    }

    [Fact]
    public void ArrowsMoveBetweenTheDoorsAndAnOpenDoorLoadsTheGirlsRoom()
    {
        StartAt("House");
        // With no MaxCharacterUnlocked saved, Roulette's door is drawn locked and grey but is
        // still a button; clicking it only plays UnavailableSound.
        Assert.Contains("RouletteDoor [LockedDoor tint 0.5,0.5,0.5,1] (button)", Screen());
        Assert.DoesNotContain("LeftArrow", Screen());
        Play.Click("RightArrow");
        Assert.Contains("LeftArrow", Screen());
        Assert.DoesNotContain("RightArrow", Screen());
        Play.Click("RouletteDoor");
        Assert.True(Play.Find("UnavailableSound").GetComponent<AudioSource>().isPlaying);
        Assert.Equal("House", Engine.SceneName);
        Play.Click("LeftArrow");
        Play.Click("LilithDoor");
        Assert.Equal("Room", Engine.SceneName);
        Assert.Equal("Lilith", PlayerPrefs.GetString("CurrentGirlPhoto"));
        int hour = DateTime.Now.Hour;
        // The door stores the moment from the clock: before 8 it is 1, before 16 it is 2,
        // otherwise 3, so at 15:00 MomentOfDay is 2.
        Assert.Equal(hour < 8 ? 1 : hour < 16 ? 2 : 3, PlayerPrefs.GetInt("MomentOfDay"));
    }

    [Fact]
    public void RoulettesDoorOpensOnceSheIsUnlocked()
    {
        StartAt("House", ("MaxCharacterUnlocked", 1));
        Play.Click("RightArrow");
        Play.Click("RouletteDoor");
        Assert.Equal("Room", Engine.SceneName);
        Assert.Equal("Roulette", PlayerPrefs.GetString("CurrentGirlPhoto"));
    }

    [Fact]
    public void BoughtPhotoIsSavedAndTheGalleryOpens()
    {
        StartInRoom("Lilith", ("MomentOfDay", 2), ("CurrentCoins", 80));
        Assert.Contains("Background [RoomDay]", Screen());
        Assert.Contains("DialogueText \"Hello! What a lovely day. What shall we do?\"", Screen());
        Play.Tap(null);
        Play.Click("Answer1");
        Assert.Contains("InfoText \"The action costs 50 coins.\\nYo have 80 coins.\\nDo you want to buy it?\"", Screen());
        Play.Click("YesButton");
        // 80 coins less the 50 the action costs leaves 30.
        Assert.Equal(30, PlayerPrefs.GetInt("CurrentCoins"));
        Play.Tap(null);
        Assert.Contains("DialogueText \"Smile! Click... This photo is yours.\"", Screen());
        Play.Tap(null);
        Play.Wait(1f);
        // The photo for MomentOfDay 2 is saved as LilithPhoto2, and the gallery opens with it lit.
        Assert.Equal(1, PlayerPrefs.GetInt("LilithPhoto2"));
        Assert.Contains("LilithPhoto2 [LilithPhoto2] (button)", Screen());
    }

    [Fact]
    public void AnAnswerLeadsToItsBlockAndThatEndingToTheMap()
    {
        // MomentOfDay 1 gives the early line, and CurrentLanguage 1 gives it in Spanish.
        StartInRoom("Roulette", ("MomentOfDay", 1), ("CurrentLanguage", 1));
        Assert.Contains("RouletteName \"Roulette\"\n    DialogueText \"¿Despierto tan tarde? ¡Giremos la ruleta!\"", Screen());
        Play.Tap(null);
        Play.Click("Answer3");
        Play.Tap(null);
        Assert.Contains("DialogueText \"Oh... Vuelve más tarde, entonces.\"", Screen());
        Play.Tap(null);
        Play.Wait(1f);
        Assert.Equal("Map", Engine.SceneName);
    }

    [Fact]
    public void TooFewCoinsOrNoLeaveThePhotoUnboughtAndTheAnswersOpen()
    {
        StartInRoom("Lilith", ("MomentOfDay", 3), ("CurrentCoins", 49));
        Play.Tap(null);
        Play.Click("Answer1");
        // 49 is one short of the price, so Yes buys nothing and closes the offer; a second try
        // with No also leaves the answers open.
        Play.Click("YesButton");
        Assert.Equal(49, PlayerPrefs.GetInt("CurrentCoins"));
        Assert.DoesNotContain("YesButton", Screen());
        Play.Click("Answer1");
        Play.Click("NoButton");
        Assert.DoesNotContain("YesButton", Screen());
        Play.Click("Answer2");
        Play.Tap(null);
        Assert.Contains("DialogueText \"We talked for hours. See you soon!\"", Screen());
        Play.Tap(null);
        Play.Wait(1f);
        Assert.Equal("Map", Engine.SceneName);
        // Leaving through Answer2 reaches the map with the moment 3 photo still unset.
        Assert.Equal(0, PlayerPrefs.GetInt("LilithPhoto3"));
    }

    [Fact]
    public void AnEarnedPhotoGivesTheShortConversation()
    {
        // An earned RoulettePhoto3 for the current moment skips the answers entirely.
        StartInRoom("Roulette", ("MomentOfDay", 3), ("RoulettePhoto3", 1));
        Assert.Contains("DialogueText \"We already have our photo. Come back another time!\"", Screen());
        Play.Tap(null);
        Assert.DoesNotContain("Answer", Screen());
    }

    [Fact]
    public void EarnedPhotosAreLitAndOpenEnlargedTheOthersStayDark()
    {
        StartAt("Gallery", ("RoulettePhoto3", 1));
        Assert.Contains("RoulettePhoto3 [RoulettePhoto3] (button)", Screen());
        Assert.Contains("LilithPhoto3 [LilithPhoto3 tint 0,0,0,1] (button)", Screen());
        Play.Click("LilithPhoto3");
        // Clicking a dark photo opens nothing; a lit one opens SelectedPhoto, and closing hides it
        // rather than removing it.
        Assert.DoesNotContain("SelectedPhoto", Screen());
        Play.Click("RoulettePhoto3");
        Assert.Contains("SelectedPhoto [RoulettePhoto3]\n    CloseButton", Screen());
        Play.Click("CloseButton");
        Assert.Contains("SelectedPhoto [RoulettePhoto3 hidden]\n  BackButton", Screen());
    }
}
