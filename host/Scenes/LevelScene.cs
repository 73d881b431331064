// A level (normal or special), as the map's level button configures it through PlayerPrefs: the
// ring of spheres from the level's pattern files, the HUD (clock, score and its bar, the enemy
// and its turns, the power bars, the add-spheres button), the enemy's marks and its attack
// effect, the powers and their effects, the equipped items shown at the start, the pause pop-up,
// the mini-game, and the win and defeat canvases with the item reminder, the bosses' attacks,
// and the weekday reminder scheduled once a day. The Endless scene is the same scene in endless
// mode: the clock counts up, spheres come on InfiniteManager's timer, a full bar brings the next
// enemy, the total score shows, and the loss posts it through the RankingManager. The tutorials'
// objects come with their issue: their fields stay empty here.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class LevelScene
{
    static readonly string[] Elements = { "Fire", "Water", "Plant", "Light", "Darkness" };

    public static void Build() { Build(false); }

    public static void BuildEndless() { Build(true); }

    static void Build(bool endless)
    {
        // The enemy first, then the level settings, then the match: each Start reads the one before.
        var enemyContainer = Make.Obj("EnemyContainer");
        enemyContainer.transform.position = new Vector3(0, 3, 0);
        enemyContainer.AddComponent<SpriteRenderer>();
        var enemies = enemyContainer.AddComponent<EnemyContainerControl>();
        enemies.allEnemySprites = Elements.Select(e => Make.Sprite(e + "Enemy1")).Concat(Elements.Select(e => Make.Sprite(e + "Enemy2"))).ToArray();
        enemies.allBossSprites = Make.Sprites("RouletteBoss", "SecondArcBoss");
        var canvas = Make.Obj("Canvas");
        var enemy = Make.Image("Enemy", canvas).gameObject.AddComponent<EnemyControl>();
        enemy.allEnemySprites = enemies.allEnemySprites.Take(5).ToArray();
        // The attacking enemy's effect: its sprite by kind and rank, five a rank, then the bosses'.
        var enemyFX = Make.Obj("EnemyFX");
        enemyFX.AddComponent<SpriteRenderer>();
        enemyFX.AddComponent<Animator>();
        enemy.enemyFX = enemyFX.AddComponent<EnemyFX>();
        enemy.enemyFX.enemyList = enemies.allEnemySprites;
        enemy.enemyFX.bossList = enemies.allBossSprites;

        var manager = Make.Obj("GameManager", null, true, "GameManager");
        var level = manager.AddComponent<GameManagerLevelControl>();
        var gm = manager.AddComponent<GameManagerControl>();
        var powers = manager.AddComponent<PowerManager>();
        var scores = manager.AddComponent<ScoreManager>();
        level.gmTmp = gm;
        enemy.gmLevel = level;
        gm.enemyTmp = enemy;
        gm.enemyContainer = enemies;
        gm.speedForDecreaseTime = 1;
        gm.multiplyItemScore = 1;
        gm.timesToSeeRemember = 3;
        if (endless)
        {
            gm.infiniteMode = true;
            var infinite = manager.AddComponent<InfiniteManager>();
            infinite.initialScoreToWin = new[] { 300, 450 };
            Make.Obj("RankingManager", null, true, "RankingManager").AddComponent<RankingManager>();
        }

        // The pause pop-up reads the level's number, so it starts after the level settings.
        var pauseCanvas = Make.Obj("PauseCanvas");
        var pause = pauseCanvas.AddComponent<PauseContainerControl>();
        var popUp = Make.Add<PausePopUpControl>("PausePopUp", pauseCanvas, false);
        pause.gmLevel = level;
        pause.thisIsInfiniteLevel = endless;
        // A special level (TypeOfMap 1, as the level button saves it) is named from the special files.
        pause.allLevelNames = Make.TextFiles(PlayerPrefs.GetInt("TypeOfMap") == 1 ? "SpecialLevelNames" : "LevelNames");
        pause.levelNameTxt = Make.Text("LevelName", popUp.gameObject);
        pause.levelTxt = Make.Text("LevelNumber", popUp.gameObject);
        Make.Button("ResumeButton", popUp.gameObject, popUp.Disappear, "ResumeButton");
        var loadMap = Make.Loader("LoadMap", pauseCanvas, "Map");
        Make.Button("QuitButton", popUp.gameObject, pause.CleanLevelConfigurationReference, "QuitButton").onClick.AddListener(loadMap.ActivateLoadingCanvas);
        Make.Button("PauseButton", canvas, popUp.Appear, "PauseButton");

        // The HUD.
        gm.timeTxt = Make.Text("Time", canvas);
        gm.currentScoreTxt = Make.Text("Score", canvas);
        gm.barToFill = Make.Image("ScoreBar", canvas, "ScoreBar").gameObject.AddComponent<FillBarControl>();
        gm.enemyMovementsInfoContainer = Make.Obj("EnemyTurns", canvas, !endless);
        gm.enemyMovementsToAttackTxt = Make.Text("EnemyTurnsText", gm.enemyMovementsInfoContainer);
        var bars = PowerBars(canvas);
        level.barFillPowerContainer = bars;
        Make.Button("AddSpheresButton", canvas, gm.ButtonAddOneMovementDetection, "AddSpheresButton");

        // The powers: the effect plays its animation, whose events apply the power.
        var powerFX = PowerFX(canvas);
        powers.powerFXManager = powerFX;
        powerFX.powerManager = powers;

        // The enemy's light attack flashes over the screen.
        gm.lightEffect = Make.Obj("LightFlash", canvas).AddComponent<Animator>();
        Make.Image("Flash", gm.lightEffect.gameObject, "LightFlash");
        gm.lightEffect.AddState(null, 0, new Shows { show = false });
        gm.lightEffect.AddState("isAppear", 0, new Shows());
        gm.lightEffect.AddState("isDisappear", 0, new Shows { show = false });

        // The score pop-ups rise and go.
        scores.scoreCanvas = Make.Obj("Scores", canvas).transform;
        if (endless) Make.Text("ScoreInfinite", scores.scoreCanvas.gameObject, "", false);
        scores.scorePrefab = ScorePopUp();

        var touch = Make.Add<TouchEffectCanvasControl>("TouchEffects", canvas);
        touch.allInstantiatedObject = new List<GameObject>();
        touch.maxInstantiatedObject = 5;
        touch.objectToCreate = Engine.Prefab("TouchEffect");
        touch.objectToCreate.AddComponent<Image>();
        touch.objectToCreate.AddComponent<TouchEffectPrefabControl>();
        touch.objectToCreate.AddComponent<Animator>().AddEvent(null, 0.3f, "DestroyGameObject");

        gm.chibiCharacter = Chibi();

        BossAttacks(canvas, gm);

        // The ring: its spheres, the prefab of new ones, the enemy's marks and the effects.
        var ring = Make.Obj("Spheres");
        var spheres = ring.AddComponent<SphereContainerControl>();
        spheres.gmTmp = gm;
        gm.sphereContainer = spheres;
        enemy.spheresContainerTmp = spheres;
        spheres.minSpheresToDelete = 4;
        spheres.barPowers = bars;
        spheres.arrayOfPrefs = new[] { Make.TextFile("SpherePattern1"), Make.TextFile("SpherePattern2") };
        spheres.numbOfPrefs = 2;
        ring.AddComponent<AudioSource>().playOnAwake = false;
        spheres.playMoveSphere = ring.AddComponent<PlaySound>();
        spheres.playMoveSphere.clipToPlay = Make.Clip("MoveSphere");
        spheres.trailPref = Trail();
        var marks = Elements.Select(e => Mark(e + "Mark")).ToArray();
        var bossMarks = new[] { Mark("RouletteMark"), Mark("SecondArcMark") };
        var deathBurst = DeathBurst(out GameObject death);
        deathBurst.AddComponent<ParticleSystemSphereDeath>().sphereDeathPref = death;
        SphereControl Sphere(GameObject go)
        {
            go.AddComponent<SpriteRenderer>();
            go.AddComponent<Animator>().AddState(null, 0, new SphereBehaviour());
            var sphere = go.AddComponent<SphereControl>();
            sphere.allSprites = Elements.Select(e => Make.Sprite(e + "Sphere")).ToArray();
            sphere.sphereTypeOptions = new List<int>();
            sphere.smoothTime = 0.1f;
            sphere.effectsSprites = marks;
            sphere.effectsBossSprites = bossMarks;
            sphere.deathBurstFX = deathBurst;
            return sphere;
        }
        for (int i = 1; i <= 8; i++) Sphere(Make.Obj("Sphere" + i, ring));
        spheres.objectToCreate = Sphere(Engine.Prefab("Sphere"));

        // The equipped items, shown one by one at the start.
        var equip = Make.Obj("EquipItemsCanvas");
        var equipClip = equip.AddComponent<Animator>();
        equipClip.AddState(null, 0, new Shows { show = false });
        equipClip.AddState("isAppear", 0, new Shows());
        equipClip.AddState("isDisappear", 0, new Shows { show = false });
        var equipShow = equip.AddComponent<ShowEquipItemCanvasControl>();
        equipShow.gmTmp = gm;
        equipShow.itemsEquiped = new List<int>();
        equipShow.itemImage = Make.Image("ItemImage", equip).gameObject.AddComponent<SetEquipItemControl>();
        equipShow.itemImage.allSprites = ItemSprites();
        equipShow.itemDescription = Make.Text("ItemDescription", equip).gameObject.AddComponent<SetDescriptionEquipItemControl>();
        equipShow.itemDescription.descriptionText = equipShow.itemDescription.GetComponent<Text>();
        equipShow.itemDescription.allArchives = Make.TextFiles("ItemDescriptions");

        // The mini-game: the scroll shows the symbols to press on the circle, in order.
        var miniGame = MiniGame();
        gm.miniGameCanvas = miniGame.gameObject;
        level.miniGame = miniGame;

        // The win canvas: coins, time, score and the stars by the time left.
        var win = WinCanvas(out StarsContainerControl stars);
        gm.winCanvas = win.gameObject;
        gm.winCanvasCode = win;
        gm.starsContainer = stars;
        BackToMap(win.gameObject, "ContinueButton", pause, loadMap);

        // The defeat canvas, and the item reminder after the set number of losses.
        var defeat = Make.Add<DefeatCanvasControl>("DefeatCanvas");
        gm.defeatCanvas = defeat;
        defeat.coinsEarnedText = Make.Text("CoinsEarned", defeat.gameObject);
        defeat.timeSpentText = Make.Text("TimeSpent", defeat.gameObject);
        defeat.scoreText = Make.Text("FinalScore", defeat.gameObject);
        defeat.defeatTxt = Make.Localized(defeat.gameObject, "DefeatText", "DEFEAT", "DERROTA", "敗北", "DERROTA").gameObject;
        defeat.defeatTxt.SetActive(false);
        BackToMap(defeat.gameObject, "BackToMapButton", pause, loadMap);
        var remember = Make.Add<NewRememberItemsContainer>("RememberItems", defeat.gameObject, false);
        gm.rememberItems = remember.gameObject;
        var rememberClip = remember.gameObject.AddComponent<Animator>();
        rememberClip.AddState("isDisappear", 0, new Shows { show = false });
        remember.arrayOfArchives = equipShow.itemDescription.allArchives;
        remember.arrayOfObjectsNames = Make.TextFiles("ItemNames");
        remember.blackImage = Make.Image("BlackImage", remember.gameObject, "Black", false).gameObject;
        remember.girlImage = Make.Image("Girl", remember.gameObject);
        remember.allGirlSprites = Make.Sprites("LilithRemember", "RouletteRemember");
        remember.itemImage = Make.Image("ItemImage", remember.gameObject);
        remember.itemsSprites = ItemSprites();
        remember.itemNameText = Make.Text("ItemName", remember.gameObject);
        remember.messageText = Make.Text("Message", remember.gameObject);
        Make.Button("CloseButton", remember.gameObject, remember.Disappear, "CloseButton");

        // The day's reminder of the store or the website, sent to the device's notifications.
        var notifications = Make.Add<NotificationTest>("Notifications");
        Make.Add<NotificationGameplayManagerControl>("NotificationGameplayManager").notificationSender = notifications;
    }

    // The bosses' attacks over a dark background: the roulette boss's buttons (numbered when they
    // go in order) and the second-arc boss's buttons, one of them unlike the rest. Both move
    // within the same bounds when the phase says so.
    static void BossAttacks(GameObject canvas, GameManagerControl gm)
    {
        var background = Make.Image("AttackBackground", canvas, "Black", false).gameObject.AddComponent<Animator>();
        background.AddState(null, 0, new HiddenWhile { parameter = "isDisappear" });
        var touch = Make.ButtonSound("AttackTouch", canvas);
        Vector3 max = new Vector3(100, 50, 0), min = new Vector3(-100, -200, 0);

        var roulette = Make.Add<RouletteAttackCanvasControl>("RouletteAttackCanvas", canvas);
        gm.roulleteAttackCanvas = roulette;
        roulette.blackBGImage = background;
        roulette.touchEffectSound = touch;
        roulette.allRouleteAttacks = new List<RouletteAttackButtonControl>();
        roulette.attackButton = Engine.Prefab("RouletteAttackButton");
        roulette.attackButton.AddComponent<Image>().sprite = Make.Sprite("RouletteAttack");
        var ordered = roulette.attackButton.AddComponent<RouletteAttackButtonControl>();
        roulette.attackButton.AddComponent<Button>().onClick.AddListener(ordered.CheckCurrentTurn);
        ordered.orderText = Make.Text("OrderText", roulette.attackButton);
        ordered.maxPosition = max;
        ordered.minPosition = min;

        var boss = Make.Add<BossAttackCanvasControl>("SecondArcAttackCanvas", canvas);
        gm.bossAttackCanvas = boss;
        boss.blackBGImage = background;
        boss.touchEffectSound = touch;
        boss.allBossAttacks = new List<SecondArcBossAttackButtonControl>();
        boss.attackButton = Engine.Prefab("SecondArcAttackButton");
        boss.attackButton.AddComponent<Image>();
        var odd = boss.attackButton.AddComponent<SecondArcBossAttackButtonControl>();
        boss.attackButton.AddComponent<Button>().onClick.AddListener(odd.CheckCorrectButton);
        odd.allPosibleSprites = new List<Sprite>(Make.Sprites("SecondArcAttack", "SecondArcAttackOdd"));
        odd.maxPosition = max;
        odd.minPosition = min;
    }

    // The power bars in the powers' order; a full one, pressed, applies its power.
    internal static BarFillPowersControl PowerBars(GameObject canvas)
    {
        var bars = Make.Add<BarFillPowersControl>("PowerBars", canvas);
        bars.barFills = new[] { "FireBarFill", "WaterBarFill", "LeafBarFill", "LightBarFill", "DarkBarFill" }.Select((name, i) =>
        {
            var image = Make.Button(name, bars.gameObject, null, Elements[i] + "Bar").GetComponent<Image>();
            image.fillAmount = 0;
            image.gameObject.AddComponent<AudioSource>().playOnAwake = false;
            var bar = image.gameObject.AddComponent<BarFillHabilityControl>();
            image.GetComponent<Button>().onClick.AddCall(bar, "CheckFilledPower", false);
            bar.barPowers = bars;
            bar.FX = Make.Image(name + "FX", image.gameObject, "BarFull").gameObject;
            bar.FX.AddComponent<Animator>();
            bar.FX.AddComponent<LightFXs>().color = (MyType.Sphere)i;
            return bar;
        }).ToArray();
        return bars;
    }

    // The powers' effect: it plays its animation, whose events apply the power.
    internal static PowerFXManager PowerFX(GameObject canvas)
    {
        var powerFX = Make.Image("PowerFX", canvas).gameObject.AddComponent<PowerFXManager>();
        string[] fxOrder = { "Fire", "Light", "Water", "Plant", "Darkness" };
        powerFX.spritePowers = fxOrder.Select(e => Make.Sprite(e + "Power")).ToArray();
        powerFX.audioclips = fxOrder.Select(e => Make.Clip(e + "Power")).ToArray();
        var effects = Make.Obj("PowerEffects", canvas);
        powerFX.FirePower = Make.Image("FirePowerEffect", effects, "FirePowerEffect", false).gameObject;
        powerFX.LightPower = Make.Image("LightPowerEffect", effects, "LightPowerEffect", false).gameObject;
        powerFX.WaterPower = Make.Image("WaterPowerEffect", effects, "WaterPowerEffect", false).gameObject;
        powerFX.PlantPower = Make.Image("PlantPowerEffect", effects, "PlantPowerEffect", false).gameObject;
        powerFX.DarknessPower = Make.Image("DarknessPowerEffect", effects, "DarknessPowerEffect", false).gameObject;
        var powerClip = powerFX.gameObject.AddComponent<Animator>();
        powerClip.AddState(null, 0, new Shows { show = false });
        powerClip.AddState("Start", 0.5f, new Shows());
        powerClip.AddState("Finish", 0, new Shows { show = false });
        powerClip.AddEvent("Start", 0.5f, "InitPowerEffect");
        foreach (var trigger in new[] { "FirePower", "LightPower", "WaterPower", "PlantPower", "DarkPower" })
            powerClip.AddEvent(trigger, 0.5f, "StartPowerEffect");
        return powerFX;
    }

    // The score pop-up's prefab: it rises and goes.
    internal static GameObject ScorePopUp()
    {
        var popUpScore = Engine.Prefab("ScorePopUp");
        var scoreFX = popUpScore.AddComponent<ScoreFXs>();
        scoreFX.textScore = popUpScore.AddComponent<Text>();
        popUpScore.AddComponent<AudioSource>().playOnAwake = false;
        scoreFX.soundPlayer = popUpScore.AddComponent<PlaySound>();
        scoreFX.allClips = new[] { Make.Clip("NotEffective"), Make.Clip("Neutral"), Make.Clip("Effective") };
        popUpScore.AddComponent<Animator>().AddState(null, 1f, new Rises());
        return popUpScore;
    }

    internal static GameChibiControl Chibi()
    {
        var chibi = Make.Add<GameChibiControl>("Chibi");
        chibi.gameObject.AddComponent<Animator>();
        chibi.smoothTime = 0.3f;
        chibi.allPosibleChibis = new[] { "LilithChibi", "RouletteChibi" }.Select(c =>
        {
            var animator = Engine.Prefab(c).AddComponent<Animator>();
            animator.runtimeAnimatorController = new RuntimeAnimatorController(c);
            return animator;
        }).ToList();
        return chibi;
    }

    // The trail a moved sphere leaves.
    internal static GameObject Trail()
    {
        var trail = Engine.Prefab("Trail");
        trail.AddComponent<ParticleSystem>().destroyAfter = 0.5f;
        trail.AddComponent<ParticleSystemTrail>();
        return trail;
    }

    // The burst a dying sphere plays (its script comes from the caller), and the death particles
    // it leaves behind.
    internal static GameObject DeathBurst(out GameObject death)
    {
        death = Engine.Prefab("SphereDeath");
        Make.Obj("Particles", death).AddComponent<ParticleSystem>();
        var deathBurst = Engine.Prefab("DeathBurst");
        Make.Obj("Burst", deathBurst).AddComponent<ParticleSystem>().gameObject.AddComponent<ParticleSystemRenderer>();
        return deathBurst;
    }

    // The mini-game: the scroll shows the symbols to press on the circle, in order.
    internal static CircleManager MiniGame()
    {
        var miniGame = Make.Add<CircleManager>("MiniGame", null, false);
        miniGame.timeTxt = Make.Text("MiniGameTime", miniGame.gameObject);
        var scroll = Make.Obj("ScrollLayer", miniGame.gameObject, true, "ScrollLayer");
        scroll.AddComponent<AudioSource>().playOnAwake = false;
        miniGame.scrollLayerManager = scroll.AddComponent<ScrollLayerManager>();
        miniGame.scrollLayerManager.symbol = Make.Image("Symbol", scroll).gameObject;
        miniGame.scrollLayerManager.symbol.AddComponent<Animator>().AddState("Appear", 1f, new SymbolBehaviour());
        var circle = Make.Obj("Circle", miniGame.gameObject);
        foreach (var e in Elements)
        {
            var button = Make.Button(e + "Symbol", circle, null, e + "Symbol");
            button.onClick.AddCall(miniGame, "SelectSymbol", button.gameObject);
        }
        miniGame.scrollLayerManager.symbolKeyList = new[] { "Fire", "Water", "Plant" }.Select(e =>
        {
            var key = Engine.Prefab(e + "Symbol");
            key.AddComponent<Image>().sprite = Make.Sprite(e + "Symbol");
            return key;
        }).ToList();
        return miniGame;
    }

    // The win canvas: coins, time, score and the stars.
    internal static WinCanvasControl WinCanvas(out StarsContainerControl stars)
    {
        var win = Make.Add<WinCanvasControl>("WinCanvas");
        win.coinsEarnedText = Make.Text("CoinsEarned", win.gameObject);
        win.timeSpentText = Make.Text("TimeSpent", win.gameObject);
        win.scoreText = Make.Text("FinalScore", win.gameObject);
        var container = Make.Add<StarsContainerControl>("Stars", win.gameObject);
        container.allStars = new[] { 1, 2, 3 }.Select(s => Make.Image("Star" + s, container.gameObject, "Star").gameObject.AddComponent<StarControl>()).ToArray();
        container.victoryText = Make.Localized(container.gameObject, "VictoryText", "VICTORY!", "¡VICTORIA!", "勝利！", "VITÓRIA!").gameObject;
        container.victoryTextEffect = Make.Image("VictoryEffect", container.gameObject, "VictoryEffect").gameObject;
        stars = container;
        return win;
    }

    static SphereEffectControl Mark(string name)
    {
        var mark = Engine.Prefab(name);
        mark.AddComponent<SpriteRenderer>().sprite = Make.Sprite(name);
        return mark.AddComponent<SphereEffectControl>();
    }

    static Sprite[] ItemSprites() { return Enumerable.Range(1, 8).Select(i => Make.Sprite("Item" + i)).ToArray(); }

    // The end of a level: the kept map manager goes and the map loads.
    static void BackToMap(GameObject canvas, string name, PauseContainerControl pause, LoadingControl loadMap)
    {
        Make.Button(name, canvas, pause.CleanLevelConfigurationReference, name).onClick.AddListener(loadMap.ActivateLoadingCanvas);
    }

    // What a clip does to what is seen: on entering its state it shows (or hides) the animator's
    // own graphic and its children.
    class Shows : StateMachineBehaviour
    {
        public bool show = true;

        public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            var graphic = animator.GetComponent<Graphic>();
            if (graphic != null) graphic.enabled = show;
            foreach (Transform child in animator.transform) child.gameObject.SetActive(show);
        }
    }

    // A fade clip that follows a bool: the animator's graphic is seen while the parameter is off.
    class HiddenWhile : StateMachineBehaviour
    {
        public string parameter;

        public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            animator.GetComponent<Graphic>().enabled = !animator.GetBool(parameter);
        }
    }

    // A score pop-up's clip: it rises 100 units over its length, on the side it was put, where
    // ScoreFXs removes it.
    class Rises : StateMachineBehaviour
    {
        public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            animator.transform.localPosition = new Vector3(animator.transform.localPosition.x, 100 * stateInfo.normalizedTime, 0);
        }
    }
}
