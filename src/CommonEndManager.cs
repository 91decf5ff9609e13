/*
 * End-of-level results panel that rolls its score counters up and keeps the saved best total.
 * Start captures DataCtrl's PassLVrecord as the base for the running total. ShowScore chains
 * DOTween stages that move float fields toward the level results, then the multiplied level score,
 * then the running total, and finally shows the first button. Update runs each frame: it turns
 * those floats into truncated text, recomputes ShowBuDuan, picks the evaluation sprite, drives the
 * progress slider and the Legend-mode percent text, and saves a new best total.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;


public class CommonEndManager : MonoBehaviour
{
    #region 常规关卡柸阀面板逻辑
    /// <summary>
    /// Set in Awake. Update reads buduanfenshu through it, which is this object's own value when
    /// only one panel exists.
    /// </summary>
    public static CommonEndManager _instance;

    [Header("击飞砖块数量文本框")]
    public Text BlowUpCubeText;
    [Header("获取金币个数文本框")]
    public Text GetMoneyText;
    [Header("释放大招击飞多少砖块的文本框")]
    public Text UseSkillText;
    [Header("获取宝箱加的分数文本框")]
    public Text BoxAddText;
    [Header("连续通关次数文本框")]
    public Text ContinuousLVText;
    [Header("单局总分")]
    public Text CurrentLVText;
    [Header("累计分数")]
    public Text BuDuanLVText;
    [Header("总分数")]
    public Text SumLVText;
    [Header("评价文本")]
    public Image Evaluate;
    [Header("三个星星")]
    public GameObject[] AllStar;
    [Header("金币文本")]
    public Text Money;
    [Header("钻石文本")]
    public Text ZuanShi;
    [Header("定义所有描述信息")]
    public Sprite[] AllPingJia;
    [Header("定义最高分")]
    public GameObject NewScore;
    /// <summary>
    /// The PassLVrecord value captured in Start. Update adds this level's multiplied score to it to
    /// get ShowBuDuan.
    /// </summary>
    public int buduanfenshu;
    /// <summary>
    /// Recomputed every frame in Update. It is the end value of the last ShowScore tween and the
    /// value compared with the saved best total.
    /// </summary>
    public int ShowBuDuan;
    private void Awake()
    {
        _instance = this;
    }
    // Start is called before the first frame update
    void Start()
    {
        // Both are read once, so the running total builds on the record as it stood at Start.
        // LastMaxScore later tweens up from that same value.
        buduanfenshu = DataCtrl.Instance.PassLVrecord;
        LastMaxScore = DataCtrl.Instance.PassLVrecord;

    }
    #region 滚动UI计算
    //抵达分数
    //分数击飞砖块 1分
    public float BlowUpCubeCount = 0;
    //获取宝箱 n倍砖块数
    public float GetBoxCount = 0;
    //获取砖块 1倍砖块数
    public float GetMoney = 0;
    //释放大招击飞多少砖块
    public float UseSkillBlowUpCount = 0;
    //单局总分
    public float CurrentLvCount = 0;
    //历史最高分
    public float LastMaxScore = 0;
    /// <summary>
    /// Each ShowScore stage lasts this long. The four first-stage tweens start together with this
    /// same duration, so they end at about the same moment.
    /// </summary>
    public float AniTime = 0.5f;//ui展示时间  /单位秒

    /// <summary>
    /// Stage one's end values are read at the call, so UIManager's counts and the level's score
    /// should be final by then. Update writes the text, which makes the counters visibly roll.
    /// </summary>
    public void ShowScore()
    {
        //第一步将金币个数文本 要变成
        DOTween.To(() => this.BlowUpCubeCount, x => this.BlowUpCubeCount = x, UIManager._instance.DropEnemyCount, AniTime);
        // LevelNum is 1-based: level 1 reads StageList[0]. LevelNum must therefore be at least 1
        // and no larger than the list's count.
        DOTween.To(() => this.GetBoxCount, x => this.GetBoxCount = x, InitData.stageData.StageList[UIManager._instance.LevelNum - 1].score_box, AniTime);
        DOTween.To(() => this.GetMoney, x => this.GetMoney = x, UIManager._instance.DropCubeNum, AniTime);
        // Only this tween carries the continuation. Because all four tweens have equal length,
        // stage two starts once every counter has finished.
        DOTween.To(() => this.UseSkillBlowUpCount, x => this.UseSkillBlowUpCount = x, UIManager._instance.UseSkillDropEnemyCount, AniTime).OnComplete(() =>
           {
               //第二步 让通关的2个文本框展示
               LXPasslv.gameObject.SetActive(true);
               NowLvScore.gameObject.SetActive(true);
               // The same formula as ShowBuDuan's level part. For example, a level score of 500
               // with ContinuousPassLV = 3 gives (int)(500 × 1.728) = 864.
               DOTween.To(() => this.CurrentLvCount, x => this.CurrentLvCount = x, (int)(CarMove._instance.CurrentLvScore * Mathf.Pow(1.2f, DataCtrl.Instance.ContinuousPassLV)), AniTime)
           .OnComplete(() =>
           {
               //第三步  本局总分 变成累计总分
               LjScoreUI.gameObject.SetActive(true);

               // Enabling the Animator plays the evaluation animation alongside the running-total
               // tween.
               this.ShowEvaluate.transform.GetComponent<Animator>().enabled = true;
               //评价动画结束计算 + 累计动画展示
               DOTween.To(() => this.LastMaxScore, x => this.LastMaxScore = x, ShowBuDuan, AniTime).OnComplete(() =>
               {
                   //累计分数变化  让按钮展示
                   StartCoroutine(ShowBtn());
               });

           });

           });
        ;
    }

    /// <summary>
    /// Waits 0.7 s of scaled time after the last tween, then activates only AllBtn[0].
    /// </summary>
    IEnumerator ShowBtn()
    {
        yield return new WaitForSeconds(0.7f);
        AllBtn[0].gameObject.SetActive(true);

    }


    #endregion
    #region   百分比测试
    [Header("定义死亡之后的进度（百分比）")]
    public Text CurrentPercent;
    [Header("定义进度条(人物走向)")]
    public Slider LevelSlider;
    [Header("数值关卡失败提示")]
    public GameObject ValueLoseText;
    /// <summary>
    /// The fraction of the route still left, tweened by showEndAnimator and read by Update for the
    /// percent text.
    /// </summary>
    private float Distance;
    public GameObject JinDuTiao;
    [Header("痞老板boss的叠加板子")]
    public GameObject BossdiejiaRoad;
    [Header("晒贼王 的拳头材质")]
    public Material BulletmATERIAL;
    public Image JianTou;
    /// <summary>
    /// Tweened toward CurrentDistances by ShowDistanceSlider, then mapped onto LevelSlider in
    /// Update.
    /// </summary>
    public float QianJinDistance;

    public void showEndAnimator()
    {
        // Tweens over three seconds to the remaining ratio rounded to two places; for example,
        // 0.3846 becomes 0.38.
        DOTween.To(() => this.Distance, x => this.Distance = x,(float)System.Math.Round(UIManager._instance.CurrentDistances / UIManager._instance.distances,2), 3.0f);
    }

    public void ShowDistanceSlider()
    {
        JianTou.SetNativeSize();
        DOTween.To(() => this.QianJinDistance, x => this.QianJinDistance = x, UIManager._instance.CurrentDistances, 1);
    }
    public GameObject[] AllBtn;
    #endregion

    public GameObject ShowEvaluate;//评价领取后消失的动画

    [Header("连续通关UI")]
    public GameObject LXPasslv;
    [Header("累计分数")]
    public GameObject LjScoreUI;
    [Header("本关得分")]
    public GameObject NowLvScore;
    [Header("积分倍率")]
    public Text ScorePower;
    // Update is called once per frame
    void Update()
    {
        // Resized every frame, so whichever sprite ShowManSkill set keeps its native size.
        SkillIcon.SetNativeSize();
        #region  进度条小人动画
        if (DataCtrl.Instance.CurrentMode == GameModeType.Legend)
        {
            this.JinDuTiao.SetActive(true);
        }
        else
        {
            this.JinDuTiao.SetActive(false);
        }
        JianTou.SetNativeSize();
        // The slider shows the part covered. With QianJinDistance at 30 and distances at 100, the
        // value is 1 - 0.3 = 0.7.
        LevelSlider.value = (1-QianJinDistance/UIManager._instance.distances);
        if(DataCtrl.Instance.CurrentMode==GameModeType.Legend)
        {//传奇模式
            //第一关boss的血条展示
            if (!CarMove._instance.isBossBired)
            {
                // CurrentDistances is the distance still to go, so the text shows only once more
                // than half the route is covered, e.g. at 0.38 left, 100 - 38 = 62 > 50.
                if ((100-System.Math.Round(UIManager._instance.CurrentDistances / UIManager._instance.distances,2)*100) > 50)
                {
                    CurrentPercent.gameObject.SetActive(true);
                    // Distance is the fraction left, tweened by showEndAnimator.
                    CurrentPercent.text = "还差" + (System.Math.Round(Distance,2)*100) + "%就到终点！";
                }
                else
                {
                    CurrentPercent.gameObject.SetActive(false);
                }

            }

            

            else
            {
                // Once the boss flag is set, the percent text stays hidden whatever the distance.
                CurrentPercent.gameObject.SetActive(false);
            }

        }




        #endregion
        #region 评价动画

        // Thresholds 800, 1500, 2500, 4000 and 6000 pick the sprite. For example, a record of 2000
        // is not below 1500 but is below 2500, so it gets AllPingJia[2]. At 999999999 or above, no
        // branch matches and the previous sprite stays.
        if (DataCtrl.Instance.PassLVrecord < 800)
            Evaluate.sprite = AllPingJia[0];
        else if (DataCtrl.Instance.PassLVrecord < 1500)
            Evaluate.sprite = AllPingJia[1];
        else if (DataCtrl.Instance.PassLVrecord < 2500)
            Evaluate.sprite = AllPingJia[2];
        else if (DataCtrl.Instance.PassLVrecord < 4000)
            Evaluate.sprite = AllPingJia[3];
        else if (DataCtrl.Instance.PassLVrecord < 6000)
            Evaluate.sprite = AllPingJia[4];
        else if (DataCtrl.Instance.PassLVrecord < 999999999)
            Evaluate.sprite = AllPingJia[5];
        #endregion
        // Base plus this level's score times 1.2 per consecutive pass. For example, base 1000,
        // level score 500 and 2 passes give 1000 + (int)(500 × 1.44) = 1720.
        ShowBuDuan = _instance.buduanfenshu + (int)(CarMove._instance.CurrentLvScore * Mathf.Pow(1.2f, DataCtrl.Instance.ContinuousPassLV));
        UIManager._instance.PassLVrecord.text = "得分：" + ShowBuDuan.ToString();

        ContinuousLVText.text = DataCtrl.Instance.ContinuousPassLV + "关";

        // The int casts truncate the tweened floats, so the counters show whole numbers while they
        // roll.
        UseSkillText.text = "" + (int)UseSkillBlowUpCount;

        BoxAddText.text = "+" + (int)GetBoxCount;

        GetMoneyText.text = "" + (int)GetMoney;

        BlowUpCubeText.text = "" + (int)BlowUpCubeCount;

        CurrentLVText.text = ((int)CurrentLvCount).ToString();

        BuDuanLVText.text = ((int)LastMaxScore).ToString();
        // Two decimals: 3 consecutive passes show ×1.73.
        ScorePower.text = "×" + Mathf.Pow(1.2f, DataCtrl.Instance.ContinuousPassLV).ToString("f2");
        #region  总成绩
        //累计分数存储

        if (ShowBuDuan >= DataCtrl.Instance.SumPassLVrecord)
        {//当前闯关总分数大于分数最高纪录
            // While ShowBuDuan is at or above the saved best, this branch runs on every frame,
            // storing the value and showing NewScore.
            DataCtrl.Instance.SumPassLVrecord = ShowBuDuan;
            //保存 确保无误
            DataCtrl.Instance.WriteUserLocalIntData(DataObject.SumPassLVrecord, DataCtrl.Instance.SumPassLVrecord);
            SumLVText.text = DataCtrl.Instance.SumPassLVrecord.ToString();
            NewScore.SetActive(true);
        }
        else
        {
            SumLVText.text = DataCtrl.Instance.SumPassLVrecord.ToString();

            NewScore.SetActive(false);
        }
        #endregion
    }


    //展示赢的状态下  对应的人物技能图片
    public Image SkillIcon;


    public void ShowManSkill()
    {
        // The icon depends on the selected character's skillId and, for most types, its skill_se.
        // For example, dragon with skill_se 2 takes AllSkillSprite[12], while skill_se 0 and 1
        // both take [1]. A skill_se or skillId that no branch handles leaves SkillIcon unchanged.
        switch (DataCtrl.Instance.CharacterLists[DataCtrl.Instance.SelectedCharacter].skillId)
        {

            case (int)ManType.dragon:

                if (DataCtrl.Instance.CharacterLists[DataCtrl.Instance.SelectedCharacter].skill_se == 1)
                {
                    SkillIcon.sprite = UIManager._instance.AllSkillSprite[1];
                }
                else if (DataCtrl.Instance.CharacterLists[DataCtrl.Instance.SelectedCharacter].skill_se == 2)
                {
                    SkillIcon.sprite = UIManager._instance.AllSkillSprite[12];
                }
                else if (DataCtrl.Instance.CharacterLists[DataCtrl.Instance.SelectedCharacter].skill_se == 3)
                {
                    SkillIcon.sprite = UIManager._instance.AllSkillSprite[13];
                }
                else if (DataCtrl.Instance.CharacterLists[DataCtrl.Instance.SelectedCharacter].skill_se == 0)
                {
                    SkillIcon.sprite = UIManager._instance.AllSkillSprite[1];
                }

                break;
            case (int)ManType.tiger:

                if (DataCtrl.Instance.CharacterLists[DataCtrl.Instance.SelectedCharacter].skill_se == 1)
                {
                    SkillIcon.sprite = UIManager._instance.AllSkillSprite[2];
                }
                else if (DataCtrl.Instance.CharacterLists[DataCtrl.Instance.SelectedCharacter].skill_se == 2)
                {
                    SkillIcon.sprite = UIManager._instance.AllSkillSprite[14];
                }
                else if (DataCtrl.Instance.CharacterLists[DataCtrl.Instance.SelectedCharacter].skill_se == 3)
                {
                    SkillIcon.sprite = UIManager._instance.AllSkillSprite[15];
                }
                else if (DataCtrl.Instance.CharacterLists[DataCtrl.Instance.SelectedCharacter].skill_se == 0)
                {
                    SkillIcon.sprite = UIManager._instance.AllSkillSprite[2];
                }
                break;
            case (int)ManType.missy:

                if (DataCtrl.Instance.CharacterLists[DataCtrl.Instance.SelectedCharacter].skill_se == 1)
                {
                    SkillIcon.sprite = UIManager._instance.AllSkillSprite[3];
                }
                else if (DataCtrl.Instance.CharacterLists[DataCtrl.Instance.SelectedCharacter].skill_se == 2)
                {
                    SkillIcon.sprite = UIManager._instance.AllSkillSprite[10];
                }
                else if (DataCtrl.Instance.CharacterLists[DataCtrl.Instance.SelectedCharacter].skill_se == 3)
                {
                    SkillIcon.sprite = UIManager._instance.AllSkillSprite[11];
                }
                else if (DataCtrl.Instance.CharacterLists[DataCtrl.Instance.SelectedCharacter].skill_se == 0)
                {
                    SkillIcon.sprite = UIManager._instance.AllSkillSprite[3];
                }

                break;
            // qiyan, bb and kokon each use one fixed icon, whatever their skill_se.
            case (int)ManType.qiyan:

                SkillIcon.sprite = UIManager._instance.AllSkillSprite[4];

                break;
            case (int)ManType.bb:

                SkillIcon.sprite = UIManager._instance.AllSkillSprite[7];

                break;
            // For llfei, skill_se 2 and 3 share index 16; orange likewise shares 17.
            case (int)ManType.llfei:

                if (DataCtrl.Instance.CharacterLists[DataCtrl.Instance.SelectedCharacter].skill_se == 1)
                {
                    SkillIcon.sprite = UIManager._instance.AllSkillSprite[0];
                }
                else if (DataCtrl.Instance.CharacterLists[DataCtrl.Instance.SelectedCharacter].skill_se == 2)
                {
                    SkillIcon.sprite = UIManager._instance.AllSkillSprite[16];
                }
                else if (DataCtrl.Instance.CharacterLists[DataCtrl.Instance.SelectedCharacter].skill_se == 3)
                {
                    SkillIcon.sprite = UIManager._instance.AllSkillSprite[16];
                }
                else if (DataCtrl.Instance.CharacterLists[DataCtrl.Instance.SelectedCharacter].skill_se == 0)
                {
                    SkillIcon.sprite = UIManager._instance.AllSkillSprite[0];
                }

                break;
            case (int)ManType.orange:

                if (DataCtrl.Instance.CharacterLists[DataCtrl.Instance.SelectedCharacter].skill_se == 1)
                {
                    SkillIcon.sprite = UIManager._instance.AllSkillSprite[5];
                }
                else if (DataCtrl.Instance.CharacterLists[DataCtrl.Instance.SelectedCharacter].skill_se == 2)
                {
                    SkillIcon.sprite = UIManager._instance.AllSkillSprite[17];
                }
                else if (DataCtrl.Instance.CharacterLists[DataCtrl.Instance.SelectedCharacter].skill_se == 3)
                {
                    SkillIcon.sprite = UIManager._instance.AllSkillSprite[17];
                }
                else if (DataCtrl.Instance.CharacterLists[DataCtrl.Instance.SelectedCharacter].skill_se == 0)
                {
                    SkillIcon.sprite = UIManager._instance.AllSkillSprite[5];
                }

                break;
            case (int)ManType.Christine:

                if (DataCtrl.Instance.CharacterLists[DataCtrl.Instance.SelectedCharacter].skill_se == 1)
                {
                    SkillIcon.sprite = UIManager._instance.AllSkillSprite[6];
                }
                else if (DataCtrl.Instance.CharacterLists[DataCtrl.Instance.SelectedCharacter].skill_se == 2)
                {
                    SkillIcon.sprite = UIManager._instance.AllSkillSprite[9];
                }
                else if (DataCtrl.Instance.CharacterLists[DataCtrl.Instance.SelectedCharacter].skill_se == 0)
                {
                    SkillIcon.sprite = UIManager._instance.AllSkillSprite[6];
                }


                break;

            case (int)ManType.kokon:

                SkillIcon.sprite = UIManager._instance.AllSkillSprite[8];

                break;
            default:

                break;
        }
    }
    #endregion
}
