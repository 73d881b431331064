// The scenes the host builds, by the names the game's loaders use.
using UnityEngine;

public static class Scenes
{
    public static void Register()
    {
        Engine.RegisterScene("Title", TitleScene.Build);
        Engine.RegisterScene("Level", LevelScene.Build);
    }
}
