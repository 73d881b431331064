/*
 * Plays an intro sequence presenting each equipped item in turn. Awake collects item numbers 1 to
 * 8 whose "Equiped" preference is nonzero and, if there are any, starts a coroutine that shows
 * each item's image and description through Animator bools. gmTmp.waitForEquipedItems stays true
 * while the coroutine runs.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ShowEquipItemCanvasControl : MonoBehaviour {

    Animator animCanvas;

    public List<int> itemsEquiped;
    public SetEquipItemControl itemImage;
    public SetDescriptionEquipItemControl itemDescription;

    public GameManagerControl gmTmp;

    // Use this for initialization
    void Awake () {

        animCanvas = GetComponent<Animator>();
        CalculateItemsEquiped();

        if (itemsEquiped.Count != 0)
        {
            ShowAllItems();
        }

    }

    void Start () {
		
	}

    // Update is called once per frame
    void Update () {
		
	}

    public void ShowAllItems()
    {
        StartCoroutine(PlayAnimations()); 
    }

    /// <summary>
    /// Real-time waits keep the sequence running even with Time.timeScale at zero. Each item takes
    /// a 0.75 s wait plus 1 s shown, so two items take about 1 + 2×1.75 + 0.5 + 0.5 = 5.5 seconds.
    /// </summary>
    IEnumerator PlayAnimations()
    {
        int itemIndex = 0;
        gmTmp.waitForEquipedItems = true;

        yield return new WaitForSecondsRealtime(1f);

        animCanvas.SetBool("firstAppear", true);

        while (itemIndex < itemsEquiped.Count)
        {
            yield return new WaitForSecondsRealtime(0.75f);

            itemImage.SetImage(itemsEquiped[itemIndex]);
            itemDescription.SetParameters(itemsEquiped[itemIndex]);

            animCanvas.SetBool("isAppear", true);
            animCanvas.SetBool("isDisappear", false);

            yield return new WaitForSecondsRealtime(1f);

            animCanvas.SetBool("isAppear", false);
            animCanvas.SetBool("isDisappear", true);

            itemIndex++;
        }

        yield return new WaitForSecondsRealtime(0.5f);

        if (itemIndex >= itemsEquiped.Count)
        {

            animCanvas.SetBool("firstAppear", false);
            animCanvas.SetBool("lastDisappear", true);
        }

        yield return new WaitForSecondsRealtime(0.5f);

        animCanvas.SetBool("firstAppear", false);
        // Both closing bools are cleared only after a further 0.5 s, and only then is the wait
        // flag released.
        animCanvas.SetBool("lastDisappear", false);

        gmTmp.waitForEquipedItems = false;

    }



    void CalculateItemsEquiped()
    {
        int currentValue;

        // Item numbers 1 through 8 are checked and added in ascending order; the list is not
        // cleared first, so any entries it already holds are kept.
        for (int i = 1; i < 9; i++)
        {
            currentValue = PlayerPrefs.GetInt("Item" + i.ToString() + "Equiped");

            if(currentValue != 0)
            {
                itemsEquiped.Add(i);
            }
        }
    }



}
