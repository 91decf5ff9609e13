/*
 * Moves a barrier back and forth once the player clone is within StartGearDic, reversing Num when
 * the Parent's local x leaves the range StartDic - LeftDic to StartDic + RightDic. BarrierRotate
 * reads Num and IsMove so it can spin in step.
 */
using UnityEngine;

public class BarrierMove : MonoBehaviour
{
    public BarrierTypes barrierTypes;
    public float MoveSpeed;
    float agent;
    [Header("向左移多少")]
    public float LeftDic;
    [Header("向右移多少")]
    public float RightDic;
    public GameObject Parent;
    float StartDic;
    public GameObject PLayerTarget;
    [Header("启动齿轮的距离")]
    public float StartGearDic;
    public int Num = 1;//运算偏移方向，-1为左移动   1为右移动
    public bool IsMove = false;
    // Start is called before the first frame update
    void Start()
    {
        StartDic = Parent.transform.localPosition.x;
    }

    // Update is called once per frame
    void Update()
    {
        if (GameObject.Find("PLayerNow(Clone)") != null)
        {
            PLayerTarget = GameObject.Find("PLayerNow(Clone)");
            if (Vector3.Distance(gameObject.transform.position, PLayerTarget.transform.position) < StartGearDic)
            {
                // Nothing sets IsMove back to false, so the barrier keeps moving after the player
                // leaves the range.
                IsMove = true;
            }
        }
        if (IsMove)
        {
            switch (barrierTypes)
            {
                case BarrierTypes.gear:
                    // gear moves along its local forward axis and broad along its local right
                    // axis; any other type does not move.
                    transform.Translate(Vector3.forward * Num * MoveSpeed * Time.deltaTime);
                    break;
                case BarrierTypes.broad:
                    transform.Translate(Vector3.right * Num * MoveSpeed * Time.deltaTime);
                    break;
            }
            // Example: with StartDic 0, LeftDic 2 and RightDic 3, Num becomes -1 once x passes 3
            // and becomes 1 again below -2.
            if (Parent.transform.localPosition.x < (StartDic - LeftDic))
            {
                Num = 1;
            }
            if (Parent.transform.localPosition.x > (StartDic + RightDic))
            {
                Num = -1;
            }


        }
    }
}
