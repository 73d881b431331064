using UnityEngine;

public class TouchEffectPrefabControl : MonoBehaviour {

    public TouchEffectCanvasControl fatherCanvas;

    // Start is called before the first frame update
    void Start() {

    }

    // Update is called once per frame
    void Update() {

    }

    public void DestroyGameObject() {
        // Always removes the oldest entry rather than this object. The count stays right, but the
        // list only matches the live objects if effects are destroyed in the order they were
        // created.
        fatherCanvas.allInstantiatedObject.RemoveAt(0);
        Destroy(this.gameObject);
    }

    public void SetTouchEffectCanvasControl(TouchEffectCanvasControl canvas) {
        fatherCanvas = canvas;
    }

    public void ChangePosition(Vector2 pos) {
        this.gameObject.transform.position = pos;
    }
}
