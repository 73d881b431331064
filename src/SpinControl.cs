using UnityEngine;

public class SpinControl : MonoBehaviour
{

    public float speedRotation;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {

        // Scaled by deltaTime, so speedRotation is degrees per second.
        this.gameObject.transform.Rotate(new Vector3(0f, 0f, speedRotation * Time.deltaTime));

    }

}
