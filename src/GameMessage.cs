using UnityEngine;

public class GameMessage : MonoBehaviour
{
    public static GameMessage _instance;

    public int Levelid;
    //完成的关卡
    public int Finish_LevelNum;
    //未完成的关卡
    public int NoFinish_LevelNum;
    //小石头破碎数量
    public int Break_HP_BarrierNum;
    //大石头破碎数量
    public int Break_BarrierNum;
    //炸弹爆破数量
    public int Break_BoomNum;
    //炮台解锁数量
    public int Unlock_GunNum;
    //人物解锁数量
    public int Unlock_ManNum;
    //动作冲锋次数
    public int Unlock_ActionNum;
    //登录次数
    public int All_LoginNum;
    //模型皮肤解锁
    public int ManValue;
    public int GunValue;
    void Awake()
    {
        // Only the first copy is kept as _instance; a later copy loaded with a scene is removed.
        if (_instance != null && _instance != this)
        {
            Destroy(this.gameObject);
            return;
        }
        _instance = this;
    }

    // Start is called before the first frame update
    void Start()
    {
        // Called in Start, not Awake, so the object survives scene loads only once its first frame
        // has begun.
        DontDestroyOnLoad(this.gameObject);
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
