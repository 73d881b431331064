// The conversation before a level: one a level of the map (by CurrentLevel; ConversationMoment 0,
// the only moment the map writes), its blocks of lines in Conversation_<lang>, the portraits, the
// text box with the speaker's name, three answers and the recap; the end loads the level.
using UnityEngine;
using UnityEngine.UI;

public static class ConversationScene
{
    // Per level, its blocks: first line, last line, girl (0 Lilith, 1 Roulette), animation (from 1),
    // first answer line or -1. The last block of each level is final.
    static readonly int[][][] levels =
    {
        new[] { new[] { 0, 1, 0, 1, -1 }, new[] { 2, 2, 1, 1, 3 }, new[] { 6, 6, 0, 2, -1 } },
        new[] { new[] { 7, 7, 1, 1, -1 } },
        new[] { new[] { 8, 8, 0, 1, -1 } },
        new[] { new[] { 9, 9, 1, 2, -1 } },
    };

    public static void Build()
    {
        // A second music object is made only when no object named BGMusic is found. This one loops
        // and starts by itself, unlike the other sounds Make.Sound builds.
        if (GameObject.Find("BGMusic") == null)
        {
            var music = Make.Sound("BGMusic", null);
            music.loop = true;
            music.playOnAwake = true;
            music.gameObject.AddComponent<ConstantMusicControl>();
        }
        var canvas = Make.Obj("Canvas");

        var portraits = Make.Add<SelectGirlConversationControl>("Portraits", canvas);
        // The portraits are in the same order as the girl column of levels and the name plates in
        // TextBox: 0 Lilith, 1 Roulette.
        portraits.allPosiblePortraits = new[] { Portrait("LilithPortrait", portraits.gameObject), Portrait("RoulettePortrait", portraits.gameObject) };

        var dialogueText = TextBox(canvas, out GameObject box);

        // The answers start inactive, so they stay hidden until a block with a response shows
        // them.
        var answers = Make.Add<OptionAnswersControl>("Answers", canvas, false);
        answers.allAnswers = new AnswerControl[3];
        for (int i = 0; i < 3; i++)
        {
            // Every answer button gets its own AnswerControl, whose OptionSelected runs on click.
            // It also points back to the shared container.
            var button = Make.Button("Answer" + (i + 1), answers.gameObject, null, "AnswerButton");
            var answer = button.gameObject.AddComponent<AnswerControl>();
            button.onClick.AddListener(answer.OptionSelected);
            answer.optionTxt = Make.Text("Text", button.gameObject);
            answer.answerContainer = answers;
            answers.allAnswers[i] = answer;
        }
        // The recap's button and box are written straight into the answers container's fields.
        // Each manager also gets that same button, so all levels share one recap.
        var recap = Recap(canvas, out answers.recapButtonControl, out answers.recapTextBox);

        var sounds = ConversationSounds(canvas);
        var loadLevel = Make.Loader("LoadLevel", canvas, "Level");
        var loadMap = Make.Loader("LoadMap", canvas, "Map");
        // Only three language files are read (English, Spanish, Japanese), so the array has three
        // entries.
        var texts = Make.TextFiles("Conversation", 3);

        var selector = Make.Add<ConversationSelectorControl>("Conversations", canvas);
        // There is one inactive object per row of levels, named Level1 to Level4, and the selector
        // holds them in that order.
        selector.allConversations = new GameObject[levels.Length];
        for (int n = 0; n < levels.Length; n++)
        {
            var moments = Make.Add<ConversationMomentControl>("Level" + (n + 1), selector.gameObject, false);
            selector.allConversations[n] = moments.gameObject;
            var manager = Make.Add<TextBoxManagerControl>("BeforeLevel", moments.gameObject, false);
            // Each level has a single moment, since the map only ever writes ConversationMoment 0.
            moments.allConversations = new[] { manager.gameObject };
            // The manager is given the English file, while every block below holds all three
            // languages.
            manager.txtArchive = texts[0];
            manager.textBox = box;
            manager.dialogueText = dialogueText;
            manager.typeSpeed = 0.02f;
            manager.selectorGirl = portraits;
            manager.timeForNextDialogue = 1;
            manager.answersContainer = answers;
            // There is one answer text slot per answer button.
            manager.answersTexts = new string[3];
            manager.loadLevel = loadLevel;
            manager.loadMap = loadMap;
            manager.recapitulationText = recap;
            manager.controlRecapButton = answers.recapButtonControl;
            manager.conversationSounds = sounds;
            int[][] blocks = levels[n];
            manager.arrayOfActivateTexts = new ActivateTextAtLine[blocks.Length];
            for (int b = 0; b < blocks.Length; b++)
            {
                var block = Make.Add<ActivateTextAtLine>("Block" + b, manager.gameObject);
                block.arrayOfArchives = texts;
                block.textBoxManagerTmp = manager;
                block.startLine = blocks[b][0];
                block.endLine = blocks[b][1];
                block.receptoToSelect = blocks[b][2];
                block.portraitToSend = blocks[b][3];
                // A block has answers only when its answer column is 0 or more, so block 1 of
                // level 1 is the only one here.
                block.haveResponse = blocks[b][4] >= 0;
                block.startAnswerText = blocks[b][4];
                // A level with one block, such as levels 2 to 4, makes that block both first and
                // final.
                block.firstDialogue = b == 0;
                block.finalActivateText = b == blocks.Length - 1;
                manager.arrayOfActivateTexts[b] = block;
            }
        }
    }

    static PortraitAnimationControl Portrait(string name, GameObject parent)
    {
        // The image and its sprite share the portrait's name. The Animator and the control are
        // added to that same object.
        var image = Make.Image(name, parent, name);
        image.gameObject.AddComponent<Animator>();
        return image.gameObject.AddComponent<PortraitAnimationControl>();
    }

    // The text box: the speaker's name plate (0 Lilith, 1 Roulette) and the line typed.
    internal static Text TextBox(GameObject canvas, out GameObject box)
    {
        // The box itself carries the name plates, in the order 0 Lilith, 1 Roulette. DialogueText
        // is its child, so hiding the box also hides the typed line.
        var names = Make.Add<DialogueBoxContainerControl>("TextBox", canvas);
        names.allEmisors = new[] { Make.Text("LilithName", names.gameObject, "Lilith").gameObject, Make.Text("RouletteName", names.gameObject, "Roulette").gameObject };
        box = names.gameObject;
        return Make.Text("DialogueText", box);
    }

    // The recap: a button, shown with the answers, that opens the box repeating the block's last line.
    internal static Text Recap(GameObject canvas, out GameObject button, out GameObject box)
    {
        // The button and the box both start inactive. A click on the button activates the box, and
        // nothing built here deactivates it again.
        button = Make.Button("RecapButton", canvas, null, "RecapButton", false).gameObject;
        box = Make.Obj("RecapBox", canvas, false);
        button.GetComponent<Button>().onClick.AddCall(box, "SetActive", true);
        return Make.Text("RecapText", box);
    }

    internal static ConversationSoundsControl ConversationSounds(GameObject canvas)
    {
        var sounds = Make.Add<ConversationSoundsControl>("ConversationSounds", canvas);
        sounds.source = sounds.gameObject.AddComponent<AudioSource>();
        sounds.clipsPerGirl = 3;
        // The six clips are stored flat, three per girl in girl order: Lilith's sit at 0 to 2 and
        // Roulette's at 3 to 5.
        sounds.girlClips = System.Array.ConvertAll(new[] { "LilithCalm", "LilithHappy", "LilithSad", "RouletteCalm", "RouletteHappy", "RouletteSad" }, Make.Clip);
        return sounds;
    }
}
