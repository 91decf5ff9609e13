using UnityEngine;

/// <summary>
/// Holds power and radius values set in the inspector.
/// </summary>
public class EndBoom : MonoBehaviour {

    // Start is called before the first frame update
    public float power;
    public float radius;
    void Start () {
       
        }

    }
