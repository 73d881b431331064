// The scenes the host builds, by the names the game's loaders use.
using UnityEngine;

public static class Scenes
{
    /// <summary>
    /// Maps each scene name the loaders pass to Engine.LoadScene onto the builder that makes that
    /// scene's objects. Play.Start calls this right after Engine.Reset and before any scene loads.
    /// </summary>
    public static void Register()
    {
        Engine.RegisterScene("Title", TitleScene.Build);
        Engine.RegisterScene("Map", MapScene.Build);
        Engine.RegisterScene("SpecialMap", MapScene.BuildSpecial);
        Engine.RegisterScene("Conversation", ConversationScene.Build);
        Engine.RegisterScene("House", HouseScene.Build);
        Engine.RegisterScene("Room", RoomScene.Build);
        Engine.RegisterScene("Gallery", GalleryScene.Build);
        Engine.RegisterScene("Shop", ShopScene.Build);
        Engine.RegisterScene("Library", LibraryScene.Build);
        // "Level" and "Endless" share one builder. MapScene and TutorialScene likewise give two
        // names each, one per variant.
        Engine.RegisterScene("Level", LevelScene.Build);
        Engine.RegisterScene("Endless", LevelScene.BuildEndless);
        Engine.RegisterScene("Tutorial", TutorialScene.Build);
        Engine.RegisterScene("TutorialInfinite", TutorialScene.BuildInfinite);
    }
}
