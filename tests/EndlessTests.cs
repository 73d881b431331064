/*
 * Drives endless mode and checks its clock, its timed sphere drops, the score a loss posts and how
 * each round raises its numbers. The first test enters from the map. The others load the Endless
 * scene through StartEndless, which seeds the random draws so they repeat, and then read or set
 * fields of GameManagerControl and InfiniteManager between waits. Each test starts with an empty
 * score table and a log it can search.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class EndlessTests : GameTest
{
    const string Board = "YOUR_LEADERBOARD_ID";
    readonly List<string> log = new List<string>();

    public EndlessTests()
    {
        // Runs after the base constructor, so it replaces the silent logger with one that keeps
        // every line for the ranking assertion.
        Engine.Log = log.Add;
        // Clearing the table keeps scores posted by earlier tests out of the checks below.
        Social.Scores.Clear();
    }

    static T Find<T>() where T : Object { return Object.FindObjectOfType<T>(); }

    [Fact]
    public void EndlessRunCountsUpAddsSpheresOnItsTimerAndTheLossPostsTheScoreTheMapShows()
    {
        MapTests.StartMap(("MaxLevelAvailable", 2), ("TutorialInfinitePassed", 1));
        Random.InitState(1);
        Play.Click("EndlessButton");
        Assert.Equal("Endless", Engine.SceneName);
        Play.Wait(1);
        Assert.Contains("Time \"00:01\"", Screen());
        Assert.Contains("ScoreInfinite \"0\"", Screen());
        Assert.DoesNotContain("Sphere(Clone)", Screen());
        Play.Wait(12);
        // Thirteen seconds in, past the 12-second drop timer, the fourth clone is on the ring.
        Assert.Contains("Sphere(Clone)#4", Screen());
        Play.Wait(30);
        string screen = Screen();
        Assert.Contains("DefeatText \"DEFEAT\"", screen);
        Assert.Contains("TimeSpent \"00:36\"", screen);
        Assert.Contains("FinalScore \"0\"", screen);
        Play.Click("BackToMapButton");
        Play.Click("RankingButton");
        // The ranking screen logs each posted score, indented, under its board; the loss posted 0.
        Assert.Contains("  " + Board + ": 0", log);
    }

    // Endless mode on the first ring pattern (1 0 0 0 2 3 4 0): tapping Sphere1 makes a run of
    // four Fire spheres, 200 points.
    static GameManagerControl StartEndless()
    {
        Play.Start(null);
        Random.InitState(5);
        Engine.LoadScene("Endless");
        Engine.Frame();
        Find<SphereContainerControl>().numbOfPrefs = 1;
        Play.Wait(1);
        return Find<GameManagerControl>();
    }

    [Fact]
    public void AFullBarBringsTheNextEnemyAndTheLossPostsTheTotalNotTheEnemysScore()
    {
        var gm = StartEndless();
        gm.scoreToWin = 200;
        Play.Tap("Sphere1");
        Play.Wait(0.5f);
        Assert.Contains("ScoreBar [ScoreBar 0.00]", Screen());
        Assert.Contains("ScoreInfinite \"200\"", Screen());
        Assert.Equal(450, gm.scoreToWin);
        Assert.Equal(0, gm.currentScore);
        // One more than the spheres now on the ring is the new maximum, so the spheres added next
        // fill it and the run is lost.
        gm.numMaxSpheres = gm.sphereContainer.numbOfSpheres + 1;
        Play.Wait(11);
        // Eleven seconds on, nothing is posted yet; four seconds later the loss has posted the 200
        // total, though currentScore was reset to 0.
        Assert.False(Social.Scores.ContainsKey(Board));
        Play.Wait(4);
        Assert.Contains("FinalScore \"200\"", Screen());
        Assert.Equal(200, Social.Scores[Board]);
    }

    // After the last enemy a new round: every target up by an eighth (compounding), more spheres
    // a turn, sooner; the enemy attacks a move sooner each round.
    [Fact]
    public void AfterTheLastEnemyEachRoundRaisesTheTargetsAndTheSpheres()
    {
        var gm = StartEndless();
        var infinite = Find<InfiniteManager>();
        Assert.Equal(300, gm.scoreToWin);
        Assert.Equal(12f, infinite.timeToAddSpheres);
        for (int round = 2; round <= 3; round++)
        {
            infinite.ChangeEnemy();
            infinite.ChangeEnemy();
            Assert.Equal(round, infinite.currentRound);
        }
        Assert.Equal(new[] { 380, 569 }, infinite.initialScoreToWin);
        Assert.Equal(380, gm.scoreToWin);
        Assert.Equal(9f, infinite.timeToAddSpheres, 3);
        Assert.Equal(6, gm.numSpheresToAdd);
        Assert.Equal(3, gm.movementsToAddSpheres);
        Assert.Equal(4, gm.movementToActivateEnemyPower);
    }
}
