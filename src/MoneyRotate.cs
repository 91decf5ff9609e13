using UnityEngine;

public class MoneyRotate : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
            

    }

    // Update is called once per frame
    void Update()
    {
        // One full turn per second around the up axis, independent of frame rate.
        transform.Rotate(Vector3.up * 360 * Time.deltaTime);
    }
}
