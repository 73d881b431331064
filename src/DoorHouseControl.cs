/*
 * One door in the house corridor. On start it snaps to its first stored slot and greys itself out
 * if its unlock key reads 0. The container moves it by steps through its slot list, either at once
 * or by setting a target that FixedUpdate eases toward. Clicking an unlocked door saves the girl's
 * name and the current moment of day, then opens the loading canvas. Clicking a locked door only
 * plays the unavailable sound.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class DoorHouseControl : MonoBehaviour
{
    [Header("Position variables")]
    public List<Vector3> allPosiblePositions;
    public int currentPosition;

    [Header("Smoothly Movement variables")]
    public bool canMoveSmoothly;
    public Vector3 targetPosition;
    /// <summary>
    /// Keeps SmoothDamp's speed between physics steps.
    /// </summary>
    private Vector2 velocity;
    public float smoothTimeX;
    public float smoothTimeY;

    [Header("Sound variables")]
    public PlaySound availableButton;
    public PlaySound unavailableButton;

    [Header("Unlock variables")]
    public bool isLocked;
    public Image doorImage;
    public Image doorSticker;
    public Text girlName;
    public string doorPlayerPref;
    public string girlOwnName;
    public Sprite lockDoorImage;

    [Header("Load Scene variables")]
    public LoadingControl loadRoomScene;

    private void Start()
    {
        SetInitialPositions();
        CheckUnlockedDoor();
    }

    private void FixedUpdate()
    {
        if (canMoveSmoothly)
        {
            float positionX = Mathf.SmoothDamp(transform.localPosition.x, targetPosition.x, ref velocity.x, smoothTimeX);
            float positionY = Mathf.SmoothDamp(transform.localPosition.y, targetPosition.y, ref velocity.y, smoothTimeY);
            // Z is kept so the door's depth does not change while sliding.
            transform.localPosition = new Vector3(positionX, positionY, transform.localPosition.z);
        }
    }

    public void ChangePosition(int direction)
    {
        // `direction` is the container's step. For example, slot 2 with direction -1 lands on slot
        // 1.
        currentPosition = currentPosition + direction;
        transform.localPosition = allPosiblePositions[currentPosition];
    }

    public void ChangePositionSmoothly(int direction)
    {
        currentPosition = currentPosition + direction;
        targetPosition = allPosiblePositions[currentPosition];
    }

    private void SetInitialPositions()
    {
        // The target is set too, so smooth mode does not ease back toward a stale target.
        targetPosition = allPosiblePositions[0];
        transform.localPosition = allPosiblePositions[0];
    }

    private void CheckUnlockedDoor()
    {
        // LilithRoom is written as 1 before the door's key is read, so a door whose key is
        // "LilithRoom" always reads as unlocked.
        PlayerPrefs.SetInt("LilithRoom", 1);
        int isUnlockedTmp = PlayerPrefs.GetInt(doorPlayerPref);
        // Unset keys read as 0, so a door stays locked until its key holds a non-zero value.
        if (isUnlockedTmp == 0)
        {
            doorImage.sprite = lockDoorImage;
            girlName.text = string.Empty;
            Color tmpColor = doorImage.color;
            // Halving r, g and b darkens both the door and the sticker while keeping their alpha.
            tmpColor.r = 0.5f;
            tmpColor.g = 0.5f;
            tmpColor.b = 0.5f;
            doorImage.color = tmpColor;
            doorSticker.color = tmpColor;
            isLocked = true;
        }
    }

    public void LoadGirlRoomScene()
    {
        if (isLocked)
        {
            unavailableButton.PlayClip();
        }
        else
        {
            availableButton.PlayClip();
            // The room scene's ConversationPerHourSelector reads this name.
            PlayerPrefs.SetString("CurrentGirlPhoto", girlOwnName);
            SaveCurrentMomentOfDay();
            loadRoomScene.ActivateLoadingCanvas();
        }
    }

    private void SaveCurrentMomentOfDay()
    {
        // The local hour, 0 to 23, maps to three moments: 0–7 gives 1, 8–15 gives 2 and 16–23
        // gives 3. For example, 17:30 stores 3.
        int hourTmp = System.DateTime.Now.Hour;
        int momentOfDayTmp = 0;

        if (hourTmp >= 0 && hourTmp < 8)
        {
            momentOfDayTmp = 1;
        }
        else if (hourTmp >= 8 && hourTmp < 16)
        {
            momentOfDayTmp = 2;
        }
        else if (hourTmp >= 16 && hourTmp < 24)
        {
            momentOfDayTmp = 3;
        }

        PlayerPrefs.SetInt("MomentOfDay", momentOfDayTmp);
    }
}
