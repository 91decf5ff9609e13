using UnityEngine;

public class DiamadRoate : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Spins 250 degrees per second about local up, independent of frame rate.
        transform.Rotate(Vector3.up * 250 * Time.deltaTime);
    }
}
