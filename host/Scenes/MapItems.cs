// The Map scene's items and what brings them: the eight items' counts on the inventory with
// their buy panel and the level's equip slots, the roulette with its win pop-up, and the week's
// daily rewards. MapScene.Build calls it with the objects these read. The roulette's animations
// play nothing here, so its wheel and buttons sit on its black backdrop, which is up exactly
// while the roulette is open.
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Builds the Map scene's item systems on objects that MapScene supplies and returns the new
/// inventory control. The eight item containers made first are the shared array that the drag
/// icons, equip slots, buy panel, wheel and daily rewards all receive, so they must exist before
/// any of those are wired. The canvas passed in must already hold children named LevelInfo,
/// PlayButton and CloseInfoButton, since they are looked up by name; the last two must carry a
/// Button. Buttons only get listeners here; what each handler does lives in the controls
/// themselves.
/// </summary>
public static class MapItems
{
    /// <summary>
    /// The names Item1 to Item8 serve both as object names and as sprite names, so index i stands
    /// for item number i + 1 throughout the method.
    /// </summary>
    static readonly string[] Items = Enumerable.Range(1, 8).Select(i => "Item" + i).ToArray();
    /// <summary>
    /// Parallel to Items, one price per item in the same order: Item3 costs 100 and Item8 costs
    /// 200.
    /// </summary>
    static readonly int[] Prices = { 50, 80, 100, 120, 150, 100, 150, 200 };

    public static ItemsCanvasControl Build(GameManagerMapControl manager, RouletteContainerControl container, BuyContainerMapControl buy,
        GameObject hud, ItemsCanvasControl canvas, CameraDragControl camera, AudioSource sounds)
    {
        // The items, each with its count and buy button, on the inventory that the level info's
        // items button opens; its blocker comes up over them at level 2's guided step.
        var inventory = Make.Add<ItemsCanvasControl>("Inventory", canvas.gameObject);
        inventory.cameraTmp = camera;
        inventory.isInventory = true;
        // Transform.Find returns null when no LevelInfo child exists, and reading gameObject from
        // that null throws, so the caller must build the level info first.
        Make.Button("ItemsButton", canvas.transform.Find("LevelInfo").gameObject, inventory.Appear, "ItemsButton");
        var items = Items.Select((name, i) =>
        {
            var item = Make.Add<ItemContainerControl>(name, inventory.gameObject);
            // Item numbers are one-based: the fifth name, Item5, gets number 5 and price
            // Prices[4], which is 150.
            item.numbOfItem = i + 1;
            item.priceOfObject = Prices[i];
            item.itemImage = Make.Image("Icon", item.gameObject, name);
            item.itemQuantityText = Make.Text("Count", item.gameObject);
            item.buyPopUp = buy;
            Make.Button("BuyButton", item.gameObject, item.SendBuyParameters, "BuyButton");
            return item;
        }).ToArray();
        Make.Button("CloseInventory", inventory.gameObject, inventory.Disappear, "CloseButton");
        // The blocker is made under the inventory but inactive, so the item buttons stay usable
        // until something turns it on.
        inventory.blockButtons = Make.Obj("BlockInventoryButtons", inventory.gameObject, false);

        // Equipping: an item's image, pressed, makes a drag icon; dropped on one of the level's
        // three slots, it stacks there and its mirror beside the play button follows. Closing the
        // level info gives everything back; play charges the stock.
        var drags = Make.Add<DragItemsContainerControl>("DragItems", canvas.gameObject);
        // A single drag prefab is built once and handed to every item image below, so changing its
        // components changes the icon for all eight items.
        var dragIcon = Engine.Prefab("DragItem");
        dragIcon.AddComponent<Image>();
        dragIcon.AddComponent<DragItemControl>();
        foreach (var item in items)
        {
            var image = item.itemImage.gameObject.AddComponent<ItemImageToEquipControl>();
            image.objectToInstantiate = dragIcon;
            image.dragItemContainer = drags.gameObject;
            image.numbOfItem = item.numbOfItem;
            image.itemContainer = item;
            image.gameObject.AddComponent<EventTrigger>().pointerDown.AddListener(image.InstantiateDragObject);
        }
        // Index 0 is NoItem and indices 1 to 8 are Item1 to Item8, so each slot sprite's index
        // equals the matching item's numbOfItem.
        Sprite[] slotSprites = Make.Sprites(new[] { "NoItem" }.Concat(Items).ToArray());
        var slots = new ItemEquipedControl[3];
        var mirrors = new ItemSelectedControl[3];
        for (int i = 0; i < 3; i++)
        {
            // Each slot is an image with its own count text; every slot receives the full items
            // array and the shared drag container.
            slots[i] = Make.Image("Slot" + (i + 1), canvas.gameObject).gameObject.AddComponent<ItemEquipedControl>();
            slots[i].arrayOfSprites = slotSprites;
            slots[i].dragContainer = drags;
            slots[i].allItems = items;
            slots[i].quantityItemTxt = Make.Text("SlotCount", slots[i].gameObject);
            mirrors[i] = Make.Image("Selected" + (i + 1), canvas.gameObject).gameObject.AddComponent<ItemSelectedControl>();
            // Each mirror is bound to the slot with the same index, so Selected2 always reflects
            // Slot2.
            mirrors[i].itemContainer = slots[i];
            mirrors[i].quantityItemTxt = Make.Text("SelectedCount", mirrors[i].gameObject);
            var trigger = slots[i].gameObject.AddComponent<EventTrigger>();
            // Hover and drop are routed through EventTrigger; the drop's two listeners run in the
            // order they were added, so the slot handles the drop before its mirror updates from
            // it.
            trigger.pointerEnter.AddListener(slots[i].SetItem);
            trigger.drop.AddListener(slots[i].SetParameters);
            trigger.drop.AddListener(mirrors[i].SetValues);
            // One listener per mirror is added to the same PlayButton, so a single press runs all
            // three RestNumbOfItems calls, in slot order.
            canvas.transform.Find("PlayButton").GetComponent<Button>().onClick.AddListener(mirrors[i].RestNumbOfItems);
        }
        // GetComponent<Button>() must find a Button already on CloseInfoButton; otherwise adding
        // the listener throws.
        var cancel = canvas.transform.Find("CloseInfoButton").gameObject.AddComponent<CloseLevelInfoButtonControl>();
        cancel.allItemsEquiped = slots;
        cancel.allItemsSelected = mirrors;
        cancel.GetComponent<Button>().onClick.AddListener(cancel.CancelAllEquips);

        // The buy panel receives its texts, sounds and the same items array that the inventory
        // entries use.
        buy.quantityToBuyTxt = Make.Text("BuyQuantity", buy.gameObject);
        buy.totalPriceTxt = Make.Text("BuyPrice", buy.gameObject);
        buy.availableBuy = MapScene.Clip(sounds, "BuyAvailable");
        buy.unavailableBuy = MapScene.Clip(sounds, "BuyUnavailable");
        buy.buySound = MapScene.Clip(sounds, "Buy");
        buy.allItems = items;
        // Plus and minus adjust the quantity, confirm runs CheckBuy, and cancel runs CancelBuy.
        Make.Button("PlusButton", buy.gameObject, buy.AddObject, "PlusButton");
        Make.Button("MinusButton", buy.gameObject, buy.RestObject, "MinusButton");
        Make.Button("ConfirmBuyButton", buy.gameObject, buy.CheckBuy, "BuyButton");
        Make.Button("CancelBuyButton", buy.gameObject, buy.CancelBuy, "CloseButton");

        // The roulette: its container, the wheel, its buttons and the spins it shows.
        var roulette = Make.Add<Animator>("Roulette").gameObject.AddComponent<RouletteAnimatorContainerControl>();
        roulette.cameraTmp = camera;
        roulette.canSendMoveCamera = true;
        roulette.whiteImageTmp = Make.Add<Animator>("WhiteImage", roulette.gameObject).gameObject.AddComponent<WhiteImageAnimatorControl>();
        roulette.blackImageTmp = Make.Image("RouletteBlackImage", roulette.gameObject, "Black").gameObject;
        var rouletteManager = Make.Add<RouletteManagerControl>("RouletteManager", roulette.gameObject);
        // The wheel and its three buttons are children of the black image, so every one of them
        // shares its active state.
        var wheel = Make.Image("Wheel", roulette.blackImageTmp, "Roulette").gameObject.AddComponent<RouletteControl>();
        wheel.justOneResult = true;
        wheel.ruletaAnimatorTmp = roulette;
        wheel.rouletteManager = rouletteManager;
        wheel.gmMap = manager;
        wheel.rouletteContainer = container;
        wheel.allItemsContainerControl = items;
        // The wheel gets its own AudioSource, created with playOnAwake off, before the clip player
        // is attached beside it.
        wheel.gameObject.AddComponent<AudioSource>().playOnAwake = false;
        wheel.rouletteClips = wheel.gameObject.AddComponent<PlayRouletteClipsControl>();
        wheel.rouletteClips.clipToPlay1 = Make.Clip("RouletteStart");
        wheel.rouletteClips.clipToPlay2 = Make.Clip("RouletteLoop");
        wheel.rouletteClips.clipToPlay3 = Make.Clip("RouletteStop");
        rouletteManager.rouletteContainerAnimator = roulette;
        rouletteManager.rouletteTmp = wheel;
        rouletteManager.rouletteContainer = container;
        rouletteManager.gmMap = manager;
        rouletteManager.intentsTxt = Make.Text("RouletteSpins", roulette.blackImageTmp);
        // Spin and stop buttons call straight into the roulette manager; the close button is built
        // with no handler and gets CloseRoulette just below.
        Button spin = Make.Button("SpinButton", roulette.blackImageTmp, rouletteManager.StartSpin, "SpinButton");
        Button stop = Make.Button("StopButton", roulette.blackImageTmp, rouletteManager.StartStop, "StopButton");
        Button close = Make.Button("CloseRouletteButton", roulette.blackImageTmp, null, "CloseButton");
        var closer = close.gameObject.AddComponent<CloseRouletteButton>();
        closer.rouletteControl = wheel;
        closer.rouletteAnimator = roulette;
        close.onClick.AddListener(closer.CloseRoulette);
        // Animators are added to the three buttons only so the roulette container can hold
        // references to them.
        roulette.spinButtonAnimator = spin.gameObject.AddComponent<Animator>();
        roulette.stopButtonAnimator = stop.gameObject.AddComponent<Animator>();
        roulette.closeButtonAnimator = close.gameObject.AddComponent<Animator>();
        // The container passed in from MapScene is linked back to the roulette and its manager,
        // completing the two-way references.
        container.rouletteAnimator = roulette;
        container.rouletteManager = rouletteManager;
        // The HUD's roulette button runs CheckIntents rather than opening the roulette directly.
        Make.Button("RouletteButton", hud, rouletteManager.CheckIntents, "RouletteButton");

        // The roulette's win pop-up: the prize's sprite and count over its own black image.
        wheel.blackImage = Make.Image("WinBlackImage", null, "Black", false).gameObject;
        var win = Make.Add<WinPopUpAnimator>("RouletteWinPopUp", null, false);
        wheel.winCanvasPopUp = win.gameObject;
        win.blackImage = wheel.blackImage;
        // Prize sprites come in a fixed order, Coins, Item and Spins, while the item sprites
        // follow Items, Item1 to Item8.
        win.allSprites = Make.Sprites("Coins", "Item", "Spins");
        win.allItemSprites = Make.Sprites(Items);
        win.currentSprite = Make.Image("PrizeImage", win.gameObject);
        win.quantityText = Make.Text("PrizeQuantity", win.gameObject);
        win.playClip = MapScene.Clip(sounds, "RouletteWin");
        Make.Button("CloseWinButton", win.gameObject, win.DisappearWinPopUp, "CloseButton");

        // The daily rewards: seven days, each with its options' range, and the earned pop-up.
        var rewards = Make.Add<AllDailyRewardsContainer>("DailyRewards");
        rewards.gmMap = manager;
        rewards.allItemsContainerControl = items;
        rewards.rouletteManager = rouletteManager;
        var earned = Make.Add<ShowDailyRewardEarnContainer>("DailyRewardEarned");
        earned.blackImage = Make.Image("BlackImage", earned.gameObject, "Black", false).gameObject;
        earned.container = Make.Obj("EarnedContainer", earned.gameObject, false);
        earned.earnRewardImage = Make.Image("EarnedImage", earned.container);
        earned.earnRewardQuantityText = Make.Text("EarnedQuantity", earned.container);
        earned.playClip = MapScene.Clip(sounds, "RewardEarned");
        Make.Button("CloseEarnedButton", earned.container, earned.Disappear, "CloseButton");
        PlaySound available = MapScene.Clip(sounds, "RewardAvailable"), unavailable = MapScene.Clip(sounds, "RewardUnavailable");
        // Reward sprites: index 0 Coins, 1 Spins, then Item1 to Item8 at indices 2 to 9.
        Sprite[] rewardSprites = Make.Sprites(new[] { "Coins", "Spins" }.Concat(Items).ToArray());
        // Seven days with option limits 2, 2, 3, 5, 7, 9 and 9; position i becomes DayN with N = i
        // + 1, so Day4 gets maxOption 5.
        rewards.weekDailyRewards = new[] { 2, 2, 3, 5, 7, 9, 9 }.Select((options, i) =>
        {
            var button = Make.Button("Day" + (i + 1), rewards.gameObject, null, "DailyReward");
            var day = button.gameObject.AddComponent<DailyRewardContainer>();
            button.onClick.AddListener(day.CheckReward);
            day.maxOption = options;
            day.allRewardsContainer = rewards;
            day.availableSound = available;
            day.unavailableSound = unavailable;
            day.showReward = earned;
            day.allSprites = rewardSprites;
            day.dayTxt = Make.Text("DayText", button.gameObject);
            day.rewardImage = Make.Image("RewardImage", button.gameObject);
            day.quantityText = Make.Text("Quantity", button.gameObject);
            day.checkImageEarned = Make.Image("Check", button.gameObject, "Check").gameObject;
            return day;
        }).ToList();
        // Opened and closed as the options are; the button hides below level 3.
        var rewardsButton = Make.Button("DailyRewardsButton", hud, null, "DailyRewardsButton");
        // The rewards panel opens and closes through an OptionsButtonControl; its close button
        // calls the same opener's DisappearGameObject.
        var opener = rewardsButton.gameObject.AddComponent<OptionsButtonControl>();
        opener.optionsContainer = rewards.gameObject;
        rewardsButton.onClick.AddListener(opener.AppearGameObject);
        rewardsButton.gameObject.AddComponent<DailyRewardsButton>();
        Make.Button("CloseDailyRewardsButton", rewards.gameObject, opener.DisappearGameObject, "CloseButton");
        // The return is the new inventory control, not the canvas that was passed in.
        return inventory;
    }
}
