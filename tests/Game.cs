// What every test shares: the scenes run one at a time (the engine is one world), quietly.
using System;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class GameTest : IDisposable
{
    protected GameTest()
    {
        Engine.Log = s => { };
        Debug.Quiet = true;
        PlayerPrefs.File = null;
    }

    // Starts at a scene, with the saved values given before its objects wake.
    protected static void StartAt(string scene, params (string key, int value)[] save)
    {
        Play.Start(null);
        foreach (var (key, value) in save) PlayerPrefs.SetInt(key, value);
        Engine.LoadScene(scene);
        Engine.Frame();
    }

    protected static string Screen() { return Play.Show(); }

    // No test passes while the game's code threw (the engine logs and passes over it, as Unity does).
    public virtual void Dispose() { Assert.Empty(Engine.Errors); }
}
