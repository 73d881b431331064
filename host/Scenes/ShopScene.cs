// The shop: the coins, items and clothes pop-ups with their tabs, the coin count, the account
// panel and the way back to the map.
using System.Collections.Generic;
using CompleteProject;
using UnityEngine;
using UnityEngine.UI;

public static class ShopScene
{
    /// <summary>
    /// Indexed together with ClothPrices by g; each name is also the object name and the prefix of
    /// its sprites, such as "LilithOutfit0" and "LilithCloth0".
    /// </summary>
    static readonly string[] Girls = { "Lilith", "Roulette" };
    /// <summary>
    /// One row of four prices per girl, matching the four outfits built for each girl and
    /// numbOfClothesPerCharacter = 4; each row starts with 0.
    /// </summary>
    static readonly int[][] ClothPrices = { new[] { 0, 100, 200, 300 }, new[] { 0, 150, 250, 350 } };
    /// <summary>
    /// Read in parallel with ItemPrices by index: entry i is item number i + 1, so "Start Power" is
    /// item 3 and costs 100.
    /// </summary>
    static readonly string[] Items = { "Time", "Charge", "Start Power", "Ward", "Score" };
    static readonly int[] ItemPrices = { 50, 80, 100, 120, 150 };

    /// <summary>
    /// Every object is made under one canvas. The shop manager comes first because the purchaser,
    /// the tabs and the account panel all hold references to it, and the three buy sounds are
    /// shared by the item and cloth pop-ups.
    /// </summary>
    public static void Build()
    {
        var canvas = Make.Obj("Canvas");
        var shop = Make.Add<GameManagerShopControl>("GameManager", canvas);
        // The coin counter starts as "X0", and this same Text is handed to both buy pop-ups, so
        // they write to one count.
        shop.currentCoinsTxt = Make.Text("CoinsText", canvas, "X0");
        var map = Make.Loader("LoadMap", canvas, "Map");
        // The back button goes through the loader whose target is "Map" rather than loading the
        // scene directly.
        Make.Button("MapButton", canvas, map.ActivateLoadingCanvas, "BackButton");
        var purchaser = Make.Add<Purchaser>("Purchaser", canvas);
        purchaser.gmShop = shop;
        var sounds = Make.Obj("Sounds", canvas);
        PlaySound available = Make.ButtonSound("AvailableBuy", sounds), unavailable = Make.ButtonSound("UnavailableBuy", sounds), buy = Make.ButtonSound("BuySound", sounds);

        string[] tabs = { "Coins", "Items", "Clothes" };
        // Both arrays have three slots, one per tab; slot i ties together tab button i, its sprite
        // pair and pop-up i.
        shop.arrayOfPopUps = new GameObject[3];
        shop.arrayOfButtons = new ChangePopUpButtonControl[3];
        for (int i = 0; i < 3; i++)
        {
            // The button gets no direct listener; the next line registers SetPopUp with the loop
            // index, so the Items tab calls SetPopUp(1).
            var tab = Make.Button(tabs[i] + "Tab", canvas, null, tabs[i] + "TabOff");
            tab.onClick.AddCall(shop, "SetPopUp", i);
            shop.arrayOfButtons[i] = tab.gameObject.AddComponent<ChangePopUpButtonControl>();
            // The Off sprite comes first and the On sprite second, matching the sprite the tab
            // button is created with.
            shop.arrayOfButtons[i].arraySprites = Make.Sprites(tabs[i] + "TabOff", tabs[i] + "TabOn");
            // All three pop-ups are created inactive, so none is visible when the scene starts.
            shop.arrayOfPopUps[i] = Make.Obj(tabs[i] + "PopUp", canvas, false);
        }

        // Slot 0 is the Coins tab. Its four packs each call a different Purchaser method rather
        // than sharing one method with an amount.
        var coins = shop.arrayOfPopUps[0];
        Make.Button("Coins1000", coins, purchaser.BuyCoinsFirst, "Coins1000");
        Make.Button("Coins2000", coins, purchaser.BuyCoinsSecond, "Coins2000");
        Make.Button("Coins5000", coins, purchaser.BuyCoinsThird, "Coins5000");
        Make.Button("Coins10000", coins, purchaser.BuyCoinsFourth, "Coins10000");

        BuildItems(shop.arrayOfPopUps[1], shop.currentCoinsTxt, available, unavailable, buy);
        BuildClothes(shop.arrayOfPopUps[2], shop.currentCoinsTxt, available, unavailable, buy);
        BuildAccount(canvas, shop);
    }

    static void BuildItems(GameObject popUp, Text coins, PlaySound available, PlaySound unavailable, PlaySound buy)
    {
        // The entries are kept so the buy pop-up can receive the full list and each entry can be
        // linked to the shared panels after the loop.
        var entries = new ItemShopContainerControl[Items.Length];
        for (int i = 0; i < Items.Length; i++)
        {
            var entry = Make.Add<ItemShopContainerControl>("Item" + (i + 1), popUp);
            // Item numbers start at 1: i = 0 gives item 1, whose sprite and object are both named
            // "Item1".
            entry.numbOfItem = i + 1;
            entry.priceOfObject = ItemPrices[i];
            entry.itemImage = Make.Sprite("Item" + (i + 1));
            Make.Image("Icon", entry.gameObject, "Item" + (i + 1));
            entry.itemNameText = Make.Text("Name", entry.gameObject, Items[i]);
            // The price label is written once from ItemPrices, so Charge, at i = 1, shows "X80".
            Make.Text("Price", entry.gameObject, "X" + ItemPrices[i]);
            // The quantity text starts empty; only the entry's reference to it is set here.
            entry.itemQuantityText = Make.Text("Quantity", entry.gameObject);
            Make.Button("Info", entry.gameObject, entry.SendDescriptionParameters, "InfoButton");
            Make.Button("Buy", entry.gameObject, entry.SendBuyParameters, "BuyButton");
            entries[i] = entry;
        }

        // One description panel and one buy pop-up serve all five entries.
        var description = Make.Add<ItemDescriptopnControl>("ItemDescription", popUp);
        description.allTextAssets = Make.TextFiles("ItemDescriptions");
        description.itemSprite = Make.Image("ItemImage", description.gameObject);
        description.itemName = Make.Text("ItemName", description.gameObject);
        description.descriptionText = Make.Text("DescriptionText", description.gameObject);
        Make.Button("CloseDescription", description.gameObject, description.Disappear, "CloseButton");

        var buyPopUp = Make.Add<BuyContainerControl>("BuyItemPopUp", popUp);
        buyPopUp.currentCoinsTxt = coins;
        buyPopUp.allItems = entries;
        buyPopUp.availableBuy = available;
        buyPopUp.unavailableBuy = unavailable;
        buyPopUp.buySound = buy;
        Make.Button("RestItem", buyPopUp.gameObject, buyPopUp.RestObject, "MinusButton");
        buyPopUp.quantityToBuyTxt = Make.Text("ItemQuantity", buyPopUp.gameObject);
        Make.Button("AddItem", buyPopUp.gameObject, buyPopUp.AddObject, "PlusButton");
        buyPopUp.totalPriceTxt = Make.Text("ItemTotal", buyPopUp.gameObject);
        Make.Button("YesBuyItem", buyPopUp.gameObject, buyPopUp.CheckBuy, "YesButton");
        Make.Button("NoBuyItem", buyPopUp.gameObject, buyPopUp.CancelBuy, "NoButton");

        // Entries are linked to the panels here because both panels are created after the entries.
        foreach (var entry in entries) { entry.itemDescription = description; entry.buyPopUp = buyPopUp; }
    }

    // The description comes before the container: the container's OnEnable writes to it.
    static void BuildClothes(GameObject popUp, Text coins, PlaySound available, PlaySound unavailable, PlaySound buy)
    {
        // The background uses a list with a single sprite, and every girl container points at this
        // same image.
        var background = Make.Image("ShopBG", popUp).gameObject.AddComponent<ShopContainerImageControl>();
        background.allBGSprites = new List<Sprite> { Make.Sprite("ShopBG") };
        var name = Make.Text("CharacterName", popUp);
        var description = Make.Text("ClothDescription", popUp).gameObject.AddComponent<ChangeClothDescriptionControl>();
        description.allClothesDescriptions = Make.TextFiles("ClothDescriptions");
        var sprite = Make.Image("ClothSprite", popUp).gameObject.AddComponent<ChangeSpriteClothControl>();
        sprite.numbOfClothesPerCharacter = 4;

        var clothesObj = Make.Obj("Clothes", popUp);
        var clothes = clothesObj.AddComponent<ClothesContainerControl>();
        var buyCloth = clothesObj.AddComponent<BuyClothesControl>();
        var equip = clothesObj.AddComponent<EquipClothControl>();
        clothes.numbOfClothesPerCharacter = 4;
        clothes.characterNameText = name;
        clothes.clothDescription = description;
        clothes.clothSprite = sprite;
        clothes.buyClothesContainer = buyCloth;
        // The chained assignment gives the description, sprite, buy and equip components the same
        // clothes container.
        description.clothContainer = sprite.clothContainer = buyCloth.clothContainer = equip.clothContainer = clothes;
        clothes.allCharacterGirlsContainer = new List<CharacterClothsContainerControl>();
        var sprites = new List<Sprite>();
        for (int g = 0; g < Girls.Length; g++)
        {
            // Each girl's container is created inactive and gets the same name as the girl.
            var girl = Make.Add<CharacterClothsContainerControl>(Girls[g], clothesObj, false);
            girl.characterName = girl.trueCharacterName = Girls[g];
            girl.clothContainerFather = clothes;
            girl.containerImage = background;
            // Each girl gets her own list built from her price row, so changing one list leaves
            // the static array untouched.
            girl.clothPrices = new List<int>(ClothPrices[g]);
            girl.allGirlClothes = new List<Sprite>();
            for (int c = 0; c < 4; c++)
            {
                girl.allGirlClothes.Add(Make.Sprite(Girls[g] + "Outfit" + c));
                // The cloth sprites are collected girl by girl: Lilith's four sit at 0 to 3 and
                // Roulette's at 4 to 7, so girl g and outfit c end up at g * 4 + c.
                sprites.Add(Make.Sprite(Girls[g] + "Cloth" + c));
            }
            // Only outfit 0 is placed as an image. Both lists hold this one Image.
            var outfit = Make.Image("Outfit", girl.gameObject, Girls[g] + "Outfit0");
            girl.allVersionsImages = new List<Image> { outfit };
            girl.allImagesGirls = new List<Image> { outfit };
            clothes.allCharacterGirlsContainer.Add(girl);
        }
        sprite.allSprites = sprites.ToArray();

        var prevGirl = Make.Button("PrevGirl", popUp, null, "LeftArrow");
        var nextGirl = Make.Button("NextGirl", popUp, null, "RightArrow");
        var prevCloth = Make.Button("PrevCloth", popUp, null, "LeftArrow");
        var nextCloth = Make.Button("NextCloth", popUp, null, "RightArrow");
        // The argument is the step direction: -1 for the left arrows and 1 for the right.
        prevGirl.onClick.AddCall(clothes, "ChangeCurrentGirlContainer", -1);
        nextGirl.onClick.AddCall(clothes, "ChangeCurrentGirlContainer", 1);
        prevCloth.onClick.AddCall(clothes, "ChangeCurrentCloth", -1);
        nextCloth.onClick.AddCall(clothes, "ChangeCurrentCloth", 1);
        // Every arrow press also calls equip.CheckEquip, in addition to its change call.
        foreach (var arrow in new[] { prevGirl, nextGirl, prevCloth, nextCloth }) arrow.onClick.AddListener(equip.CheckEquip);

        buyCloth.buyButton = Make.Button("BuyButton", popUp, buyCloth.SetParameters, "BuyButton").gameObject;
        buyCloth.equipButton = Make.Button("EquipButton", popUp, equip.SetEquip, "EquipButton").gameObject;
        equip.checkImage = Make.Image("EquippedCheck", popUp, "CheckMark").gameObject;
        equip.buyCloth = buyCloth;

        // The cloth buy pop-up is a plain object. Its Yes button also calls CheckEquip after
        // CheckBuy.
        buyCloth.buyPopUpControl = Make.Obj("BuyClothPopUp", popUp);
        buyCloth.currentCoinsTxt = coins;
        buyCloth.totalPriceTxt = Make.Text("ClothPrice", buyCloth.buyPopUpControl);
        var yes = Make.Button("YesBuyCloth", buyCloth.buyPopUpControl, buyCloth.CheckBuy, "YesButton");
        yes.onClick.AddListener(equip.CheckEquip);
        Make.Button("NoBuyCloth", buyCloth.buyPopUpControl, buyCloth.Disappear, "NoButton");
        // The starting character name is Girls[0], the first container added to the list.
        buyCloth.currentCharacterName = Girls[0];
        buyCloth.availableBuy = available;
        buyCloth.unavailableBuy = unavailable;
        buyCloth.buySound = buy;
    }

    /// <summary>
    /// The account and login components share one panel, and login.accountManager is that same
    /// panel object.
    /// </summary>
    static void BuildAccount(GameObject canvas, GameManagerShopControl shop)
    {
        var panel = Make.Obj("AccountPanel", canvas);
        var account = panel.AddComponent<AccountController>();
        var login = panel.AddComponent<LoginController>();
        login.accountManager = panel;
        login.gmShop = shop;
        account.loginForm = Make.Obj("LoginForm", panel);
        login.correo = Make.Add<InputField>("Email", account.loginForm).gameObject;
        login.password = Make.Add<InputField>("Password", account.loginForm).gameObject;
        Make.Button("LoginButton", account.loginForm, login.Login, "LoginButton");
        // The error text starts empty and hidden; ShowError activates it and fills it.
        account.errorText = Make.Text("ErrorText", panel, "", false);
        account.syncedPanel = Make.Obj("SyncedPanel", panel, false);
        Make.Text("SyncedText", account.syncedPanel, "Synced");
        // Left empty here; ShowSincronizado fills it from the "Email" PlayerPrefs entry when Start
        // finds "Sincronizado" equal to 1.
        account.emailText = Make.Text("SyncedEmail", account.syncedPanel);
    }
}
