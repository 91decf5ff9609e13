/*
 * A trigger on the hammer steers HammerRound: the left marker sets its direction to 1, the right
 * marker sets it to -1, and any Bullet that touches the hammer is deactivated.
 */
using UnityEngine;

public class Hammer : MonoBehaviour
{
    private void Start()
    {

    }

    void Update()
    {


    }

    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "HammerLeftRound")
        {
            HammerRound._instance.num = 1;
        
        }
        if (other.tag == "HammerRightRound")
        {
            HammerRound._instance.num = -1;

        }
        if (other.tag == "Bullet")
        {
            other.gameObject.SetActive(false);
        }
    }

}
