// A girl's room: the background and conversation for the moment of the day (MomentOfDay 1..3) and
// the girl (CurrentGirlPhoto), the photo conversation or, once its photo is earned, a short one;
// portraits, the text box, three shuffled answers, the recap and the buy panel for the photo.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Builds a girl's room scene in code: a background with a conversation selector, shared dialogue
/// widgets, and, for each of two girls, three moment containers. Each moment holds a photo
/// conversation and an earned conversation. Every conversation's TextBoxManagerHouseControl is
/// wired to the same text box, portraits, answers, recap, buy panel, sounds and loaders, and reads
/// its lines from the Room text files. Conversation turns rows of five numbers into line blocks,
/// and Portraits makes the container whose indices the blocks send as the girl.
/// </summary>
public static class RoomScene
{
    // Room_<lang>: line girl*3+moment-1 opens that girl's conversation at that moment; 6..8 are the
    // answers (0: the photo, bought), 9 the photo's ending, 10 and 11 the other endings, 12 the
    // conversation once the photo is earned.
    public static void Build()
    {
        // The background sprites are ordered Night, Day, Evening, and the background refers to the
        // conversation selector.
        var bg = Make.Add<SpriteRenderer>("Background").gameObject.AddComponent<BackgroundHouseControl>();
        bg.allSprites = Make.Sprites("RoomNight", "RoomDay", "RoomEvening");
        var selector = Make.Add<ConversationPerHourSelector>("ConversationSelector");
        bg.conversationHour = selector;
        var canvas = Make.Obj("Canvas");

        var portraits = Portraits(canvas);
        var dialogueText = ConversationScene.TextBox(canvas, out GameObject box);

        // The answers start hidden. Buttons 0 to 2 are placed among the y positions 150, 0 and
        // -150, with an empty working list.
        var answers = Make.Add<OptionAnswersHouseControl>("Answers", canvas, false);
        answers.allAnswers = new AnswerHouseControl[3];
        answers.allPosiblePositions = new List<Vector3> { new Vector3(0, 150), new Vector3(0, 0), new Vector3(0, -150) };
        answers.allPosiblePositionsTmp = new List<Vector3>();
        for (int i = 0; i < 3; i++)
        {
            var button = Make.Button("Answer" + (i + 1), answers.gameObject, null, "AnswerButton");
            var answer = button.gameObject.AddComponent<AnswerHouseControl>();
            button.onClick.AddListener(answer.OptionSelected);
            answer.optionTxt = Make.Text("Text", button.gameObject);
            answer.answerContainer = answers;
            answer.optionNumber = i;
            answers.allAnswers[i] = answer;
        }
        // Recap also fills the answer container's recap button and text box through its out
        // parameters.
        var recap = ConversationScene.Recap(canvas, out answers.recapButtonControl, out answers.recapTextBox);

        // The buy panel starts hidden, with price 50, five empty string slots, its Yes and No
        // buttons and three button sounds.
        var buy = Make.Add<YesBuyActionControl>("BuyPanel", canvas, false);
        buy.actionPrice = 50;
        buy.allStrings = new string[5];
        buy.infoText = Make.Text("InfoText", buy.gameObject);
        buy.answerContainer = answers;
        Make.Button("YesButton", buy.gameObject, buy.YesSelected, "YesButton");
        Make.Button("NoButton", buy.gameObject, buy.NoSelected, "NoButton");
        buy.availableButtonSound = Make.ButtonSound("AvailableSound", canvas);
        buy.unavailableButtonSound = Make.ButtonSound("UnavailableSound", canvas);
        buy.buyButtonSound = Make.ButtonSound("BuySound", canvas);

        var sounds = ConversationScene.ConversationSounds(canvas);
        var loadMap = Make.Loader("LoadMap", canvas, "Map");
        var loadGallery = Make.Loader("LoadGallery", canvas, "Gallery");
        // Three language files: every block gets the whole array, and each manager defaults to the
        // first.
        var texts = Make.TextFiles("Room", 3);

        string[] girls = { "Lilith", "Roulette" };
        // Each girl's array holds one container, which in turn holds her three moments.
        selector.allLilithConversations = new ConversationTimeContainer[1];
        selector.allRouletteConversations = new ConversationTimeContainer[1];
        for (int g = 0; g < 2; g++)
        {
            var times = Make.Add<ConversationTimeContainer>(girls[g] + "Conversations", selector.gameObject);
            (g == 0 ? selector.allLilithConversations : selector.allRouletteConversations)[0] = times;
            times.allConversations = new GameObject[3];
            for (int m = 1; m <= 3; m++)
            {
                // Each moment starts hidden and carries its moment number as numbOfPhoto.
                var moment = Make.Add<AskForActionEarnedControl>("Moment" + m, times.gameObject, false);
                times.allConversations[m - 1] = moment.gameObject;
                moment.conversationContainer = selector;
                moment.numbOfPhoto = m;
                // block: first line, last line, emotion, answers from (or -1), final
                int open = g * 3 + m - 1;
                moment.allConversations = new[]
                {
                    Conversation("Photo", moment.gameObject, new[] { new[] { open, open, 0, 6, 0 }, new[] { 9, 9, 1, -1, 1 }, new[] { 10, 10, 1, -1, 1 }, new[] { 11, 11, 2, -1, 1 } }),
                    Conversation("Earned", moment.gameObject, new[] { new[] { 12, 12, 1, -1, 1 } }),
                };
                foreach (var conversation in moment.allConversations)
                {
                    var manager = conversation.GetComponent<TextBoxManagerHouseControl>();
                    manager.txtArchive = texts[0];
                    manager.textBox = box;
                    manager.dialogueText = dialogueText;
                    manager.typeSpeed = 0.02f;
                    manager.allGirlsPortraits = portraits;
                    manager.timeForNextDialogue = 1;
                    manager.answersContainer = answers;
                    manager.answersTexts = new string[3];
                    manager.loadMap = loadMap;
                    manager.loadGallery = loadGallery;
                    manager.conversationHouseSelector = selector;
                    manager.recapitulationText = recap;
                    manager.controlRecapButton = answers.recapButtonControl;
                    manager.buyActionContainer = buy.gameObject;
                    manager.conversationSounds = sounds;
                    // Blocks send the girl index g, matching the portraits' order of 0 Lilith and
                    // 1 Roulette.
                    foreach (var block in manager.arrayOfActivateTexts)
                    {
                        block.arrayOfArchives = texts;
                        block.portraitGirlToSend = g;
                    }
                }
            }
        }
    }

    static GameObject Conversation(string name, GameObject parent, int[][] blocks)
    {
        // The manager starts hidden, and only block 0 is marked as the first dialogue. Blocks with
        // answers mark position 0 as the winning answer and send positions 1 to 3.
        var manager = Make.Add<TextBoxManagerHouseControl>(name, parent, false);
        manager.arrayOfActivateTexts = new ActivateTextAtLineHouseControl[blocks.Length];
        for (int b = 0; b < blocks.Length; b++)
        {
            var block = Make.Add<ActivateTextAtLineHouseControl>("Block" + b, manager.gameObject);
            block.textBoxManagerTmp = manager;
            block.startLine = blocks[b][0];
            block.endLine = blocks[b][1];
            block.portraitEmotionToSend = blocks[b][2];
            block.haveResponse = blocks[b][3] >= 0;
            block.startAnswerText = blocks[b][3];
            block.finalActivateText = blocks[b][4] == 1;
            block.firstDialogue = b == 0;
            if (block.haveResponse)
            {
                block.haveWinResponse = 1;
                block.positionOfWinResponse = 0;
                block.positionsToSend = new[] { 1, 2, 3 };
            }
            manager.arrayOfActivateTexts[b] = block;
        }
        return manager.gameObject;
    }

    // The girls' portraits (0 Lilith, 1 Roulette), each hidden until she speaks.
    internal static ConversationPortraitContainer Portraits(GameObject canvas)
    {
        // Portrait order is 0 Lilith and 1 Roulette, the indices the room's blocks send as
        // portraitGirlToSend.
        var portraits = Make.Add<ConversationPortraitContainer>("Portraits", canvas);
        portraits.allPosiblePortraits = new[] { Portrait("LilithPortrait", portraits.gameObject), Portrait("RoulettePortrait", portraits.gameObject) };
        return portraits;
    }

    static ConversationPortraitControl Portrait(string name, GameObject parent)
    {
        // The image is named and given a sprite by the same string and starts hidden; the animator
        // is added before the portrait control that uses it.
        var image = Make.Image(name, parent, name, false);
        image.gameObject.AddComponent<Animator>();
        return image.gameObject.AddComponent<ConversationPortraitControl>();
    }
}
