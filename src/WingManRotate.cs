/*
 * Orbits its object around WingWanManager.RotateTarget once the parent WingMan is a RotateMove
 * wingman that has arrived, and from then on stops the parent following the player.
 */
using UnityEngine;

public class WingManRotate : MonoBehaviour
{
    public int num;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

        if (transform.parent.GetComponent<WingMan>().MoveType == WingmanMoveType.RotateMove
            && transform.parent.GetComponent<WingMan>().isArriveMove)
        {
            WingMan_rotateAround();
            transform.parent.GetComponent<WingMan>().isFollowPLayer = false;
        }
    }

    public void WingMan_rotateAround()
    {
        if (num == 1)
        {
            // Turns 7 degrees a frame around world up, only while num is 1, then resets the local
            // rotation.
            transform.RotateAround(WingWanManager._instance.RotateTarget.transform.position, Vector3.up, 7f);
            transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 0));
        }
    }
}
