/*
 * A scene component that holds tuning values for bullets, player movement and skill durations, and
 * exposes itself as the static _instance set in Awake. Every frame, Update reads the current skill
 * of GameManager._instance.playerskill. For each skill that has a duration field, it copies the
 * selected character's powertime from DataCtrl into that field, overwriting whatever the Inspector
 * set. Skills without such a field, such as None, EnergyUp, ScoreUp and MoneyUp, leave the fields
 * alone, and SiBaDa sets sibada back to 3.
 */
using UnityEngine;

public class Test : MonoBehaviour
{
    [Header("选择测试还是正式")]
     public GameType type;
   /// <summary>
   /// Set in Awake; if several Test components exist, the last one to wake becomes the shared
   /// instance.
   /// </summary>
   public static Test _instance;
    [Header("子弹抛力移动速度")]
    public float BulletSpeed;

    [Header("子弹的消失时间")]
    public float BulletDestroyTime;

    [Header("生成子弹的密集度")]
    ///<summary>
    ///在多少米距离生成子弹
    ///</summary>
    public float BulletInstance;

    [Header("玩家移动速度")]
    public float PLayerMoveSpeed;

    [Header("玩家向前滑动范围")]
    public float PLayUpDic;
    [Header("玩家向后滑动范围")]

    public float PLayDownDic;

    /// <summary>
    /// The default of 2 is only a starting value: while Sprint is the current skill, Update
    /// replaces it every frame with the character's powertime.
    /// </summary>
    [Header("玩家触发强袭冲刺的时间")]
    public float SprintSpeedTime=2;

    [Header("玩家冲刺结束后无敌的时间")]
    public float SprintInvionMoveTime;


    [Header("玩家触发冲刺效果的倍数")]
    public float SprintCarMoveSpeed;

    [Header("子弹变大的时间")]
    public float BulletlargenTime;

    [Header("三倍子弹持续时间")]
    public float ThreeBulletTime;

    [Header("定义速射子弹时间")]
    public float ReturnRapidFireTime;

    [Header("定义闪现技能时间")]
    public float FlashBeforeOneTime;
    [Header("定义闪现无敌时间")]
    public float FlashBeforeOneInvTime= 2;
    [Header("定义闪现距离")]
    public float FlashBeforeOneInvDistance=100;
    [Header("念动力持续时间")]
    public float PsyesisTime;

    [Header("定义湮灭摧毁的时间")]
    public float AnnihilateTime;

    [Header("定义散射子弹的时间")]
    public float ScatteringFireTime;

    [Header("定义攻击力（数值关卡扣除得血量）")]
    public float BulletAttack;

    [Header("定义人物血量")]
    public float PlayerHP;

    /// <summary>
    /// sibada starts at 3, and Update sets it back to 3 whenever SiBaDa is the current skill, so an
    /// Inspector change does not last while that skill is active.
    /// </summary>
    [Header("斯巴达发射几个大颗（一秒一颗）")]
    public float sibada=3;

    public float LJ_ManBulletSpeed;
    public float LJ_ManBulletDestroy;
    public float LJ_ManBulletInstance;
    private void Awake()
    {
        _instance = this;    }

    // Start is called before the first frame update
    void Start()
    {
       

    }

    // Update is called once per frame
    void Update()
    {
       
        
        // Update does nothing until the game manager has a player skill object.
        if (GameManager._instance.playerskill != null)
        {
            switch (GameManager._instance.playerskill.CurrentSkill)
            {
                case SkillType.None:

                    break;
                case SkillType.Sprint:
                    // The character is looked up in CharacterLists with
                    // DataCtrl.Instance.SelectedCharacter; if the selected entry has powertime 5,
                    // SprintSpeedTime becomes 5 for as long as Sprint stays current.
                    SprintSpeedTime = DataCtrl.Instance.CharacterLists[DataCtrl.Instance.SelectedCharacter].powertime;

                    break;
                case SkillType.BulletLargen:
                    BulletlargenTime = DataCtrl.Instance.CharacterLists[DataCtrl.Instance.SelectedCharacter].powertime;
                    break;
                case SkillType.ScatBullet:
                    ThreeBulletTime = DataCtrl.Instance.CharacterLists[DataCtrl.Instance.SelectedCharacter].powertime;
                    break;
                case SkillType.RapidFire:
                    ReturnRapidFireTime = DataCtrl.Instance.CharacterLists[DataCtrl.Instance.SelectedCharacter].powertime;

                    break;
                case SkillType.ScatteringFire:
                    ScatteringFireTime = DataCtrl.Instance.CharacterLists[DataCtrl.Instance.SelectedCharacter].powertime;
                    break;
                case SkillType.EnergyUp:

                    break;
                case SkillType.Psyesis:
                    PsyesisTime = DataCtrl.Instance.CharacterLists[DataCtrl.Instance.SelectedCharacter].powertime;
                    break;
                case SkillType.ScoreUp:

                    break;
                case SkillType.MoneyUp:

                    break;
                case SkillType.Annihilate:
                    AnnihilateTime = DataCtrl.Instance.CharacterLists[DataCtrl.Instance.SelectedCharacter].powertime;

                    break;
                case SkillType.flashBeforeOne:
                    // For this skill the character's powertime is written into the flash duration
                    // field.
                    FlashBeforeOneTime = DataCtrl.Instance.CharacterLists[DataCtrl.Instance.SelectedCharacter].powertime;
                    break;
                case SkillType.SiBaDa:
                    sibada = 3;

                    break;
                default:
                    break;
            }
        }
      
    }
}
