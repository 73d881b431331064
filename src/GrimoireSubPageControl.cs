using System.Collections.Generic;
using UnityEngine;

public class GrimoireSubPageControl : MonoBehaviour
{
    public List<GameObject> allGrimoireSubPages;
    public GameObject currentGameObject;
    public bool isSubSubPage;
    // Start is called before the first frame update
    void Start()
    {
        // Treats entry 0 as the page currently shown.
        currentGameObject = allGrimoireSubPages[0];
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    void OnEnable(){
        
    }

    /// <summary>
    /// Hides the page recorded as current, then shows and records the new one. page must index
    /// allGrimoireSubPages.
    /// </summary>
    public void ChangePage(int page)
    {
        currentGameObject.gameObject.SetActive(false);
        allGrimoireSubPages[page].gameObject.SetActive(true);
        currentGameObject = allGrimoireSubPages[page];

        
    }


    //Used when fire level story is opened, as these stories have two sub pages
    public void SaveCurrentPage(int page)
    {
        isSubSubPage = true;
        ChangePage(page);
    }

    public void FirstChangePage(int page)
    {
        // Hides entry 1 rather than the recorded page, then shows page and records it as current.
        currentGameObject = allGrimoireSubPages[1];
        currentGameObject.gameObject.SetActive(false);
        allGrimoireSubPages[page].gameObject.SetActive(true);
        currentGameObject = allGrimoireSubPages[page];

        
    }
    
}
