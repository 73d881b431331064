/*
 * Plays the tutorial scenes by timed waits, taps and clicks. It checks dialogue flow, which
 * spheres may move, scoring, the power bar, and the save flags that mark each tutorial step done.
 * Unity's Random is seeded with 3 after the scene starts, so the ring's layout repeats from run to
 * run. The map-step tests cover how the Title scene resets the map tutorial flags.
 */
using UnityEngine;
using Xunit;

public class TutorialTests : GameTest
{
    // Lilith's lines: each is typed in full within 1.5 s, and a tap goes on; past the block's last
    // line it ends.
    static void Read(int lines)
    {
        for (int i = 0; i < lines; i++)
        {
            // Passing null taps empty space rather than any named object.
            Play.Wait(1.5f);
            Play.Tap(null);
        }
    }

    // The first match, up to the block that frees Sphere1 (a row of four Fire once moved).
    static void StartTutorial()
    {
        StartAt("Tutorial");
        // The seed is set after StartAt and before the first wait, so sphere generation uses it.
        Random.InitState(3);
        Play.Wait(1);
        Read(2);
        Play.Click("Answer1");
        // After Answer1 and two more lines, only Sphere1 is free to move.
        Read(2);
    }

    static Vector3 At(string sphere) { return Play.Find(sphere).transform.position; }

    [Fact]
    public void ANewSavePlaysTheTutorialFromTheTitleToTheMap()
    {
        StartAt("Title");
        Random.InitState(3);
        Play.Wait(1.5f);
        Play.Click("StartButton");
        // The wait covers the load and the intro before the first line shows.
        Play.Wait(2.5f);
        Assert.Contains("DialogueText \"Welcome, apprentice! I am Lilith, and I will teach you magic.\"", Screen());
        Read(2);
        Play.Click("Answer1");
        Read(2);
        // The freed move makes a row of four Fire and scores 200.
        Play.Tap("Sphere1");
        Play.Wait(2);
        Assert.Contains("Score \"200\"", Screen());
        Read(2);
        Assert.Contains("PowerArrow [Arrow]", Screen());
        Play.Wait(1);
        Read(2);
        // This is the symbol stage; the three symbols are clicked in the order the tutorial
        // expects.
        Play.Wait(4.5f);
        foreach (var symbol in new[] { "FireSymbol", "WaterSymbol", "PlantSymbol" }) Play.Click(symbol);
        Play.Wait(2.5f);
        string screen = Screen();
        Assert.Contains("FinalScore \"200\"", screen);
        Assert.Contains("DialogueText \"You broke your first seal!\"", screen);
        // TutorialPassed stays 0 until the closing lines are read, then the map loads.
        Assert.Equal(0, PlayerPrefs.GetInt("TutorialPassed"));
        Read(2);
        Assert.Equal("Map", Engine.SceneName);
        Assert.Equal(1, PlayerPrefs.GetInt("TutorialPassed"));
    }

    // The run's pop-up stands on its middle sphere's side (the left); a ring of one colour goes whole.
    [Theory]
    [InlineData(false, "200")]
    [InlineData(true, "400")]
    public void TheFirstRunScoresBesideIt(bool oneColour, string score)
    {
        StartTutorial();
        var ring = Object.FindObjectOfType<SphereContainerTutorial>();
        // Turning every sphere Fire makes the whole ring one colour, doubling the score from 200
        // to 400.
        if (oneColour) foreach (var sphere in ring.allSpheres) sphere.ChangeTypeOfSphere(MyType.Sphere.Fire);
        Play.Tap("Sphere1");
        Play.Wait(0.5f);
        // The pop-up's x of −135 puts it on the left, beside the run's middle sphere.
        Assert.Equal(-135, Play.Find("ScorePopUp(Clone)").GetComponent<RectTransform>().anchoredPosition.x);
        Play.Wait(1);
        Assert.Contains("Score \"" + score + "\"", Screen());
    }

    [Fact]
    public void AFullPowerBarTappedAppliesItsPower()
    {
        StartTutorial();
        Play.Tap("Sphere1");
        Play.Wait(1);
        // The fire bar fills from the first run and becomes a button.
        Assert.Contains("FireBarFill [FireBar] (button)", Screen());
        Play.Click("FireBarFill");
        Play.Wait(1.1f);
        Assert.Contains("FirePowerEffect [FirePowerEffect]", Screen());
        // The effect ends within five seconds, and the bar drops back to empty.
        Play.Wait(5);
        Assert.DoesNotContain("FirePowerEffect", Screen());
        Assert.Contains("FireBarFill [FireBar 0.00]", Screen());
    }

    [Fact]
    public void ABlockWithAnswersWaitsForOne()
    {
        StartAt("Tutorial");
        Play.Wait(1);
        // Five lines reach the block with answers; while they show, the dialogue text is hidden.
        Read(5);
        string screen = Screen();
        Assert.Contains("Answer1 [AnswerButton]", screen);
        Assert.Contains("Text \"I think so...\"", screen);
        Assert.DoesNotContain("DialogueText", screen);
        // Answer2 still moves the dialogue on, to the next line.
        Play.Click("Answer2");
        Play.Wait(1.5f);
        screen = Screen();
        Assert.DoesNotContain("Answer1", screen);
        Assert.Contains("DialogueText \"Tap the orb on the right: it jumps to the other side of the ring.\"", screen);
    }

    [Fact]
    public void OnlyTheSphereTheDialogueFreesMoves()
    {
        StartAt("Tutorial");
        Play.Wait(1);
        Read(2);
        Vector3 first = At("Sphere1"), second = At("Sphere2");
        // Before the answer, no sphere is free, so Sphere1 keeps its place.
        Play.Tap("Sphere1");
        Play.Wait(0.5f);
        Assert.Equal(first, At("Sphere1"));
        Play.Click("Answer1");
        Read(2);
        Play.Tap("Sphere2");
        Play.Wait(0.5f);
        Assert.Equal(second, At("Sphere2"));
        Play.Tap("Sphere1");
        Play.Wait(0.2f);
        // Once freed, Sphere1 jumps to the ring's left side, where x < 0.
        Assert.True(At("Sphere1").x < 0);
    }

    [Fact]
    public void TheMapWelcomeThenLevel1RecordTheFirstTwoMapSteps()
    {
        // Only TutorialPassed is set, so the map plays its welcome dialogue.
        StartAt("Map", ("TutorialPassed", 1));
        Play.Wait(1);
        Read(1);
        Play.Wait(1.5f);
        Assert.Contains("DialogueText \"Tap level 1 to start your journey!\"", Screen());
        Assert.Equal(0, PlayerPrefs.GetInt("TutorialMap1Passed"));
        // The tap that closes this line records the first map step.
        Play.Tap(null);
        Assert.Equal(1, PlayerPrefs.GetInt("TutorialMap1Passed"));
        Play.Wait(3);
        Assert.DoesNotContain("DialogueText", Screen());
        Assert.Contains("ArrowLevel1 [Arrow]", Screen());
        Play.Click("Level1");
        string screen = Screen();
        Assert.Contains("ArrowPlay [Arrow]", screen);
        Assert.DoesNotContain("ArrowLevel1", screen);
        Assert.Contains("LevelNumber \"LEVEL 1\"", screen);
        // Opening Level1 records the second step and moves the arrow to Play.
        Assert.Equal(1, PlayerPrefs.GetInt("TutorialMap2Passed"));
    }

    [Fact]
    public void Level2LeadsToTheInventoryWhoseWordRecordsTheLastMapStep()
    {
        StartAt("Map", ("TutorialPassed", 1), ("TutorialMap1Passed", 1), ("TutorialMap2Passed", 1), ("MaxLevelAvailable", 1));
        // While the third step is pending, Level1 opens no info; Level2 points the arrow at the
        // items button instead.
        Play.Click("Level1");
        Assert.DoesNotContain("LevelNumber", Screen());
        Play.Click("Level2");
        Assert.Contains("ArrowItems [Arrow]\n", Screen());
        Assert.DoesNotContain("Icon [Item1]", Screen());
        Play.Click("ItemsButton");
        Assert.DoesNotContain("ArrowItems", Screen());
        Play.Wait(2.5f);
        Assert.Contains("DialogueText \"Items help you in a level: put them in a slot before you play.\"", Screen());
        Play.Tap(null);
        Read(1);
        // Reading the inventory lines records the third step. Afterwards Level2 shows no arrow,
        // and the inventory lists Item1 with count 0.
        Assert.Equal(1, PlayerPrefs.GetInt("TutorialMap3Passed"));
        Play.Click("Level2");
        Assert.DoesNotContain("ArrowItems", Screen());
        Play.Click("ItemsButton");
        Assert.Contains("Icon [Item1]\n      Count \"0\"", Screen());
        Play.Click("CloseInventory");
        Assert.DoesNotContain("Icon [Item1]", Screen());
    }

    [Fact]
    public void TheTitleResetsTheFirstTwoMapStepsUntilTheThirdIsPassed()
    {
        // Without the third step, the title clears steps 1 and 2, so the sum is 0. With it set,
        // both stay, so the sum is 2.
        StartAt("Title", ("TutorialMap1Passed", 1), ("TutorialMap2Passed", 1));
        Assert.Equal(0, PlayerPrefs.GetInt("TutorialMap1Passed") + PlayerPrefs.GetInt("TutorialMap2Passed"));
        StartAt("Title", ("TutorialMap1Passed", 1), ("TutorialMap2Passed", 1), ("TutorialMap3Passed", 1));
        Assert.Equal(2, PlayerPrefs.GetInt("TutorialMap1Passed") + PlayerPrefs.GetInt("TutorialMap2Passed"));
    }

    [Fact]
    public void TheEndlessButtonLoadsItsTutorialOnceThenEndlessMode()
    {
        StartAt("Map", ("TutorialPassed", 1), ("TutorialMap1Passed", 1), ("TutorialMap2Passed", 1), ("TutorialMap3Passed", 1), ("MaxLevelAvailable", 2));
        Random.InitState(3);
        Play.Click("EndlessButton");
        // The endless tutorial runs only while TutorialInfinitePassed is 0; finishing it sets the
        // flag, and the next click loads Endless.
        Assert.Equal("TutorialInfinite", Engine.SceneName);
        Play.Wait(1);
        Read(2);
        Play.Tap("Sphere1");
        Play.Wait(2.5f);
        Assert.Contains("Score \"200\"", Screen());
        Assert.Equal(0, PlayerPrefs.GetInt("TutorialInfinitePassed"));
        Read(1);
        Assert.Equal("Map", Engine.SceneName);
        Assert.Equal(1, PlayerPrefs.GetInt("TutorialInfinitePassed"));
        Play.Click("EndlessButton");
        Assert.Equal("Endless", Engine.SceneName);
    }
}
