/*
 * Spins an object in world space while its linked BarrierMove is moving, multiplying by move.Num
 * so the spin reverses whenever the barrier turns around. _instance refers to whichever instance
 * ran Awake last.
 */
using UnityEngine;

public class BarrierRotate : MonoBehaviour
{
    public static BarrierRotate _instance;
    public RotateType rotate;
    public float RotateSpeed;
    public BarrierMove move;
    // Start is called before the first frame update
    private void Awake()
    {
        _instance = this;
    }
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        if (move.IsMove)
        {
            switch (rotate)
            {
                case RotateType.Front_Back:
                    transform.Rotate(Vector3.left * move.Num * RotateSpeed * Time.deltaTime, Space.World);
                    break;
                case RotateType.Left_Right:
                    transform.Rotate(Vector3.back * move.Num * RotateSpeed * Time.deltaTime, Space.World);
                    break;
            }
        }

    }


}
