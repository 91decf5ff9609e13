/*
 * Shows a per-level tip in level mode and the wingman offer that follows it. GameStart stores the
 * callback and calls ShowStep, which shows a tip image only when the saved LevelGuideCount matches
 * the current level and a sprite exists for it. OnBtnNext walks the steps, then advances and saves
 * the count. Afterwards, or when no tip applies, level 6 and above opens the wingman panel, which
 * may start the right-hand ad through CoerceAD, and lower levels invoke the callback. The wingman
 * handlers end by running the start callback of the current mode and hiding the panel.
 */
using LitJson;
using Sirenix.OdinInspector;
using UnityEngine;
using UnityEngine.UI;

public class UIGuideLevel : MonoBehaviour
{
    public static UIGuideLevel instance;

    /// <summary>
    /// guide
    /// </summary>
    [Header("guide")]
    public GameObject guide;
    /// <summary>
    /// step
    /// </summary>
    [Header("steps")]
    public GameObject[] steps;
    /// <summary>
    /// android
    /// </summary>
    [Header("android")]
    public GameObject[] androidObj;
    /// <summary>
    /// ios
    /// </summary>
    [Header("ios")]
    public GameObject[] iosObj;
    /// <summary>
    /// step1Text
    /// </summary>
    [Header("step1Text")]
    public Text step1Text;
    [Header("step2Text")]
    public Text step2Text;
    [Header("step3Text")]
    public Text step3Text;
    /// <summary>
    /// clickContinue
    /// </summary>
    [Header("点击继续")]
    public Text[] continueText;

    /// <summary>
    /// Indexed by LevelGuideCount; a null entry marks a level with no tip.
    /// </summary>
    public Sprite[] TipsSprites;
    private int currStep;
    private System.Action startCallBack;
    /// <summary>
    /// Set only by CoerceAD, so that BtnUse_Right keeps AllGameClickCount on a call it did not get
    /// from a tap.
    /// </summary>
    private bool isUpClick;
    /// <summary>
    /// Read by the ad close callbacks to choose between spawning the wingman and skipping it.
    /// </summary>
    public bool isRewrad;
    private void Awake()
    {
        instance = this;
    }

    void Start()
    {

    }
    public void GameStart(System.Action callback)
    {
        // 关卡页提示引导
        UIManager._instance.isCommonLvGuideOver = false;
        SetLocalizeString();
        startCallBack = callback;
        ShowStep();
    }

    private void SetLocalizeString()
    {
        step1Text.text = DataCtrl.Instance.LocalizationData.levelStep1;
        step2Text.text = DataCtrl.Instance.LocalizationData.levelStep2;
        step3Text.text = DataCtrl.Instance.LocalizationData.levelStep3;
        for (int i = 0; i < continueText.Length; i++)
        {
            continueText[i].text = DataCtrl.Instance.LocalizationData.clickContinue;
        }
    }

    public void ShowStep()
    {
        // 关卡模式
        if (DataCtrl.Instance.CurrentMode == 0)
        {
            // 满足条件才进行引导提示，否则跳过
            if (DataCtrl.Instance.LevelGuideCount < TipsSprites.Length && 
                UIManager._instance.LevelNum - 1 == DataCtrl.Instance.LevelGuideCount &&
                TipsSprites[DataCtrl.Instance.LevelGuideCount] != null)
            {
                // A tip shows only on the level right after the count: LevelGuideCount 2 shows
                // TipsSprites[2] on level 3. androidObj and iosObj are indexed by currStep, so
                // they need as many entries as steps.
                TTManager.Instance.TTEventGuiDe(UIManager._instance.LevelNum, currStep, "关卡模式引导点击继续 提示" + DataCtrl.Instance.LevelGuideCount);
                guide.SetActive(true);
                steps[currStep].SetActive(true);
                // 大于0的引导图，可能需要引导提示
                androidObj[currStep].SetActive(true);
                androidObj[currStep].GetComponent<Image>().sprite = TipsSprites[DataCtrl.Instance.LevelGuideCount];
                // The android object always gets the sprite and the ios object is always hidden,
                // whatever the platform.
                iosObj[currStep].SetActive(false);
            }
            else
            {
                UIManager._instance.isCommonLvGuideOver = true;
                if (DataCtrl.Instance.LevelGuideCount < TipsSprites.Length &&
                    TipsSprites[DataCtrl.Instance.LevelGuideCount] == null)
                {
                    // A null sprite uses up its slot so the next level can match: count 1 with
                    // TipsSprites[1] null becomes 2 and is saved.
                    DataCtrl.Instance.LevelGuideCount +=1;
                    DataCtrl.Instance.WriteUserLocalIntData(DataObject.LEVELGUIDECOUNT, DataCtrl.Instance.LevelGuideCount);
                }


                // 跳过，显示僚机界面
                if (UIManager._instance.LevelNum >= 6)
                {
                    //显示临时僚机界面
                    WingWanManager._instance.WingManUI.SetActive(true);
                    // isOpenCoerce 1 lets CoerceAD run each time the wingman panel opens.
                    if (DataCtrl.Instance.isOpenCoerce == 1)
                    {
                        CoerceAD();
                    }
                }
                else
                {
                    if (startCallBack != null)
                        startCallBack();
                }
            }
        }
        else
        {
            // 跳过，显示僚机界面
            if (UIManager._instance.LevelNum >= 6)
            {
                //显示临时僚机界面
                WingWanManager._instance.WingManUI.SetActive(true);
                if (DataCtrl.Instance.isOpenCoerce == 1)
                {
                    CoerceAD();
                }
            }
            else
            {
                if (startCallBack != null)
                    startCallBack();
            }
        }
    }

    public void ShowWingMan()
    {
        
    }

    /// <summary>
    /// Closes the current step. The wingman panel or the callback follows only once no further
    /// steps remain.
    /// </summary>
    public void OnBtnNext()
    {
        steps[currStep].SetActive(false);
        currStep++;
        if (currStep >= steps.Length)
        {
            // Finishing the steps advances the saved count by one, moving the tip on to the next
            // level.
            DataCtrl.Instance.LevelGuideCount +=1;
            DataCtrl.Instance.WriteUserLocalIntData(DataObject.LEVELGUIDECOUNT, DataCtrl.Instance.LevelGuideCount);
            guide.SetActive(false);
            UIManager._instance.isCommonLvGuideOver = true;
            // At level 5 or below with the guide finished, this runs the callback once.
            if (UIManager._instance.LevelNum <= 5)
            {
                if (startCallBack != null)
                    startCallBack();
            }
        }
        else
        {
            ShowStep();
            return;
        }

        // 显示僚机界面
        if (UIManager._instance.LevelNum >= 6)
        {
            //显示临时僚机界面
            WingWanManager._instance.WingManUI.SetActive(true);
            if (DataCtrl.Instance.isOpenCoerce == 1)
            {
                CoerceAD();
            }
        }

        // 显示技能引导
        if(DataCtrl.Instance.PassSkillGuide == 0)
        {
            // The skill guide coroutine runs on GameManager, not on this component.
            GameManager._instance.StartCoroutine(GameManager._instance.ShowSkillGuide());
        }
    }


    public void CoerceAD()
    {
         // Nothing happens up to CoerceABtestLevelCount. Past it, each call adds one to
         // AllGameClickCount (only while isStartQiangZhi is set) until the count reaches
         // CoerceABtestMethodCount, and then the right-hand ad starts without a tap. With a
         // threshold of 3, count 2 rises to 3 and the next call starts the ad.
         if(DataCtrl.Instance.CurrentLevel > DataCtrl.Instance.CoerceABtestLevelCount)
        {

            if(DataCtrl.Instance.AllGameClickCount >= DataCtrl.Instance.CoerceABtestMethodCount)
            {
                // isUpClick keeps the count in BtnUse_Right. UpdateCor switches the event label
                // there and is cleared by the close callback.
                isUpClick = true;
                DataCtrl.Instance.UpdateCor = true;
                BtnUse_Right();
            }
            else
            {

                if (DataCtrl.Instance.isStartQiangZhi)
                {
                    DataCtrl.Instance.AllGameClickCount += 1;
                }

            }


        }
    }
    public void BtnUse_left()
    {
        TTManager.Instance.TTEventAdRequest(UIManager._instance.LevelNum, "激励视频", "使用第一种僚机", "游戏中界面", UIManager._instance.LevelNum);
        // The close callback, passed third, spawns the left wingman only when isRewrad was set.
        // Otherwise it runs the mode's start callback and hides the panel, so play resumes either
        // way.
        ADManager.Instance.ShowRewardAd(
            () => { isRewrad = true; },
            null,
            () => {
                TTManager.Instance.TTEventAdSend(UIManager._instance.LevelNum, "激励视频", "使用第一种僚机", "游戏中界面", UIManager._instance.LevelNum);
                ADManager.Instance.IsPlayingAD = false;
                if (isRewrad)
                {
                    LeftOnclick();
                }
                else
                {
                    // Mode 1 uses the callback stored by UIGuideEndless, and other modes use this
                    // class's own.
                    if (DataCtrl.Instance.CurrentMode == 1)
                    {
                        if (UIGuideEndless._instance.startCallBack != null)
                            UIGuideEndless._instance.startCallBack();
                    }
                    else
                    {
                        if (startCallBack != null)
                            startCallBack();
                    }

                    WingWanManager._instance.WingManUI.SetActive(false);

                }
            },
            null,
            () =>
            {
                // The show callback clears isRewrad, so the close callback grants the wingman only
                // if the reward callback fired.
                isRewrad = false;
                TTManager.Instance.TTEventADShow(UIManager._instance.LevelNum, "激励视频", "使用第一种僚机", "游戏中界面", UIManager._instance.LevelNum);
                ADManager.Instance.IsPlayingAD = true;
            },
            null,
            0, null,null, ADID.UseFirstWinmon);
    }

    private void LeftOnclick()
    {

        // WingManHudun is shown and the wingman spawned through GameManager before play resumes
        // through the mode's callback.
        WingWanManager._instance.WingManHudun.gameObject.SetActive(true);
        GameManager._instance.InstanceWanMan_Lieft();
        if (DataCtrl.Instance.CurrentMode == 1)
        {
            if (UIGuideEndless._instance.startCallBack != null)
                UIGuideEndless._instance.startCallBack();
        }
        else
        {
            if (startCallBack != null)
                startCallBack();
        }
        WingWanManager._instance.WingManUI.SetActive(false);
    }


    public void BtnUse_Right()
    {
        if (!isUpClick)
        {
            // A direct tap resets AllGameClickCount, while a call from CoerceAD keeps it.
            // isUpClick is then cleared for the next call.
            DataCtrl.Instance.AllGameClickCount = 0;
        }
        isUpClick = false;
        if (DataCtrl.Instance.UpdateCor)
        {
            TTManager.Instance.TTEventAdRequest(UIManager._instance.LevelNum, "激励视频", "强制曝光观看使用第二种僚机", "游戏中界面", UIManager._instance.LevelNum);
        }
        else
        {
            TTManager.Instance.TTEventAdRequest(UIManager._instance.LevelNum, "激励视频", "使用第二种僚机", "游戏中界面", UIManager._instance.LevelNum);
        }
        ADManager.Instance.ShowRewardAd(
            () => { isRewrad = true; },
            null,
            () =>
            {
                if (DataCtrl.Instance.UpdateCor)
                {
                    TTManager.Instance.TTEventAdSend(UIManager._instance.LevelNum, "激励视频", "强制曝光观看使用第二种僚机", "游戏中界面", UIManager._instance.LevelNum);
                    DataCtrl.Instance.UpdateCor = false;
                }
                else
                {
                    TTManager.Instance.TTEventAdSend(UIManager._instance.LevelNum, "激励视频", "使用第二种僚机", "游戏中界面", UIManager._instance.LevelNum);
                }
                ADManager.Instance.IsPlayingAD = false;
                if (isRewrad)
                {
                    // A rewarded view restarts AllGameClickCount from 0.
                    DataCtrl.Instance.AllGameClickCount = 0;
                    RightOnclick();
                }
                else
                {
                    if (DataCtrl.Instance.CurrentMode == 1)
                    {
                        if (UIGuideEndless._instance.startCallBack != null)
                            UIGuideEndless._instance.startCallBack();
                    }
                    else
                    {
                        if (startCallBack != null)
                            startCallBack();
                    }

                    WingWanManager._instance.WingManUI.SetActive(false);

                }
            },
            null,
            () =>
            {
                isRewrad = false;
                TTManager.Instance.TTEventADShow(UIManager._instance.LevelNum, "激励视频", "使用第二种僚机", "游戏中界面", UIManager._instance.LevelNum);
                ADManager.Instance.IsPlayingAD = true;
            },
            null,
            0, null,null, ADID.UseSecondWinmon);
    }
    private void RightOnclick()
    {
        WingWanManager._instance.WingManHudun.gameObject.SetActive(true);
        GameManager._instance.InstanceWanMan_Right();
        if (DataCtrl.Instance.CurrentMode == 1)
        {
            if (UIGuideEndless._instance.startCallBack != null)
                UIGuideEndless._instance.startCallBack();
        }
        else
        {
            if (startCallBack != null)
                startCallBack();
        }
        WingWanManager._instance.WingManUI.SetActive(false);
    }

    public void Close()
    {
        // Declining hides the panel and resumes through the mode's callback without spawning a
        // wingman.
        WingWanManager._instance.WingManUI.SetActive(false);
        if (DataCtrl.Instance.CurrentMode == 1)
        {
            if (UIGuideEndless._instance.startCallBack != null)
                UIGuideEndless._instance.startCallBack();
        }
        else
        {
            if (startCallBack != null)
                startCallBack();
        }
    }

    void Update()
    {

    }
}
