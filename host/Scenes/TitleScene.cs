// The title screen: the start text and button, and the loaders for the tutorial and the map.
using UnityEngine;

public static class TitleScene
{
    public static void Build()
    {
        var canvas = Make.Obj("Canvas");
        var manager = Make.Add<GameManagerTileScreenControl>("GameManager", canvas);
        manager.startText = Make.Text("StartText", canvas, "Touch to start").gameObject;
        manager.startButton = Make.Button("StartButton", canvas, manager.AskForTutorial, "StartButton");
        manager.map = Make.Loader("LoadMap", canvas, "Map");
        manager.tutorialSecuence = Make.Loader("LoadTutorial", canvas, "Tutorial");
    }
}
