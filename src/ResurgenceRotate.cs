using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Spins the icon around its local z axis each frame.
/// </summary>
public class ResurgenceRotate : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Scaled by deltaTime so it turns 65 degrees per second whatever the frame rate.
        this.transform.Rotate(Vector3.forward * 65 * Time.deltaTime);
    }
}
