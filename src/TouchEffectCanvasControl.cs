/*
 * Spawns a touch effect wherever the mouse or a touch is released over this canvas, with at most
 * maxInstantiatedObject effects alive at once. Each effect is handed this component so that, when
 * it destroys itself, it removes the oldest list entry and frees a slot.
 */
using System.Collections.Generic;
using UnityEngine;

public class TouchEffectCanvasControl : MonoBehaviour {

    public GameObject objectToCreate;
    public GameObject currentObject;
    public List<GameObject> allInstantiatedObject;
    public int maxInstantiatedObject;

    // Start is called before the first frame update
    void Start() {

    }

    // Update is called once per frame
    void Update() {

        if (allInstantiatedObject.Count < maxInstantiatedObject && Input.GetMouseButtonUp(0)) {
            // mousePosition is in screen pixels; its z value is dropped in the conversion to
            // Vector2.
            InstantiateObject(Input.mousePosition);
        }
    }

    public void InstantiateObject(Vector2 pos) {
        currentObject = Instantiate(objectToCreate, pos, this.transform.rotation);
        allInstantiatedObject.Add(currentObject);

        currentObject.GetComponent<RectTransform>().SetParent(this.gameObject.transform);
        currentObject.GetComponent<TouchEffectPrefabControl>().ChangePosition(pos);
        currentObject.GetComponent<TouchEffectPrefabControl>().SetTouchEffectCanvasControl(this.gameObject.GetComponent<TouchEffectCanvasControl>());
    }
}
