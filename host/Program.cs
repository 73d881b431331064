// The start: plays the engine's part for the game's scripts. It registers the scene builders,
// loads the title scene and runs the player's commands from standard input.
using System;
using UnityEngine;
using UnityEngine.Networking;

public static class Program
{
    public static void Main()
    {
        UnityWebRequest.ServerAddress = Environment.GetEnvironmentVariable("GAME_SERVER");
        // The save is loaded after the start's reset, which clears the saved values.
        Play.Start(null);
        PlayerPrefs.File = Environment.GetEnvironmentVariable("GAME_SAVE");
        Engine.LoadScene("Title");
        Engine.Frame();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            line = line.Trim();
            if (line.Length == 0 || line.StartsWith("#")) continue;
            Console.WriteLine("> " + line);
            try
            {
                if (!Play.Command(line)) break;
            }
            catch (Exception e)
            {
                Console.WriteLine("error: " + e.Message);
            }
        }
        PlayerPrefs.Save();
    }
}
