using System;
using UnityEngine;
using Xunit;

public class ConversationTests : GameTest
{
    [Fact]
    public void LinesAreTypedAnsweredAndTheLastBlockLoadsTheLevel()
    {
        MapTests.StartMap(("MaxLevelAvailable", 1));
        Play.Click("Level1");
        Play.Click("PlayButton");
        Play.Wait(1f);
        Assert.Contains("LilithName \"Lilith\"\n    DialogueText \"T\"", Screen());
        Play.Tap(null);
        Assert.Contains("DialogueText \"The forest spirits are restless today.\"", Screen());
        Play.Tap(null);
        Play.Tap(null);
        Assert.Contains("DialogueText \"Stay close to me and watch the spheres.\"", Screen());
        Play.Tap(null);
        Assert.DoesNotContain("DialogueText", Screen());
        Play.Wait(1f);
        Play.Tap(null);
        Assert.Contains("RoulettePortrait [RoulettePortrait]\n    RouletteName \"Roulette\"\n    DialogueText \"Are you ready for the fight?\"", Screen());
        Play.Tap(null);
        Assert.Contains("Answer1 [AnswerButton] (button)\n      Text \"Always!\"", Screen());
        Assert.Contains("Text \"Not really.\"", Screen());
        Play.Click("RecapButton");
        Assert.Contains("RecapText \"Are you ready for the fight?\"", Screen());
        Play.Click("Answer3");
        Assert.DoesNotContain("Answer", Screen());
        Assert.DoesNotContain("Recap", Screen());
        Play.Tap(null);
        Assert.Contains("DialogueText \"Then let's go!\"", Screen());
        Play.Tap(null);
        // A wait whose last frame loads the level lets it start, its clock and score shown.
        while (Engine.SceneName != "Level") Play.Wait(0.02f);
        Assert.Contains("Time \"01:29\"\n  Score \"0\"", Screen());
        Assert.Null(GameObject.Find("BGMusic"));
    }

    [Fact]
    public void EachLevelHasItsConversationInTheSavedLanguage()
    {
        StartAt("Conversation", ("CurrentLevel", 4), ("CurrentLanguage", 2));
        Play.Wait(1f);
        Play.Tap(null);
        Assert.Contains("RouletteName \"Roulette\"\n    DialogueText \"最後の守護者がこの先で待っている。\"", Screen());
    }
}
