/*
 * Spins the second child at 720 degrees per second and tilts the object toward its sideways
 * motion. It compares this frame's x with the last frame's x, then eases toward a 15 degree roll
 * left, a 15 degree roll right, or level, always facing 180 degrees.
 */
using UnityEngine;

public class HelicopterAnimationController : MonoBehaviour
{
    float preX;//记录前一个x轴

    float LeftRightRoateAngle = 15f;
    float LeftRightRoateAngleSpeed = 3f;

    // Start is called before the first frame update
    void Start()
    {
        // Seeds the previous x so the first frame sees no sideways move.
        preX = transform.position.x;
    }

    // Update is called once per frame
    void Update()
    {
        //螺旋桨
        transform.GetChild(1).localRotation *= Quaternion.Euler(0, 720 * Time.deltaTime, 0);


        //左右旋转
        if (transform.position.x - preX < 0 && transform.localRotation.z > -LeftRightRoateAngle)
        {
            // The blend factor is the frame time times 3. At 60 fps that is 0.05, so each frame
            // closes about 5% of the remaining gap.
            transform.localRotation = Quaternion.Lerp(transform.rotation, Quaternion.Euler(0f, 180f, -LeftRightRoateAngle),
            Time.deltaTime * LeftRightRoateAngleSpeed);//往左
        }
        else if (transform.position.x - preX > 0 && transform.localRotation.z < LeftRightRoateAngle)
        {
            transform.localRotation = Quaternion.Lerp(transform.rotation, Quaternion.Euler(0f, 180f, LeftRightRoateAngle),
            Time.deltaTime * LeftRightRoateAngleSpeed);//往右
        }
        else
        {
            transform.localRotation = Quaternion.Lerp(transform.rotation, Quaternion.Euler(0f, 180f,0),
            Time.deltaTime * LeftRightRoateAngleSpeed);//不动
        }
        // Saved after steering, so the next frame compares against a single frame's movement.
        preX = transform.position.x;
    }
}
