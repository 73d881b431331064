// The map: the HUD (coins, spins, stars), the level buttons with their levels' settings (two of
// them the bosses'), the endless button and the marker, the level info and play, the special
// levels' requirements pop-up, the options, the character selector, the house and library
// buttons with their closed messages, the ranking and the day's notifications; the items, the
// roulette and the daily rewards come from MapItems.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Assembles the map scene in code in two variants, regular and special, which share one Build
/// path. They differ in their level buttons, their name and enemy text files, where the world
/// button leads, and whether the grimoire and tutorial steps are added. Each object is created
/// before anything that stores a reference to it, so the manager, level info, items canvas, pop-up
/// and sounds must exist before the Level local function makes buttons. Grimoire fills a page list
/// whose insertion order becomes each page's index for ChangePage. The language buttons receive the
/// localized texts last, once every Make.Localized call in Build has added to the list.
/// </summary>
public static class MapScene
{
    /// <summary>
    /// The element order sets the indices used below: 0 Fire, 1 Water, 2 Plant, 3 Light, 4
    /// Darkness. This holds for the minigame symbols, the sphere types, the enemy and element
    /// sprites and the bestiary's enemy buttons.
    /// </summary>
    static readonly string[] Elements = { "Fire", "Water", "Plant", "Light", "Darkness" };

    /// <summary>
    /// The regular map has six level buttons, the grimoire and the tutorial steps, and its world
    /// button leads to the special map.
    /// </summary>
    public static void Build() { Build(false); }

    // The special world: the same map holding the special levels (its manager saves TypeOfMap 1),
    // reached from the map's special world button.
    public static void BuildSpecial() { Build(true); }

    /// <summary>
    /// The special flag picks the level set, the name and enemy text files, the special flags on
    /// the manager, level info and marker, and the world button's target. It also leaves out the
    /// grimoire and the tutorial steps.
    /// </summary>
    static void Build(bool special)
    {
        // Collects every localized text made in this method, so the language buttons can be given
        // the full set at the very end.
        var localized = new List<ApplicateChangeLanguage>();
        // The drag camera is handed to the items canvas, the requirements pop-up, both closed
        // messages and MapItems.
        var camera = Make.Add<CameraDragControl>("Main Camera");

        // The background music loops from the start of the scene; its volume component uses 0.5
        // for music, against 1 for the sounds source.
        var music = Make.Sound("BGMusic", null);
        music.loop = true;
        music.playOnAwake = true;
        music.gameObject.AddComponent<ConstantMusicControl>();
        var musicVolume = music.gameObject.AddComponent<ApplicateMusicValue>();
        musicVolume.sourceMusic = music;
        musicVolume.valueWithMusic = 0.5f;
        var sounds = Make.Sound("Sounds", null);
        var soundVolume = sounds.gameObject.AddComponent<ApplicateSoundValue>();
        soundVolume.sourceSounds = sounds;
        soundVolume.valueWithSound = 1f;
        // Both PlaySound components sit on the one Sounds object and are shared by every level
        // button, the endless button and the grimoire's story buttons.
        PlaySound available = Clip(sounds, "LevelAvailable"), unavailable = Clip(sounds, "LevelUnavailable");

        // The day's notification count comes before the roulette container, which reads it.
        var notifications = Make.Add<NotificationTest>("Notifications");
        var gallery = Make.Add<GalleryNotificationsControl>("NotificationManager");
        gallery.notificationSender = notifications;
        // Titles and messages follow the language order English, Spanish, Japanese, Portuguese,
        // the same order as the language buttons' indices 0 to 3.
        gallery.titleNotification = new[] { "Gallery", "Galería", "ギャラリー", "Galeria" };
        gallery.messageNotification = new[] { "Your photos wait in the gallery.", "Tus fotos te esperan en la galería.", "ギャラリーで写真が待っています。", "Suas fotos esperam na galeria." };
        var notificationManager = gallery.gameObject.AddComponent<NotificationManagerControl>();
        notificationManager.galleryNotification = gallery;
        // The roulette gets the notification manager and also the raw notification sender for its
        // free spins.
        var roulette = Make.Add<RouletteContainerControl>("RouletteContainer");
        roulette.notificationManager = notificationManager;
        roulette.freeIntentNotification = notifications;

        var hud = Make.Obj("HUD");
        var coins = Make.Text("CoinsText", hud);
        var spins = Make.Text("SpinsText", hud);
        var stars = Make.Text("StarsText", hud);
        // The buy container lives under the HUD with its own coin text; the manager stores it, and
        // it points back to the manager once the manager exists.
        var buy = Make.Add<BuyContainerMapControl>("BuyItemContainer", hud);
        buy.currentCoinsTxt = Make.Text("BuyCoinsText", buy.gameObject);

        // The manager collects the HUD texts, roulette and buy container; typeOfMap is 0 for the
        // regular map and 1 for the special one.
        var manager = Make.Obj("GameManagerMap", null, true, "GameManagerMapScene").AddComponent<GameManagerMapControl>();
        manager.coinsTxt = coins;
        manager.rouletteIntentsTxt = spins;
        manager.allStarsTxt = stars;
        manager.rouletteContainer = roulette;
        manager.coinsForBuy = buy;
        manager.blockButtons = Make.Obj("BlockMapButtons", hud);
        manager.miniGameSymbolList = new List<GameObject>();
        manager.thisIsSpecialMapManager = special;
        manager.typeOfMap = special ? 1 : 0;
        // This back-reference can only be set here: the buy container had to exist first because
        // the manager stores it.
        buy.gmMap = manager;

        // The level info, shown over the items canvas when a level is picked.
        var items = Make.Add<ItemsCanvasControl>("ItemsCanvas");
        // The items canvas may move the drag camera, and it has no level-1 buttons to block.
        items.cameraTmp = camera;
        items.canSendMoveCamera = true;
        items.isItemCanvas = true;
        items.blockLevel1Buttons = new GameObject[0];
        var info = Make.Add<LevelInfoContainerControl>("LevelInfo", items.gameObject);
        // The special map's levels take their names from its own files, a line a level.
        info.allLevelNames = Make.TextFiles(special ? "SpecialLevelNames" : "LevelNames");
        info.enemyNamesTxtArchive = Make.TextFile(special ? "SpecialEnemyNames" : "EnemyNames");
        info.currentEnemySprite = Make.Image("EnemyImage", info.gameObject);
        // Ten sprites: indices 0 to 4 are the five elements' first enemies in Elements order, and
        // 5 to 9 their second enemies.
        info.allEnemySprites = Elements.Select(e => Make.Sprite(e + "Enemy1")).Concat(Elements.Select(e => Make.Sprite(e + "Enemy2"))).ToArray();
        info.allBossSprites = Make.Sprites("RouletteBoss", "SecondArcBoss");
        info.currentEnemyNameTxt = Make.Text("EnemyName", info.gameObject);
        info.currentElementEnemySprite = Make.Image("EnemyElement", info.gameObject);
        info.allEnemyElementSprites = Elements.Select(e => Make.Sprite(e + "Element")).ToArray();
        info.turnsToEnemyAttackTxt = Make.Text("EnemyTurns", info.gameObject);
        info.currentLevelNameTxt = Make.Text("LevelName", info.gameObject);
        info.numbOfLevelTxt = Make.Text("LevelNumber", info.gameObject);
        info.timeTxt = Make.Text("Time", info.gameObject);
        info.scoreTxt = Make.Text("Energy", info.gameObject);
        info.spheresToDestroyToHabilityTxt = Make.Text("Orbs", info.gameObject);
        var effectivity = Make.Add<SphereEffectivityContainer>("Effectivity", info.gameObject);
        effectivity.levelInfo = info;
        // Builds one sphere per element, with typeSphere set to its Elements index and an arrow
        // image that starts hidden. ToArray creates them all here rather than lazily.
        effectivity.allEffectivities = Elements.Select((e, i) =>
        {
            var sphere = Make.Image(e + "Sphere", effectivity.gameObject, e + "Sphere").gameObject.AddComponent<SphereEffectivityControl>();
            sphere.typeSphere = i;
            sphere.arrowImage = Make.Image("Arrow", sphere.gameObject, "Arrow", false);
            return sphere;
        }).ToArray();
        info.effectivityContainer = effectivity;
        info.thisIsSpecialMapLevelInfo = special;
        info.blockButtons = Make.Obj("BlockInfoButtons", items.gameObject);
        info.blockButtons2 = Make.Obj("BlockInfoButtons2", items.gameObject);
        // The play button calls SelectSceneToLoad, which has loaders for both the Level and
        // Conversation scenes and the music object to hand on.
        var playButton = Make.Button("PlayButton", items.gameObject, null, "PlayButton");
        var play = playButton.gameObject.AddComponent<PlayButtonMainMapControl>();
        playButton.onClick.AddListener(play.SelectSceneToLoad);
        play.loadingLevel = Make.Loader("LoadLevel", items.gameObject, "Level");
        play.loadingConversation = Make.Loader("LoadConversation", items.gameObject, "Conversation");
        play.constantMusic = music.gameObject;
        // The localized strings follow the same English, Spanish, Japanese, Portuguese order as
        // the language buttons.
        localized.Add(Make.Localized(playButton.gameObject, "PlayText", "PLAY", "JUGAR", "プレイ", "JOGAR"));
        Make.Button("CloseInfoButton", items.gameObject, items.Disappear, "CloseButton");

        // The pop-up shows a special level's requirements: a star count, and a cloth picture
        // chosen from Lilith's or Roulette's three cloth sprites. Its Yes button closes it.
        var popUp = Make.Add<RequirementsSpecialLevelPopUp>("RequirementsPopUp");
        popUp.cameraTmp = camera;
        popUp.blackImage = Make.Image("BlackImage", popUp.gameObject, "Black").gameObject;
        popUp.starsContainer = Make.Obj("StarsRequired", popUp.gameObject);
        Make.Image("StarIcon", popUp.starsContainer, "Star");
        popUp.starsRequiredText = Make.Text("StarsRequiredText", popUp.starsContainer);
        popUp.clothesContainer = Make.Obj("ClothRequired", popUp.gameObject);
        popUp.currentClothImage = Make.Image("ClothImage", popUp.clothesContainer);
        popUp.allLilithClothesSprites = Make.Sprites("LilithCloth0", "LilithCloth1", "LilithCloth2");
        popUp.allRouletteClothesSprites = Make.Sprites("RouletteCloth0", "RouletteCloth1", "RouletteCloth2");
        // Three candidate positions: centre, one unit left and one unit right.
        popUp.positionsPosibilities = new[] { new Vector3(0, 0, 0), new Vector3(-1, 0, 0), new Vector3(1, 0, 0) };
        popUp.othersContainer = Make.Obj("Others", popUp.gameObject);
        localized.Add(Make.Localized(popUp.othersContainer, "RequirementsText", "YOU NEED", "NECESITAS", "必要なもの", "VOCÊ PRECISA"));
        popUp.yesButton = Make.Button("YesButton", popUp.gameObject, popUp.Disappear, "YesButton").gameObject;

        // The level buttons as the inspector sets them, and the marker at the highest open level.
        var symbols = Elements.Select(e =>
        {
            var symbol = Engine.Prefab(e + "Symbol");
            symbol.AddComponent<Image>().sprite = Make.Sprite(e + "Symbol");
            return symbol;
        }).ToArray();
        var levels = Make.Obj("Levels");
        LevelButtonControl Level(string name, int level, float y)
        {
            var button = Make.Button(name, levels, null, "LevelLocked");
            button.transform.localPosition = new Vector3(0, y, 0);
            button.gameObject.AddComponent<Animator>().AddState("isActive", 0, new ShowsSprite { sprite = Make.Sprite("LevelOpen") });
            var control = button.gameObject.AddComponent<LevelButtonControl>();
            button.onClick.AddListener(control.CheckForAvailable);
            control.levelToLoad = level;
            control.levelIndicator = Make.Text("Number", button.gameObject);
            control.availableSound = available;
            control.unavailableSound = unavailable;
            control.gmMap = manager;
            control.levelInfo = info;
            control.itemCanvas = items;
            control.popUpRequierements = popUp;
            control.starsContainer = Make.Add<StarsContainerControl>("Stars", button.gameObject);
            control.starsContainer.thisIsMap = true;
            control.starsContainer.allStars = new[] { 1, 2, 3 }.Select(s => Make.Image("Star" + s, control.starsContainer.gameObject, "Star").gameObject.AddComponent<StarControl>()).ToArray();
            // The list starts empty but not null, because Grimoire later adds each enemy's unlock
            // key to prefsToUnlock.
            control.objectsOfLevel2ToAppear = new GameObject[0];
            control.prefsToUnlock = new List<string>();
            return control;
        }
        var buttons = new List<LevelButtonControl>();
        if (!special)
        {
            var level1 = Level("Level1", 1, 0);
            level1.typeOfEnemy = 1; level1.enemyMovementsForPower = 5; level1.enemyCanAttack = 0;
            level1.scoreToWin = 1000; level1.timeForReachLevel = 90; level1.coinsLevel = 10; level1.numbOfSpheresToPower = 8;
            // Level 1's minigame uses the Fire, Water and Plant symbols.
            level1.haveInitialConversation = 1; level1.timeForMinigame = 30; level1.miniGameSymbolList = new List<GameObject> { symbols[0], symbols[1], symbols[2] };
            var level2 = Level("Level2", 2, 4);
            level2.typeOfEnemy = 2; level2.enemyMovementsForPower = 4; level2.enemyCanAttack = 1; level2.useEffectivityStats = 1;
            level2.scoreToWin = 1500; level2.timeForReachLevel = 120; level2.coinsLevel = 15; level2.numbOfSpheresToPower = 8;
            level2.timeForMinigame = 25; level2.miniGameSymbolList = new List<GameObject> { symbols[1], symbols[2], symbols[3] };
            var level3 = Level("Level3", 3, 8);
            level3.typeOfEnemy = 3; level3.enemyMovementsForPower = 4; level3.enemyCanAttack = 1; level3.useEffectivityStats = 1;
            level3.scoreToWin = 2000; level3.timeForReachLevel = 125; level3.coinsLevel = 20; level3.numbOfSpheresToPower = 7;
            level3.haveInitialConversation = 1; level3.spriteOfConversation = 1; level3.haveFinalConversation = 1; level3.spriteOfConversationAfterGameplay = 1;
            level3.timeForMinigame = 25; level3.miniGameSymbolList = new List<GameObject> { symbols[2], symbols[3], symbols[4], symbols[0] };
            var level4 = Level("Level4", 4, 12);
            level4.typeOfEnemy = 4; level4.rankOfEnemy = 1; level4.phaseOfEnemy = 1; level4.difficultyOfEnemy = 1;
            level4.enemyMovementsForPower = 3; level4.enemyCanAttack = 1; level4.useEffectivityStats = 1;
            level4.scoreToWin = 2500; level4.timeForReachLevel = 150; level4.coinsLevel = 25; level4.numbOfSpheresToPower = 6;
            // From level 4 on, every level's minigame uses all five symbols; each gets its own new
            // List copy of the array.
            level4.numSpheresToAdd = 3; level4.timeForMinigame = 20; level4.miniGameSymbolList = new List<GameObject>(symbols);
            // The bosses: the roulette boss (rank 100) and the second-arc boss (rank 101), whose
            // attacks take the phase and difficulty.
            var level5 = Level("Level5", 5, 16);
            level5.typeOfEnemy = 1; level5.rankOfEnemy = 100; level5.phaseOfEnemy = 1; level5.difficultyOfEnemy = 2;
            level5.enemyMovementsForPower = 2; level5.enemyCanAttack = 1; level5.useEffectivityStats = 1;
            level5.scoreToWin = 3000; level5.timeForReachLevel = 150; level5.coinsLevel = 40; level5.numbOfSpheresToPower = 6;
            level5.timeForMinigame = 20; level5.miniGameSymbolList = new List<GameObject>(symbols);
            var level6 = Level("Level6", 6, 20);
            level6.typeOfEnemy = 5; level6.rankOfEnemy = 101; level6.phaseOfEnemy = 2; level6.difficultyOfEnemy = 1;
            level6.enemyMovementsForPower = 2; level6.enemyCanAttack = 1; level6.useEffectivityStats = 1;
            level6.scoreToWin = 3500; level6.timeForReachLevel = 160; level6.coinsLevel = 50; level6.numbOfSpheresToPower = 6;
            level6.timeForMinigame = 20; level6.miniGameSymbolList = new List<GameObject>(symbols);
            // The order matters: the tutorial takes buttons[0] and buttons[1], and the marker and
            // grimoire read the list in this order.
            buttons.AddRange(new[] { level1, level2, level3, level4, level5, level6 });
        }
        else
        {
            // Special levels stand at heights 6 and 10 with typeOfLevel 1 and need 6 and 9 stars.
            var special1 = Level("SpecialLevel1", 1, 6);
            special1.typeOfLevel = 1; special1.numbOfNecesaryStars = 6;
            special1.typeOfEnemy = 5; special1.enemyMovementsForPower = 4; special1.enemyCanAttack = 1; special1.useEffectivityStats = 1;
            special1.scoreToWin = 2000; special1.timeForReachLevel = 100; special1.coinsLevel = 30; special1.numbOfSpheresToPower = 7;
            special1.timeForMinigame = 25; special1.miniGameSymbolList = new List<GameObject> { symbols[4], symbols[3], symbols[0] };
            var special2 = Level("SpecialLevel2", 2, 10);
            special2.typeOfLevel = 1; special2.numbOfNecesaryStars = 9;
            // SpecialLevel2 also needs Lilith's cloth at index 1, which is what the requirements
            // pop-up can show.
            special2.requiredCloth = true; special2.characterRequiredCloth = "Lilith"; special2.characterRequiredClothIndex = 1; special2.whichClothRequired = 1;
            special2.typeOfEnemy = 2; special2.rankOfEnemy = 1; special2.enemyMovementsForPower = 3; special2.enemyCanAttack = 1; special2.useEffectivityStats = 1;
            special2.scoreToWin = 3000; special2.timeForReachLevel = 140; special2.coinsLevel = 40; special2.numbOfSpheresToPower = 6;
            special2.timeForMinigame = 20; special2.miniGameSymbolList = new List<GameObject> { symbols[1], symbols[4], symbols[2] };
            buttons.AddRange(new[] { special1, special2 });
        }
        // From the special map this leads back to Map, and from the regular map to SpecialMap; the
        // loader is named Load plus that scene.
        var world = special ? "Map" : "SpecialMap";
        Make.Button(special ? "MapButton" : "SpecialWorldButton", hud, Make.Loader("Load" + world, hud, world).ActivateLoadingCanvas, "WorldButton");
        // The endless button loads level 777. It has no level info, items canvas or pop-up;
        // instead it has loaders for the Endless scene and the TutorialInfinite scene.
        var endlessButton = Make.Button("EndlessButton", levels, null, "EndlessButton");
        var endless = endlessButton.gameObject.AddComponent<LevelButtonControl>();
        endlessButton.onClick.AddListener(endless.CheckForAvailable);
        endless.levelToLoad = 777;
        endless.useEffectivityStats = 1;
        endless.availableSound = available;
        endless.unavailableSound = unavailable;
        endless.gmMap = manager;
        endless.chargeLevel = Make.Loader("LoadEndless", levels, "Endless");
        endless.chargeTutorialLevel = Make.Loader("LoadTutorialInfinite", levels, "TutorialInfinite");
        // The marker sits 1.5 units to the right of its level and shows a chibi sprite, Lilith
        // then Roulette, on its own Image. Six regular buttons give a list of seven, whose seventh
        // entry is Level6 again.
        var marker = Make.Image("MaxLevelMarker", levels).gameObject.AddComponent<MaxLevReacherIndControl>();
        // The marker stands at the highest open level; when the last is won, at the last again.
        marker.allLevelButtons = buttons.Append(buttons.Last()).ToList();
        marker.isSpecialMap = special;
        marker.offSetPosition = new Vector3(1.5f, 0, 0);
        marker.allChibiSprites = new List<Sprite>(Make.Sprites("LilithChibi", "RouletteChibi"));
        marker.chibiImage = marker.GetComponent<Image>();

        // Options: music and sounds, and the language.
        var optionsButton = Make.Button("OptionsButton", hud, null, "OptionsButton");
        var options = optionsButton.gameObject.AddComponent<OptionsButtonControl>();
        optionsButton.onClick.AddListener(options.AppearGameObject);
        options.optionsContainer = Make.Obj("OptionsPanel");
        localized.Add(Make.Localized(options.optionsContainer, "OptionsTitle", "OPTIONS", "OPCIONES", "オプション", "OPÇÕES"));
        var musicButton = Make.Button("MusicButton", options.optionsContainer);
        var musicToggle = musicButton.gameObject.AddComponent<ChangeMusicValue>();
        musicToggle.spriteButtons = Make.Sprites("MusicOn", "MusicOff");
        musicButton.onClick.AddListener(musicToggle.ChangeMusicsValue);
        var soundButton = Make.Button("SoundButton", options.optionsContainer);
        var soundToggle = soundButton.gameObject.AddComponent<ChangeSoundValue>();
        soundToggle.spriteButtons = Make.Sprites("SoundOn", "SoundOff");
        soundButton.onClick.AddListener(soundToggle.ChangeSoundsValue);
        // Each flag saves its index as the language value: 0 English, 1 Spanish, 2 Japanese, 3
        // Portuguese. ToList creates the buttons now, so the loop at the end has real controls to
        // fill.
        var languages = new[] { "English", "Spanish", "Japanese", "Portuguese" }.Select((name, i) =>
        {
            var button = Make.Button(name, options.optionsContainer, null, name + "Flag");
            var language = button.gameObject.AddComponent<ChangeLanguageControl>();
            language.languageValue = i;
            button.onClick.AddListener(language.SaveLanguageValue);
            return language;
        }).ToList();
        Make.Button("CloseOptionsButton", options.optionsContainer, options.DisappearGameObject, "CloseButton");

        // The character selector, opened and closed as the options are.
        var characterButton = Make.Button("CharacterButton", hud, null, "CharacterButton");
        // A second OptionsButtonControl opens and closes the character selector object, just as
        // the options panel is opened and closed.
        var characters = characterButton.gameObject.AddComponent<OptionsButtonControl>();
        characterButton.onClick.AddListener(characters.AppearGameObject);
        var selector = Make.Add<CharacterSelectorMapControl>("CharacterSelector");
        characters.optionsContainer = selector.gameObject;
        selector.brightImage = Make.Image("Bright", selector.gameObject, "Bright").gameObject;
        selector.speedRotation = 2;
        selector.characterImage = Make.Image("CharacterImage", selector.gameObject);
        selector.characterNameText = Make.Text("CharacterName", selector.gameObject);
        selector.characterTypeImage = Make.Image("CharacterType", selector.gameObject);
        // The sprites, names and type sprites are index-aligned: 0 is Lilith with Darkness, 1 is
        // Roulette with Light.
        selector.allCharacterSprites = new List<Sprite>(Make.Sprites("Lilith", "Roulette"));
        selector.allCharacterNames = new List<string> { "Lilith", "Roulette" };
        selector.allCharacterTypeSprites = new List<Sprite>(Make.Sprites("DarknessType", "LightType"));
        // The arrows call ChangeCharacterSprite by name with -1 and +1 to step through the
        // characters.
        Make.Button("LeftArrow", selector.gameObject, null, "LeftArrow").onClick.AddCall(selector, "ChangeCharacterSprite", -1);
        Make.Button("RightArrow", selector.gameObject, null, "RightArrow").onClick.AddCall(selector, "ChangeCharacterSprite", 1);
        Make.Button("CloseCharactersButton", selector.gameObject, characters.DisappearGameObject, "CloseButton");

        // The house and the library, open by the hour, else their closed message.
        var houseButton = Make.Button("HouseButton", hud, null, "HouseButton");
        // Each of the two buttons calls ButtonPressed, and holds a loader for its scene and a
        // closed-message canvas with its hours.
        var house = houseButton.gameObject.AddComponent<GirlHouseButtonControl>();
        houseButton.onClick.AddListener(house.ButtonPressed);
        house.sceneToLoad = Make.Loader("LoadHouse", hud, "House");
        house.messageCanvas = Message("HouseMessage", "HouseClosed", "HouseHours", camera);
        var libraryButton = Make.Button("LibraryButton", hud, null, "LibraryButton");
        var library = libraryButton.gameObject.AddComponent<LibraryButtonControl>();
        libraryButton.onClick.AddListener(library.ButtonPressed);
        library.sceneToLoad = Make.Loader("LoadLibrary", hud, "Library");
        library.messageCanvas = Message("LibraryMessage", "LibraryClosed", "LibraryHours", camera);

        Make.Button("ShopButton", hud, Make.Loader("LoadShop", hud, "Shop").ActivateLoadingCanvas, "ShopButton");

        // The ranking manager gets its own object; the ranking button only calls ClickRanking.
        Make.Obj("RankingManager", null, true, "RankingManager").AddComponent<RankingManager>();
        var rankingButton = Make.Button("RankingButton", hud, null, "RankingButton");
        rankingButton.onClick.AddListener(rankingButton.gameObject.AddComponent<RankingButton>().ClickRanking);

        // Only levels with rankOfEnemy below 100 become bestiary entries. This leaves out Level5
        // and Level6 (ranks 100 and 101), so the grimoire gets Level1 to Level4.
        if (!special) Grimoire(hud, buttons.Where(b => b.rankOfEnemy < 100).ToArray(), available, unavailable);
        // MapItems adds the items, roulette and daily rewards, and returns the inventory that the
        // tutorial steps use.
        var inventory = MapItems.Build(manager, roulette, buy, hud, items, camera, sounds);
        if (!special) TutorialScene.MapSteps(manager, items, inventory, buttons[0], buttons[1]);

        // This must come last: only now does the list hold every localized text made in Build.
        foreach (var language in languages) language.changeLanguages = localized.ToArray();
    }

    // The grimoire (its button shows from level 3): page 0 the index, 1 the arcs, 2 an arc's
    // stories, 3..6 the bestiary (a level's enemy a page), 7 an enemy, 8 a story read page by page.
    // Picking a level unlocks its enemy (GrimoireEnemy<n>); levels 1 and 3 unlock the stories.
    static void Grimoire(GameObject hud, LevelButtonControl[] levels, PlaySound available, PlaySound unavailable)
    {
        // Pages join allGrimoirePages in creation order, and that order is the index ChangePage
        // takes. With four levels the order is index 0, arcs 1, stories 2, bestiary 3 to 6, enemy
        // 7 and story 8.
        var grimoire = Make.Add<GrimoireCanvasControl>("Grimoire");
        Make.Button("GrimoireButton", hud, grimoire.Appear, "GrimoireButton").gameObject.AddComponent<GrimoireButtonControl>();
        // The black background, book and close button all start hidden.
        grimoire.blackBGAnimator = Make.Image("GrimoireBlackBG", grimoire.gameObject, null, false).gameObject.AddComponent<Animator>();
        grimoire.grimoirePageImage = Make.Image("GrimoireBook", grimoire.gameObject, "GrimoireBook", false).gameObject;
        grimoire.closeButton = Make.Button("CloseGrimoireButton", grimoire.gameObject, grimoire.Disappear, "CloseButton", false).gameObject;
        grimoire.allGrimoirePages = new List<GameObject>();
        GameObject Page(string name)
        {
            var page = Make.Obj(name, grimoire.gameObject, false);
            grimoire.allGrimoirePages.Add(page);
            return page;
        }
        void Turn(string name, GameObject page, int to, string sprite = "BackButton")
        {
            Make.Button(name, page, null, sprite).onClick.AddCall(grimoire, "ChangePage", to);
        }

        var index = Page("IndexPage");
        Turn("StoriesButton", index, 1, "StoriesButton");
        Turn("BestiaryButton", index, 3, "BestiaryButton");

        var arcs = Page("ArcsPage");
        // The single arc button first sends its titles from Arc1Titles to the stories page, then
        // turns to page 2, in listener order.
        var arcButton = Make.Button("Arc1Button", arcs, null, "Arc1Button");
        var arc = arcButton.gameObject.AddComponent<GrimoireArcButtonControl>();
        arc.currentArc = 1;
        arc.allStoriesTitles = Make.TextFiles("Arc1Titles").ToList();
        Turn("BackButton", arcs, 0);

        var stories = Page("StoriesPage");
        var titles = stories.AddComponent<GrimoireStoryPageControl>();
        arc.storyTitlesPage = titles;
        arcButton.onClick.AddListener(arc.SendStoryTitles);
        arcButton.onClick.AddCall(grimoire, "ChangePage", 2);
        titles.allStoryTitlesTexts = new List<Text>();
        for (int n = 1; n <= 2; n++)
        {
            var button = Make.Button("Story" + n, stories, null, "StoryButton");
            var story = button.gameObject.AddComponent<GrimoireStoryButtonControl>();
            button.onClick.AddListener(story.AppearStory);
            story.storyPartValue = n;
            story.grimoireCanvas = grimoire;
            story.grimoireStoryPage = titles;
            story.availableButtonSound = available;
            story.unavailableButtonSound = unavailable;
            story.storyPartText = Make.Text("Title", button.gameObject);
            titles.allStoryTitlesTexts.Add(story.storyPartText);
        }
        Turn("BackButton", stories, 1);

        // Created here so the bestiary buttons can target it, but appended to the page list only
        // after the four bestiary pages, which makes it index 7.
        var enemy = Make.Add<GrimoireEnemyPageControl>("EnemyPage", grimoire.gameObject, false);
        for (int n = 1; n <= levels.Length; n++)
        {
            var page = Page("BestiaryPage" + n);
            var button = Make.Button("Enemy" + n, page, null, Elements[n - 1] + "Enemy1");
            button.gameObject.AddComponent<GrimoireEnemyButtonControl>().enemyPrefText = "GrimoireEnemy" + n;
            button.onClick.AddCall(enemy, "ShowEnemyDescription", n - 1);
            // The arrow index is the level's typeOfEnemy minus 1; for Level3, typeOfEnemy 3 gives
            // 2.
            button.onClick.AddCall(enemy, "SetArrowEffectivies", levels[n - 1].typeOfEnemy - 1);
            button.onClick.AddCall(grimoire, "ChangePage", 7);
            // Picking that level unlocks the key GrimoireEnemy plus n, which is also the button's
            // preference text.
            levels[n - 1].prefsToUnlock.Add("GrimoireEnemy" + n);
            if (n > 1) Turn("PreviousPage", page, 2 + n - 1, "LeftArrow");
            if (n < levels.Length) Turn("NextPage", page, 2 + n + 1, "RightArrow");
            Turn("BackButton", page, 0);
        }
        // These two story unlocks need at least three levels in the array.
        levels[0].prefsToUnlock.Add("Arc1StoryButton1");
        levels[2].prefsToUnlock.Add("Arc1StoryButton2");

        grimoire.allGrimoirePages.Add(enemy.gameObject);
        enemy.currentEnemyImage = Make.Image("EnemyImage", enemy.gameObject);
        enemy.currentEnemyName = Make.Text("EnemyName", enemy.gameObject);
        enemy.currentEnemyDescription = Make.Text("EnemyDescription", enemy.gameObject);
        // The enemy page takes the Enemy1 sprites of the first levels.Length elements, and one
        // description file per level, numbered from 1.
        enemy.allEnemySprites = Elements.Take(levels.Length).Select(e => Make.Sprite(e + "Enemy1")).ToArray();
        enemy.allEnemyNamesTextAsset = Make.TextFile("EnemyNames");
        enemy.allEnemyDescriptions = levels.Select((l, i) => Make.TextFile("EnemyDescription" + (i + 1))).ToArray();
        enemy.arrowsContainer = Make.Add<EffectivityArrowContainerControl>("Effectivity", enemy.gameObject);
        // Builds one arrow per element, hidden inside a sphere image, with scale 1.
        enemy.arrowsContainer.allArrows = Elements.Select(e =>
        {
            var arrow = Make.Image("Arrow", Make.Image(e + "Sphere", enemy.arrowsContainer.gameObject, e + "Sphere").gameObject, "Arrow", false);
            var control = arrow.gameObject.AddComponent<EffectivityArrowControl>();
            control.scaleValue = 1;
            return control;
        }).ToArray();
        // Back from an enemy returns to index 3, the first bestiary page, whichever enemy was
        // open.
        Turn("BackButton", enemy.gameObject, 3);

        // A story's pages in each language: the code reads story n in language l at (n - 1) *
        // numbOfLanguages + l.
        var part = Page("StoryPage").AddComponent<GrimoireStoryPartControl>();
        titles.currentStoryPage = part;
        part.numbOfLanguages = 4;
        part.arc1Stories = Make.TextFiles("Arc1Story1").Concat(Make.TextFiles("Arc1Story2")).ToList();
        // Four sprites; the start positions 0 and 2 mean story 1's pages begin at sprite 0 and
        // story 2's at sprite 2.
        part.arc1StoryImages = new List<Sprite>(Make.Sprites("Arc1Story1Page1", "Arc1Story1Page2", "Arc1Story2Page1", "Arc1Story2Page2"));
        part.arc1StoryImagesStartPositions = new List<int> { 0, 2 };
        part.currentArcStorySprites = new List<Sprite>();
        part.storyImage = Make.Image("StoryImage", part.gameObject);
        part.storyText = Make.Text("StoryText", part.gameObject);
        // The arrows call ChangePage with -1 and +1 on the story part itself, not on the grimoire.
        part.leftArrow = Make.Button("PreviousPage", part.gameObject, null, "LeftArrow").gameObject;
        part.leftArrow.GetComponent<Button>().onClick.AddCall(part, "ChangePage", -1);
        part.rightArrow = Make.Button("NextPage", part.gameObject, null, "RightArrow").gameObject;
        part.rightArrow.GetComponent<Button>().onClick.AddCall(part, "ChangePage", 1);
        part.leftArrowChangePageContainer = Make.Obj("BackContainer", part.gameObject);
        // The back button lives in its own container and returns to page 2, the story titles.
        Turn("BackButton", part.leftArrowChangePageContainer, 2);
    }

    public static PlaySound Clip(AudioSource source, string clip)
    {
        // Each call adds another PlaySound to the source's object, so several clips can share one
        // AudioSource.
        var sound = source.gameObject.AddComponent<PlaySound>();
        sound.clipToPlay = Make.Clip(clip);
        return sound;
    }

    // A closed message over the map: its text per language (English, Spanish, Japanese) and hours.
    static MessageCanvasControl Message(string name, string text, string hours, CameraDragControl camera)
    {
        // Three text files, one per language, share one hours file, which is placed at every
        // language index. The first language is the default, and the close button calls Disapper.
        var canvas = Make.Add<MessageCanvasControl>(name);
        canvas.cameraTmp = camera;
        canvas.blackImage = Make.Image("BlackImage", canvas.gameObject, "Black").gameObject;
        var box = Make.Add<MessageContainerControl>("MessageContainer", canvas.gameObject);
        canvas.messageContainer = box.gameObject;
        box.arrayTxtArchive = Make.TextFiles(text, 3);
        var hoursFile = Make.TextFile(hours);
        box.arrayTxtDisponibilityArchive = new[] { hoursFile, hoursFile, hoursFile };
        box.txtArchive = box.arrayTxtArchive[0];
        box.txtDisponibilityArchive = hoursFile;
        box.messageText = Make.Text("MessageText", box.gameObject);
        box.disponibilityText = Make.Text("HoursText", box.gameObject);
        Make.Button("CloseMessageButton", box.gameObject, canvas.Disapper, "CloseButton");
        return canvas;
    }

    // A clip that shows its sprite on the animator's image.
    class ShowsSprite : StateMachineBehaviour
    {
        public Sprite sprite;

        /// <summary>
        /// Runs when the animator enters the state this is attached to; for level buttons that is
        /// isActive, which turns the LevelLocked image into LevelOpen. It needs an Image on the
        /// animator's object.
        /// </summary>
        public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            animator.GetComponent<Image>().sprite = sprite;
        }
    }
}
