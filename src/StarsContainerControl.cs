/*
 * Shows the first stars given to FillStars: on the map they fill at once; elsewhere star i appears
 * after 0.5 × i seconds, the victory text at 2 s and its effect half a second later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class StarsContainerControl : MonoBehaviour
{
    public StarControl[] allStars;
    public int starsToFill;

    public GameObject victoryText;
    public GameObject victoryTextEffect;

    public bool thisIsMap;

    // Start is called before the first frame update
    void Start()
    {
        // Only off the map are the victory objects hidden until AppearWinText shows them.
        if (!thisIsMap)
        {
            victoryText.SetActive(false);
            victoryTextEffect.SetActive(false);
        }
    }

    void Update()
    {
    }

    public void FillStars(int stars)
    {
        starsToFill = stars;

        for (int i = 0; i < starsToFill; i++)
        {
            if (!thisIsMap)
            {
                StartCoroutine(AppearStars(i));
            }
            else
            {
                allStars[i].FillStar();
            }
        }

        if (!thisIsMap)
        {
            StartCoroutine(AppearWinText());
        }
    }

    IEnumerator AppearStars(int starToAppear)
    {
        // Real-time waits still run while Time.timeScale is 0; star 2 appears after 1 s.
        yield return new WaitForSecondsRealtime(0.5f * starToAppear);
        allStars[starToAppear].Appear();
    }

    IEnumerator AppearWinText()
    {
        yield return new WaitForSecondsRealtime(0.5f * 4);
        victoryText.SetActive(true);
        yield return new WaitForSecondsRealtime(0.5f);
        victoryTextEffect.SetActive(true);
    }
}
