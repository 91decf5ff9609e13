using UnityEngine;

public class BollYinYing : MonoBehaviour
{
    public GameObject target;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if (target)
        {
            // Height is fixed at 0.3 so the shadow stays on the ground under a target at any
            // height.
            transform.position = new Vector3(target.transform.position.x, +0.3f, target.transform.position.z);
        }
    }
}
