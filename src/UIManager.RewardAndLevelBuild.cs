/*
 * Pays out end-of-level rewards, runs the game-over flow for each level type, and builds a level's
 * obstacle libs from a grid of hand-authored data. GetMoney pays the base diamond and coin reward,
 * while DoubleGetMoney requests a rewarded ad and passes DoubleMoneyLV as its callback to pay a
 * multiplied reward. Gameover, BtnAgainGame and DirectToLastLevel reach scene 2 on the level types
 * they handle. OneDied and TwoDied are coroutines that wait one second before showing failure UI
 * and saving results. CreateLibMin places every lib along Z and activates the first
 * LibMinStartShowNum of them through the shared currentLibMinIndex, and DynamicCreateLibMin
 * activates the next hidden one on each later call.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Numerics;
using DG.Tweening;
using UnityEngine;
using Random = UnityEngine.Random;
using Vector3 = UnityEngine.Vector3;
using Quaternion = UnityEngine.Quaternion;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// 游戏开始界面
/// </summary>
public partial class UIManager : MonoBehaviour
{
    /// <summary>
    /// Pays the non-ad reward: it logs an analytics event that depends on the ad-button flags and
    /// the mode, adds diamonds by outcome tier, adds coins, then reloads scene 2.
    /// </summary>
    public void GetMoney()
    {
        AudioCtrl.Instance.PlaySfx(AudioSFXType.OnClickBtnVidio_AD);
        // The pair isShowADButton and isClickADButton is true only when TwoDied showed the button
        // and DoubleGetMoney was pressed, so the first branch reports only mode 0 and the second
        // reports modes 0, 1 and 2.
        if (isShowADButton && isClickADButton)
        {
            switch (DataCtrl.Instance.CurrentMode)
            {
                // StageList is indexed by LevelNum - 1, so LevelNum is 1-based here, and level 1
                // reads element 0. Mode 0 reports only for stages whose type is 2.
                case 0 when InitData.stageData.StageList[_instance.LevelNum - 1].type == 2:
                    TTManager.Instance.TTEventADShow("普通模式结算金币双倍", "普通领取");
                    break;
            }
        }
        else
        {
            switch (DataCtrl.Instance.CurrentMode)
            {
                case 0 when InitData.stageData.StageList[_instance.LevelNum - 1].type == 2:
                    TTManager.Instance.TTEventADShow("普通模式结算金币双倍", "普通领取");
                    break;
                case 1:
                    TTManager.Instance.TTEventADShow("黑夜模式结算金币双倍", "普通领取");
                    break;
                case 2:
                    TTManager.Instance.TTEventADShow("超级模式结算金币双倍", "普通领取");
                    break;
            }
        }

        // The flag is cleared before paying out, so a later reward call takes the else branch of
        // the analytics switch.
        isShowADButton = false;
        // There are three diamond tiers. Boss killed gives BossDiamondNum + 2, a non-perfect run
        // gives 2, and a perfect run gives 3, each plus 5 while ZuanShiTicket is above zero. For
        // example, BossDiamondNum 4 with a ticket gives 4 + 2 + 5 = 11.
        if (CarMove._instance.isBossBired)
        {
            if (GameManager._instance.ZuanShiTicket > 0)
                DataCtrl.Instance.StonesAmount += CarMove._instance.BossDiamondNum + 2 + 5;
            else
                DataCtrl.Instance.StonesAmount += CarMove._instance.BossDiamondNum + 2;
            // The new total is persisted at once after each increase, so a scene load right after
            // does not lose it.
            DataCtrl.Instance.WriteUserLocalIntData(DataObject.STONESAMOUNT, DataCtrl.Instance.StonesAmount);
        }
        else if (!CarMove._instance.isPerfect)
        {
            if (GameManager._instance.ZuanShiTicket > 0)
                DataCtrl.Instance.StonesAmount += 7;
            else
                DataCtrl.Instance.StonesAmount += 2;
            DataCtrl.Instance.WriteUserLocalIntData(DataObject.STONESAMOUNT, DataCtrl.Instance.StonesAmount);
            // The reported amount is the base 2 even when the ticket bonus made the real increase
            // 7. The running total is reported as well.
            TTManager.Instance.TTEventGetCoins(_instance.LevelNum, "钻石", "普通模式钻石关获得钻石数量",
                2, DataCtrl.Instance.StonesAmount);
        }
        else
        {
            if (GameManager._instance.ZuanShiTicket > 0)
                DataCtrl.Instance.StonesAmount += 8;
            else
                DataCtrl.Instance.StonesAmount += 3;
            DataCtrl.Instance.WriteUserLocalIntData(DataObject.STONESAMOUNT, DataCtrl.Instance.StonesAmount);
            TTManager.Instance.TTEventGetCoins(_instance.LevelNum, "钻石", "普通模式钻石关获得钻石数量",
                3, DataCtrl.Instance.StonesAmount);
        }

        // Both branches add the same amount: the merge coin income times DropCubeNum. DropCubeNum
        // goes through its string form into a BigInteger. For example, an income of 150 with 12
        // dropped cubes adds 1800.
        if (GameManager._instance.JinBiTicket > 0)
        {
            UtilsCtrl.Instance.AddCoins(
                DataCtrl.Instance.GetMergeCoinIncome() *
                BigInteger.Parse(_instance.DropCubeNum.ToString()));
        }
        else
            UtilsCtrl.Instance.AddCoins(DataCtrl.Instance.GetMergeCoinIncome() *
                BigInteger.Parse(_instance.DropCubeNum.ToString()));

        AudioCtrl.Instance.PlaySfx(AudioSFXType.SELECT);
        // Scene build index 2 is loaded for every outcome of this method.
        SceneManager.LoadScene(2);
    }

    /// <summary>
    /// Handles the double-reward button by logging the ad request and showing a rewarded ad. The
    /// doubled payout is done by DoubleMoneyLV, which is passed as the first callback, and not by
    /// this method.
    /// </summary>
    public void DoubleGetMoney()
    {
        // AllGameClickCount is reset unless isUpClick was set beforehand. isUpClick is then
        // cleared, so it affects only one press.
        if (!isUpClick)
            DataCtrl.Instance.AllGameClickCount = 0;
        isUpClick = false;
        // Setting this makes the next DoubleMoneyLV take its first analytics branch, as long as
        // isShowADButton is still true.
        isClickADButton = true;
        AudioCtrl.Instance.PlaySfx(AudioSFXType.OnClickBtnVidio);

        // UpdateCor chooses the forced-exposure event labels. It is cleared only in the send
        // callback, so only the ad that finishes while it is set is reported as forced.
        if (DataCtrl.Instance.UpdateCor)
        {
            TTManager.Instance.TTEventAdRequest(_instance.LevelNum, "激励视频", "强制曝光观看普通模式金币关结算金币翻倍", "普通模式金币关",LevelNum);
        }
        else
        {
            TTManager.Instance.TTEventAdRequest(_instance.LevelNum, "激励视频", "普通模式金币关结算金币翻倍", "普通模式金币关",LevelNum);
        }
        // The callback at 108 clears IsPlayingAD and the callback at 120 sets it, so ADManager's
        // playing flag follows the ad's life cycle. The trailing ADID.SettleDouble identifies this
        // ad placement.
        ADManager.Instance.ShowRewardAd(DoubleMoneyLV, null, () =>
        {
            if (DataCtrl.Instance.UpdateCor)
            {
                TTManager.Instance.TTEventAdSend(_instance.LevelNum, "激励视频", "强制曝光观看普通模式金币关结算金币翻倍","普通模式金币关",LevelNum);
                DataCtrl.Instance.UpdateCor = false;
            }
            else
            {
                TTManager.Instance.TTEventAdSend(_instance.LevelNum, "激励视频", "普通模式金币关结算金币翻倍","普通模式金币关",LevelNum);
            }
            ADManager.Instance.IsPlayingAD = false;
        }, null, () =>
        {
            TTManager.Instance.TTEventADShow(LevelNum, "激励视频", "普通模式金币关结算金币翻倍", "普通模式金币关",LevelNum);
            ADManager.Instance.IsPlayingAD = true;
        },null,0,null,null,ADID.SettleDouble);
    }

    /// <summary>
    /// Pays the multiplied reward after a rewarded ad. It logs analytics, counts the video ad, adds
    /// boosted diamonds and coins, and then reloads scene 2 unless isUnskip is set.
    /// </summary>
    public void DoubleMoneyLV()
    {
        DataCtrl.Instance.AllGameClickCount = 0;
        if (isShowADButton && isClickADButton)
        {
            switch (DataCtrl.Instance.CurrentMode)
            {
                case 0:
                    TTManager.Instance.TTEventADShow("普通模式结算金币双倍", "拉起广告");
                    break;
            }
        }
        else
        {
            switch (DataCtrl.Instance.CurrentMode)
            {
                case 0:
                    TTManager.Instance.TTEventADShow("普通模式结算金币双倍", "普通领取");
                    break;
                case 1:
                    TTManager.Instance.TTEventADShow("黑夜模式结算金币双倍", "普通领取");
                    break;
                case 2:
                    TTManager.Instance.TTEventADShow("超级模式结算金币双倍", "普通领取");
                    break;
            }
        }

        isShowADButton = false;
        // Records one video ad of type DOUBLE before the reward is granted.
        DataCtrl.Instance.AddVideoAdsAmount(ADType.DOUBLE);
        TTManager.Instance.GoldDouble(LevelNum);

        // The boss tier is always doubled. The other tiers are scaled by multipleNums instead:
        // with multipleNums 4, a perfect run without a ticket gives 3 * 4 = 12, and with a ticket
        // it gives 8 * 4 = 32.
        if (CarMove._instance.isBossBired)
        {
            if (GameManager._instance.ZuanShiTicket > 0)
                DataCtrl.Instance.StonesAmount += (CarMove._instance.BossDiamondNum + 2 + 5) * 2;
            else
                DataCtrl.Instance.StonesAmount += (CarMove._instance.BossDiamondNum + 2) * 2;
            DataCtrl.Instance.WriteUserLocalIntData(DataObject.STONESAMOUNT, DataCtrl.Instance.StonesAmount);
        }
        else if (!CarMove._instance.isPerfect)
        {
            if (GameManager._instance.ZuanShiTicket > 0)
                DataCtrl.Instance.StonesAmount += 7 * multipleNums;
            else
                DataCtrl.Instance.StonesAmount += 2 * multipleNums;
            DataCtrl.Instance.WriteUserLocalIntData(DataObject.STONESAMOUNT, DataCtrl.Instance.StonesAmount);
            // As in GetMoney, the reported amount leaves out the ticket bonus, being 2 or 3 times
            // multipleNums.
            TTManager.Instance.TTEventGetCoins(_instance.LevelNum, "钻石四倍", "普通模式钻石关获得钻石数量",
                2 * multipleNums, DataCtrl.Instance.StonesAmount);
        }
        else
        {
            if (GameManager._instance.ZuanShiTicket > 0)
                DataCtrl.Instance.StonesAmount += 8 * multipleNums;
            else
                DataCtrl.Instance.StonesAmount += 3 * multipleNums;
            DataCtrl.Instance.WriteUserLocalIntData(DataObject.STONESAMOUNT, DataCtrl.Instance.StonesAmount);
            TTManager.Instance.TTEventGetCoins(_instance.LevelNum, "钻石四倍", "普通模式钻石关获得钻石数量",
                3 * multipleNums, DataCtrl.Instance.StonesAmount);
        }

        // Coins here multiply the income by the number shown in DropMoneyText, not by DropCubeNum.
        // The label must hold a plain integer string for BigInteger.Parse to succeed.
        if (GameManager._instance.JinBiTicket > 0)
        {
            UtilsCtrl.Instance.AddCoins(
                DataCtrl.Instance.GetMergeCoinIncome() *
                BigInteger.Parse(_instance.DropMoneyText.text));
        }
        else
            UtilsCtrl.Instance.AddCoins(DataCtrl.Instance.GetMergeCoinIncome() *
                BigInteger.Parse(_instance.DropMoneyText.text));

        // When isUnskip is set, the flag is consumed and the current scene stays loaded. Otherwise
        // scene 2 is reloaded just as in GetMoney.
        if (isUnskip)
        {
            isUnskip = false;
        }
        else
            SceneManager.LoadScene(2);
    }

    /// <summary>
    /// 恢复正常状态
    /// </summary>
    /// <returns></returns>
    IEnumerator RecoverNormal()
    {
        // After a 3-second window the temporary fire and invincibility state are undone. If the
        // game ended during the wait, nothing is touched.
        yield return new WaitForSeconds(3f);
        if (isGameOver) yield break;
        _instance.isFireBullet = false;
        // Only the third sprint-invincibility flag is cleared here. The other two are owned
        // elsewhere and are only read.
        CarMove._instance.isSprintInvin_3 = false;
        // The car state is restored only if no other invincibility is still running. It returns to
        // TestInvincible when SuperMode.Invinicible is 1, and to Run otherwise. ParentObj's first
        // child must carry CarMove.
        if (!CarMove._instance.isSprintInvin_1 &&
            !CarMove._instance.isSprintInvin_2)
        {
            if (SuperMode.Instance.Invinicible == 1)
                ParentObj.transform.GetChild(0).transform.GetComponent<CarMove>().state = CarState.TestInvincible;
            else
                ParentObj.transform.GetChild(0).transform.GetComponent<CarMove>().state = CarState.Run;
        }

        // Child 3 of the car object stays visible while isSprintInvin_2 is active and is hidden
        // otherwise.
        if (!CarMove._instance.isSprintInvin_2)
            ParentObj.transform.GetChild(0).transform.GetChild(3).gameObject.SetActive(false);
    }

    public void CloseInv()
    {
        // StopCoroutine with a string only stops a RecoverNormal that was started with the string
        // overload of StartCoroutine. The effect object is then hidden at once, whatever the
        // invincibility flags say.
        StopCoroutine("RecoverNormal");
        _instance.isFireBullet = false;
        ParentObj.transform.GetChild(0).transform.GetChild(3).gameObject.SetActive(false);
    }

    /// <summary>
    /// 游戏结束有一段时间过渡
    /// </summary>
    public void Gameover()
    {
        // Switches the canvas to ScreenSpaceCamera, stops the death-countdown tween and the
        // repeating TimeReduce invoke, and then reloads scene 2 for each of the three handled
        // level types.
        _instance.CanvasPLaneDistance.GetComponent<Canvas>().renderMode = RenderMode.ScreenSpaceCamera;
        AudioCtrl.Instance.PlaySfx(AudioSFXType.SELECT);
        DieReadSecond.Kill();
        CancelInvoke("TimeReduce");
        switch (leveltype)
        {
            case LevelType.CommonLv:
                // Only common levels count a failure. The count is written both to PlayerPrefs
                // under the NoFinish key and to the user's local data.
                DataCtrl.Instance.levelFailedTimes++;
                PlayerPrefs.SetInt(AllKeyCtrl.NoFinish_LevelNum_Key, DataCtrl.Instance.levelFailedTimes);
                DataCtrl.Instance.WriteUserLocalIntData(DataObject.LEVELFAILEDTIMES, DataCtrl.Instance.levelFailedTimes);

                SceneManager.LoadScene(2);
                break;
            case LevelType.Endless:
                SceneManager.LoadScene(2);
                break;
            case LevelType.SuperLevel:
                SceneManager.LoadScene(2);
                break;
        }
    }

    /// <summary>
    /// Restart: stops the music, resets DebugLevel, removes leftover explosion objects, and reloads
    /// scene 2.
    /// </summary>
    public void BtnAgainGame() //重开
    {
        AudioCtrl.Instance.StopBgm();
        UserDataManager.Instance.DebugLevel = 0;
        DestroyResidueBoom();
        SceneManager.LoadScene(2);
    }

    /// <summary>
    /// Does the same as Gameover without counting a failure, and it also resets DebugLevel and
    /// clears leftover explosions before loading scene 2.
    /// </summary>
    public void DirectToLastLevel()
    {
        _instance.CanvasPLaneDistance.GetComponent<Canvas>().renderMode = RenderMode.ScreenSpaceCamera;
        AudioCtrl.Instance.PlaySfx(AudioSFXType.SELECT);
        UserDataManager.Instance.DebugLevel = 0;
        DestroyResidueBoom();
        switch (leveltype)
        {
            case LevelType.CommonLv:
                SceneManager.LoadScene(2);
                break;
            case LevelType.Endless:
                SceneManager.LoadScene(2);
                break;
            case LevelType.SuperLevel:
                SceneManager.LoadScene(2);
                break;
        }
    }

    /// <summary>
    /// 开始游戏
    /// </summary>
    public void BtnStartGame()
    {
        // Enables play and puts the car into TestInvincible when the super-mode invincibility
        // switch is 1, and into Run otherwise. The start-button effect is then hidden.
        CanPLay = true;
        if (SuperMode.Instance.Invinicible == 1)
            CarMove._instance.state = CarState.TestInvincible;
        else
            CarMove._instance.state = CarState.Run;
        BtnStartEffect.SetActive(false);
    }

    /// <summary>
    /// Destroys every child of ResidueBoom.
    /// </summary>
    public void DestroyResidueBoom()
    {
        if (ResidueBoom.transform.childCount != 0)
        {
            // Object.Destroy takes effect only at the end of the frame, so childCount does not
            // shrink during the loop and the index walk reaches every child.
            for (int i = 0; i < ResidueBoom.transform.childCount; i++)
            {
                Destroy(ResidueBoom.transform.GetChild(i).gameObject);
            }
        }

    }

    public void HideGameStartBtn()
    {
        MenuUI.SetActive(false);
    }

    public IEnumerator ShowCollisonVoice_0()
    {
        // After a 0.05-second delay, Cor_0 is cleared and a vibration with argument 0 is fired.
        yield return new WaitForSeconds(0.05f);
        _instance.Cor_0 = null;
        UtilsCtrl.Instance.Vibrate(0);
    }

    public IEnumerator OneDied()
    {
        // Waits one second before showing the single-death game-over panel. The trial-character
        // text appears only while TrialCharId is 0 or higher.
        yield return new WaitForSeconds(1);
        if (_instance.gameover != null)
        {
            _instance.gameover.SetActive(true);
            if (DataCtrl.Instance.TrialCharId >= 0)
                TryUseManText.SetActive(true);
        }
        
        if (_instance.leveltype == LevelType.CommonLv)
        {
            // Random tips are shown only on common levels. The distance slider is shown for every
            // level type.
            _instance.GameOver2TipsText.text = DataCtrl.Instance.GetRandomTips();
        }


        CommonEndManager._instance.ShowDistanceSlider();
    }

    public IEnumerator TwoDied()
    {
        // Waits one second, then runs the end-of-run handling for the current level type. Endless
        // and super levels show their own result UI, and common levels save progress and go to
        // Gameover.
        yield return new WaitForSeconds(1);
        if (_instance.leveltype == LevelType.Endless)
        {
            // Trial state is reset first, then the endless result panel is shown and its get
            // button is started as a coroutine on EndLessLevel.
            DataCtrl.Instance.TrialReset();
            AudioCtrl.Instance.ResumeBgm();
            if (_instance.EndLessGameOverUI != null)
            {
                _instance.EndLessGameOverUI.SetActive(true);
                _instance.endlessLevelManager.GameEndUpdateUI();
                EndLessLevel.Instance.StartCoroutine(EndLessLevel.Instance.ShowBtnGet());
                EndLessLevel.Instance.isStartEndLessGame = false;
            }

            if (_instance.GameSuccess != null)
            {
                _instance.GameSuccess.SetActive(false);
            }
        }

        if (_instance.leveltype == LevelType.SuperLevel)
        {
            DataCtrl.Instance.TrialReset();
            // Logs the end of a failed super run with the best score and the play time that
            // RecordGameTimeEnd returns.
            TTManager.Instance.TTEventEndPlay(_instance.LevelNum, "超级模式", _instance.LevelNum, "失败", (int)SuperUIMsg._instance.MaxScore,UtilsCtrl.Instance.RecordGameTimeEnd(),0,"未通关");
            TTManager.Instance.TTEventAdButtonShow(_instance.LevelNum, "激励视频", "超级模式结算金币翻倍", "超级模式结算页面",_instance.LevelNum);

            // These two flags prepare the reward path. GetMoney alone takes its else branch, while
            // pressing DoubleGetMoney makes DoubleMoneyLV take its first branch.
            isShowADButton = true;
            isClickADButton = false;
            SuperUIMsg._instance.GameOver5.SetActive(true);
            SuperUIMsg._instance.StartCoroutine(SuperUIMsg._instance.ShowBtnGet());
            SuperUIMsg._instance.isStartSuperGame = false;

            // Rewardcoins comes from the current score and is only passed on to CrazyStart. The
            // money label instead shows GetSuperBatteryCoins.
            var Rewardcoins = DataCtrl.Instance.GetSuperRewardCoins((int)SuperUIMsg._instance.CurrentScore);
            UtilsCtrl.Instance.ShowChest((int)SuperUIMsg._instance.CurrentScore);
            SuperUIMsg._instance.GameOverMoneyText.text = SuperUIMsg._instance.GetSuperBatteryCoins().ToString();
            TTManager.Instance.CrazyStart((int)_instance.MoveDicZ, Rewardcoins, (int)SuperUIMsg._instance.CurrentScore);
            // The best-distance label shows the higher of MaxScore and this run's score, and the
            // current label always shows this run. For example, a run of 320 against a max of 250
            // shows 320 in both labels.
            if (SuperUIMsg._instance.MaxScore < SuperUIMsg._instance.CurrentScore)
            {
                SuperUIMsg._instance.SuperMaxDicText.text = ((int)SuperUIMsg._instance.CurrentScore).ToString();
                SuperUIMsg._instance.SuperCurrentDicText.text = ((int)SuperUIMsg._instance.CurrentScore).ToString();
            }
            else
            {
                SuperUIMsg._instance.SuperMaxDicText.text = ((int)SuperUIMsg._instance.MaxScore).ToString();
                SuperUIMsg._instance.SuperCurrentDicText.text = ((int)SuperUIMsg._instance.CurrentScore).ToString();
            }

            // The higher of MaxScore and this run's score is saved as the best distance.
            DataCtrl.Instance.BestDistanceSuper = SuperUIMsg._instance.MaxScore < SuperUIMsg._instance.CurrentScore
                ? (int)SuperUIMsg._instance.CurrentScore
                : (int)SuperUIMsg._instance.MaxScore;
            // The best distance is persisted and then posted to the super-mode leaderboard.
            DataCtrl.Instance.WriteUserLocalIntData(DataObject.BESTDISTANCESUPER, DataCtrl.Instance.BestDistanceSuper);
            ELVOFENGameManager.Instance.PostSuperScoreToLeaderboard(DataCtrl.Instance.BestDistanceSuper);
            
            if (_instance.GameSuccess != null)
            {
                _instance.GameSuccess.SetActive(false);
            }

            // Marks the run as over and disables play, so a RecoverNormal still waiting afterwards
            // returns without acting.
            _instance.isGameOver = true;
            _instance.CanPLay = false;
        }

        if (_instance.leveltype == LevelType.CommonLv)
        {
            // From level 5 on, HypocrisyBoxNum cycles through 0 to Count - 1. It increments while
            // below the last index and wraps to 0 otherwise. With 3 entries the sequence is 0, 1,
            // 2, 0.
            if (_instance.LevelNum >= 5)
            {
                if (DataCtrl.Instance.HypocrisyBoxNum < InitData.HypocrisyBoxData.HypocrisyBoxList.Count - 1)
                {
                    DataCtrl.Instance.HypocrisyBoxNum++;
                    DataCtrl.Instance.WriteUserLocalIntData(DataObject.HypocrisyBoxNum,
                        DataCtrl.Instance.HypocrisyBoxNum);
                }
                else
                {
                    DataCtrl.Instance.HypocrisyBoxNum = 0;
                    DataCtrl.Instance.WriteUserLocalIntData(DataObject.HypocrisyBoxNum,
                        DataCtrl.Instance.HypocrisyBoxNum);
                }
            }

            // The prize wheel view is shown when either a coin or a diamond ticket is held.
            if (GameManager._instance.JinBiTicket > 0 || GameManager._instance.ZuanShiTicket > 0)
            {
                GameManager._instance.ShowPrizeWheelRewardView();
            }

            // SceneManager.LoadScene completes on the next frame, so the state changes below still
            // run before scene 2 replaces this one.
            Gameover();

            _instance.isGameOver = true;
            _instance.CanPLay = false;
            // Play count and consecutive failures grow only when no trial character was used.
            // TrialReset runs after this check, so the check sees this run's trial state.
            if (DataCtrl.Instance.TrialCharId < 0)
            {
                DataCtrl.Instance.PlayTimes++;
                DataCtrl.Instance.WriteUserLocalIntData(DataObject.PLAYTIMES, DataCtrl.Instance.PlayTimes);

                DataCtrl.Instance.ContinuousFailedTimes++;
                DataCtrl.Instance.WriteUserLocalIntData(DataObject.CONTINUOUSFAILEDTIMES,
                    DataCtrl.Instance.ContinuousFailedTimes);
            }
            DataCtrl.Instance.TrialReset();
        }
    }

    /// <summary>
    /// Builds a DoubleType from the player's current skill and the parm of the selected character's
    /// skill. It looks up SelectedCharacter in CharacterLists, then that entry's skillId in
    /// CharacterSkillLists.
    /// </summary>
    public DoubleType IsSpecialModle()
    {
        var _doubleType = new DoubleType
        {
            type = GameManager._instance.playerskill.CurrentSkill,
            num = DataCtrl.Instance.CharacterSkillLists[
                    DataCtrl.Instance.CharacterLists[
                        DataCtrl.Instance.SelectedCharacter]
                        .skillId]
                .parm
        };
        return _doubleType;
    }

    /// <summary>
    /// 仅用于读minLibs的表的
    /// </summary>
    public void CreateLibMin()
    {
        // Subtracting 20000 from level_id gives a 1-based index into HandLevelDatas. For example,
        // level_id 20003 gives 3 and reads HandLevelDatas[2].
        easyModeLevelIndex = InitData.stageData.StageList[LevelNum - 1].level_id - 20000;

        var CurrentLevels = DataCtrl.Instance.HandLevelDatas[easyModeLevelIndex - 1];
        // Length of a 2D array is the total cell count, so a 10 by 6 grid gives LibMinStartShowNum
        // 30. This is how many libs are activated at build time.
        LibMinStartShowNum = CurrentLevels.Length / 2;
        // libSize is the width of one grid cell. It sets both the spacing between cells (libSize *
        // 1.2) and the target width used to scale each mesh.
        float libSize = boardWidth / boardHObsNum;
        // The first dimension is the lib index i along the track, and the second is the column j
        // inside a lib. Each cell holds values read by LevelConfigType keys.
        var rows = CurrentLevels.GetLength(1);
        var libsLenght = CurrentLevels.GetLength(0); //每个Lib的长度
        if (CurrentLevels.Length > 0 && libsLenght > 0)
        {
            for (int i = 0; i < libsLenght; i++)
            {
                GameObject lib;
                // The LibID in column 0 decides the kind of lib. An id above the small-prefab
                // count is a single big prefab; anything else, including -1, builds a small lib
                // from individual cells.
                var libId = (int)CurrentLevels[i, 0][LevelConfigType.LibID];
                //大资源型
                if (libId != -1 && libId > UIRewads.Instance.LowPrefabLibs.LowPrefabs.Length)
                {
                   
                    // The extra -1 means the first big lib id is one past the small-prefab count;
                    // an id equal to that count is a small prefab.
                    lib = Instantiate(UIRewads.Instance.Libs[libId - UIRewads.Instance.LowPrefabLibs.LowPrefabs.Length - 1]);//大资源型
                   
                    lib.tag = "BigLibs";
                
                    // The lib's Z length is getLibLength doubled. It is used both to centre this
                    // lib and to push every later lib further along.
                    float libZlength = getLibLength(lib) * 2 ;
                    //计算大资源型库的位置
                    float libZ = i * libSize * 1.2f - libSize / 2;
                    // The base Z is i * libSize * 1.2 - libSize / 2, then half the lib length, 85
                    // and all earlier big-lib lengths are added. For example, i = 2, libSize 2,
                    // length 40 and no earlier big libs gives 3.8 + 20 + 85 = 108.8.
                    libZ += libZlength / 2 + 85 + BigLibLength;
                    
                    lib.transform.position = new Vector3(0f, 0f, libZ);
                    // BigLibLength grows by each big lib's length, which shifts all libs placed
                    // afterwards, both big and small through the offset at 699.
                    BigLibLength += libZlength;

                    // Big libs count toward the visible quota whether or not they have children,
                    // and the ones past the quota start inactive.
                    if (currentLibMinIndex < LibMinStartShowNum)
                    {
                        currentLibMinIndex++;
                    }
                    else
                        lib.SetActive(false);

                    if (lib.transform.GetComponent<LibContorl>() == null)
                    {
                        lib.AddComponent<LibContorl>();
                    }

                    LibsMinList.Add(lib);
                }
                else
                {
        
                    // A small lib is an empty container that holds one object per filled cell and
                    // stacked level. Cells whose LibID is -1 stay empty.
                    lib = new GameObject("Lib" + i);
                    lib.transform.position = Vector3.zero;
                    for (int j = 0; j < rows; j++)
                    {
                        //行[高度]  col[列]
                        if (CurrentLevels[i, j][LevelConfigType.LibID] != -1)
                        {
                            //创建实例 传入定位信息 xyz轴 ,缩放 
                            var id = (int)CurrentLevels[i, j][LevelConfigType.LibID];
                            // LibHeight stacks that many copies of the prefab vertically, spaced
                            // by the measured height xxx.
                            var height = (int)CurrentLevels[i, j][LevelConfigType.LibHeight];
                            for (int k = 0; k < height; k++)
                            {
                                // Small-prefab ids are 1-based, so id 1 uses LowPrefabs[0].
                                GameObject obj = Instantiate(
                                    UIRewads.Instance.LowPrefabLibs.LowPrefabs[id - 1]);
                                bool isSpecialRigibody = false;
                                //一些Prefab预制体LiB具备自己的刚体组件so不能复制
                                Vector3 tmpCirclePos = obj.transform.localPosition;
                                // A prefab with a non-kinematic Rigidbody is made kinematic while
                                // it is placed and turned back on at 707. Prefabs with no
                                // Rigidbody or an already kinematic one are flagged
                                // isSpecialRigibody and left as they are.
                                if (obj.GetComponent<Rigidbody>() && obj.GetComponent<Rigidbody>().isKinematic == false)
                                    obj.GetComponent<Rigidbody>().isKinematic = true;
                                else
                                    isSpecialRigibody = true;

                                // LibObsType chooses the obstacle variant, and each variant only
                                // changes objects tagged Enemy. -1 gives the normal material, 0
                                // gives a movable barrier with 2 HP, 1 gives a frozen body, and 2
                                // gives a frozen barrier with 3 HP.
                                if (CurrentLevels[i, j][LevelConfigType.LibObsType].Equals(-1f))
                                {
                                    if (obj.tag == "Enemy")
                                    {
                                        if (CurrentLevels[i, j][LevelConfigType.LibMatType].Equals(-1))
                                        {
                                            metialNormal =
                                                Resources.Load(
                                                    "Materials/NewUseMaterial/Nomalcube")
                                                    as Material;
                                            obj.GetComponent<Renderer>().material = metialNormal;
                                            
                                        }
                                       
                                        else
                                        {
                                            metialNormal =
                                                Resources.Load(
                                                    "Materials/NewUseMaterial/Nomalcube")
                                                    as Material;
                                            obj.GetComponent<Renderer>().material = metialNormal;
                                        }


                                    }
                                }
                                else if (CurrentLevels[i, j][LevelConfigType.LibObsType].Equals(0))
                                {
                                    if (obj.tag == "Enemy")
                                    {
                                        metialsSpecial =
                                            Resources.Load(
                                                    "Materials/NewUseMaterial/HaveHpCanMove")
                                                as Material;
                                        obj.transform.GetComponent<Renderer>().material = metialsSpecial;
                                        // The CubeBarrier gets HP 2 and the same material as its
                                        // HP colour, and the object is retagged CubeBarrier, so it
                                        // no longer matches the Enemy tag.
                                        obj.gameObject.AddComponent<CubeBarrier>();
                                        obj.transform.GetComponent<CubeBarrier>().HP = 2;
                                        obj.transform.GetComponent<CubeBarrier>().HPBarrier_Color = metialsSpecial;
                                        obj.transform.tag = "CubeBarrier";
                                    }
                                } 
                                else if (CurrentLevels[i, j][LevelConfigType.LibObsType].Equals(1))
                                {
                                    if (obj.tag == "Enemy")
                                    {
                                        obj.transform.GetComponent<Renderer>().material = RigibodyMaterial;
                                        // A mass of 99999 with every position and rotation axis
                                        // frozen keeps the block in place when things collide with
                                        // it.
                                        obj.GetComponent<Rigidbody>().mass = 99999;
                                        obj.GetComponent<Rigidbody>().constraints =
                                            RigidbodyConstraints.FreezeRotation | RigidbodyConstraints.FreezePositionX |
                                            RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezePositionY;
                                    }
                                }
                                else if (CurrentLevels[i, j][LevelConfigType.LibObsType].Equals(2))
                                {
                                    if (obj.tag == "Enemy")
                                    {
                                        metialsSpecial = Resources.Load(
                                                "Materials/NewUseMaterial/HaveHpNoMove") as
                                            Material;
                                        obj.transform.GetComponent<Renderer>().material = metialsSpecial;
                                        obj.GetComponent<Rigidbody>().mass = 99999;
                                        obj.GetComponent<Rigidbody>().constraints =
                                            RigidbodyConstraints.FreezeRotation | RigidbodyConstraints.FreezePositionX |
                                            RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezePositionY;
                                        obj.gameObject.AddComponent<CubeBarrier>();
                                        obj.transform.GetComponent<CubeBarrier>().HP = 3;
                                        obj.transform.GetComponent<CubeBarrier>().HPBarrier_Color = metialsSpecial;
                                        obj.transform.tag = "CubeBarrier";
                                    }
                                }

                                //控制Scale大小 保证不同prefab的立方体的大小不一样
                                obj.transform.localScale = Vector3.one;
                                // xxx holds the mesh height measured after the scale was reset to
                                // one, so it is the height at unit scale, not the final scaled
                                // height. It defaults to 1 when no renderer is found.
                                float xxx = 1f;
                                // Because && binds tighter than ||, this reads as a MeshRenderer
                                // with tag Spcial, or any object tagged SpecialGlass.
                                if (obj.GetComponent<MeshRenderer>()
                                    &&
                                    obj.tag == "Spcial" || obj.tag == "SpecialGlass")
                                {
                                    {
                                        float ScaleNum = 1;
                                        if (obj.transform.GetChild(0).GetComponent<MeshRenderer>())
                                        {
                                            // ScaleNum makes the first child's mesh as wide as one
                                            // cell. For example, libSize 2 over a bounds width of
                                            // 0.5 gives 4. The nested-child case divides by bounds
                                            // height y instead of width.
                                            ScaleNum = libSize /
                                                       obj.transform.GetChild(0).GetComponent<MeshRenderer>()
                                                           .bounds.size.x;
                                            xxx =
                                                obj.transform.GetChild(0).GetComponent<MeshRenderer>().bounds.size
                                                    .y;
                                        }
                                        else if (obj.transform.GetChild(0).GetChild(0).GetComponent<MeshRenderer>())
                                        {
                                            ScaleNum = libSize /
                                                       obj.transform.GetChild(0).GetChild(0).GetComponent<MeshRenderer>()
                                                           .bounds.size.y;
                                            xxx =
                                                obj.transform.GetChild(0).GetChild(0).GetComponent<MeshRenderer>()
                                                    .bounds.size
                                                    .y;
                                        }
                                        var rate = CurrentLevels[i, j][LevelConfigType.LibScale];
                                        obj.transform.localScale =
                                            Vector3.one * (ScaleNum) *
                                            Mathf.Abs(rate);
                                    }
                                }
                                else
                                {
                                    float ScaleNum = 1;
                                    if (obj.transform.GetComponent<MeshRenderer>())
                                    {
                                        ScaleNum =
                                            libSize / obj.transform.GetComponent<MeshRenderer>().bounds.size.x;
                                        xxx = obj.transform.GetComponent<MeshRenderer>().bounds.size.y;
                                    }
                                    else if (obj.transform.GetChild(0).GetComponent<MeshRenderer>())
                                    {
                                        ScaleNum = libSize /
                                                   obj.transform.GetChild(0).GetComponent<MeshRenderer>().bounds.size
                                                       .x;
                                      
                                        xxx =
                                            obj.transform.GetChild(0).GetComponent<MeshRenderer>().bounds.size
                                                .y;
                                    }
                                    obj.transform.localScale = Vector3.one * ScaleNum *
                                                               CurrentLevels[i, j][LevelConfigType.LibScale];
                                }

                                //xyz 缩放 
                                Vector3 pos = Vector3.one;
                                // X is chosen by comparing the lib index i with leftCells,
                                // middleCells and rightCells. The left case gives -7 + j * libSize
                                // * 1.2 and the right case gives (j - 5) * libSize * 1.2. If no
                                // case matches, pos stays at Vector3.one.
                                if (i <= leftCells)
                                {
                                    float zz = j * libSize * 1.2f;
                                    pos = new Vector3(-7 + zz, k * xxx,
                                        i * libSize * 1.2f);
                                }
                                else if (i == middleCells)
                                {
                                    pos = new Vector3(0, k * xxx,
                                        i * libSize * 1.2f);
                                }
                                else if (i >= rightCells)
                                {
                                    float zz = (j - 5) * libSize * 1.2f;
                                    pos = new Vector3(zz, k * xxx,
                                        i * libSize * 1.2f);
                                }

                                // Normal objects are lifted by half their height so their base
                                // sits at k * xxx. Special-Rigidbody objects named with "Cir" keep
                                // the prefab's local x and y and get a random Z tilt from -60 to
                                // 59, because the integer Random.Range excludes its maximum.
                                if (isSpecialRigibody == false)
                                {
                                    pos.y += xxx / 2;
                                }
                                else if (obj.name.Contains("Cir"))
                                {
                                    pos.y = tmpCirclePos.y;
                                    pos.x = tmpCirclePos.x;
                                    obj.transform.rotation = Quaternion.Euler(0, 0,
                                        Random.Range(-60, 60));
                                }

                                // The same 85 + BigLibLength offset used for big libs is applied,
                                // so a small lib starts after every big lib placed before it.
                                var offset = new Vector3(0f, 0f, 85 + BigLibLength);
                                obj.transform.position = pos + offset;
                                // The container is moved to this object's Z before parenting.
                                // Assigning transform.parent keeps the world position, so the
                                // container ends up at the last object's Z and the object does not
                                // move.
                                lib.transform.position = new Vector3(0f, 0f, obj.transform.position.z);
                                obj.transform.parent = lib.transform;
                                //部分Prefap的所自己带刚体必须在位置确定之后生成刚体，否则物体掉落位置会出现问题！
                                if (isSpecialRigibody == false &&
                                    obj.GetComponent<Rigidbody>())
                                {
                                    // Physics is turned back on only after the final position and
                                    // parent are set, so the object starts falling from its placed
                                    // spot.
                                    obj.GetComponent<Rigidbody>().isKinematic = false;
                                }
                            }
                        }
                    }

                    // Empty small libs do not use up the visible quota. Past the quota, a lib
                    // starts inactive.
                    if (currentLibMinIndex < LibMinStartShowNum)
                    {
                        if (lib.transform.childCount > 0)
                        {
                            currentLibMinIndex++;
                        }
                    }
                    else
                        lib.SetActive(false);

                    lib.AddComponent<LibContorl>();
                    lib.tag = "SmallLibs";

                    // Only libs with at least one object are kept in LibsMinList. This keeps the
                    // list's first currentLibMinIndex entries as exactly the active ones.
                    if (lib.transform.childCount > 0)
                    {
                        LibsMinList.Add(lib);
                    }
                    else
                        Destroy(lib);
                }
            }

            // The end marker sits 70 units past the last listed lib, and its Z is stored in
            // distances. LibsMinList must hold at least one lib at this point.
            GameObject EndEndObj = Instantiate(EndOBJ);
            EndEndObj.transform.position =
                new Vector3(0f, 0f, LibsMinList[LibsMinList.Count - 1].transform.position.z + 70f);
            distances = EndEndObj.transform.position.z;
        }
    }

    /// <summary>
    /// Activates the next hidden lib in build order. Once every listed lib has been shown, it does
    /// nothing.
    /// </summary>
    public void DynamicCreateLibMin()
    {
        if (currentLibMinIndex < LibsMinList.Count)
        {
            LibsMinList[currentLibMinIndex].SetActive(true);
            currentLibMinIndex++;
        }
    }
}
