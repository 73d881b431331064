using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The mini-game's scroll: shows, one after another, the symbols to find on the circle. Its
/// symbol's appear animation (SymbolBehaviour) plays this object's sound and, once played, starts
/// the mini-game's time.
/// </summary>
public class ScrollLayerManager : MonoBehaviour
{
    public bool startTime;
    public GameObject symbol;
    [Header("Symbols Variables")]
    public List<GameObject> symbolKeyList;
    int currentSymbol;

    void Start()
    {
        ShowSymbol();
    }

    /// <summary>
    /// True when the pressed symbol is the one on the scroll; the scroll then goes on to the next.
    /// </summary>
    public bool CheckSymbol(GameObject pressedSymbol)
    {
        if (pressedSymbol.GetComponent<Image>().sprite != symbolKeyList[currentSymbol].GetComponent<Image>().sprite)
        {
            return false;
        }

        currentSymbol++;
        if (!AllSymbolsFound())
        {
            ShowSymbol();
        }
        return true;
    }

    public bool AllSymbolsFound()
    {
        return currentSymbol >= symbolKeyList.Count;
    }

    void ShowSymbol()
    {
        symbol.GetComponent<Image>().sprite = symbolKeyList[currentSymbol].GetComponent<Image>().sprite;
        symbol.GetComponent<Animator>().SetTrigger("Appear");
    }
}
