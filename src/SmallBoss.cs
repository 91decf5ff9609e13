using UnityEngine;

public class SmallBoss : MonoBehaviour
{
    public GameObject player;
    // Start is called before the first frame update
    void Start()
    {
        // This is found by name once; if the player spawns later, the boss stays idle.
        player = GameObject.Find("PLayerNow(Clone)");
    }

    // Update is called once per frame
    void Update()
    {
        if (player)
        {
            transform.GetChild(0).transform.Rotate(Vector3.forward * 720 * Time.deltaTime);   

            // Only z is set each frame, so the boss stays 83 units ahead and keeps its own x and
            // y.
            transform.position = new Vector3(transform.position.x, transform.position.y, player.transform.position.z + 83f);
        }
       
    }
}
