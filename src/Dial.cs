/*
 * Runs a six-slot prize wheel panel. ShowDial opens it and may start an ad by itself through
 * CoerceAD. DoubleButtonClick plays a rewarded ad and spins the wheel only once the reward is
 * granted, while NormalButtonClick spins without an ad. Each spin runs BtnRotateDial, then
 * GetRandomReward for the result, then a DOTween rotation, then ShowReward, which builds a
 * DropData list for UtilsCtrl.ShowDrop. The spin counter, the guaranteed-character threshold and
 * the character weight index live on DataCtrl and are saved after they change. ADShowCount and its
 * limit belong to the panel and decide when SkipButtonClick closes it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using Sirenix.OdinInspector;
using UnityEngine;
using UnityEngine.UI;
using Random = UnityEngine.Random;

public class Dial : MonoBehaviour {
    /// <summary>
    /// True while the wheel is idle. BtnRotateDial ignores calls while it is false, and the tween's
    /// completion sets it back to true.
    /// </summary>
    private bool isPause = true;
    public static Dial Instance;
    public Button Double;
    public Button Normal;
    public Button Skiped;
    public Image Progress;
    public Image ProgressBG;
    public Image[] rewardImages;
    /// <summary>
    /// Full turns added before the wheel lands. Each spin overwrites it with a random value from 10
    /// to 19.
    /// </summary>
    private int cyclesNum = 10;
    /// <summary>
    /// Length of the spin tween in seconds.
    /// </summary>
    private float duration = 6;
    public Transform dial;
    public Text TitleLocal;
    public Text DoubleTextLocal;
    public Text NormalTextLocal;
    public Text SkipTextLocal;
    /// <summary>
    /// Result of the previous spin. GetRandomReward reads it to keep results 2, 3 and 5 from coming
    /// up twice in a row.
    /// </summary>
    private int GetRewardID;
    private int CharacterID;
    /// <summary>
    /// Id of the character entry whose secondId matches CharacterID. GetCharaDropData sends it as
    /// the drop's id.
    /// </summary>
    private int CharacterFirstID;
    /// <summary>
    /// Number of ad-paid spins allowed per opening. When the dial is opened from the main view,
    /// this becomes 5 minus the spins already used there.
    /// </summary>
    private int ADShowCountLimit = 3;

    public Text TipOne;

    public Text TipTwo;
    private bool isShowADButton;
    private bool isClickADButton;
    private bool isGetChar;
    private bool isRewarded;
    private int ADShowCount;

    // Start is called before the first frame update
    private new void Awake()
    {
        Instance = this;

        //设置奖励图标
        for (int i = 0; i < rewardImages.Length - 1; i++)
        {
            
            // The loop stops one short of the last image, so the final wheel image keeps the
            // sprite it already has.
            rewardImages[i].GetComponent<Image>().sprite = UIRewads.Instance.PrizeWheelSprites[i];
        }

        initCharacter();
    }

    private void initCharacter()
    {
        // Picks the character offered in the character slot. The loop keeps the id of the last
        // list entry with a matching secondId. If nothing matches, the previous CharacterFirstID
        // stays.
        CharacterID = DataCtrl.Instance.GetRadomDialCharacterMergeMode();
        for (int i = 0; i < DataCtrl.Instance.CharacterLists.Count; i++)
        {

            if (DataCtrl.Instance.CharacterLists[i].secondId == CharacterID)
            {
                CharacterFirstID = DataCtrl.Instance.CharacterLists[i].id;
            }
        }
    }
    private void Start()
    {
        UpdateBoard();
        // Shows the skip button 0.8 seconds after start, using delay's default wait.
        StartCoroutine(delay(() =>
        {
            Skiped.gameObject.SetActive(true);
        }));
    }
    [Button]
    public void ShowDial()
    {


        if (DataCtrl.Instance.CurrentMode==1) {
            GameManager._instance.EndlessGameOverUILightChangeToDirecLight();
        }

        if (DataCtrl.Instance.isMainViewOpenDial)
        {
            // For example, if 2 main-view spins were already used, 3 ad spins remain in this
            // opening.
            ADShowCountLimit = 5 - DataCtrl.Instance.mainViewOpenDialRotateAmount;
        }
        AudioCtrl.Instance.PlaySfx(AudioSFXType.GET);
        AudioCtrl.Instance.PlaySfx(AudioSFXType.DROP);
        UpdateTip();
        //打开转盘 请求广告
        TTManager.Instance.TTEventAdButtonShow(UIManager._instance.LevelNum, "激励视频", "转盘抽奖", "转盘页面", UIManager._instance.LevelNum);
        isShowADButton = true;
        isClickADButton = false;
        // Starts in the ad state. Normal stays hidden and Skip appears only after the 0.8 second
        // delay below.
        Normal.gameObject.SetActive(false);
        Double.gameObject.SetActive(true);
        Skiped.gameObject.SetActive(false);
        gameObject.SetActive(true);



        // StopCoroutine with a string only stops coroutines started by that string, which is why
        // showCor is started by name. Stopping it first keeps a reopened panel from running two
        // pending checks.
        if (cor != null)
        {
            StopCoroutine("showCor");
        }

        cor = StartCoroutine("showCor");

        StartCoroutine(delay(() =>
        {
            Skiped.gameObject.SetActive(true);
        }));
    }
    public Coroutine cor;
    /// <summary>
    /// Waits half a second after opening. If DataCtrl.isOpenCoerce is 1, it lets CoerceAD decide
    /// whether to start the ad without a click.
    /// </summary>
    IEnumerator showCor()
    {
        yield return new WaitForSeconds(0.5f);

        if (DataCtrl.Instance.isOpenCoerce == 1)
        {
            CoerceAD();
        }
    }
    /// <summary>
    /// 更新任务提示
    /// </summary>
    private void UpdateTip()
    {
        //禁止转盘获取角色
        if (DataCtrl.Instance.CanUnlockCharacterMergeMode()==false)
        {
            // A threshold of -1 means no more guaranteed characters. It is saved so later sessions
            // also hide the progress bar.
            DataCtrl.Instance.DialGetCharNums = -1;
            DataCtrl.Instance.WriteUserLocalIntData(DataObject.GetCharDialNum, DataCtrl.Instance.DialGetCharNums);
        }

        if (DataCtrl.Instance.DialGetCharNums == -1)//如果获得的角色转盘抽奖次数为 -1 表示已解锁全部角色
        {
            if (ProgressBG.gameObject.activeSelf)
            {
               
                ProgressBG.gameObject.SetActive(false);
            }
            TipOne.text = "<color=#FFFF00><size=12>已获得所有转盘专属角色</size></color>";
            Vector2 anchoredPosition = TipOne.GetComponent<RectTransform>().anchoredPosition;
            // 修改 Y 坐标，保持 X 轴不变
            TipOne.GetComponent<RectTransform>().anchoredPosition = new Vector2(anchoredPosition.x, -265);
        }
        else
        {
            // Spins left before the guaranteed character. For example, a threshold of 3 with
            // DialNums at 1 shows 2.
            int nums=DataCtrl.Instance.DialGetCharNums == -1 ? 5 - DataCtrl.Instance.DialNums : DataCtrl.Instance.DialGetCharNums -DataCtrl.Instance.DialNums;
            if (DataCtrl.Instance.CanUnlockCharacterMergeMode()==true)
            {
                TipOne.text = "<color=#FFFF00><size=20>" + nums + "</size></color>次后必定抽到英雄";
            }
          
            UpdateProgressUI();
           
        }
        // Ad spins still allowed. For example, a limit of 3 with 1 ad watched shows 2.
        int Time = ADShowCountLimit - ADShowCount;
        TipTwo.text = "剩余<color=#FF5B5B><size=20>" + Time + "</size></color>次抽奖机会";
    }
    /// <summary>
    /// 更新文本
    /// </summary>
    private void UpdateBoard()
    {
        TitleLocal.text = DataCtrl.Instance.LocalizationData.DialTitle;
        DoubleTextLocal.text = DataCtrl.Instance.LocalizationData.DialADLottery;
        NormalTextLocal.text = DataCtrl.Instance.LocalizationData.DialLottery;
        SkipTextLocal.text = DataCtrl.Instance.LocalizationData.skip;
    }


    #region 获取掉落数据

    private List<DropData> GetCoinDropData(Action callBack = null)
    {
        DropData dropData = new DropData
        {
            dropType = DropType.COIN,
            id = 1,
            secondId = 1,
            amount = 0,
            Amount = 0
        };
        
        // Coin prize is the merge income times the wheel entry's num, with a floor of 2000. For
        // example, an income of 300 times 5 gives 1500, which is raised to 2000. BigInteger keeps
        // large incomes from overflowing.
        System.Numerics.BigInteger Income = DataCtrl.Instance.GetMergeCoinIncome() * DataCtrl.Instance.PrizeWheelLists[0].num;
        Income = Income < 2000 ? 2000 : Income;
        dropData.Amount = Income;
        dropData.DropPosition = "转盘页面";
        dropData.CallBack = callBack;

        List<DropData> dropDataList = new List<DropData> ();
        dropDataList.Add(dropData);
        return dropDataList;
    }
    private List<DropData> GetStoneDropData(Action callBack = null)
    {
        DropData dropData = new DropData
        {
            dropType = DropType.STONE,
            id = 1,
            secondId = 1,
            amount = DataCtrl.Instance.PrizeWheelLists[1].num,
            DropPosition = "转盘页面",
            CallBack = callBack
        };
        List<DropData> dropDataList = new List<DropData>();
        dropDataList.Add(dropData);
        return dropDataList;
    }
    private List<DropData> GetLifeDropData(Action callBack = null)
    {
        DropData dropData = new DropData
        {
            dropType = DropType.LIFE,
            id = 1,
            secondId = 1,
            amount = DataCtrl.Instance.PrizeWheelLists[2].num,
            DropPosition = "转盘页面",
            CallBack = callBack
        };
        List<DropData> dropDataList = new List<DropData>();
        dropDataList.Add(dropData);
        return dropDataList;
    }
    private List<DropData> GetModeDropData(Action callBack = null)
    {
        DropData dropData = new DropData
        {
            dropType = DropType.MODE,
            id = 1,
            secondId = 1,
            amount = DataCtrl.Instance.PrizeWheelLists[3].num,
            DropPosition = "转盘页面",
            CallBack = callBack
        };
        List<DropData> dropDataList = new List<DropData>();
        dropDataList.Add(dropData);
        return dropDataList;
    }
    private List<DropData> GetBigCoinsDropData(Action callBack = null)
    {
        DropData dropData = new DropData
        {
            dropType = DropType.BIGCOINS,
            id = 1,
            secondId = 1,
            amount = 0,
            Amount = 0,
            CallBack = callBack,
            DropPosition = "转盘页面"
        };
        // Same rule as coins, but with the num of wheel entry 4.
        System.Numerics.BigInteger Income = DataCtrl.Instance.GetMergeCoinIncome() * DataCtrl.Instance.PrizeWheelLists[4].num;
        Income = Income < 2000 ? 2000 : Income;
        dropData.Amount = Income;
        List<DropData> dropDataList = new List<DropData> ();
        dropDataList.Add(dropData);
        return dropDataList;
    }
    
    private List<DropData> GetCharaDropData(Action callBack = null)
    {
        DropData dropData = new DropData
        {
            dropType = DropType.CHARACTER,
            id = CharacterFirstID,
            secondId = CharacterID == -1 ? 0 : CharacterID,
            amount = DataCtrl.Instance.PrizeWheelLists[5].num,
            CallBack = callBack,
            DropPosition = "解锁新角色-转盘抽奖获得"
        };
        List<DropData> dropDataList = new List<DropData>();
        dropDataList.Add(dropData);
        return dropDataList;
    }

    #endregion

    #region 掉落
    /// <summary>
    /// 掉落
    /// </summary>
    /// <param name="rID">掉落ID</param>
    /// <param name="callBack">回调</param>
    private void ShowReward(int rID, Action callBack = null)
    {
        // An ID that matches none of the cases shows no drop and never runs callBack.
        PrizeWheelRewardType rewardType = (PrizeWheelRewardType)rID;
        switch (rewardType)
        {
            case PrizeWheelRewardType.coin:
                UtilsCtrl.Instance.ShowDrop(GetCoinDropData(callBack),false);
                break;
            case PrizeWheelRewardType.stone:
                UtilsCtrl.Instance.ShowDrop(GetStoneDropData(callBack), false);
                break;
            case PrizeWheelRewardType.life:
                UtilsCtrl.Instance.ShowDrop(GetLifeDropData(callBack), false);
                break;
            case PrizeWheelRewardType.mode:
                UtilsCtrl.Instance.ShowDrop(GetModeDropData(callBack), false);
                break;
            case PrizeWheelRewardType.bigCoins:
                UtilsCtrl.Instance.ShowDrop(GetBigCoinsDropData(callBack), false);
                break;
            case PrizeWheelRewardType.chara:
                UtilsCtrl.Instance.ShowDrop(GetCharaDropData(callBack), false);
                // Rolls a new character after one is given, so the next character prize can
                // differ.
                initCharacter();
                break;
        }
    }
    #endregion
    private int rotNum;
    /// <summary>
    /// 旋转转盘-带回调函数
    /// </summary>
    public void BtnRotateDial(Action<int> reward = null)
    {
        if (isPause)
        {
            isPause = false;
            rotNum = GetRandomReward();
            int RotNum = 0;
            cyclesNum = UnityEngine.Random.Range(10, 20);
            // Each slot covers 60 degrees. The target is an absolute angle, so the wheel always
            // stops at rotNum × 60 modulo 360, whatever its start. For example, 12 cycles with
            // result 3 rotates to 4500 degrees, which lands at 180.
            RotNum = cyclesNum * 360 + rotNum * 60;
            dial.DORotate(new Vector3(0, 0, RotNum), duration, RotateMode.FastBeyond360).SetEase(Ease.OutQuint).OnComplete(() =>
            {
                if (reward != null)
                {
                    // Runs only when the tween completes. A call made mid-spin is dropped, and its
                    // callback never runs.
                    reward(rotNum);
                }
             
                isPause = true;
            });
        }
        
    }
    private int GetRandomReward()//获取抽做的奖品ID  0-5
    {
        // Counts and saves every spin before the result is chosen, so the guarantee check below
        // sees this spin.
        DataCtrl.Instance.DialNums += 1;
        DataCtrl.Instance.WriteUserLocalIntData(DataObject.DialNums, DataCtrl.Instance.DialNums);

        //一定获得角色
        if (DataCtrl.Instance.DialNums == DataCtrl.Instance.DialGetCharNums && DataCtrl.Instance.CanUnlockCharacterMergeMode())
        {
            // Runs before DialNums is reset, so the tip shows 0 spins left on the guaranteed spin.
            UpdateTip();
            DataCtrl.Instance.DialNums = 0;
            DataCtrl.Instance.WriteUserLocalIntData(DataObject.DialNums, DataCtrl.Instance.DialNums);
            //规则： 1-5次  5次后必掉落角色
            if (DataCtrl.Instance.DialGetCharNums < 5)
            {
                // The threshold grows by 2 after each guaranteed character until it reaches 5 or
                // more. Starting from 1, it goes 1, 3, 5, then stays at 5.
                DataCtrl.Instance.DialGetCharNums += 2;
                DataCtrl.Instance.WriteUserLocalIntData(DataObject.GetCharDialNum, DataCtrl.Instance.DialGetCharNums);
            }

            isGetChar = true;
            GetRewardID = 5 ;//角色ID
            //随机抽中角色奖励下标+1
            if (DataCtrl.Instance.DialCharWeightIndex + 5 < DataCtrl.Instance.PrizeWheelLists.Count - 1)
            {
                // Moves to the next character weight entry, as long as wheel entry index + 5 stays
                // below the last list index.
                DataCtrl.Instance.DialCharWeightIndex += 1;
                DataCtrl.Instance.WriteUserLocalIntData(DataObject.DialCharWeightIndex, DataCtrl.Instance.DialCharWeightIndex);
            }

            return (int)(5);//角色ID
        }

      

        //超过5则重置
        if (DataCtrl.Instance.DialNums == 5)
        {
            DataCtrl.Instance.DialNums = 0;
        }

        UpdateTip();

        // Wheel entries from 5 onward hold character weights. DialCharWeightIndex chooses which
        // one sets this spin's character chance.
        int index = DataCtrl.Instance.DialCharWeightIndex;
        //角色奖励权重下标
        float radio = DataCtrl.Instance.PrizeWheelLists[index + 5].weight;
        List<int> temp = new List<int>();
        bool isUnlock = false;
        for (int i = 0; i < 6; i++)
        {
            float j = 0;
            if (i == 5)//获得角色奖励
            {
                j = radio;
            }
            else
            {
                // Slots 0–4 share the non-character remainder. For example, a radio of 0.1 and a
                // weight of 0.3 give 0.27, which becomes about 27 tickets after the ×100 below.
                j = (1 - radio) * DataCtrl.Instance.PrizeWheelLists[i].weight;
            }

             isUnlock = DataCtrl.Instance.CanUnlockCharacterMergeMode();

            //禁止转盘获取角色，且抽到角色
            if (i == 5 && (isGetChar == true || isUnlock==false))
            {
                j *= 100;
                // The loop adds ceil(j) tickets for a fractional j. For example, 12.5 adds 13.
                for (int k = 0; k < j; k++)
                {
                    temp.Add(0);
                }
                continue;
            }

            // If the last result was 2, 3 or 5, that slot's tickets go to result 0 this time.
            if (i == GetRewardID && (GetRewardID == 3 || GetRewardID ==2 || GetRewardID == 5))
            {
                //下个角色技能 不重复
                //下个界面 不重复
                j *= 100;
                for (int k = 0; k < j; k++)
                {
                    temp.Add(0);
                }
            }
            else
            {
                j *= 100;
                for (int k = 0; k < j; k++)
                {
                    // Wheel ids are stored one-based, so they are shifted to the 0–5 result range.
                    temp.Add(DataCtrl.Instance.PrizeWheelLists[i].id - 1);
                }
            }
        }

        // Random.Range with ints excludes the upper bound, so every ticket has an equal chance.
        int id = temp[Random.Range(0, temp.Count)];

        int maxIndex = DataCtrl.Instance.PrizeWheelLists.Count - 1;
        int Result = 5 + DataCtrl.Instance.DialCharWeightIndex;
        //抽中角色，但已获得全部角色
        if (id == 5 & isUnlock)
        {
            isGetChar = true;
            //随机抽中角色奖励下标+1
            if (Result < maxIndex)
            {
                DataCtrl.Instance.DialCharWeightIndex += 1;
                DataCtrl.Instance.WriteUserLocalIntData(DataObject.DialCharWeightIndex, DataCtrl.Instance.DialCharWeightIndex);
            }

            id = 5;//角色ID
        }

        GetRewardID = id;
        return id;
    }

    /// <summary>
    /// 强制曝光
    /// </summary>
    public void CoerceAD()
    {
        // Only applies past the configured level. Below the click threshold it just counts; at or
        // above it, it starts the ad as if Double had been pressed.
        if (DataCtrl.Instance.CurrentLevel > DataCtrl.Instance.CoerceABtestLevelCount)
        {
            if(DataCtrl.Instance.AllGameClickCount >= DataCtrl.Instance.CoerceABtestMethodCount)
            {
                // Marks this as an automatic trigger, so DoubleButtonClick keeps the click count
                // and reports the forced label.
                isUpClick = true;
                DataCtrl.Instance.UpdateCor = true;
                DoubleButtonClick();
            }
            else
            {
                if (DataCtrl.Instance.isStartQiangZhi == true)
                {
                    DataCtrl.Instance.AllGameClickCount += 1;
                }
                print("zhuanpan=" + DataCtrl.Instance.AllGameClickCount);
            }
        }
    }
    bool isUpClick;
    public void DoubleButtonClick()
    {
        // A manual press resets the click count. isUpClick then clears, so the next press counts
        // as manual.
        if (!isUpClick)
        {
            DataCtrl.Instance.AllGameClickCount = 0;
        }
        isUpClick = false;
        AudioCtrl.Instance.PlaySfx(AudioSFXType.OnClickBtnVidio);
        isClickADButton = true;
        if (DataCtrl.Instance.UpdateCor==true) {
            TTManager.Instance.TTEventAdRequest(UIManager._instance.LevelNum, "激励视频", "强制曝光观看转盘抽奖", "转盘界面", UIManager._instance.LevelNum);
        }else
        TTManager.Instance.TTEventAdRequest(UIManager._instance.LevelNum, "激励视频", "转盘抽奖", "转盘界面", UIManager._instance.LevelNum);
        // The first callback only sets isRewarded. The third checks it, so a spin happens only if
        // the first fired before the third.
        ADManager.Instance.ShowRewardAd(() =>
        {
            isRewarded = true;
        
        }, null, () =>
        {
            if (isRewarded)
            {
                isRewarded = false;
            

                DataCtrl.Instance.AllGameClickCount = 0 ;

                if (DataCtrl.Instance.UpdateCor == true)
                {
                    TTManager.Instance.TTEventAdSend(UIManager._instance.LevelNum, "激励视频", "强制曝光观看转盘抽奖", "转盘界面", UIManager._instance.LevelNum);

                    DataCtrl.Instance.UpdateCor=false;
                }
                else
                    TTManager.Instance.TTEventAdSend(UIManager._instance.LevelNum, "激励视频", "转盘抽奖", "转盘界面", UIManager._instance.LevelNum);

               
                // Locks Skip and Double while the wheel spins and the reward plays. ShowSkipButton
                // unlocks them in the reward callback.
                HideSkipButton();
                ADShowCount++;
                UpdateTip();
                BtnRotateDial
                (
                    (rewrad) =>
                    {
                        if (DataCtrl.Instance.isMainViewOpenDial)
                        {
                            UtilsCtrl.Instance.AddMainViewDialRotateAmount();

                            UtilsCtrl.Instance.SaveLastMainViewOpenDialTime();
                        }
                          ShowReward
                        (
                            rewrad,
                            () =>
                            {
                                UpdateTip();
                                ShowSkipButton();
                                // With the default limit of 3, the drop from the third ad spin
                                // closes the panel through SkipButtonClick.
                                if (ADShowCount >= ADShowCountLimit)
                                {
                                    
                                    ADShowCount = 0;
                                    SkipButtonClick();
                                }
                            }
                        );
                    }
                );
            }
        }, null, () =>
        {
            TTManager.Instance.TTEventADShow(UIManager._instance.LevelNum, "激励视频", "转盘抽奖", "转盘界面", UIManager._instance.LevelNum);
            // The fifth callback reports that the ad was shown and sets ADManager.IsPlayingAD.
            ADManager.Instance.IsPlayingAD = true;
        }, null,0, null,null, ADID.Turntable);

    }
    public void NormalButtonClick()
    {
        // A spin with no ad. It does not touch ADShowCount, and afterwards the panel returns to
        // the Double button with Skip shown after 0.8 seconds.
        BtnRotateDial
            (
                (rewrad) =>
                {
                    ShowReward(rewrad);
                    UpdateButton();
                }
            );
    }
    public void SkipButtonClick()
    {
        if (OpenNewUserContent.Instance)
        {
            OpenNewUserContent.Instance.HideDialButton();
        }
        
        ADShowCount = 0;
        Double.enabled = true;
        // Reports whether the player tapped the ad button during this opening before leaving.
        if (isShowADButton && isClickADButton)
        {
            TTManager.Instance.TTEventADShow("转盘抽奖", "拉起广告");
        }
        else
            TTManager.Instance.TTEventADShow("转盘抽奖", "关闭页面");
        isShowADButton = false;
        // After a game over with isNoFHgameover set, closing shows the success panel if
        // isSuccessDrial is set, and otherwise loads build scene 2 instead of just hiding the
        // dial.
        if (CarMove._instance.isNoFHgameover == true)
        {
            if (UIManager._instance.isSuccessDrial == true)
            {
                UIManager._instance.GameSuccess.SetActive(true);
                gameObject.SetActive(false);
            }
            else
            {
                UnityEngine.SceneManagement.SceneManager.LoadScene(2);
        }


        }
        else
            gameObject.SetActive(false);
    }

    /// <summary>
    /// Recomputes the main-view limit and redraws only the remaining-spins text, with the same
    /// formula UpdateTip uses.
    /// </summary>
    public void UpdateUI()
    {
        if (DataCtrl.Instance.isMainViewOpenDial)
        {
            ADShowCountLimit = 5 - DataCtrl.Instance.mainViewOpenDialRotateAmount;
        }
        int nums = ADShowCountLimit - ADShowCount;
        TipTwo.text = "剩余<color=#FF5B5B><size=20>" + nums + "</size></color>次抽奖机会";
    }
    private void UpdateButton()
    {
        Normal.gameObject.SetActive(false);
        Double.gameObject.SetActive(true);
        StartCoroutine(waitShowSkipedButton());
    }

    /// <summary>
    /// 二次转盘时隐藏跳过按钮防止二次退出
    /// </summary>
    private void HideSkipButton()
    {
        
        Skiped.gameObject.SetActive(false);
        // Disabling the Button component stops taps while the Double button stays visible.
        Double.enabled = false;
    }

    /// <summary>
    /// 等待一定时间后显示跳过按钮
    /// </summary>
    /// <returns></returns>
    private IEnumerator waitShowSkipedButton()
    {
        yield return new WaitForSeconds(0.8f);
        ShowSkipButton();
    }

    /// <summary>
    /// 显示跳过按钮
    /// </summary>
    private void ShowSkipButton()
    {
        Skiped.gameObject.SetActive(true);
        Double.enabled = true;
    }

    IEnumerator delay(Action callback, float dealyTime = 0.8f)
    {
        yield return new  WaitForSeconds(dealyTime);
        callback();
    }

    /// <summary>
    /// The fill is the share of 5 spins left before the guaranteed character. For example, a
    /// threshold of 5 with DialNums at 2 gives 0.6. It is skipped while the bar is inactive in the
    /// hierarchy.
    /// </summary>
    private void UpdateProgressUI()
    {
        if (Progress.gameObject.activeInHierarchy)
        {
            var num = ((DataCtrl.Instance.DialGetCharNums - DataCtrl.Instance.DialNums) / 5f);
            Progress.fillAmount = num;
        }
    }

}
