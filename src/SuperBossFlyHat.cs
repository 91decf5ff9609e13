/*
 * Every frame keeps the object's x and y but pins its z 45 units ahead of the player model.
 */
using UnityEngine;

public class SuperBossFlyHat : MonoBehaviour
{   
    void Start()
    {

    }

    void Update()
    {
        this.transform.position = new Vector3(this.transform.position.x,
            this.transform.position.y,
            GameManager._instance.PLayerModle.transform.position.z + 45);
    }
}
