using UnityEngine;

public class PLaneRoatae : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // 720 degrees a second, two full turns a second around the vertical axis.
        transform.Rotate(Vector3.up * 720 * Time.deltaTime);   
    }
}
