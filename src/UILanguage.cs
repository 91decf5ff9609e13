/*
 * Fills the panel's labels from DataCtrl.Instance.LocalizationData in Awake and offers a show/hide
 * toggle for one object. Because the labels are filled in Awake, LocalizationData must already be
 * loaded when this object awakes. Every label assigned there must be set in the Inspector. The
 * static _instance points at the copy that awoke most recently.
 */
using UnityEngine;
using UnityEngine.UI;

public class UILanguage : MonoBehaviour
{
    #region 各种文本语言更换
    public static UILanguage _instance;
    [Header("复活")]
    public Text revive;
    [Header("免费复活复活")]
    public GameObject MFrevive;
    [Header("不，谢谢")]
    public Text nothanks;
    [Header("再接再厉")]
    public Text  levelFailed;
    [Header("继续游戏")]
    public Text AgainGame;
    [Header("挑战奖励")]
    public Text challengeReward;
  
    [Header("您赚取了")]
    public Text YouGetMoney;
    [Header("金币关双倍领取")]
    public Text MoneyDoubleGetMoney;
    [Header("金币关领取")]
    public Text MoneyYouGetMoney;
    [Header("死亡继续游戏")]
    public Text DieAgainGame;
    [Header("不，谢谢")]
    public Text NoThanks;
    [Header("挑战奖励")]
    public Text challengeAward;
    [Header("奖励关卡")]
    public Text rewardLevel;
    [Header("黑夜模式的挑战奖励")]
    public Text BlickchallengeReward;
    [Header("黑夜模式的双倍领取")]
    public Text BlickDoubleGet;
    [Header("黑夜模式的领取")]
    public Text BlickGet;
    [Header("是否继续？")]
    public Text IsGoOn;
    [Header("定义金币管死亡复活页面 提示信息")]
    public Text MoneyLVLosetext;
    [Header("定义普通管死亡复活页面 提示信息")]
    public Text NomalVLosetext;
    [Header("定义完美通关")]
    public Text PerfectPASSLV;
    [Header("超级模式最高分数")]
    public Text MaxScore;
    [Header("超级模式当前分数")]
    public Text currentScore;
    private void Awake()
    {
        // Assigned first, so the instance reference exists even if a later label assignment
        // throws.
        _instance = this;
        revive.text = DataCtrl.Instance.LocalizationData.revive;
        nothanks.text = DataCtrl.Instance.LocalizationData.nothanks;
        levelFailed.text= DataCtrl.Instance.LocalizationData.levelFailed;
        AgainGame.text= DataCtrl.Instance.LocalizationData.againGame;
        challengeReward.text= DataCtrl.Instance.LocalizationData.challengeReward;
        YouGetMoney.text= DataCtrl.Instance.LocalizationData.youGetMoney;
        MoneyYouGetMoney.text= DataCtrl.Instance.LocalizationData.collect;
        // DieAgainGame reuses the againGame string given to AgainGame, and NoThanks below reuses
        // nothanks.
        DieAgainGame.text= DataCtrl.Instance.LocalizationData.againGame;
        NoThanks.text= DataCtrl.Instance.LocalizationData.nothanks;
        challengeAward.text= DataCtrl.Instance.LocalizationData.challengeAward;
        rewardLevel.text= DataCtrl.Instance.LocalizationData.rewardLevel;
        IsGoOn.text= DataCtrl.Instance.LocalizationData.ISGoOn;
        MoneyLVLosetext.text = DataCtrl.Instance.LocalizationData.MoneyLVLosetext;
        NomalVLosetext.text = DataCtrl.Instance.LocalizationData.NomalLVLosetext;
        //完美通关
        PerfectPASSLV.text = DataCtrl.Instance.LocalizationData.PerfectPASSLV;
        MaxScore.text = DataCtrl.Instance.LocalizationData.bestScore;
        currentScore.text = DataCtrl.Instance.LocalizationData.score;


    }
    #endregion
    // Start is called before the first frame update
    void Start()
    {
        
    }
    #region 隐藏 显示  跳关按钮
    public GameObject tiaoguanobj;
    /// <summary>
    /// Decides which way the next IsShow call goes: true shows the object, false hides it.
    /// </summary>
    public bool nums=true;
    /// <summary>
    /// Each call flips nums, so starting from nums = true, calls alternate show, hide, show. The
    /// object's active state is never read; only nums decides.
    /// </summary>
    public void IsShow()
    {
        if(nums)
        {
            nums = false;
            tiaoguanobj.gameObject.SetActive(true);
        }
        else
        {
            nums = true;
            tiaoguanobj.gameObject.SetActive(false);
        }
    }

    #endregion
    // Update is called once per frame
    void Update()
    {
        
    }
}
