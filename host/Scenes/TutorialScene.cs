// The tutorials: the first match (Tutorial) and the endless mode's tutorial level
// (TutorialInfinite), each a ring of spheres from TutorialPattern led by Lilith's dialogue
// (Tutorial_<lang>), which frees the one sphere to move; and the map's guided steps, which the map
// builder adds. Each tutorial records its flag at its last conversation and loads the map.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static class TutorialScene
{
    public static void Build() { Build(false); }

    public static void BuildInfinite() { Build(true); }

    static void Build(bool infinite)
    {
        var enemies = Make.Add<EnemyContainerControl>("EnemyContainer");
        enemies.transform.position = new Vector3(0, 3, 0);
        enemies.gameObject.AddComponent<SpriteRenderer>().sprite = Make.Sprite("FireEnemy1");
        var canvas = Make.Obj("Canvas");

        var manager = Make.Obj("GameManager", null, true, "GameManager");
        var gm = manager.AddComponent<GameManagerTutorial>();
        var powers = manager.AddComponent<PowerManagerTutorial>();
        var scores = manager.AddComponent<ScoreManagerTutorial>();
        gm.timeForLevel = 300;
        gm.speedForDecreaseTime = 1;
        gm.movementsToAddSpheres = 3;
        gm.scoreToWin = 1000;
        gm.canEnemyAttack = 1;
        gm.enemyContainer = enemies;

        gm.timeTxt = Make.Text("Time", canvas);
        gm.currentScoreTxt = Make.Text("Score", canvas);
        gm.barToFill = Make.Image("ScoreBar", canvas, "ScoreBar").gameObject.AddComponent<FillBarControl>();
        gm.enemyMovementsInfoContainer = Make.Obj("EnemyTurns", canvas);
        gm.enemyMovementsToAttackTxt = Make.Text("EnemyTurnsText", gm.enemyMovementsInfoContainer);
        var bars = LevelScene.PowerBars(canvas);
        bars.numbOfSpheresToPower = 4;
        var powerFX = LevelScene.PowerFX(canvas);
        powers.powerFXManager = powerFX;
        powerFX.powerManagerTutorial = powers;
        scores.scoreCanvas = Make.Obj("Scores", canvas).transform;
        scores.scorePrefab = LevelScene.ScorePopUp();
        gm.chibiCharacter = LevelScene.Chibi();

        var ring = Make.Obj("Spheres");
        var spheres = ring.AddComponent<SphereContainerTutorial>();
        spheres.gmTmp = gm;
        gm.sphereContainer = spheres;
        spheres.minSpheresToDelete = 4;
        spheres.barPowers = bars;
        spheres.arrayOfPrefs = new[] { Make.TextFile("TutorialPattern") };
        spheres.playMoveSphere = Make.ButtonSound("MoveSphere", ring);
        spheres.trailPref = LevelScene.Trail();
        var deathBurst = LevelScene.DeathBurst(out GameObject death);
        deathBurst.AddComponent<PartycleSystemSphereDeathTutorial>().sphereDeathPref = death;
        SphereTutorialControl Sphere(GameObject go)
        {
            go.AddComponent<SpriteRenderer>();
            var sphere = go.AddComponent<SphereTutorialControl>();
            sphere.allSprites = new[] { "Fire", "Water", "Plant", "Light", "Darkness" }.Select(e => Make.Sprite(e + "Sphere")).ToArray();
            sphere.smoothTime = 0.1f;
            sphere.deathBurstFX = deathBurst;
            return sphere;
        }
        var ringSpheres = Enumerable.Range(1, 8).Select(i => Sphere(Make.Obj("Sphere" + i, ring))).ToArray();
        spheres.objectToCreate = Sphere(Engine.Prefab("Sphere"));

        var miniGame = LevelScene.MiniGame();
        gm.miniGameCanvas = miniGame.gameObject;
        var win = LevelScene.WinCanvas(out gm.starsContainer);
        gm.winCanvas = win.gameObject;
        gm.winCanvasCode = win;

        // Lilith's blocks: the first opens 1 s after the start; the one on the win canvas 1 s after
        // it shows. Sphere1, on the ring's right, makes a row of four Fire once moved.
        var dialogue = Dialogue(canvas, infinite ? "TutorialInfinitePassed" : "TutorialPassed", Make.Loader("LoadMap", canvas, "Map"));
        dialogue.gmTutorial = gm;
        if (infinite)
        {
            var move = Block(dialogue, dialogue.gameObject, 13, 14);
            move.firstDialogue = true;
            move.canChangeSphereMovement = true;
            move.sphereToChange = ringSpheres[0];
            var last = Block(dialogue, dialogue.gameObject, 15, 15);
            last.isLastConversation = true;
            dialogue.arrayOfActivateTexts = new[] { move, last };
            return;
        }
        var welcome = Block(dialogue, dialogue.gameObject, 0, 1);
        welcome.firstDialogue = true;
        welcome.haveResponse = true;
        welcome.startAnswerText = 2;
        var moveOne = Block(dialogue, dialogue.gameObject, 5, 6);
        moveOne.canChangeSphereMovement = true;
        moveOne.sphereToChange = ringSpheres[0];
        var power = Block(dialogue, dialogue.gameObject, 7, 8);
        power.canAppearObject = true;
        power.objectToAppear = Make.Image("PowerArrow", bars.gameObject, "Arrow", false).gameObject;
        var seal = Block(dialogue, dialogue.gameObject, 9, 10);
        seal.canAppearMiniGame = true;
        var end = Block(dialogue, win.gameObject, 11, 12);
        end.firstDialogue = true;
        end.isLastConversation = true;
        dialogue.arrayOfActivateTexts = new[] { welcome, moveOne, power, seal };
    }

    // The map's guided steps. While TutorialMap1Passed is 0 the map's blocker holds Lilith's
    // welcome, whose end records it and loads the map again; an arrow then shows level 1, whose
    // press moves it to the play button, and entering level 1 records TutorialMap2Passed. Level 2,
    // picked while TutorialMap3Passed is 0, shows an arrow at the items; opening the inventory
    // leads to Lilith's word on them, whose end records TutorialMap3Passed and loads the map again.
    internal static void MapSteps(GameManagerMapControl map, ItemsCanvasControl items, ItemsCanvasControl inventory, LevelButtonControl level1, LevelButtonControl level2)
    {
        var canvas = Make.Obj("TutorialCanvas");
        var welcome = Dialogue(canvas, "TutorialMap1Passed", Make.Loader("ReloadMap", canvas, "Map"));
        var intro = Block(welcome, map.blockButtons, 16, 17);
        intro.firstDialogue = true;
        intro.isLastConversation = true;

        var first = Make.Add<ConversationSelectorTutorial>("MapTutorial", canvas);
        first.thisIsFirstTutorialMap = true;
        first.objectsToDisappear = new List<GameObject>();
        first.allConversations = new[] { Arrow("ArrowLevel1", first.gameObject), Arrow("ArrowPlay", first.gameObject) };
        level1.tutorialConversation = first;
        level1.prefsToUnlock.Add("TutorialMap2Passed");
        items.blockLevel1Buttons = new[] { Make.Obj("BlockItemButtons", items.gameObject, false) };

        var steps = Make.Obj("Level2Tutorial", canvas, false);
        level2.objectsOfLevel2ToAppear = new[] { steps };
        var second = steps.AddComponent<ConversationSelectorTutorial>();
        second.thisIsSecondTutorialMap = true;
        var arrowItems = Arrow("ArrowItems", steps);
        var next = arrowItems.AddComponent<SendNextTutorialDialogue>();
        next.isWaitForActionArrow = true;
        next.conversationTutorial = second;
        inventory.arrowNextTutorialConversation = next;
        var word = Object.Instantiate(welcome);
        word.tutorialPassedPref = "TutorialMap3Passed";
        var itemsTalk = Make.Obj("ItemsTalk", steps, false);
        var talk = Block(word, itemsTalk, 18, 19);
        talk.firstDialogue = true;
        talk.isLastConversation = true;
        second.allConversations = new[] { arrowItems, itemsTalk };
    }

    static GameObject Arrow(string name, GameObject parent)
    {
        return Make.Image(name, parent, "Arrow", false).gameObject;
    }

    // Lilith's dialogue: the text box, the portraits, three answers and the recap, and the manager
    // that records flag and loads next at its last conversation.
    internal static TextBoxManagerTutorial Dialogue(GameObject canvas, string flag, LoadingControl next)
    {
        var dialogue = Make.Add<TextBoxManagerTutorial>("Dialogue", canvas);
        dialogue.allGirlsPortraits = RoomScene.Portraits(canvas);
        dialogue.dialogueText = ConversationScene.TextBox(canvas, out dialogue.textBox);
        var answers = Make.Add<OptionsAnswerTutorial>("Answers", canvas, false);
        answers.allAnswers = Enumerable.Range(1, 3).Select(i =>
        {
            var button = Make.Button("Answer" + i, answers.gameObject, null, "AnswerButton");
            var answer = button.gameObject.AddComponent<AnswerTutorialControl>();
            button.onClick.AddListener(answer.OptionSelected);
            answer.optionTxt = Make.Text("Text", button.gameObject);
            answer.answerContainer = answers;
            return answer;
        }).ToArray();
        dialogue.answersContainer = answers;
        dialogue.recapitulationText = ConversationScene.Recap(canvas, out answers.recapButtonControl, out answers.recapTextBox);
        dialogue.controlRecapButton = answers.recapButtonControl;
        dialogue.txtArchive = Make.TextFile("Tutorial_en");
        dialogue.typeSpeed = 0.02f;
        dialogue.timeForNextDialogue = 1;
        dialogue.tutorialPassedPref = flag;
        dialogue.loadNextScene = next;
        return dialogue;
    }

    // A block of Lilith's lines (first..last) in the three languages.
    internal static ActivateTextAtLineTutorial Block(TextBoxManagerTutorial dialogue, GameObject parent, int first, int last)
    {
        var block = Make.Add<ActivateTextAtLineTutorial>("Block" + first, parent);
        block.arrayOfArchives = Make.TextFiles("Tutorial", 3);
        block.textBoxManagerTmp = dialogue;
        block.startLine = first;
        block.endLine = last;
        return block;
    }
}
