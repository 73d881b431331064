using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class BossTests : GameTest
{
    static T Find<T>() where T : Object { return Object.FindObjectOfType<T>(); }

    // The name the screen gives an object among its siblings of the same name (NAME#n).
    static string NameOf(Component c)
    {
        int n = c.transform.parent.Cast<Transform>().Where(t => t.name == c.name).ToList().IndexOf(c.transform) + 1;
        return n > 1 ? c.name + "#" + n : c.name;
    }

    // A boss level picked on the map and played: its two moves bring the boss's mark, and
    // tapping the marked sphere opens the boss's attack.
    static void PlayBossLevel(string level, string mark)
    {
        MapTests.StartMap(("MaxLevelAvailable", 5));
        Random.InitState(2);
        Play.Click(level);
        Play.Click("PlayButton");
        Play.Wait(1);
        Play.Tap("Sphere5");
        Play.Wait(1);
        Play.Tap("Sphere6");
        Play.Wait(1);
        Play.Tap(NameOf(Play.Find(mark).transform.parent));
        Play.Wait(0.5f);
    }

    static void AssertRingMoves(bool moves)
    {
        var sphere = Find<SphereContainerControl>().allSpheres[0];
        Vector3 before = sphere.transform.position;
        Play.Tap(NameOf(sphere));
        Play.Wait(0.5f);
        Assert.Equal(moves, before.x != sphere.transform.position.x || before.y != sphere.transform.position.y);
    }

    [Fact]
    public void RouletteBossFreezesTheRingUntilItsNumberedButtonsArePressedInOrder()
    {
        PlayBossLevel("Level5", "RouletteMark(Clone)");
        string screen = Screen();
        Assert.Contains("AttackBackground [Black]", screen);
        for (int n = 1; n <= 4; n++) Assert.Contains("OrderText \"" + n + "\"", screen);
        AssertRingMoves(false);
        var buttons = Find<RouletteAttackCanvasControl>().allRouleteAttacks.OrderBy(b => b.orderOfAttack).ToList();
        foreach (var button in buttons) Play.Click(NameOf(button));
        Play.Wait(0.5f);
        Assert.DoesNotContain("AttackBackground", Screen());
        Assert.DoesNotContain("RouletteAttackButton", Screen());
        AssertRingMoves(true);
    }

    [Fact]
    public void SecondArcBossAttackEndsAtItsOddButton()
    {
        PlayBossLevel("Level6", "SecondArcMark(Clone)");
        string screen = Screen();
        Assert.Equal(3, screen.Split('\n').Count(l => l.Contains("SecondArcAttackButton")));
        Assert.Single(screen.Split('\n'), l => l.Contains("[SecondArcAttackOdd]"));
        AssertRingMoves(false);
        Play.Click(NameOf(Find<BossAttackCanvasControl>().allBossAttacks.Single(b => b.GetComponent<Image>().sprite.name == "SecondArcAttackOdd")));
        Play.Wait(0.5f);
        Assert.DoesNotContain("SecondArcAttackButton", Screen());
        Assert.DoesNotContain("AttackBackground", Screen());
        AssertRingMoves(true);
    }

    // The roulette boss's phase and difficulty: how many buttons, numbered or not, still or moving.
    // Pressed from the highest number down, a numbered attack counts only the 1 (a press out of
    // turn does nothing) and goes on; an unnumbered one counts every press and ends.
    [Theory]
    [InlineData(1, 1, 3, true, false)]
    [InlineData(2, 2, 4, false, true)]
    [InlineData(3, 3, 5, true, true)]
    public void RouletteAttackGoesByPhaseAndDifficultyAndCountsOnlyThePressInTurn(int phase, int difficulty, int count, bool numbered, bool moving)
    {
        LevelTests.StartLevel(90, ("PhaseOfEnemy", phase), ("DifficultyOfEnemy", difficulty));
        var gm = Find<GameManagerControl>();
        gm.ApplicateRouletteAttack();
        Play.Wait(0.3f);
        var buttons = Find<RouletteAttackCanvasControl>().allRouleteAttacks.OrderByDescending(b => b.orderOfAttack).ToList();
        Assert.Equal(count, buttons.Count);
        Assert.Equal(numbered ? string.Join(",", Enumerable.Range(1, count).Reverse()) : new string(',', count - 1), string.Join(",", buttons.Select(b => b.orderText.text)));
        Vector3 before = buttons[0].transform.localPosition;
        Play.Wait(0.1f);
        Assert.Equal(moving, before.x != buttons[0].transform.localPosition.x);
        foreach (var button in buttons) Play.Click(NameOf(button));
        Assert.Equal(numbered, gm.blockSphereMovement);
        if (!numbered) return;
        Assert.Equal(2, Find<RouletteAttackCanvasControl>().currentTurn);
        foreach (var button in Enumerable.Reverse(buttons).Skip(1)) Play.Click(NameOf(button));
        Assert.False(gm.blockSphereMovement);
    }

    // The second-arc boss's phase and difficulty: how many buttons, still or moving; exactly one
    // is odd, the others do nothing, and the odd one ends the attack half a second later.
    [Theory]
    [InlineData(1, 1, 3, false)]
    [InlineData(2, 2, 4, true)]
    [InlineData(3, 3, 5, true)]
    public void SecondArcAttackHasOneOddButtonAndOnlyItEndsTheAttack(int phase, int difficulty, int count, bool moving)
    {
        LevelTests.StartLevel(90, ("PhaseOfEnemy", phase), ("DifficultyOfEnemy", difficulty));
        var gm = Find<GameManagerControl>();
        gm.ApplicateSecondArcBossttack();
        Play.Wait(0.3f);
        var attack = Find<BossAttackCanvasControl>();
        var buttons = attack.allBossAttacks.ToList();
        Assert.Equal(count, buttons.Count);
        var odd = buttons.Single(b => b.GetComponent<Image>().sprite.name == "SecondArcAttackOdd");
        Vector3 before = odd.transform.localPosition;
        Play.Wait(0.1f);
        Assert.Equal(moving, before.x != odd.transform.localPosition.x);
        foreach (var button in buttons.Where(b => b != odd)) Play.Click(NameOf(button));
        Play.Wait(0.5f);
        Assert.Equal(count, attack.allBossAttacks.Count);
        Assert.True(gm.blockSphereMovement);
        Play.Click(NameOf(odd));
        Play.Wait(0.5f);
        Assert.Empty(attack.allBossAttacks);
        Assert.False(gm.blockSphereMovement);
    }
}
