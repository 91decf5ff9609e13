using UnityEngine;

public class MissileRotate : MonoBehaviour
{
    public bool isRotate;
    public float RotateSpeed;
    public bool isRun;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // Turning is frame-rate independent: RotateSpeed is degrees per second about -Z, for
        // example 90 gives a quarter turn per second.
        if (isRotate)
        {
            transform.Rotate(Vector3.back * RotateSpeed * Time.deltaTime);
        }
    }
}
