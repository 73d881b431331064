// The house's hallway: a door a girl, locked until its key (LilithRoom is always open; Roulette's
// is MaxCharacterUnlocked, which unlocks her in the game), the arrows moving the doors and the
// wall, a door opening the girl's room, and the way back to the map.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public static class HouseScene
{
    public static void Build()
    {
        var canvas = Make.Obj("Canvas");
        var bg = Make.Add<BGHouseContainerControl>("Hallway", canvas);
        bg.wallPosition = Make.Image("Wall", bg.gameObject, "HallWall").gameObject;
        bg.railPosition = Make.Image("Rail", bg.gameObject, "HallRail").gameObject;
        // The wall and the rail each have two positions, with index 0 as the start. The rail's
        // second position lies 600 to the left, while the wall's lies only 300 to the left.
        bg.allPosibleWallPositions = new List<Vector3> { new Vector3(0, 0), new Vector3(-300, 0) };
        bg.allPosibleRailPositions = new List<Vector3> { new Vector3(0, -400), new Vector3(-600, -400) };
        bg.wallTargetPosition = bg.allPosibleWallPositions[0];
        bg.railTargetPosition = bg.allPosibleRailPositions[0];
        bg.wallSmoothTimeX = bg.wallSmoothTimeY = bg.railSmoothTimeX = bg.railSmoothTimeY = 0.2f;
        bg.canMoveSmoothly = true;

        var doors = Make.Add<DoorsHouseContainerControl>("Doors", canvas);
        doors.bgHouseContainer = bg;
        doors.canMoveSmoothly = true;
        var available = Make.ButtonSound("AvailableSound", canvas);
        var unavailable = Make.ButtonSound("UnavailableSound", canvas);
        var loadRoom = Make.Loader("LoadRoom", canvas, "Room");
        doors.allDoors = new List<DoorHouseControl>();
        string[] girls = { "Lilith", "Roulette" };
        // The keys run parallel to girls: door i is unlocked by keys[i].
        string[] keys = { "LilithRoom", "MaxCharacterUnlocked" };
        for (int i = 0; i < girls.Length; i++)
        {
            var image = Make.Image(girls[i] + "Door", doors.gameObject, girls[i] + "Door");
            var door = image.gameObject.AddComponent<DoorHouseControl>();
            // The Button is added to the door's own image, and a click calls LoadGirlRoomScene.
            image.gameObject.AddComponent<Button>().onClick.AddListener(door.LoadGirlRoomScene);
            door.doorImage = image;
            door.doorSticker = Make.Image("Sticker", image.gameObject, girls[i] + "Sticker");
            door.girlName = Make.Text("GirlName", image.gameObject, girls[i]);
            // For Lilith (i = 0) the positions are (0,0) and (-600,0). For Roulette (i = 1) they
            // are (600,0) and (0,0). So in the second position set, Roulette takes the spot Lilith
            // had in the first.
            door.allPosiblePositions = new List<Vector3> { new Vector3(600 * i, 0), new Vector3(600 * (i - 1), 0) };
            door.canMoveSmoothly = true;
            door.smoothTimeX = door.smoothTimeY = 0.2f;
            door.doorPlayerPref = keys[i];
            door.girlOwnName = girls[i];
            // Every door shares the LockedDoor sprite, along with the two sounds and the room
            // loader.
            door.lockDoorImage = Make.Sprite("LockedDoor");
            door.availableButton = available;
            door.unavailableButton = unavailable;
            door.loadRoomScene = loadRoom;
            doors.allDoors.Add(door);
        }
        doors.leftArrow = Make.Button("LeftArrow", canvas, null, "LeftArrow").gameObject;
        // AddCall names the method by string, so ChangeDoorPositions must keep that name. The left
        // arrow passes -1 and the right arrow passes 1.
        doors.leftArrow.GetComponent<Button>().onClick.AddCall(doors, "ChangeDoorPositions", -1);
        doors.rightArrow = Make.Button("RightArrow", canvas, null, "RightArrow").gameObject;
        doors.rightArrow.GetComponent<Button>().onClick.AddCall(doors, "ChangeDoorPositions", 1);
        // The map loader here serves only the back button.
        Make.Button("BackButton", canvas, Make.Loader("LoadMap", canvas, "Map").ActivateLoadingCanvas, "BackButton");
    }
}
