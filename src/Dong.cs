using UnityEngine;

public class Dong : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // This runs only while the object is active, so it cannot switch itself back on.
        gameObject.SetActive(true);
    }
}
