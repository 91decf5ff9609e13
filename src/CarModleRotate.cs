using UnityEngine;

public class CarModleRotate : MonoBehaviour
{
    public float RotateSpeed;
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // Scaling by deltaTime makes RotateSpeed degrees per second around world up, independent
        // of frame rate.
        transform.Rotate(Vector3.up, RotateSpeed * Time.deltaTime);
    }
}
