/*
 * Shows and hides one assigned container object, which starts hidden when Start runs; the two
 * public methods switch it on or off.
 */
using UnityEngine;
using UnityEngine.UI;

public class OptionsButtonControl : MonoBehaviour
{
    public GameObject optionsContainer;

    private void Start()
    {
        optionsContainer.SetActive(false);
    }
    // Update is called once per frame
    void Update()
    {

    }

    public void AppearGameObject()
    {
        optionsContainer.SetActive(true);
    }

    public void DisappearGameObject()
    {
        optionsContainer.SetActive(false);
    }
}
