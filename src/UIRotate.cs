using UnityEngine;

/// <summary>
/// Spins the object about its Z axis every frame at a fixed rate, in the direction picked by
/// rotates.
/// </summary>
public class UIRotate : MonoBehaviour {

    public RotateTypes rotates;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
        switch (rotates)
        {
            case RotateTypes.Ni:
                // 90 degrees per second, positive about Z.
                transform.Rotate(Vector3.forward * Time.deltaTime * 90);
                break;
            case RotateTypes.Shun:
                // 120 degrees per second, negative about Z.
                transform.Rotate(Vector3.forward * Time.deltaTime * (-120));
                break;
            default:break;
        }
	}
}
