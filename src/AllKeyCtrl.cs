/// <summary>
/// Holds the string keys for the game's stored values as public static fields, and each string is
/// identical to its field name. The keys fall into groups: user level, first-run flag, money and
/// earning counters; nine progress counters, each with a matching ClassNow key; nine task keys
/// numbered 0 through 8; and keys for the selected character, gun and animation, their unlocks,
/// display flags and unlocks by watching an ad (six for characters, three for animations, one for
/// guns). The fields are neither const nor readonly, so any code can reassign one at run time, and
/// every later reader then gets the new string.
/// </summary>
public class AllKeyCtrl
{
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
    public static string User_Level_Key = "User_Level_Key";
    public static string User_IsFirest_Key = "User_IsFirest_Key";
    public static string User_MoneyNum_Key = "User_MoneyNum_Key";
    public static string User_BatteryMoneyNum_Key = "User_BatteryMoneyNum_Key";
    public static string User_BtnEarnNum_Key = "User_BtnEarnNum_Key";
    public static string Finish_LevelNum_Key = "Finish_LevelNum_Key";
    public static string NoFinish_LevelNum_Key = "NoFinish_LevelNum_Key";
    public static string Break_HP_BarrierNum_Key = "Break_HP_BarrierNum_Key";
    public static string Break_BarrierNum_Key = "Break_BarrierNum_Key";
    public static string Break_BoomNum_Key = "Break_BoomNum_Key";
    public static string Unlock_GunNum_Key = "Unlock_GunNum_Key";
    public static string Unlock_ActionNum_Key = "Unlock_ActionNum_Key";
    public static string All_LoginNum_Key = "All_LoginNum_Key";
    public static string Unlock_ManNum_Key = "Unlock_ManNum_Key";
    public static string Finish_Level_ClassNow_Key = "Finish_Level_ClassNow_Key";
    public static string NoFinish_Level_ClassNow_Key = "NoFinish_Level_ClassNow_Key";
    public static string Break_HP_Barrier_ClassNow_Key = "Break_HP_Barrier_ClassNow_Key";
    public static string Break_Barrier_ClassNow_Key = "Break_Barrier_ClassNow_Key";
    public static string Break_Boom_ClassNow_Key = "Break_Boom_ClassNow_Key";
    public static string Unlock_Gun_ClassNow_Key = "Unlock_Gun_ClassNow_Key";
    public static string Unlock_Man_ClassNow_Key = "Unlock_Man_ClassNow_Key";
    public static string Unlock_Action_ClassNow_Key = "Unlock_Action_ClassNow_Key";
    public static string All_Login_ClassNow_Key = "All_Login_ClassNow_Key";

    public static string TaskType_0_Key = "TaskType_0_Key";
    public static string TaskType_1_Key = "TaskType_1_Key";
    public static string TaskType_2_Key = "TaskType_2_Key";
    public static string TaskType_3_Key = "TaskType_3_Key";
    public static string TaskType_4_Key = "TaskType_4_Key";
    public static string TaskType_5_Key = "TaskType_5_Key";
    public static string TaskType_6_Key = "TaskType_6_Key";
    public static string TaskType_7_Key = "TaskType_7_Key";
    public static string TaskType_8_Key = "TaskType_8_Key";


    public static string ManValue_Key = "ManValue_Key"; //主角的敏捷值
    public static string GunValue_Key = "GunValue_Key";//男主角的枪的攻击值
    public static string Animator_Key = "Animator_Key";//主角动画
    public static string ManUnlock_Key = "ManUnlock_Key";//已解锁的主角，男女主角都需要存储
    public static string AnimatorUnlock_Key = "AnimatorUnlock_Key";//已解锁的动画
    public static string GunUnlock_Key = "GunUnlock_Key";//已解锁的枪
    public static string IsFirstChose = "IsFirstChose";//是否是第一次玩
    public static string ShowManGet_Key = "ShowManGet_Key";//是否展示已获得的主角
    public static string ShowAnimatorGet_Key = "ShowAnimatorGet_Key";//是否展示已获得的动画
    public static string ShowGunGet_Key = "ShowGunGet_Key";//是否展示已获得的枪
    public static string ManAdc_Key_1 = "ManAdc_Key_1";//观看广告主角解锁
    public static string ManAdc_Key_2 = "ManAdc_Key_2";//观看广告主角解锁
    public static string ManAdc_Key_3 = "ManAdc_Key_3";//观看广告主角解锁
    public static string ManAdc_Key_4 = "ManAdc_Key_4";
    public static string ManAdc_Key_5 = "ManAdc_Key_5";
    public static string ManAdc_Key_6 = "ManAdc_Key_6";
    public static string AnimatorAdc_Key_1 = "AnimatorAdc_Key_1";//观看广告动画解锁
    public static string AnimatorAdc_Key_2 = "AnimatorAdc_Key_2";
    public static string AnimatorAdc_Key_3 = "AnimatorAdc_Key_3";
    public static string GunAdc_Key_1 = "GunAdc_Key_1";//观看广告枪解锁


}
