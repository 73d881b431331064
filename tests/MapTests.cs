/*
 * Drives the map scene and checks what it shows and saves. Each test seeds a save, starts a scene
 * through GameTest, then clicks objects by name. It asserts on three things: the indented text
 * dump from Screen(), PlayerPrefs, and Engine.SceneName. Engine.Log is pointed at this instance's
 * list, so sounds, leaderboard calls and notifications can be checked as logged lines.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class MapTests : GameTest
{
    /// <summary>
    /// xUnit builds a new class instance for each test, so this list starts empty in every test.
    /// </summary>
    readonly List<string> log = new List<string>();

    /// <summary>
    /// Set before any scene starts, so messages from the first frame are caught too.
    /// </summary>
    public MapTests() { Engine.Log = log.Add; }

    // The map on a save that has passed the tutorials, with these values besides.
    internal static void StartMap(params (string, int)[] save) { StartMap("Map", save); }

    /// <summary>
    /// The scene name lets tests start "SpecialMap" with the same passed-tutorial save.
    /// </summary>
    static void StartMap(string map, params (string, int)[] save)
    {
        // With all four tutorial flags set, the map's tutorial dialogues and arrows (exercised in
        // TutorialTests) stay off the screen; the caller's pairs are appended after them.
        StartAt(map, new[] { ("TutorialPassed", 1), ("TutorialMap1Passed", 1), ("TutorialMap2Passed", 1), ("TutorialMap3Passed", 1) }.Concat(save).ToArray());
    }

    /// <summary>
    /// Returns the first loaded object of type T, or null when none is present.
    /// </summary>
    static T Find<T>() where T : UnityEngine.Object { return UnityEngine.Object.FindObjectOfType<T>(); }

    [Fact]
    public void MapShowsCoinsSpinsStarsAndTheOpenLevels()
    {
        // Stars sum every saved level's stars, special levels included: 3 + 1 + 2 = 6. The saved
        // RouletteIntents of 2 is expected to show as X3. MaxLevelAvailable 1 leaves levels 1 and
        // 2 open.
        StartMap(("CurrentCoins", 120), ("RouletteIntents", 2), ("MaxLevelAvailable", 1), ("Level1Stars", 3), ("Level2Stars", 1), ("SpecialLevel1Stars", 2));
        string screen = Screen();
        Assert.Contains("CoinsText \"X120\"", screen);
        Assert.Contains("SpinsText \"X3\"", screen);
        Assert.Contains("StarsText \"X6\"", screen);
        // Level2Stars 1 gives Level2 exactly one Star child line in the dump.
        Assert.Contains("  Level2 [LevelOpen] (button)\n    Number \"2\"\n      Star1 [Star]\n", screen);
        // A locked level shows only its number; the next dump line is already Level4.
        Assert.Contains("  Level3 [LevelLocked] (button)\n    Number \"3\"\n  Level4", screen);
        // With MaxLevelAvailable 1 there is no endless button; at 2 it appears (see the next
        // test).
        Assert.DoesNotContain("EndlessButton", screen);
        // The progress marker sits at the height of the first level not yet won: Level2 when
        // MaxLevelAvailable is 1.
        Assert.Equal(GameObject.Find("Level2").transform.localPosition.y, Find<MaxLevReacherIndControl>().transform.localPosition.y);
    }

    [Fact]
    public void LevelsOpenUpToMaxLevelAvailablePlusOne()
    {
        // MaxLevelAvailable 2 opens levels up to 3 (2 + 1); Level4 stays locked.
        StartMap(("MaxLevelAvailable", 2));
        Assert.Contains("Level3 [LevelOpen]", Screen());
        Assert.Contains("Level4 [LevelLocked]", Screen());
        Assert.Contains("EndlessButton", Screen());
        // A locked level plays the LevelUnavailable sound, opens no info panel, and leaves
        // CurrentLevel at GetInt's default of 0.
        Play.Click("Level4");
        Assert.DoesNotContain("LevelNumber", Screen());
        Assert.Contains("[sound] LevelUnavailable", log);
        Assert.Equal(0, PlayerPrefs.GetInt("CurrentLevel"));
        Play.Click("Level3");
        Assert.Contains("LevelNumber \"LEVEL 3\"", Screen());
        Assert.Equal(3, PlayerPrefs.GetInt("CurrentLevel"));
    }

    [Fact]
    public void PickingALevelShowsItsInfoAndClosingUnlocksTheCamera()
    {
        StartMap(("MaxLevelAvailable", 1));
        Play.Click("Level2");
        string screen = Screen();
        // Level2's info panel lists the enemy, element, level name, limits and arrow tint.
        foreach (var shown in new[] { "EnemyName \"Undine\"", "EnemyImage [WaterEnemy1]", "EnemyElement [WaterElement]", "LevelName \"Flooded Street\"",
            "LevelNumber \"LEVEL 2\"", "Time \"TIME: 02:00\"", "Energy \"ENERGY: 1500\"", "Orbs \"Orbs For Your Skill: 8\"", "EnemyTurns \"Enemy Turns: 4\"",
            "Arrow [Arrow tint 1,0.7,0.2,1]" })
            Assert.Contains(shown, screen);
        // The panel saves the level's limits for the match: "ENERGY: 1500" as ScoreToWin, and
        // "TIME: 02:00" as 120 seconds in TimeForLevel.
        Assert.Equal(1500, PlayerPrefs.GetInt("ScoreToWin"));
        Assert.Equal(120f, PlayerPrefs.GetFloat("TimeForLevel"));
        // Camera dragging is off while the panel is open and comes back once it closes.
        Assert.False(Find<CameraDragControl>().canMoveCamera);
        Play.Click("CloseInfoButton");
        Assert.DoesNotContain("LevelNumber", Screen());
        Assert.True(Find<CameraDragControl>().canMoveCamera);
    }

    [Fact]
    public void SpecialLevelsShowTheirRequirementsUntilStarsAndOutfitAreThere()
    {
        // 3 + 2 = 5 stars is below the 6 required, so the requirement pop-up shows instead of the
        // level info.
        StartMap(("Level1Stars", 3), ("Level2Stars", 2));
        Play.Click("SpecialWorldButton");
        Play.Click("SpecialLevel1");
        Assert.Contains("StarsRequiredText \"X6\"", Screen());
        Assert.DoesNotContain("ClothImage", Screen());
        Assert.DoesNotContain("LevelNumber", Screen());
        Assert.False(Find<CameraDragControl>().canMoveCamera);
        Play.Click("YesButton");
        Assert.DoesNotContain("StarsRequiredText", Screen());
        Assert.True(Find<CameraDragControl>().canMoveCamera);

        // With 9 stars, SpecialLevel1 opens. SpecialLevel2 still asks for the LilithCloth1 outfit,
        // so CurrentSpecialLevel stays 1.
        StartMap("SpecialMap", ("MaxLevelAvailable", 2), ("Level1Stars", 3), ("Level2Stars", 3), ("Level3Stars", 3));
        Play.Click("SpecialLevel1");
        Assert.Contains("LevelNumber", Screen());
        Assert.Equal(1, PlayerPrefs.GetInt("CurrentSpecialLevel"));
        Play.Click("SpecialLevel2");
        Assert.Contains("ClothImage [LilithCloth1]", Screen());
        Assert.Equal(1, PlayerPrefs.GetInt("CurrentSpecialLevel"));

        // Owning LilithCloth1 opens SpecialLevel2. Picking it sets TypeOfMap to 1 and equips
        // outfit 1 for the match.
        StartMap("SpecialMap", ("MaxLevelAvailable", 2), ("Level1Stars", 3), ("Level2Stars", 3), ("Level3Stars", 3), ("LilithCloth1", 1));
        Assert.Contains("SpecialLevel2 [LevelOpen]", Screen());
        Play.Click("SpecialLevel2");
        Assert.Equal(2, PlayerPrefs.GetInt("CurrentSpecialLevel"));
        Assert.Equal(1, PlayerPrefs.GetInt("TypeOfMap"));
        Assert.Equal(1, PlayerPrefs.GetInt("LilithClothEquiped"));
    }

    [Fact]
    public void SpecialLevelsHaveTheirOwnNamesInTheInfoAndThePause()
    {
        // Language 1 is the one the Spanish option selects (see the options test). The special
        // level's name must match in the info panel and in the pause panel of the level scene.
        StartMap("SpecialMap", ("CurrentLanguage", 1), ("Level1Stars", 3), ("Level2Stars", 3));
        Play.Click("SpecialLevel1");
        Assert.Contains("EnemyName \"Shade\"", Screen());
        Assert.Contains("LevelName \"Sala de las Sombras\"", Screen());
        Play.Click("PlayButton");
        Play.Click("PauseButton");
        Assert.Contains("LevelName \"Sala de las Sombras\"", Screen());
    }

    [Fact]
    public void AfterTheLastLevelIsWonTheMarkerStandsAtItOnBothMaps()
    {
        // At MaxLevelAvailable 6 the marker stays on Level6 rather than past it. On the special
        // map it stays on SpecialLevel2 for MaxSpecialLevelAvailable 2.
        StartMap(("MaxLevelAvailable", 6), ("MaxSpecialLevelAvailable", 2));
        Assert.Equal(GameObject.Find("Level6").transform.localPosition.y, Find<MaxLevReacherIndControl>().transform.localPosition.y);
        Play.Click("SpecialWorldButton");
        Assert.Equal(GameObject.Find("SpecialLevel2").transform.localPosition.y, Find<MaxLevReacherIndControl>().transform.localPosition.y);
    }

    [Fact]
    public void PlayLoadsTheConversationOrTheLevelAndKeepsTheMapManager()
    {
        // Level1 goes through the Conversation scene and keeps the BGMusic object. Level2 loads
        // Level directly, without it.
        StartMap(("MaxLevelAvailable", 1));
        Play.Click("Level1");
        Play.Click("PlayButton");
        Assert.Equal("Conversation", Engine.SceneName);
        Assert.NotNull(GameObject.Find("BGMusic"));
        StartMap(("MaxLevelAvailable", 1));
        Play.Click("Level2");
        Play.Click("PlayButton");
        Assert.Equal("Level", Engine.SceneName);
        Assert.Null(GameObject.Find("BGMusic"));
        // The map's manager object survives the load, found by its tag. Null and destroyed symbol
        // entries are skipped through UnityEngine.Object's bool conversion before the names are
        // compared in order.
        var kept = GameObject.FindGameObjectWithTag("GameManagerMapScene").GetComponent<GameManagerMapControl>();
        Assert.Equal(new[] { "WaterSymbol", "PlantSymbol", "LightSymbol" }, kept.miniGameSymbolList.Where(s => s).Select(s => s.name));
    }

    [Fact]
    public void CharacterSelectorSavesOnlyUnlockedCharacters()
    {
        // A fresh save has only Lilith unlocked; the next character shows as "???" with a
        // black-tinted image, and the selection stays 0.
        StartMap();
        Play.Click("CharacterButton");
        Assert.Contains("CharacterName \"Lilith\"", Screen());
        Play.Click("RightArrow");
        Assert.Contains("CharacterName \"???\"", Screen());
        Assert.Contains("CharacterImage [Roulette tint 0,0,0,1]", Screen());
        Assert.Equal(0, PlayerPrefs.GetInt("CharacterSelected"));
        // The unlock is set between opening and reopening the selector, so the reopened selector
        // sees it.
        PlayerPrefs.SetInt("MaxCharacterUnlocked", 1);
        Play.Click("CloseCharactersButton");
        Play.Click("CharacterButton");
        // From Lilith, LeftArrow reaches Roulette, so the list wraps around.
        Play.Click("LeftArrow");
        Assert.Contains("CharacterName \"Roulette\"", Screen());
        Assert.Equal(1, PlayerPrefs.GetInt("CharacterSelected"));
    }

    [Fact]
    public void OptionsToggleMusicAndSoundsAndChangeTheLanguage()
    {
        StartMap();
        Assert.DoesNotContain("OptionsTitle", Screen());
        Play.Click("OptionsButton");
        // A fresh save starts with music shown as off; one click on each button turns both on.
        Assert.Contains("MusicButton [MusicOff]", Screen());
        Play.Click("MusicButton");
        Play.Click("SoundButton");
        Assert.Contains("MusicButton [MusicOn]", Screen());
        Assert.Contains("SoundButton [SoundOn]", Screen());
        Assert.Equal(1, PlayerPrefs.GetInt("MusicValue"));
        Assert.Equal(1, PlayerPrefs.GetInt("SoundsValue"));
        // Music plays at half volume when on, while sounds play at full volume.
        Assert.Equal(0.5f, GameObject.Find("BGMusic").GetComponent<AudioSource>().volume);
        Assert.Equal(1f, GameObject.Find("Sounds").GetComponent<AudioSource>().volume);
        Play.Click("Spanish");
        Assert.Equal(1, PlayerPrefs.GetInt("CurrentLanguage"));
        Assert.Contains("OptionsTitle \"OPCIONES\"", Screen());
        Play.Click("CloseOptionsButton");
        Assert.DoesNotContain("OptionsTitle", Screen());
    }

    [Fact]
    public void HouseAndLibraryOpenByTheHourElseShowTheirMessage()
    {
        StartMap();
        // momentOfDay is set directly so the test does not depend on the clock: 2 shows the closed
        // message, 3 loads House.
        Find<GirlHouseButtonControl>().momentOfDay = 2;
        Play.Click("HouseButton");
        Assert.Contains("MessageText \"The girls are out now. Come back at these hours:\"", Screen());
        Assert.False(Find<CameraDragControl>().canMoveCamera);
        Play.Click("CloseMessageButton");
        Assert.DoesNotContain("MessageText", Screen());
        Assert.True(Find<CameraDragControl>().canMoveCamera);
        Find<GirlHouseButtonControl>().momentOfDay = 3;
        Play.Click("HouseButton");
        Assert.Equal("House", Engine.SceneName);
        Play.Click("BackButton");
        // Coming back from House leaves exactly one BGMusic root, not a second copy.
        Assert.Single(Engine.Roots(), r => r.name == "BGMusic");

        StartMap();
        // The library follows the real clock: hours 8 to 15 open it, matching the shown "08:00 -
        // 15:59"; other hours show the hours text.
        int hour = DateTime.Now.Hour;
        Play.Click("LibraryButton");
        if (hour >= 8 && hour < 16)
            Assert.Equal("Library", Engine.SceneName);
        else
            Assert.Contains("HoursText \"\\n08:00 - 15:59\"", Screen());
    }

    [Fact]
    public void RankingButtonShowsTheBoard()
    {
        StartMap();
        Play.Click("RankingButton");
        Assert.Contains(log, l => l.StartsWith("[leaderboard]"));
    }

    [Fact]
    public void NotificationCountGoesUpEachStartOfTheDayAndSendsTheGalleryReminderAtTwo()
    {
        StartMap();
        // The first map start of a day sets the count to 1 without the gallery reminder. Loading
        // the map again makes it 2 and sends the reminder.
        Assert.Equal(1, PlayerPrefs.GetInt("TypeOfNotification"));
        Assert.DoesNotContain(log, l => l.StartsWith("[notification]") && l.Contains("gallery"));
        Engine.LoadScene("Map");
        Assert.Equal(2, PlayerPrefs.GetInt("TypeOfNotification"));
        Assert.Contains(log, l => l.StartsWith("[notification]") && l.Contains("gallery"));

        // Day % 28 + 1 always differs from today, since 1–27 become day + 1 and 28–31 become 1–4.
        // It is also far below the whole-day count stored after a start, so the save reads as a
        // different day.
        int otherDay = DateTime.Now.Day % 28 + 1;
        StartMap(("FirstTypeOfNotificationAcces", 1), ("YesterdayInGameNotification", otherDay), ("TypeOfNotification", 2));
        Assert.Equal(1, PlayerPrefs.GetInt("TypeOfNotification"));
        // After a new day the count restarts at 1, and the stored day becomes today's number of
        // whole days since 0001-01-01.
        Assert.Equal((int)(DateTime.Now.Date.Ticks / TimeSpan.TicksPerDay), PlayerPrefs.GetInt("YesterdayInGameNotification"));
    }
}
