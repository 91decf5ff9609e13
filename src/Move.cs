using UnityEngine;
using Sirenix.OdinInspector;

public class Move : MonoBehaviour
{
    public GameObject boll;
    // Start is called before the first frame update
    void Start()
    {

        

    }

    // Update is called once per frame
    void Update()
    {
        
    }


    /// <summary>
    /// Odin shows this as an inspector button for spawning a test ball by hand.
    /// </summary>
    [Button]
    public void CreatBoll()
    {
        GameObject b = Instantiate(boll);

        b.transform.position = new Vector3(0, 10, 10);

        // It needs a Rigidbody on the prefab, or this call fails.
        b.transform.GetComponent<Rigidbody>().velocity = Vector3.forward * 40;


    }
}
