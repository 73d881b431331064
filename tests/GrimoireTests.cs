/*
 * Walks through the map's grimoire: its story and bestiary pages, what unlocks them and the
 * language they are shown in. Each test starts the map through MapTests.StartMap with a save,
 * clicks buttons by name and reads titles, images and texts from the screen dump.
 */
using Xunit;

public class GrimoireTests : GameTest
{
    [Fact]
    public void PickedLevelUnlocksItsStoryAndEnemyThatTheGrimoireShows()
    {
        MapTests.StartMap(("MaxLevelAvailable", 2));
        // Picking Level1 and closing its info is what opens Story1 and Enemy1 below.
        Play.Click("Level1");
        Play.Click("CloseInfoButton");
        Play.Click("GrimoireButton");
        Play.Click("StoriesButton");
        Play.Click("Arc1Button");
        Assert.Contains("Story1 [StoryButton] (button)\n      Title \"The girl who tamed fire\"\n    Story2 [StoryButton] (button)\n      Title \"???\"", Screen());
        Play.Click("Story1");
        Assert.Contains("StoryImage [Arc1Story1Page1]\n    StoryText \"Long ago a girl found a spark that would not go out.\"", Screen());
        Play.Click("NextPage");
        Assert.Contains("StoryImage [Arc1Story1Page2]\n    StoryText \"She carried it home and the spark became a salamander.\"", Screen());
        // Story1 has two pages, so the second page hides NextPage.
        Assert.DoesNotContain("NextPage", Screen());
        Play.Click("PreviousPage");
        // Three backs are needed to get from the story page to the page that holds BestiaryButton.
        for (int i = 0; i < 3; i++) Play.Click("BackButton");
        Play.Click("BestiaryButton");
        Play.Click("Enemy1");
        Assert.Contains("EnemyImage [FireEnemy1]\n    EnemyName \"Salamander\"\n    EnemyDescription \"A lizard of living flame. Water puts it out; Fire and Plant only feed it.\"", Screen());
        Assert.Contains("FireSphere [FireSphere]\n        Arrow [Arrow tint 1,0,0,1]\n      WaterSphere [WaterSphere]\n        Arrow [Arrow tint 0,1,0,1]", Screen());
        Assert.Contains("LightSphere [LightSphere]\n      DarknessSphere", Screen());
        Play.Click("CloseGrimoireButton");
        Assert.DoesNotContain("GrimoireBook", Screen());
    }

    [Fact]
    public void GrimoireShowsFromLevelThreeAndKeepsLockedStoriesAndEnemiesClosed()
    {
        MapTests.StartMap(("MaxLevelAvailable", 1));
        Assert.DoesNotContain("GrimoireButton", Screen());
        // GrimoireEnemy2 set directly unlocks the second enemy without its level, while both
        // stories stay titled ??? and open no text.
        MapTests.StartMap(("MaxLevelAvailable", 2), ("GrimoireEnemy2", 1));
        Play.Click("GrimoireButton");
        Play.Click("StoriesButton");
        Play.Click("Arc1Button");
        Assert.Contains("Title \"???\"\n    Story2 [StoryButton] (button)\n      Title \"???\"", Screen());
        Play.Click("Story1");
        Assert.DoesNotContain("StoryText", Screen());
        Play.Click("BackButton");
        Play.Click("BackButton");
        Play.Click("BestiaryButton");
        // A locked enemy is drawn with an all-black tint, and its button is off.
        Assert.Contains("Enemy1 [FireEnemy1 tint 0,0,0,1] (button, off)", Screen());
        Play.Click("NextPage");
        Assert.Contains("Enemy2 [WaterEnemy1] (button)", Screen());
    }

    [Fact]
    public void StoryShowsInTheSavedLanguage()
    {
        // Arc1StoryButton1 opens Story1 with no level picked; CurrentLanguage 2 selects the text
        // checked below.
        MapTests.StartMap(("MaxLevelAvailable", 2), ("Arc1StoryButton1", 1), ("CurrentLanguage", 2));
        Play.Click("GrimoireButton");
        Play.Click("StoriesButton");
        Play.Click("Arc1Button");
        Play.Click("Story1");
        Assert.Contains("StoryText \"昔、ひとりの少女が消えない火花を見つけた。\"", Screen());
    }
}
