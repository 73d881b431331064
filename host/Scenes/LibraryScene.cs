// The library (open 8:00 - 15:59): Lilith's quiz. Her welcome asks whether to play; its win answer
// opens the buy panel, and paying shows the hearts and the marks and starts five questions. A
// right answer is marked and goes on; a wrong one costs a heart and asks again; no hearts left
// loads the map. The end saves the photo and opens the gallery on five right answers, else the map.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static class LibraryScene
{
    // Library_<lang>: 0-1 the welcome, 2-4 its answers (0 pay and play, 1 and 2 leave); the
    // questions at 5, 9, 13, 17, 21, each followed by its answers, the first right; 25 the right
    // answer's line, 26 the wrong one's, 27 the photo's ending, 28 the farewell.
    public static void Build()
    {
        var selector = Make.Add<AsksSelectorControl>("ConversationSelector");
        var canvas = Make.Obj("Canvas");
        var portraits = RoomScene.Portraits(canvas);
        var dialogueText = ConversationScene.TextBox(canvas, out GameObject box);
        var loadMap = Make.Loader("LoadMap", canvas, "Map");

        var game = Make.Add<GameManagerLibraryControl>("GameManager", canvas);
        game.infoLibraryContainer = Make.Obj("InfoLibrary", canvas);
        game.currentLife = 3;
        game.allHearts = new[] { 1, 2, 3 }.Select(n => Make.Image("Heart" + n, game.infoLibraryContainer, "Heart")).ToArray();
        game.answersCorrect = new[] { 1, 2, 3, 4, 5 }.Select(n => Make.Image("Mark" + n, game.infoLibraryContainer, "Mark")).ToArray();
        foreach (var mark in game.answersCorrect) mark.enabled = false;
        game.loadMap = loadMap;

        var answers = Make.Add<OptionAnswersLibraryControl>("Answers", canvas, false);
        answers.allAnswers = new AnswerLibraryControl[3];
        answers.allPosiblePositions = new List<Vector3> { new Vector3(0, 150), new Vector3(0, 0), new Vector3(0, -150) };
        answers.allPosiblePositionsTmp = new List<Vector3>();
        for (int i = 0; i < 3; i++)
        {
            var button = Make.Button("Answer" + (i + 1), answers.gameObject, null, "AnswerButton");
            var answer = button.gameObject.AddComponent<AnswerLibraryControl>();
            button.onClick.AddListener(answer.OptionSelected);
            answer.optionTxt = Make.Text("Text", button.gameObject);
            answer.answerContainer = answers;
            answer.optionNumber = i;
            answers.allAnswers[i] = answer;
        }
        var recap = ConversationScene.Recap(canvas, out answers.recapButtonControl, out answers.recapTextBox);

        var buy = Make.Add<YesBuyActionLibraryControl>("BuyPanel", canvas, false);
        buy.actionPrice = 50;
        buy.allStrings = new string[5];
        buy.infoText = Make.Text("InfoText", buy.gameObject);
        buy.answerContainer = answers;
        buy.infoLibraryContainer = game.infoLibraryContainer;
        Make.Button("YesButton", buy.gameObject, buy.YesSelected, "YesButton");
        Make.Button("NoButton", buy.gameObject, buy.NoSelected, "NoButton");
        buy.availableButtonSound = Make.ButtonSound("AvailableSound", canvas);
        buy.unavailableButtonSound = Make.ButtonSound("UnavailableSound", canvas);
        buy.buyButtonSound = Make.ButtonSound("BuySound", canvas);

        var texts = Make.TextFiles("Library", 3);
        var manager = Make.Add<TextBoxManagerLibraryControl>("TextBoxManager", canvas);
        manager.txtArchive = texts[0];
        manager.textBox = box;
        manager.dialogueText = dialogueText;
        manager.typeSpeed = 0.02f;
        manager.allGirlsPortraits = portraits;
        manager.timeForNextDialogue = 1;
        manager.answersContainer = answers;
        manager.answersTexts = new string[3];
        manager.loadMap = loadMap;
        manager.loadGallery = Make.Loader("LoadGallery", canvas, "Gallery");
        manager.conversationHouseSelector = selector;
        manager.recapitulationText = recap;
        manager.controlRecapButton = answers.recapButtonControl;
        manager.buyActionContainer = buy.gameObject;
        manager.gmLibrary = game;
        manager.conversationSounds = ConversationScene.ConversationSounds(canvas);

        // The selector shows the conversation of the hour's moment; the library opens at one
        // moment only, so its quiz stands in all three.
        var times = Make.Add<ConversationTimeContainer>("Moments", selector.gameObject);
        selector.allConversations = new[] { times };
        var quiz = Make.Obj("Quiz", times.gameObject, false);
        times.allConversations = new[] { quiz, quiz, quiz };
        ActivateTextAtLineLibraryControl Segment(string name, int start, int end, int emotion)
        {
            var segment = Make.Add<ActivateTextAtLineLibraryControl>(name, quiz);
            segment.arrayOfArchives = texts;
            segment.textBoxManagerTmp = manager;
            segment.startLine = start;
            segment.endLine = end;
            segment.portraitEmotionToSend = emotion;
            return segment;
        }
        // Segments: 0 the welcome, 1-5 the questions, 6-10 their right answers, 11 a wrong
        // answer (the question's answers come back), 12 the photo's ending, 13 the farewell.
        var welcome = Segment("Welcome", 0, 1, 0);
        welcome.firstDialogue = welcome.haveResponse = true;
        welcome.startAnswerText = 2;
        welcome.haveWinResponse = 1;
        welcome.positionsToSend = new[] { 1, 13, 13 };
        for (int q = 0; q < 5; q++)
        {
            var question = Segment("Question" + (q + 1), 5 + 4 * q, 5 + 4 * q, 0);
            question.haveResponse = true;
            question.startAnswerText = 6 + 4 * q;
            question.positionsToSend = new[] { 6 + q, 11, 11 };
            question.setNormalAnswer = 5;
        }
        for (int q = 0; q < 5; q++)
        {
            var right = Segment("Right" + (q + 1), 25, 25, 1);
            right.isTransitionAnswer = right.isCorrectAnswer = true;
            right.previousWasCorrectAnswer = 1;
            right.positionAfterCorrectAnswerToLoad = q < 4 ? q + 2 : 12;
        }
        Segment("Wrong", 26, 26, 2).isTransitionAnswer = true;
        Segment("Photo", 27, 27, 1).finalActivateText = true;
        Segment("Farewell", 28, 28, 0).finalActivateText = true;
        manager.arrayOfActivateTexts = quiz.GetComponentsInChildren<ActivateTextAtLineLibraryControl>(true);
    }
}
