/*
 * Drives the shop scene: tabs, outfits, items by quantity, coin purchases and account login. Login
 * and synced purchases talk over HTTP to a local GameServer that StartServer creates and points
 * UnityWebRequest.ServerAddress at. Dispose clears the two static test switches so later tests do
 * not inherit them. Tests without StartServer leave ServerAddress null, which the no-network test
 * relies on.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.Purchasing;
using Xunit;

public class ShopTests : GameTest, IDisposable
{
    /// <summary>
    /// Stays null in tests that never call StartServer; Dispose handles that case.
    /// </summary>
    GameServer server;

    // The game-server stand-in on a free loopback port, holding one account with 500 coins.
    void StartServer()
    {
        // Binding port 0 makes the OS pick a free port; the listener is stopped so GameServer can
        // bind that same port.
        var probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        string file = Path.GetTempFileName();
        // One account line whose ID 1 and coin count 500 are what the login tests expect back.
        File.WriteAllText(file, "1 player@example.com secret 500\n");
        server = new GameServer(port, file);
        UnityWebRequest.ServerAddress = "http://127.0.0.1:" + port;
    }

    public override void Dispose()
    {
        server?.Dispose();
        UnityWebRequest.ServerAddress = null;
        // Without this reset, later purchase tests would run with approval still on.
        UnityPurchasing.ApprovePurchasesForTests = false;
        base.Dispose();
    }

    void LogIn(string email, string password)
    {
        Play.Type("Email", email);
        Play.Type("Password", password);
        Play.Click("LoginButton");
    }

    [Fact]
    public void TabsSwitchThePopUpsAndTheirSprites()
    {
        StartAt("Shop");
        // The clothes tab is the default one when the shop opens.
        Assert.Contains("ClothesTab [ClothesTabOn]", Screen());
        Assert.Contains("NextCloth", Screen());
        Play.Click("CoinsTab");
        Assert.Contains("CoinsTab [CoinsTabOn]", Screen());
        Assert.Contains("ClothesTab [ClothesTabOff]", Screen());
        Assert.Contains("Coins1000", Screen());
        Assert.DoesNotContain("NextCloth", Screen());
        Play.Click("MapButton");
        Assert.Equal("Map", Engine.SceneName);
    }

    [Fact]
    public void BoughtClothIsEquippedAndCanBeSwappedBack()
    {
        // The second outfit costs 100, so 500 becomes 400. Buying equips it at once.
        StartAt("Shop", ("CurrentCoins", 500));
        Assert.Contains("ClothDescription \"Lilith's everyday robe.\"", Screen());
        Assert.Contains("EquippedCheck", Screen());
        Play.Click("NextCloth");
        Assert.Contains("ClothDescription \"Lilith's school uniform.\"", Screen());
        Assert.DoesNotContain("EquippedCheck", Screen());
        Play.Click("BuyButton");
        Assert.Contains("ClothPrice \"X100\"", Screen());
        Play.Click("YesBuyCloth");
        Assert.Contains("CoinsText \"X400\"", Screen());
        Assert.Contains("EquipButton", Screen());
        Assert.Contains("EquippedCheck", Screen());
        Assert.Equal(1, PlayerPrefs.GetInt("LilithCloth1"));
        // Going back to the default outfit and equipping it stores 0 as the equipped outfit.
        Play.Click("PrevCloth");
        Assert.DoesNotContain("EquippedCheck", Screen());
        Play.Click("EquipButton");
        Assert.Contains("EquippedCheck", Screen());
        Assert.Equal(0, PlayerPrefs.GetInt("LilithClothEquiped"));
    }

    [Fact]
    public void ClothNeedsEnoughCoinsAndAnUnlockedGirl()
    {
        // 50 coins is below the 100 price, so nothing changes.
        StartAt("Shop", ("CurrentCoins", 50), ("MaxCharacterUnlocked", 0));
        Play.Click("NextCloth");
        Play.Click("BuyButton");
        Play.Click("YesBuyCloth");
        Assert.Equal(0, PlayerPrefs.GetInt("LilithCloth1"));
        Assert.Equal(50, PlayerPrefs.GetInt("CurrentCoins"));

        // With 1000 coins the buy is still refused: MaxCharacterUnlocked 0 leaves the second girl
        // locked and shown as "???".
        PlayerPrefs.SetInt("CurrentCoins", 1000);
        Play.Click("NextGirl");
        Assert.Contains("CharacterName \"???\"", Screen());
        Assert.Contains("ClothDescription \"???\"", Screen());
        Play.Click("BuyButton");
        Play.Click("YesBuyCloth");
        Assert.Equal(0, PlayerPrefs.GetInt("RouletteCloth1"));
        Assert.Equal(1000, PlayerPrefs.GetInt("CurrentCoins"));
    }

    [Fact]
    public void ItemsAreDescribedAndBoughtByQuantity()
    {
        // Language 1 gives the Spanish item description.
        StartAt("Shop", ("CurrentCoins", 300), ("CurrentLanguage", 1));
        Play.Click("ItemsTab");
        Play.Click("Item2/Info");
        Assert.Contains("DescriptionText \"Carga los poderes con un orbe menos.\"", Screen());
        Play.Click("CloseDescription");
        Play.Click("Item2/Buy");
        // Quantity 1 + 2 = 3 at 80 each gives a total of 240, and 300 − 240 leaves 60.
        Play.Click("AddItem");
        Play.Click("AddItem");
        Assert.Contains("ItemTotal \"X240\"", Screen());
        Play.Click("YesBuyItem");
        Assert.Contains("Quantity \"X3\"", Screen());
        Assert.Contains("CoinsText \"X60\"", Screen());
        Assert.Equal(3, PlayerPrefs.GetInt("Item2Quantity"));
    }

    [Fact]
    public void ItemQuantityStaysWithin1To99AndNeedsTheCoins()
    {
        StartAt("Shop", ("CurrentCoins", 100));
        Play.Click("ItemsTab");
        Play.Click("Item1/Buy");
        // The quantity cannot drop below 1.
        Play.Click("RestItem");
        Assert.Contains("ItemQuantity \"1\"", Screen());
        // 100 clicks from 1 stop at 99, and 99 × 50 = 4950. That is above the 100 coins held, so
        // the buy is refused.
        for (int i = 0; i < 100; i++) Play.Click("AddItem");
        Assert.Contains("ItemQuantity \"99\"", Screen());
        Assert.Contains("ItemTotal \"X4950\"", Screen());
        Play.Click("YesBuyItem");
        Assert.Equal(0, PlayerPrefs.GetInt("Item1Quantity"));
        Assert.Equal(100, PlayerPrefs.GetInt("CurrentCoins"));
    }

    [Fact]
    public void DeclinedCoinPurchaseAddsNothing()
    {
        StartAt("Shop", ("CurrentCoins", 100));
        Play.Click("CoinsTab");
        // ApprovePurchasesForTests is off here, so the purchase is declined.
        Play.Click("Coins1000");
        Assert.Equal(100, PlayerPrefs.GetInt("CurrentCoins"));
    }

    [Fact]
    public void ApprovedCoinPurchaseAddsTheCoinsAndTellsTheServerOfASyncedAccount()
    {
        StartServer();
        // Sincronizado 1 with PlayerID 1 marks the save as tied to the server account.
        StartAt("Shop", ("CurrentCoins", 100), ("Sincronizado", 1), ("PlayerID", 1));
        UnityPurchasing.ApprovePurchasesForTests = true;
        Play.Click("CoinsTab");
        Play.Click("Coins1000");
        Assert.Contains("CoinsText \"X1100\"", Screen());
        var login = new FormUrlEncodedContent(new Dictionary<string, string> { ["email"] = "player@example.com", ["password"] = "secret" });
        // A fresh login reads the account back: its 500 coins plus the 1000 bought give
        // "monedas":1500.
        string answer = new HttpClient().PostAsync(UnityWebRequest.ServerAddress + "/api/login", login).Result.Content.ReadAsStringAsync().Result;
        Assert.Contains("\"monedas\":1500", answer);
    }

    [Fact]
    public void LoginSyncsTheAccountAndAddsItsCoins()
    {
        StartServer();
        StartAt("Shop", ("CurrentCoins", 100));
        // The mixed-case email is stored lowercased, and the account's 500 coins are added to the
        // local 100, giving 600.
        LogIn("Player@Example.com", "secret");
        Assert.Contains("SyncedEmail \"player@example.com\"", Screen());
        Assert.Contains("CoinsText \"X600\"", Screen());
        Assert.Equal(1, PlayerPrefs.GetInt("Sincronizado"));
        Assert.Equal(1, PlayerPrefs.GetInt("PlayerID"));
        Assert.Equal("player@example.com", PlayerPrefs.GetString("Email"));
    }

    [Fact]
    public void WrongOrEmptyLoginShowsTheError()
    {
        StartServer();
        StartAt("Shop");
        LogIn("player@example.com", "wrong");
        Assert.Contains("ErrorText \"ERROR, EL USUARIO", Screen());
        Assert.Equal(0, PlayerPrefs.GetInt("Sincronizado"));
        // The shop is reloaded and one frame run so its start-up code clears the error state
        // before the empty login.
        Engine.LoadScene("Shop");
        Engine.Frame();
        LogIn("", "");
        Assert.Contains("ErrorText \"ERROR, EL USUARIO", Screen());
        Assert.DoesNotContain("SyncedText", Screen());
        Assert.Equal(0, PlayerPrefs.GetInt("CurrentCoins"));
    }

    [Fact]
    public void ReopenedClothesShowOnlyTheSavedGirl()
    {
        StartAt("Shop");
        // Switching tabs away and back shows only the saved girl's outfits, not the one browsed to
        // with NextGirl.
        Play.Click("NextGirl");
        Play.Click("CoinsTab");
        Play.Click("ClothesTab");
        Assert.Contains("LilithOutfit0", Screen());
        Assert.DoesNotContain("RouletteOutfit0", Screen());
    }

    [Fact]
    public void LoginWithNoNetworkShowsTheError()
    {
        // No server was started, so ServerAddress is null and the login cannot connect.
        StartAt("Shop");
        LogIn("player@example.com", "secret");
        Assert.Contains("ErrorText \"ERROR, NO SE PUDO CONECTAR", Screen());
    }
}
