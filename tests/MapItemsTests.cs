/*
 * Exercises the map's roulette, daily rewards, item shop and item slots. StartMap writes the
 * tutorial flags and MaxLevelAvailable 2 ahead of a test's own save and loads the Map scene. The
 * constructor keeps every log line so that notifications and sounds can be asserted. Tests click
 * and drag named objects, turn the roulette wheel directly where a landing matters, and compare
 * PlayerPrefs and the screen dump before and after.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using Xunit;

public class MapItemsTests : GameTest
{
    readonly List<string> log = new List<string>();

    public MapItemsTests() { Engine.Log = log.Add; }

    static void StartMap(params (string, int)[] save)
    {
        // The test's save is appended after the defaults and StartAt writes in order, so a passed
        // MaxLevelAvailable 1 overrides the 2.
        StartAt("Map", new[] { ("TutorialPassed", 1), ("TutorialMap1Passed", 1), ("TutorialMap2Passed", 1), ("TutorialMap3Passed", 1), ("MaxLevelAvailable", 2) }.Concat(save).ToArray());
    }

    static T Find<T>() where T : UnityEngine.Object { return UnityEngine.Object.FindObjectOfType<T>(); }
    /// <summary>
    /// Total count of items 1 through 8, used to see how many items a prize added.
    /// </summary>
    static int Items() { return Enumerable.Range(1, 8).Sum(i => PlayerPrefs.GetInt("Item" + i + "Quantity")); }

    [Fact]
    public void FirstVisitsFreeSpinLandsOnAPrizeAndTheRouletteClosesWithoutSpinsLeft()
    {
        StartMap();
        // A first visit logs a notification about the roulette and gives one free spin.
        Assert.Contains(log, l => l.StartsWith("[notification]") && l.Contains("spin the roulette"));
        Assert.Contains("SpinsText \"X1\"", Screen());
        Play.Click("RouletteButton");
        Play.Wait(2.5f);
        Assert.Contains("Wheel [Roulette]\n    RouletteSpins \"X1\"", Screen());
        Play.Click("SpinButton");
        // Pressing spin uses the free spin at once.
        Assert.Contains("SpinsText \"X0\"", Screen());
        Play.Wait(2.1f);
        Play.Click("StopButton");
        Play.Wait(3f);
        // Result 3 is the 100-coin sector in EachSector's table, and the coins show in CoinsText.
        Assert.Equal(3, Find<RouletteControl>().result);
        Assert.Contains("PrizeImage [Coins]\n  PrizeQuantity \"X100\"", Screen());
        Assert.Contains("CoinsText \"X100\"", Screen());
        Play.Wait(2f);
        Assert.DoesNotContain("Wheel", Screen());
        Play.Click("CloseWinButton");
        Assert.DoesNotContain("PrizeQuantity", Screen());
        // The free spin is recorded as used.
        Assert.Equal(0, PlayerPrefs.GetInt("FreeIntent"));
    }

    [Fact]
    public void EachSectorGivesItsPrize()
    {
        StartMap(("RouletteIntents", 1));
        var wheel = Find<RouletteManagerControl>().rouletteTmp;
        // Per sector: coins, items and spins gained and the quantity text shown. Null marks the
        // sector that gives nothing and shows no quantity.
        var expected = new[] { (50, 0, 0, "X50"), (0, 1, 0, "X1"), (0, 0, 0, null), (100, 0, 0, "X100"), (10, 0, 0, "X10"), (0, 0, 1, "X1"), (0, 1, 0, "X1"), (0, 0, 2, "X2") };
        for (int sector = 0; sector < 8; sector++)
        {
            int coins = PlayerPrefs.GetInt("CurrentCoins"), items = Items(), spins = PlayerPrefs.GetInt("RouletteIntents");
            // Clearing the previous prize keeps a null row from seeing the last sector's pop-up.
            wheel.DisappearWinPopUp();
            // The wheel has eight sectors of 45 degrees, and adding 22.5 aims at a sector's
            // middle; for example, sector 3 sits at 157.5.
            wheel.transform.rotation = Quaternion.Euler(0, 0, 45 * sector + 22.5f);
            wheel.justOneResult = true;
            wheel.CalculateResult();
            var (c, i, s, shown) = expected[sector];
            Assert.Equal((c, i, s), (PlayerPrefs.GetInt("CurrentCoins") - coins, Items() - items, PlayerPrefs.GetInt("RouletteIntents") - spins));
            if (shown == null) Assert.DoesNotContain("PrizeQuantity", Screen());
            else Assert.Contains("PrizeQuantity \"" + shown + "\"", Screen());
        }
        // Coins from the sectors: 50 + 100 + 10 = 160.
        Assert.Contains("CoinsText \"X160\"", Screen());
        Assert.Contains("SpinsText \"X5\"", Screen());
    }

    [Fact]
    public void TheFreeSpinComesOnceADayAndPaidSpinsOpenTheRoulette()
    {
        // today % 28 + 1 is never today: 27 gives 28, 28 gives 1 and 31 gives 4.
        int today = DateTime.Now.Day, otherDay = today % 28 + 1;
        // Played earlier today with the free spin used, so there is no free spin, and with no paid
        // spins the roulette stays shut.
        StartMap(("FirstRouletteAcces", 1), ("YesterdayInGame", today), ("FreeIntent", 0), ("FirstTypeOfNotificationAcces", 1), ("YesterdayInGameNotification", today));
        Assert.Contains("SpinsText \"X0\"", Screen());
        Play.Click("RouletteButton");
        Play.Wait(2.5f);
        Assert.DoesNotContain("Wheel", Screen());

        PlayerPrefs.SetInt("RouletteIntents", 2);
        Play.Click("RouletteButton");
        Play.Wait(2.5f);
        Assert.Contains("RouletteSpins \"X2\"", Screen());
        Play.Click("CloseRouletteButton");
        Play.Wait(1f);
        Assert.DoesNotContain("Wheel", Screen());
        // Opening and closing the roulette spends no paid spin.
        Assert.Equal(2, PlayerPrefs.GetInt("RouletteIntents"));

        log.Clear();
        // A different YesterdayInGame day brings the free spin back; with this save, no roulette
        // reminder is logged.
        StartMap(("FirstRouletteAcces", 1), ("YesterdayInGame", otherDay), ("TypeOfNotification", 1), ("FirstTypeOfNotificationAcces", 1), ("YesterdayInGameNotification", today));
        Assert.Equal(1, PlayerPrefs.GetInt("FreeIntent"));
        Assert.Contains("SpinsText \"X1\"", Screen());
        Assert.DoesNotContain(log, l => l.Contains("spin the roulette"));
    }

    [Fact]
    public void TodaysDailyRewardPaysAndIsMarkedTakenOtherDaysDoNot()
    {
        StartMap(("MaxLevelAvailable", 1));
        // With only level 1 open, the daily rewards button is not shown.
        Assert.DoesNotContain("DailyRewardsButton", Screen());

        StartMap();
        Play.Click("DailyRewardsButton");
        Assert.Contains("Day1 [DailyReward] (button)\n    DayText \"DAY 1\"\n    RewardImage [Coins]\n", Screen());
        Assert.DoesNotContain("Check", Screen());
        // Another day's reward gives nothing.
        Play.Click("Day2");
        Assert.Equal(0, PlayerPrefs.GetInt("CurrentCoins"));
        Play.Click("Day1");
        int coins = PlayerPrefs.GetInt("CurrentCoins");
        // Day 1 pays either 10 or 15 coins, so the test reads the amount and checks the texts
        // against it.
        Assert.Contains(coins, new[] { 10, 15 });
        Assert.Contains("Check [Check]", Screen());
        Assert.Contains("EarnedImage [Coins]\n    EarnedQuantity \"X" + coins + "\"", Screen());
        Assert.Contains("CoinsText \"X" + coins + "\"", Screen());
        Assert.Equal(1, PlayerPrefs.GetInt("DailyReward1"));
        Assert.Equal(1, PlayerPrefs.GetInt("FirstDailyRewardAccess"));
    }

    [Fact]
    public void ANewDayOpensTheNextRewardAndANewWeekStartsAgain()
    {
        var us = new CultureInfo("en-US");
        // Week number by the en-US calendar rules.
        int week = us.Calendar.GetWeekOfYear(DateTime.Now, us.DateTimeFormat.CalendarWeekRule, us.DateTimeFormat.FirstDayOfWeek);
        // Same week, a different day and CurrentDailyReward 2: clicking Day4 gives a spin and
        // moves the counter to 3.
        var save = new[] { ("FirstDailyRewardAccess", 1), ("PreviousWeek", week), ("PreviousDay", DateTime.Now.Day % 28 + 1), ("CurrentDailyReward", 2),
            ("OptionReward4", 0), ("OptionReward3", 1), ("DailyReward1", 1) };
        StartMap(save);
        Play.Click("DailyRewardsButton");
        Assert.Contains("Day1 [DailyReward] (button)\n    DayText \"DAY 1\"\n    RewardImage [Coins]\n    Quantity \"X10\"\n    Check [Check]", Screen());
        Assert.Contains("Day3 [DailyReward] (button)\n    DayText \"DAY 3\"\n    RewardImage [Item1]\n", Screen());
        Play.Click("Day4");
        Assert.Equal(3, PlayerPrefs.GetInt("CurrentDailyReward"));
        Assert.Equal(1, PlayerPrefs.GetInt("RouletteIntents"));
        Assert.Contains("SpinsText \"X2\"", Screen());

        // Only PreviousWeek changes, to the week before, which clears DailyReward1 and lets Day1
        // pay again.
        StartMap(save.Select(v => v.Item1 == "PreviousWeek" ? (v.Item1, week - 1) : v).ToArray());
        Assert.Equal(0, PlayerPrefs.GetInt("DailyReward1"));
        Play.Click("DailyRewardsButton");
        Play.Click("Day1");
        Assert.Contains(PlayerPrefs.GetInt("CurrentCoins"), new[] { 10, 15 });
    }

    [Fact]
    public void BuyingTakesThePriceAndAddsTheItemsOnlyWithEnoughCoins()
    {
        StartMap(("CurrentCoins", 120), ("Item1Quantity", 1));
        Play.Click("Level2");
        Play.Click("ItemsButton");
        Assert.Contains("Icon [Item1]\n      Count \"1\"", Screen());
        Play.Click("Item1/BuyButton");
        // Minus stops at 1, and each Item1 costs 50, so two cost 100 and leave 20 of the 120.
        Play.Click("MinusButton");
        Assert.Contains("BuyQuantity \"1\"\n    BuyPrice \"X50\"", Screen());
        Play.Click("PlusButton");
        Assert.Contains("BuyQuantity \"2\"\n    BuyPrice \"X100\"", Screen());
        Play.Click("ConfirmBuyButton");
        Assert.Contains("CoinsText \"X20\"", Screen());
        Assert.Contains("Icon [Item1]\n      Count \"3\"", Screen());
        Assert.DoesNotContain("BuyQuantity", Screen());
        Assert.Equal(3, PlayerPrefs.GetInt("Item1Quantity"));

        Play.Click("Item2/BuyButton");
        for (int i = 0; i < 100; i++) Play.Click("PlusButton");
        // Plus stops at 99, and 99 of Item2 at 80 each costs 7920.
        Assert.Contains("BuyQuantity \"99\"\n    BuyPrice \"X7920\"", Screen());
        Play.Click("ConfirmBuyButton");
        Assert.Contains("BuyQuantity \"99\"", Screen());
        // The purchase is unaffordable: the dialog stays, no coins or items change and the
        // unavailable sound is logged.
        Assert.Equal(20, PlayerPrefs.GetInt("CurrentCoins"));
        Assert.Equal(0, PlayerPrefs.GetInt("Item2Quantity"));
        Assert.Contains("[sound] BuyUnavailable", log);
    }

    [Fact]
    public void EquippedItemsAreChargedOnPlayAndTheLevelShowsAndAppliesThem()
    {
        StartMap(("Item1Quantity", 3), ("Item2Quantity", 1));
        Play.Click("Level2");
        Play.Click("ItemsButton");
        Assert.Contains("Icon [Item1]\n      Count \"3\"", Screen());
        Play.Drag("Item1/Icon", "Slot1");
        // Each drag moves one item from stock to the slot: Item1's 3 becomes 2, with the slot at
        // x1.
        Assert.Contains("Slot1 [Item1]\n    SlotCount \"x1\"", Screen());
        Assert.Contains("Icon [Item1]\n      Count \"2\"", Screen());
        Play.Drag("Item1/Icon", "Slot1");
        Play.Drag("Item2/Icon", "Slot2");
        Assert.Contains("Slot1 [Item1]\n    SlotCount \"x2\"", Screen());
        Assert.Contains("Slot2 [Item2]\n    SlotCount \"x1\"", Screen());
        Play.Click("PlayButton");
        Assert.Equal("Level", Engine.SceneName);
        // Play charges the slotted items: Item1's 3 less 2 is 1, and Item2's 1 less 1 is 0.
        Assert.Equal((1, 0), (PlayerPrefs.GetInt("Item1Quantity"), PlayerPrefs.GetInt("Item2Quantity")));
        Assert.Contains("Time \"02:20\"", Screen());
        Assert.Equal(7, Find<BarFillPowersControl>().numbOfSpheresToPower);
        Play.Wait(1.9f);
        Assert.Contains("ItemImage [Item1]\n  ItemDescription \"Adds 10 seconds to the level's time.\"", Screen());
        Play.Wait(1.75f);
        Assert.Contains("ItemImage [Item2]", Screen());
        // The equipped flags are cleared once the level has read them.
        Assert.Equal((0, 0), (PlayerPrefs.GetInt("Item1Equiped"), PlayerPrefs.GetInt("Item2Equiped")));
    }

    [Fact]
    public void NoDragWithoutStockASwapReturnsTheStackAndClosingReturnsAll()
    {
        StartMap(("Item1Quantity", 3), ("Item2Quantity", 1));
        Play.Click("Level2");
        Play.Click("ItemsButton");
        Play.Drag("Item3/Icon", "Slot1");
        // Item3 has no stock, so the slot stays empty.
        Assert.Contains("Slot1 [NoItem hidden]\n    SlotCount \"x0\"", Screen());
        Play.Drag("Item2/Icon", "Slot1");
        // Item2's single item is already in the slot, so the second drag adds nothing and no drag
        // is left in progress.
        Play.Drag("Item2/Icon", "Slot1");
        Assert.Contains("Icon [Item2]\n      Count \"0\"", Screen());
        Assert.Contains("Slot1 [Item2]\n    SlotCount \"x1\"", Screen());
        Assert.True(Find<DragItemsContainerControl>().currentDragItem == null);

        Play.Drag("Item1/Icon", "Slot2");
        Play.Drag("Item1/Icon", "Slot2");
        // Item2 has no stock now, so Slot2 keeps Item1 x2.
        Play.Drag("Item2/Icon", "Slot2");
        Assert.Contains("Slot2 [Item1]\n    SlotCount \"x2\"", Screen());
        // Dropping Item1 on Slot1 returns Item2 to its stock and takes Item1's last one, leaving 3
        // - 2 - 1 = 0.
        Play.Drag("Item1/Icon", "Slot1");
        Assert.Contains("Icon [Item2]\n      Count \"1\"", Screen());
        Assert.Contains("Slot1 [Item1]\n    SlotCount \"x1\"", Screen());
        Assert.Contains("Icon [Item1]\n      Count \"0\"", Screen());

        Play.Click("CloseInfoButton");
        Play.Click("Level2");
        Assert.Contains("Icon [Item1]\n      Count \"3\"", Screen());
        Assert.Contains("Slot1 [NoItem hidden]", Screen());
        Assert.Contains("Slot2 [NoItem hidden]", Screen());
        Assert.Contains("Selected2 [Item1 hidden]\n    SelectedCount \"x0\"", Screen());
        // Closing the info returns every slotted item, so Item1's saved quantity is 3 again.
        Assert.Equal(3, PlayerPrefs.GetInt("Item1Quantity"));
    }

    [Fact]
    public void TodaysDailyRewardPaysOnlyOnce()
    {
        StartMap();
        Play.Click("DailyRewardsButton");
        Play.Click("Day1");
        int coins = PlayerPrefs.GetInt("CurrentCoins");
        Play.Click("CloseEarnedButton");
        // A second click on the claimed Day1 pays nothing.
        Play.Click("Day1");
        Assert.Equal(coins, PlayerPrefs.GetInt("CurrentCoins"));
    }
}
