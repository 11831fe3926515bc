using UnityEngine;

public class RotateObject : MonoBehaviour
{

    public Vector3 rotationAxes;
    public float speed = 2f;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // Uses deltaTime, so the spin stops while timeScale is 0.
        transform.Rotate(rotationAxes * Time.deltaTime * speed);
    }
}
