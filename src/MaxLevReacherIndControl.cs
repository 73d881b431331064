/*
 * Places a marker with a random chibi sprite beside the button of the highest reached normal or
 * special level, read once at Start from PlayerPrefs.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MaxLevReacherIndControl : MonoBehaviour
{
    public int maxLevelReached;
    public List<LevelButtonControl> allLevelButtons;
    public Vector3 offSetPosition;
    public int directionOfOffSet = 1;
    public bool isSpecialMap;
    public List<Sprite> allChibiSprites;
    public Image chibiImage;

    void Start()
    {
        SelectChibi();
        if(!isSpecialMap)
        {
            maxLevelReached = PlayerPrefs.GetInt("MaxLevelAvailable") + 1;
        }
        else
        {
            maxLevelReached = PlayerPrefs.GetInt("MaxSpecialLevelAvailable") + 1;
        }

        // The stored value plus one is 1-based, so the list needs at least that many buttons; a
        // stored 0 uses the first button. directionOfOffSet flips the offset.
        gameObject.transform.localPosition = allLevelButtons[maxLevelReached - 1].gameObject.transform.localPosition + (offSetPosition * directionOfOffSet);

        // Reaching past level 45 sets MaxCharacterUnlocked to 1.
        if(maxLevelReached > 45)
        {
            PlayerPrefs.SetInt("MaxCharacterUnlocked", 1);
        }
    }

   
    void Update()
    {
        
    }

    private void SelectChibi()
    {
        int chibiRandSel = Random.Range(0, allChibiSprites.Count);
        chibiImage.sprite = allChibiSprites[chibiRandSel];
    }
}
