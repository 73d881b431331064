/*
 * Plays the library's paid quiz. Paying 50 coins starts the questions with three hearts; a wrong
 * answer costs a heart and asks again, and five right answers save the photo for the hour and open
 * the gallery. StartQuiz pays and reaches the first question; the tests then step through lines
 * with Next and click answers.
 */
using System;
using UnityEngine;
using Xunit;

public class LibraryTests : GameTest
{
    // A tap once the line is typed: the next line, or the answers at a block's end.
    static void Next() { Play.Tap(null); Play.Wait(2f); }

    // The library on a save with these coins, paid into its quiz: the first question is shown.
    static void StartQuiz(int coins)
    {
        StartAt("Library", ("CurrentCoins", coins));
        // The wait and two greeting lines lead to the answers, where Answer1 offers the quiz.
        Play.Wait(3f);
        Next();
        Next();
        Play.Click("Answer1");
        Play.Click("YesButton");
        Play.Wait(2f);
    }

    [Fact]
    public void PaidQuizMarksEachRightAnswerAndFiveSaveThePhotoAndOpenTheGallery()
    {
        StartQuiz(80);
        // 80 less the 50 price leaves 30.
        Assert.Equal(30, PlayerPrefs.GetInt("CurrentCoins"));
        Assert.Contains("DialogueText \"First question: which element puts out Fire?\"\n    Heart1 [Heart]\n    Heart2 [Heart]\n    Heart3 [Heart]\n", Screen());
        for (int q = 1; q <= 5; q++)
        {
            Next();
            Play.Click("Answer1");
            Play.Wait(2f);
            Assert.Contains("DialogueText \"Right!\"", Screen());
            Next();
            // Each right answer adds the mark numbered by its question.
            Assert.Contains("Mark" + q + " [Mark]", Screen());
        }
        Assert.Contains("DialogueText \"Five right answers! Here is my photo.\"", Screen());
        Next();
        Assert.Equal("Gallery", Engine.SceneName);
        int hour = DateTime.Now.Hour;
        // The photo follows the hour as in the house: photo 1 before 8, photo 2 before 16,
        // otherwise photo 3.
        string photo = "LilithPhoto" + (hour < 8 ? 1 : hour < 16 ? 2 : 3);
        Assert.Equal(1, PlayerPrefs.GetInt(photo));
        Assert.Contains(photo + " [" + photo + "] (button)", Screen());
    }

    [Fact]
    public void WrongAnswerCostsAHeartAndAsksAgainUntilNoHeartIsLeft()
    {
        // 50 coins is exactly the price.
        StartQuiz(50);
        Next();
        Play.Click("Answer2");
        Play.Wait(2f);
        Assert.Contains("DialogueText \"Wrong! Think again.\"\n    Heart1 [Heart]\n    Heart2 [Heart]\n", Screen());
        // The third heart is the one lost.
        Assert.DoesNotContain("Heart3", Screen());
        Next();
        Assert.Contains("Answer1 [AnswerButton] (button)\n      Text \"Water\"", Screen());
        Assert.DoesNotContain("Mark1", Screen());
        Play.Click("Answer3");
        Play.Wait(1f);
        Next();
        Play.Click("Answer2");
        Assert.Equal("Map", Engine.SceneName);
    }

    [Fact]
    public void TooFewCoinsLeaveTheAnswersAndLeavingWithoutFiveRightAnswersGoesToTheMap()
    {
        StartAt("Library", ("CurrentCoins", 20), ("CurrentLanguage", 1));
        Play.Wait(3f);
        Next();
        Next();
        Play.Click("Answer1");
        // CurrentLanguage 1 shows the offer in Spanish. With 20 coins, Yes closes it, takes
        // nothing and starts no hearts.
        Assert.Contains("InfoText \"La acción cuesta 50 monedas.\\nTienes 20 monedas.\\n¿Deseas comprarla?\"", Screen());
        Play.Click("YesButton");
        Assert.Equal(20, PlayerPrefs.GetInt("CurrentCoins"));
        Assert.DoesNotContain("InfoText", Screen());
        Assert.DoesNotContain("Heart1", Screen());
        Play.Click("Answer2");
        Play.Wait(2f);
        Assert.Contains("DialogueText \"Vuelve cuando quieras.\"", Screen());
        Next();
        Assert.Equal("Map", Engine.SceneName);
    }
}
