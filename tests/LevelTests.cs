/*
 * Plays the sphere-matching level: runs that score and fill the score and power bars, the
 * mini-game a full score bar opens, the level clock and its defeat, pause and quit, equipped
 * items, the enemy's marks and attacks, and stars, coins, unlocks and reminders. Most tests go
 * through StartLevel, which writes a fixed level 1 save, lets the test override any of it and
 * seeds the draws. They then tap named spheres and wait. StartLevel4 instead enters from the map.
 * Results are read from the screen dump, Text components and PlayerPrefs.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LevelTests : GameTest
{
    // Starts level 1 (the ring of SpherePattern1: 1 0 0 0 2 3 4 0) with the settings the map's level
    // button saves (LevelButtonControl.VariablesSaved), then lets the ring settle. The draws (new
    // spheres, the enemy's targets) are the same on every run.
    internal static SphereContainerControl StartLevel(float time, params (string key, int value)[] save)
    {
        Play.Start(null);
        Random.InitState(5);
        // Everything is written before LoadScene so the scene's objects find it when they start.
        // The caller's save is written after the defaults, so ("ScoreToWin", 1000) replaces the
        // 200.
        PlayerPrefs.SetFloat("TimeForLevel", time);
        PlayerPrefs.SetFloat("TimeForMiniGame", 20);
        foreach (var (key, value) in new[] { ("CurrentLevel", 1), ("TypeOfEnemy", 1), ("ScoreToWin", 200), ("SpheresToPower", 8),
            ("CoinsLevel", 10), ("NumSpheresToAdd", 2), ("MovementToAddSpheres", 99), ("EnemyMovements", 3) })
            PlayerPrefs.SetInt(key, value);
        foreach (var (key, value) in save) PlayerPrefs.SetInt(key, value);
        Engine.LoadScene("Level");
        Engine.Frame();
        var ring = Object.FindObjectOfType<SphereContainerControl>();
        ring.numbOfPrefs = 1;
        Play.Wait(1);
        return ring;
    }

    // Level 4 picked on the map and played: a Light enemy of rank 1 attacking every 3 moves, 3
    // spheres added at a time.
    static void StartLevel4()
    {
        MapTests.StartMap(("MaxLevelAvailable", 4));
        // Seeding after the map has loaded and before PlayButton keeps the level's draws the same
        // on every run.
        Random.InitState(5);
        Play.Click("Level4");
        Play.Click("PlayButton");
        Play.Wait(1);
    }

    static string TextOf(string name) { return Play.Find(name).GetComponent<Text>().text; }

    // Sphere1 goes across the ring: the four Fire spheres meet (a run of 4, 200 points).
    static void PlayARun() { Play.Tap("Sphere1"); }

    static void WinTheMiniGame()
    {
        // The symbols are clicked only after this wait, in the order Fire, Water, Plant.
        Play.Wait(5);
        foreach (var symbol in new[] { "FireSymbol", "WaterSymbol", "PlantSymbol" }) Play.Click(symbol);
    }

    [Fact]
    public void ARunScoresFillsItsPowerBarAndLeavesTheRing()
    {
        StartLevel(90, ("ScoreToWin", 1000));
        Assert.Contains("Time \"01:28\"", Screen());
        PlayARun();
        Play.Wait(0.5f);
        string screen = Screen();
        Assert.Contains("Score \"200\"", screen);
        // 200 of the 1000 target fills the score bar to 0.20, and the run's four Fire spheres fill
        // half of the eight SpheresToPower.
        Assert.Contains("ScoreBar [ScoreBar 0.20]", screen);
        Assert.Contains("FireBarFill [FireBar 0.50]", screen);
        Assert.Contains("\"+200\"", screen);
        Assert.DoesNotContain("Sphere2 ", screen);
        Assert.Contains("Sphere1 [WaterSphere]", screen);
        Play.Wait(3);
        Assert.Contains("Sphere(Clone)#4", Screen());
    }

    [Fact]
    public void TheFullScoreBarOpensTheMiniGameAndFinishingItWins()
    {
        StartLevel(90);
        PlayARun();
        Play.Wait(4);
        // The run meets the 200 target, so the spheres give way to the mini-game with
        // TimeForMiniGame's 20 seconds.
        Assert.DoesNotContain("Sphere]", Screen());
        Assert.Contains("Symbol [FireSymbol]", Screen());
        Assert.Equal("20", TextOf("MiniGameTime"));
        WinTheMiniGame();
        Play.Wait(3);
        string screen = Screen();
        // A win in the first seconds of a 90-second level gives all three stars and 30 coins, and
        // saves Level1Stars as 3.
        Assert.Contains("CoinsEarned \"X30\"", screen);
        Assert.Contains("TimeSpent \"00:01\"", screen);
        Assert.Contains("FinalScore \"200\"", screen);
        Assert.Contains("Star3 [Star]", screen);
        Assert.Contains("VictoryText \"VICTORY!\"", screen);
        Assert.Equal(3, PlayerPrefs.GetInt("Level1Stars"));
        Assert.Equal(30, PlayerPrefs.GetInt("CurrentCoins"));
        Play.Click("ContinueButton");
        Assert.Equal("Map", Engine.SceneName);
    }

    // A level that stores no mini-game time gives it 30 seconds, and Item8 adds its 3 to them.
    [Fact]
    public void NoStoredMiniGameTimeGivesThirtySecondsToWhichItem8Adds()
    {
        // TimeForMiniGame 0 in the save replaces the default 20.
        StartLevel(90, ("TimeForMiniGame", 0), ("Item8Equiped", 1));
        Play.Wait(3);
        PlayARun();
        Play.Wait(4);
        Assert.Equal("33", TextOf("MiniGameTime"));
    }

    [Fact]
    public void AWrongSymbolIsNoStepAndTheMiniGameClockAtZeroLoses()
    {
        StartLevel(90, ("Item8Equiped", 1));
        Play.Wait(3);
        PlayARun();
        Play.Wait(4);
        // That is the 20 seconds plus Item8's 3.
        Assert.Equal("23", TextOf("MiniGameTime"));
        Play.Wait(1);
        Play.Click("WaterSymbol");
        Assert.Contains("Symbol [FireSymbol]", Screen());
        // The wrong click left FireSymbol as the next symbol. Once the 23 seconds run out, the
        // mini-game closes in defeat and no stars are saved.
        Play.Wait(23);
        Assert.DoesNotContain("MiniGameTime", Screen());
        Assert.Contains("DefeatText \"DEFEAT\"", Screen());
        Assert.Equal(0, PlayerPrefs.GetInt("Level1Stars"));
    }

    [Fact]
    public void TheClockAtZeroLosesTheLevel()
    {
        StartLevel(3);
        // With 3 seconds on the clock, defeat has not come 4.5 seconds in but has come by 5.5,
        // spending 00:03 and adding 1 to LostTimes.
        Play.Wait(4.5f);
        Assert.DoesNotContain("DefeatText", Screen());
        Play.Wait(1);
        string screen = Screen();
        Assert.Contains("DefeatText \"DEFEAT\"", screen);
        Assert.Contains("TimeSpent \"00:03\"", screen);
        Assert.Contains("FinalScore \"0\"", screen);
        Assert.DoesNotContain("Sphere]", screen);
        Assert.Equal(1, PlayerPrefs.GetInt("LostTimes"));
    }

    [Fact]
    public void PauseStopsTheClockAndQuittingRemovesTheMapManagerAndLoadsTheMap()
    {
        StartLevel(90);
        // A GameManagerMap object kept across scene loads; Assert.False below uses Unity's
        // destroyed-object check, so quitting must destroy it.
        var mapManager = Make.Obj("GameManagerMap", null, true, "GameManagerMapScene");
        Object.DontDestroyOnLoad(mapManager);
        Play.Click("PauseButton");
        Assert.Contains("LevelName \"Burning Gate\"", Screen());
        Assert.Contains("LevelNumber \"Level 1\"", Screen());
        // While paused, two seconds pass with the clock held at 01:28, and a tap on Sphere1 scores
        // nothing.
        Play.Wait(2);
        Assert.Equal("01:28", TextOf("Time"));
        Play.Tap("Sphere1");
        Assert.Equal("0", TextOf("Score"));
        Play.Click("ResumeButton");
        Assert.DoesNotContain("PausePopUp", Screen());
        Play.Wait(2);
        Assert.Equal("01:26", TextOf("Time"));
        Play.Click("PauseButton");
        Play.Click("QuitButton");
        Assert.Equal("Map", Engine.SceneName);
        Assert.False(mapManager);
    }

    [Fact]
    public void EquippedItemsShowOneByOneWhileTheClockWaitsAndApplyOnce()
    {
        StartLevel(90, ("Item1Equiped", 1), ("Item5Equiped", 1));
        // The equipped flags are cleared as soon as the level starts, so the items apply once.
        Assert.Equal(0, PlayerPrefs.GetInt("Item1Equiped"));
        Assert.Equal(0, PlayerPrefs.GetInt("Item5Equiped"));
        Assert.DoesNotContain("ItemImage", Screen());
        Play.Wait(1);
        Assert.Contains("ItemImage [Item1]", Screen());
        Assert.Contains("ItemDescription \"Adds 10 seconds to the level's time.\"", Screen());
        Play.Wait(1.75f);
        Assert.Contains("ItemImage [Item5]", Screen());
        // Item1's 10 seconds show as 01:40 from 90 while the images play; the clock runs again
        // only after the last image goes.
        Assert.Equal("01:40", TextOf("Time"));
        Play.Wait(2);
        Assert.DoesNotContain("ItemImage", Screen());
        Play.Wait(1);
        Assert.Equal("01:38", TextOf("Time"));
        PlayARun();
        Play.Wait(1);
        // The run that scores 200 in the other tests scores 300 with these items equipped.
        Assert.Equal("300", TextOf("Score"));
    }

    // The pop-up stands on the side of the run's middle sphere (Sphere3, on the right), with or
    // without the effectivity label.
    [Theory]
    [InlineData(0)]
    [InlineData(1)]
    public void TheScorePopUpStandsOnTheRunsSide(int useEffectivityStats)
    {
        StartLevel(90, ("ScoreToWin", 1000), ("UseEffectivityStats", useEffectivityStats));
        PlayARun();
        Play.Wait(0.5f);
        // The offset is 135 on both rows, so the label setting does not move the pop-up.
        Assert.Equal(135, Play.Find("ScorePopUp(Clone)").GetComponent<RectTransform>().anchoredPosition.x);
    }

    // A ring of one colour is one run: all of it goes (8 x 50 points); water power on a ring of
    // Water leaves nothing to score.
    [Theory]
    [InlineData(false, "400")]
    [InlineData(true, "0")]
    public void ARingOfOneColourGoesWhole(bool waterPower, string score)
    {
        var ring = StartLevel(90, ("ScoreToWin", 1000), ("SpheresToPower", 4));
        foreach (var sphere in ring.allSpheres) sphere.ChangeTypeOfSphere(MyType.Sphere.Water);
        if (waterPower)
        {
            // Fills the water bar directly, so its power can be clicked before any run.
            Object.FindObjectOfType<BarFillPowersControl>().FillBar(1, 4);
            Play.Click("WaterBarFill");
        }
        else Play.Tap("Sphere1");
        Play.Wait(3);
        Assert.Equal(score, TextOf("Score"));
        Assert.DoesNotContain("Sphere1 ", Screen());
    }

    [Theory]
    [InlineData(4, "0")]
    [InlineData(3, "150")]
    public void OnlyARunOfMinSpheresToDeleteScores(int minSpheresToDelete, string score)
    {
        var ring = StartLevel(90, ("ScoreToWin", 1000));
        // Set after the scene starts and before any tap, so the check after the move uses it.
        ring.minSpheresToDelete = minSpheresToDelete;
        // The ring's three Fire spheres in a row are checked again once a sphere has moved.
        Play.Tap("Sphere6");
        Play.Wait(1);
        // At 3 the three Fire spheres score 3 x 50 = 150; at 4 they stay on the ring.
        Assert.Equal(score, TextOf("Score"));
    }

    [Fact]
    public void NewSpheresComeEveryFewMovesAndAFullRingLoses()
    {
        var ring = StartLevel(90, ("MovementToAddSpheres", 2), ("NumSpheresToAdd", 1));
        // The ring's eight spheres plus one added make nine, the maximum, so the first drop fills
        // the ring.
        Object.FindObjectOfType<GameManagerControl>().numMaxSpheres = 9;
        Play.Tap("Sphere6");
        Play.Wait(1);
        Assert.DoesNotContain("Sphere(Clone)", Screen());
        Play.Tap("Sphere6");
        Play.Wait(0.3f);
        // With MovementToAddSpheres 2, the first move adds nothing and the second adds one clone;
        // the full ring then loses within four seconds.
        Assert.Contains("Sphere(Clone)", Screen());
        Play.Wait(3.9f);
        Assert.Contains("DefeatText \"DEFEAT\"", Screen());
    }

    // Saved best stars, seconds waited before the run (of the level's 12), the stars kept and the coins.
    [Theory]
    [InlineData(0, 0, 3, 30)]
    [InlineData(0, 5, 2, 20)]
    [InlineData(0, 9, 1, 10)]
    [InlineData(3, 9, 3, 10)]
    [InlineData(1, 0, 3, 20)]
    public void StarsGoByTheTimeLeftTheBestIsKeptAndNewStarsPay(int saved, float wait, int stars, int coins)
    {
        // The level time is 12 here. Waiting 0, 5 and 9 seconds gives 3, 2 and 1 stars, paying 10
        // coins a star. A saved 3 is kept over a new 1, with 10 coins still paid. A saved 1 raised
        // to 3 pays 20.
        StartLevel(12, ("Level1Stars", saved));
        Play.Wait(wait);
        PlayARun();
        WinTheMiniGame();
        Assert.Equal(stars, PlayerPrefs.GetInt("Level1Stars"));
        Assert.Equal(coins, PlayerPrefs.GetInt("CurrentCoins"));
    }

    [Theory]
    [InlineData(0, 0, "MaxLevelAvailable", 1)]
    [InlineData(0, 3, "MaxLevelAvailable", 3)]
    [InlineData(1, 0, "MaxSpecialLevelAvailable", 1)]
    public void AWinOpensTheNextLevelOfItsKindOnlyTheFirstTime(int typeOfMap, int maxBefore, string maxPref, int maxAfter)
    {
        // With TypeOfMap 0, a max of 0 becomes 1 but a max of 3 stays 3; with TypeOfMap 1,
        // MaxSpecialLevelAvailable rises to 1 and MaxLevelAvailable stays 0.
        StartLevel(90, ("TypeOfMap", typeOfMap), ("CurrentSpecialLevel", 1), (maxPref, maxBefore));
        PlayARun();
        WinTheMiniGame();
        Assert.Equal(maxAfter, PlayerPrefs.GetInt(maxPref));
        Assert.Equal(typeOfMap == 1 ? 0 : maxAfter, PlayerPrefs.GetInt("MaxLevelAvailable"));
    }

    [Theory]
    [InlineData(0, 1, false)]
    [InlineData(2, 0, true)]
    public void TheItemReminderComesAfterTheSetNumberOfLosses(int lostBefore, int lostAfter, bool reminder)
    {
        // A 1-second level is lost within the 4-second wait. With 0 losses before, LostTimes
        // becomes 1 and no reminder shows; with 2 before, the third loss brings the reminder and
        // resets the count to 0.
        StartLevel(1, ("LostTimes", lostBefore), ("CurrentLanguage", 1));
        Play.Wait(4);
        Assert.Equal(lostAfter, PlayerPrefs.GetInt("LostTimes"));
        Assert.Equal(reminder, Screen().Contains("ItemName \""));
        if (!reminder) return;
        Assert.Contains("DefeatText \"DERROTA\"", Screen());
        Play.Click("CloseButton");
        Assert.DoesNotContain("ItemName", Screen());
    }

    // The enemy (1 Fire, 2 Water, 3 Plant, 4 Light) marks a sphere after each move; tapping it
    // takes 10 s, can't move it, re-rolls it or flashes the light.
    [Theory]
    [InlineData(1, "FireMark(Clone)")]
    [InlineData(2, "WaterMark(Clone)")]
    [InlineData(3, "PlantMark(Clone)")]
    [InlineData(4, "LightMark(Clone)")]
    public void TappingAMarkedSphereGivesItsEffect(int enemy, string markName)
    {
        StartLevel(90, ("TypeOfEnemy", enemy), ("CanEnemyAttack", 1), ("EnemyMovements", 1), ("ScoreToWin", 1000));
        // EnemyMovements 1 puts the enemy's turn counter at 1, so one move brings a mark.
        Assert.Equal("1", TextOf("EnemyTurnsText"));
        Play.Tap("Sphere6");
        Play.Wait(1);
        var mark = Play.Find(markName);
        // The mark is a child of the sphere it marks, so the sphere is found through its parent.
        var sphere = mark.transform.parent;
        Sprite type = sphere.GetComponent<SpriteRenderer>().sprite;
        Vector3 position = sphere.position;
        Play.Tap(sphere.name);
        Play.Wait(0.5f);
        switch (enemy)
        {
            case 1: Assert.Equal("01:17", TextOf("Time")); break;
            case 2: Assert.Equal(position, sphere.position); Assert.True(mark); break;
            case 3: Assert.NotEqual(type, sphere.GetComponent<SpriteRenderer>().sprite); break;
            case 4: Assert.Contains("Flash [LightFlash]", Screen()); Play.Wait(3); Assert.DoesNotContain("Flash", Screen()); break;
        }
        // Only Water's mark survives the tap; the other marks are removed.
        if (enemy != 2) Assert.False(mark);
    }

    [Fact]
    public void AFullPowerBarTappedAppliesItsPower()
    {
        StartLevel(90, ("ScoreToWin", 1000), ("SpheresToPower", 4));
        // Clicking an empty bar starts no power.
        Play.Click("FireBarFill");
        Assert.DoesNotContain("PowerFX", Screen());
        PlayARun();
        Play.Wait(1);
        Assert.Contains("FireBarFillFX [BarFull]", Screen());
        Play.Click("FireBarFill");
        Assert.Contains("PowerFX [FirePower]", Screen());
        Assert.DoesNotContain("FireBarFillFX", Screen());
        Play.Wait(1);
        Assert.Contains("FirePowerEffect [FirePowerEffect]", Screen());
        // Four seconds of the effect take only two off the clock, from 01:26 to 01:24.
        Assert.Equal("01:26", TextOf("Time"));
        Play.Wait(4);
        Assert.Equal("01:24", TextOf("Time"));
        Play.Wait(1.5f);
        string screen = Screen();
        Assert.DoesNotContain("FirePowerEffect", screen);
        Assert.DoesNotContain("PowerFX", screen);
        Assert.Contains("FireBarFill [FireBar 0.00]", screen);
    }

    [Fact]
    public void TheFirstLevelOfTheDaySchedulesTheWeekdayReminderAndASecondNone()
    {
        var log = new List<string>();
        Engine.Log = log.Add;
        StartLevel(90);
        // A second level load on the same day adds no second notification line.
        Engine.LoadScene("Level");
        Assert.Single(log, l => l.StartsWith("[notification] Grimoire Heart: Do not forget to"));
    }

    [Fact]
    public void TheEnemysAttackShowsItsEffectByKindAndRank()
    {
        StartLevel4();
        // Level 4's enemy attacks every 3 moves: after two moves there is no effect, and after the
        // third LightEnemy2 is shown.
        Play.Tap("Sphere5");
        Play.Wait(1);
        Play.Tap("Sphere6");
        Play.Wait(1);
        Assert.DoesNotContain("EnemyFX", Screen());
        Play.Tap("Sphere7");
        Play.Wait(1);
        Assert.Contains("EnemyFX [LightEnemy2]", Screen());
    }

    [Fact]
    public void TheAddSpheresButtonAddsTheLevelsSpheres()
    {
        StartLevel4();
        Assert.DoesNotContain("Sphere(Clone)", Screen());
        Play.Click("AddSpheresButton");
        // Clone #3 is present and #4 is not, so one click adds three spheres.
        Assert.Contains("Sphere(Clone)#3 ", Screen());
        Assert.DoesNotContain("Sphere(Clone)#4", Screen());
    }
}
