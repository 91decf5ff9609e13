/*
 * Removes a dropped banana after the player has passed it, deactivating it once it is more than 10
 * units behind the player on z.
 */
using UnityEngine;

public class BossMonkeyBananaLib : MonoBehaviour
{
    Transform player;
    void Start()
    {
        FindPlayer();
    }

    void ReBack()
    {
        this.gameObject.SetActive(false);
    }

    void Update()
    {
        if (player != null)
        {
            if (transform.position.z < player.transform.position.z - 10)
            {
                ReBack();
            }
            return;
        }
        // Keeps searching every frame until a player exists.
        FindPlayer();


    }

    void FindPlayer()
    {
        if (player == null)
        {
            if (GameObject.Find("PLayerNow(Clone)") != null)
            {
                player = GameObject.Find("PLayerNow(Clone)").transform;
            }
        }
    }
}
