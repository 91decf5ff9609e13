using UnityEngine;

public class SBDeff : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // The marker shows only while the boss flag is off and the player's skill model is named
        // body_mod_37; otherwise it is hidden every frame.
        if (!CarMove._instance.isBossBired && GameManager._instance.playerskillMan.name == "body_mod_37" )
        {
            // Example: a car at local z 2 puts this marker at z 20, five times the car's depth
            // plus 10.
            float setZ = GameManager._instance.CarMoveObj.transform.localPosition.z * 5 + 10;
            transform.localPosition = new Vector3(GameManager._instance.CarMoveObj.transform.localPosition.x, 0.2f, setZ);
            transform.gameObject.SetActive(true);
        }
        else
        {
            transform.gameObject.SetActive(false);
        }
    }
}
