using UnityEngine;
#if false // duplicates enum BoomType in BoomType.cs (that copy is built)
public enum BoomType
{
    Green,//绿色
    Money,//超级球爆炸造成的障碍物爆炸给钱
    Blick,//闪光
}
#endif
public class Boom : MonoBehaviour
{
    public BoomType boomtype;
    public float power;        //爆炸力
    public float radius;       //爆炸半径
    public GameObject[] objs; //超级球的三个子特效
    float times;
    /// <summary>
    /// Runs only once, in Awake, so the push happens on first activation and not when the object is
    /// re-enabled.
    /// </summary>
    private void Awake()
    {
        switch (boomtype)
        {
            case BoomType.Green:
                {
                    Vector3 center = transform.position;
                    //获取Layer为BoomResidual的障碍物集合
                    Collider[] colliders = Physics.OverlapSphere(center, radius, LayerMask.GetMask("BoomResidual"));
                    foreach (Collider obj in colliders)
                    {
                        if (obj.transform.gameObject.tag == "Enemy")
                        {
                            // Enemy bodies become kinematic, so explosion force does not move
                            // them.
                            obj.transform.GetComponent<Rigidbody>().isKinematic = true; ;
                        }
                        if (obj.GetComponent<Rigidbody>())
                        {
                            // Upward modifier 1 gives only a slight lift; only colliders on
                            // the BoomResidual layer are pushed.
                            obj.GetComponent<Rigidbody>().AddExplosionForce(power, center, radius, 1f);
                        }
                    }
                }
                break;
            case BoomType.Money:
                {
                    Vector3 center = transform.position;
                    //获取Layer为MoneyLib的障碍物集合
                    Collider[] colliders = Physics.OverlapSphere(center, radius, LayerMask.GetMask("MoneyLib"));
                    foreach (Collider obj in colliders)
                    {

                        if (obj.GetComponent<Rigidbody>())
                        {

                            obj.GetComponent<Rigidbody>().AddExplosionForce(power, center, radius, 1f);
                        }

                    }
                }
                break;
        }
    }
    void Start()
    {
    }
    void Update()
    {
        switch (boomtype)
        {
            case BoomType.Blick:
                {
                    times += Time.deltaTime;
                    // Blick hides itself after more than 3 s only when Test.type is test (the
                    // mode the game runs in). The timer resets, so a reused object counts again
                    // from zero.
                    if (Test._instance.type == GameType.test&& times > 3f)
                    {
                        gameObject.SetActive(false);
                        times = 0;
                    }
                }

                break;
        }
    }

}
