using UnityEngine;

public class ManBoomUp : MonoBehaviour
{
    public static ManBoomUp _instance;
    public float power;
    public float radius;

    void Awake()
    {
        _instance = this;
    }

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void GameOverMenFly()
    {
        Vector3 originPos = transform.position; // obj位置
        int highYCollider = LayerMask.GetMask("cubes");  // 层级 
        // Only Rigidbodies on the "cubes" layer within the radius get pushed.
        Collider[] list = Physics.OverlapSphere(originPos, radius, highYCollider); // 球体碰撞到游戏物体的方法
        foreach (Collider item in list)
        {
            if (item.GetComponent<Rigidbody>())
            {
                // An upwards modifier of 10 places the blast point 10 units lower, which throws
                // the cubes upward.
                item.GetComponent<Rigidbody>().AddExplosionForce(power, originPos, radius, 10);          // 添加力的方法      
            }
        }
    }


}
