/*
 * Handles what happens after the player dies. Declining a revive (FHtoGameOver) settles the run
 * for the current level type: it saves loss and streak counters, updates scores and shows the end
 * screens. Reviving with an item (PLayerResurgence) or a rewarded video (LookTVPLayerResurgence,
 * then Rsurgnce on reward) stops the death countdown and starts two coroutines. ShowPLayer runs
 * after 0.5 s and freezes and places the car. InstancePlayer runs after 3 s and restores speed,
 * bullets and play flags. The flags isShowADButton, isClickADButton, isRewrad and isFHUpClick are
 * shared across these calls and pick the analytics labels. DataCtrl.AllGameClickCount drives the
 * forced-ad triggers in FHCoerceAD and CoerceAD, and the file also covers skipping a level and
 * playing the win camera.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Cinemachine;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using Sirenix.OdinInspector;
using Debug = UnityEngine.Debug;
using Random = System.Random;

public partial class UIManager : MonoBehaviour
{
    #region 返回上一关

    /// <summary>
    /// Skips the failed level and moves to the next one. It clears the two loss counters, counts a
    /// video ad, shows the success panel and moves progress forward. StageList is indexed from
    /// zero, so the current stage is StageList[LevelNum - 1] and StageList[LevelNum] is the next
    /// one. LevelNum must therefore be below StageList.Count.
    /// </summary>
    private void BtnToLastLevel()
    {
        
        // Both loss counters are reset and saved at once so the in-memory value and the stored
        // value stay equal.
        PassLVnum = 0;
        DataCtrl.Instance.First_LevelLosePass = PassLVnum;
        DataCtrl.Instance.WriteUserLocalIntData(DataObject.FIRST_LEVELLOSEPASS, DataCtrl.Instance.First_LevelLosePass);

        _instance.CurrentLvLoseTime = 0;
        DataCtrl.Instance.LevelLosePass = _instance.CurrentLvLoseTime;
        DataCtrl.Instance.WriteUserLocalIntData(DataObject.LEVELLOSEPASS, DataCtrl.Instance.LevelLosePass);

        DataCtrl.Instance.AddVideoAdsAmount(ADType.VIDEO);

        // A type 2 stage also zeroes the money text on the shared end screen. In both branches
        // CurrentLevel becomes the next stage's id.
        if (InitData.stageData.StageList[_instance.LevelNum - 1].type == 2)
        {
            GameSuccess.SetActive(true);
            GameOverLosePassBG.SetActive(false);
            CommonEndManager._instance.Money.text = (0).ToString();

            DataCtrl.Instance.CurrentLevel = InitData.stageData.StageList[_instance.LevelNum].stage_id;
            DataCtrl.Instance.WriteUserLocalIntData(DataObject.CURRENTLEVEL,DataCtrl.Instance.CurrentLevel);
        }
        else
        {
            GameSuccess.SetActive(true);
            GameOverLosePassBG.SetActive(false);
            
            
            DataCtrl.Instance.CurrentLevel = InitData.stageData.StageList[_instance.LevelNum].stage_id;
            DataCtrl.Instance.WriteUserLocalIntData(DataObject.CURRENTLEVEL,DataCtrl.Instance.CurrentLevel);
        }

        // LevelNum is raised after CurrentLevel was read from StageList[LevelNum]. For example,
        // LevelNum 7 reads StageList[7] and then becomes 8.
        _instance.LevelNum++;
        
        PlayerPrefs.SetInt(DataObject.LevelNum_Key,_instance.LevelNum);

    }
    #endregion
    
    #region 不观看视频，延续通关记录
    /// <summary>
    /// Declines the paid continue: it closes the loss panel and goes straight to Gameover.
    /// </summary>
    public void BtnOnClick_No_LookMvPassLevel()
    {
        GameOverLosePassBG.SetActive(false);
        Gameover();
    
    }
    #endregion
    #region 终结游戏触发影片播放

    /// <summary>
    /// Plays the end-of-level camera once per win. The isWinShow flag blocks repeat calls, so
    /// CinemachineBrain is added to the main camera only once. CameraCallBack runs when the spawned
    /// camera raises FinshCallBack.
    /// </summary>
    public void GameWinCameraAnimationShow(System.Action CameraCallBack)
    {
        if (!isWinShow)
        {
            isWinShow = true;
            Car._instance.LightIdleAnimation();
            GameObject maincame = GameObject.FindGameObjectWithTag("MainCamera");
            maincame.AddComponent<CinemachineBrain>();
            // EaseInOut makes the blend from the gameplay camera to the spawned camera ease in and
            // out.
            maincame.transform.GetComponent<CinemachineBrain>().m_DefaultBlend.m_Style=CinemachineBlendDefinition.Style.EaseInOut;
            GameObject Camera;

            // The perfect camera is used when DropEnemyCount has reached CurrentLVEnemyCount. For
            // example, 10 of 10 enemies gives the perfect camera, and 9 of 10 gives the normal
            // one.
            if (_instance.DropEnemyCount >= _instance.CurrentLVEnemyCount)
            {
                Camera = GameObject.Instantiate(PerfectGameOverCamera);
                
            }
            else
            {
                Camera = GameObject.Instantiate(GameOverCamera);
            }

            Camera.GetComponent<GameOverCamera>().FinshCallBack += ()=>
            {
                CameraCallBack();
            };
        } 
    }
    #endregion
    
    /// <summary>
    /// Runs when the player gives up the revive. It logs analytics and stops the countdown, then
    /// ends the run for the current level type. The three level-type blocks are separate ifs, but
    /// leveltype holds one value, so only one of them runs. After that, the shared tail resets the
    /// canvas and the ad-button flags for the next death.
    /// </summary>
    public void FHtoGameOver()
    {
        // isShowADButton together with isClickADButton means the ad button was shown and pressed.
        // Only mode 0 logs that case. Any other case logs a page-close event for modes 0 to 2.
        if (isShowADButton && isClickADButton)
        {
            if (DataCtrl.Instance.CurrentMode == 0)
            {
                TTManager.Instance.TTEventADShow("普通模式玩家复活","普通领取");
            }
        }
        else
        {
            switch (DataCtrl.Instance.CurrentMode)
            {
                case 0:TTManager.Instance.TTEventADShow("普通模式玩家复活","关闭页面");
                    break;
                case 1:TTManager.Instance.TTEventADShow("黑夜模式玩家复活","关闭页面");
                    break;
                case 2:TTManager.Instance.TTEventADShow("超级模式玩家复活","关闭页面");
                    break;
            }
        }
        isShowADButton = false;

        isShowFHtoGameOver = true;
        ADManager.Instance.ResetCheckPlayAction();
        AudioCtrl.Instance.StopSfx(AudioSFXType.COUNTDOWN);
        

        // isAddPassLV makes sure the loss count rises only once, even if this method runs more
        // than once for the same death.
        if (!isAddPassLV)
        {
            _instance.CurrentLvLoseTime++;
            DataCtrl.Instance.LevelLosePass = _instance.CurrentLvLoseTime;
            DataCtrl.Instance.WriteUserLocalIntData(DataObject.LEVELLOSEPASS, DataCtrl.Instance.LevelLosePass);


            isAddPassLV = true;
        }

        AudioCtrl.Instance.PlaySfx(AudioSFXType.SELECT);
        
        // Reads the saved loss count back into CurrentLvLoseTime so both hold the same value.
        _instance.CurrentLvLoseTime = DataCtrl.Instance.LevelLosePass;
        
        if(leveltype == LevelType.CommonLv)
        {
            // From level 5 on, HypocrisyBoxNum cycles through the box list. With 4 entries it goes
            // 0, 1, 2, 3 and then back to 0, so it never goes past Count - 1.
            if (_instance.LevelNum >= 5)
            {
                if (DataCtrl.Instance.HypocrisyBoxNum< InitData.HypocrisyBoxData.HypocrisyBoxList.Count-1)
                {
                    DataCtrl.Instance.HypocrisyBoxNum++;
                    DataCtrl.Instance.WriteUserLocalIntData(DataObject.HypocrisyBoxNum, DataCtrl.Instance.HypocrisyBoxNum); 
                }
                else
                {
                    DataCtrl.Instance.HypocrisyBoxNum = 0;
                    DataCtrl.Instance.WriteUserLocalIntData(DataObject.HypocrisyBoxNum, DataCtrl.Instance.HypocrisyBoxNum); 
                }
            }

            TTManager.Instance.TTEventRevive(LevelNum, "普通模式", LevelNum, "放弃复活");
            
            CarMove._instance.RecycleLibs();
            
            _instance.ShowSumScore();
            
            
            
            // A loss breaks the pass streak, so both streak counters are saved as 0.
            DataCtrl.Instance.PassLVrecord = 0;
            DataCtrl.Instance.WriteUserLocalIntData(DataObject.PassLVrecord, DataCtrl.Instance.PassLVrecord);
            DataCtrl.Instance.ContinuousPassLV = 0;
            DataCtrl.Instance.WriteUserLocalIntData(DataObject.ContinuousPassLV, DataCtrl.Instance.ContinuousPassLV);

            // Death counts are kept only in mode 0 from level 6 on.
            if (DataCtrl.Instance.CurrentMode == 0 && _instance.LevelNum>=6)
            {
                DataCtrl.Instance.PLayerDiedCount++;
                DataCtrl.Instance.WriteUserLocalIntData(DataObject.PLayerDiedCount, DataCtrl.Instance.PLayerDiedCount);
                
                DataCtrl.Instance.CurrentLVPLayerDiedCount++;
                DataCtrl.Instance.WriteUserLocalIntData(DataObject.CurrentLVPLayerDiedCount, DataCtrl.Instance.CurrentLVPLayerDiedCount);
                
                if (InitData.stageData.StageList[LevelNum - 1].type == 4 && CarMove._instance.isBossBired)
                {
                    // The comparisons use equality, so IsBossLvPLayDie rises only when a count is
                    // exactly 3 in total or exactly 2 on this level. It does not rise on every
                    // boss death after those counts.
                    if (DataCtrl.Instance.PLayerDiedCount==3 || DataCtrl.Instance.CurrentLVPLayerDiedCount==2)
                    {
                        DataCtrl.Instance.IsBossLvPLayDie++;
                        DataCtrl.Instance.WriteUserLocalIntData(DataObject.IsBossLvPLayDie,DataCtrl.Instance.IsBossLvPLayDie);
                    }
                }
            }
            
            TTManager.Instance.TTEventEndPlay(_instance.LevelNum, "普通模式", _instance.LevelNum, "失败", 0, UtilsCtrl.Instance.RecordGameTimeEnd(), 0, "未通关");
            
            
            // A type 2 stage is passed even on a loss. LevelNum goes up first, so CurrentLevel
            // takes the id of the new LevelNum - 1 entry, which is the following stage.
            if (InitData.stageData.StageList[_instance.LevelNum - 1].type == 2)
            {
                _instance.LevelNum++;
                PlayerPrefs.SetInt(DataObject.LevelNum_Key,_instance.LevelNum);

                DataCtrl.Instance.CurrentLevel = InitData.stageData.StageList[_instance.LevelNum - 1].stage_id;
                DataCtrl.Instance.WriteUserLocalIntData(DataObject.CURRENTLEVEL,DataCtrl.Instance.CurrentLevel);

                AudioCtrl.Instance.ResumeBgm();
            }

            

            AudioCtrl.Instance.ResumeBgm();
            
            // isSuccess, isGameOver and CanPLay are set to stop gameplay. InstancePlayer sets them
            // back to the opposite values on a revive.
            _instance.isSuccess = true;
            _instance.isGameOver = true;
            _instance.CanPLay = false;

            

            // PlayTimes and ContinuousFailedTimes go up only when TrialCharId is negative.
            // TrialReset runs in every case.
            if (DataCtrl.Instance.TrialCharId < 0)
            {
                DataCtrl.Instance.PlayTimes++;
                DataCtrl.Instance.WriteUserLocalIntData(DataObject.PLAYTIMES, DataCtrl.Instance.PlayTimes);


                DataCtrl.Instance.ContinuousFailedTimes++;
                DataCtrl.Instance.WriteUserLocalIntData(DataObject.CONTINUOUSFAILEDTIMES,
                    DataCtrl.Instance.ContinuousFailedTimes);
            }

            DataCtrl.Instance.TrialReset();
            // Any remaining gold or diamond ticket opens the prize wheel first. Otherwise Gameover
            // is called directly.
            if (GameManager._instance.JinBiTicket > 0 || GameManager._instance.ZuanShiTicket > 0)
            {
                GameManager._instance.ShowPrizeWheelRewardView();
            }else{
                Gameover();
            }
        }
        if (leveltype == LevelType.Endless)
        {
            TTManager.Instance.TTEventRevive(LevelNum, "黑夜模式", LevelNum, "放弃复活");
            // In endless mode the endless game-over panel and its UI are shown, the collect button
            // is revealed by a coroutine, and the endless run is marked as stopped.
            EndLessGameOverUI.SetActive(true);
            endlessLevelManager.GameEndUpdateUI();
            EndLessLevel.Instance.StartCoroutine(EndLessLevel.Instance.ShowBtnGet());
            EndLessLevel.Instance.isStartEndLessGame = false;
            _instance.isGameOver = true;
            _instance.CanPLay = false;
            AudioCtrl.Instance.ResumeBgm();

            DataCtrl.Instance.TrialReset();
        }
        if (leveltype == LevelType.SuperLevel)
        {
           CarMove._instance.RecycleLibs();
           TTManager.Instance.TTEventRevive(LevelNum, "超级模式", LevelNum, "放弃复活");
            DataCtrl.Instance.TrialReset();
            AudioCtrl.Instance.ResumeBgm();
            SuperUIMsg._instance.GameOver5.SetActive(true);
            SuperUIMsg._instance.StartCoroutine(SuperUIMsg._instance.ShowBtnGet());
            
            SuperUIMsg._instance.isStartSuperGame = false;
            TTManager.Instance.TTEventEndPlay(_instance.LevelNum, "超级模式", _instance.LevelNum, "失败", (int)SuperUIMsg._instance.MaxScore, UtilsCtrl.Instance.RecordGameTimeEnd(), 0, "未通关");
            
            // The coin reward, chest and analytics event all use the truncated int of
            // CurrentScore.
            var amount = DataCtrl.Instance.GetSuperRewardCoins((int)SuperUIMsg._instance.CurrentScore);
            UtilsCtrl.Instance.ShowChest((int)SuperUIMsg._instance.CurrentScore);
            TTManager.Instance.CrazyStart((int)_instance.MoveDicZ, amount, (int)SuperUIMsg._instance.CurrentScore);
            
            SuperUIMsg._instance.GameOverMoneyText.text = "+"+SuperUIMsg._instance.GetSuperBatteryCoins().ToString();
            
            if (SuperUIMsg._instance.MaxScore < SuperUIMsg._instance.CurrentScore)
            {
                // Both texts show the higher of MaxScore and CurrentScore. The current-distance
                // text always shows this run's score.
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
            // The stored best distance is saved and then posted to the leaderboard.
            DataCtrl.Instance.WriteUserLocalIntData(DataObject.BESTDISTANCESUPER, DataCtrl.Instance.BestDistanceSuper);
            ELVOFENGameManager.Instance.PostSuperScoreToLeaderboard(DataCtrl.Instance.BestDistanceSuper);
            
            _instance.isGameOver = true;
            _instance.CanPLay = false;
            gameover.SetActive(false);
        }
        
        gameover.SetActive(false);
        // The shared tail resets the canvas to ScreenSpaceCamera at plane distance 0.5. It also
        // shows the ad button again and clears the click flag, so the next death starts from a
        // clean state.
        _instance.CanvasPLaneDistance.GetComponent<Canvas>().renderMode = RenderMode.ScreenSpaceCamera;
        isShowADButton = true;
        isClickADButton = false;
        _instance.CanvasPLaneDistance.GetComponent<Canvas>().planeDistance = 0.5f;
    }

    /// <summary>
    /// Takes 0.02 from the countdown ring's fillAmount. It takes 50 calls to empty a full ring.
    /// </summary>
    public void ReadSeconds()
    {
        Rotateimage
            .GetComponent<Image>().fillAmount -= 0.02f;
    }

    /// <summary>
    /// Counts the revive countdown down by one and shows the new value. The revive paths stop it
    /// with CancelInvoke("TimeReduce"), so it is driven by Invoke.
    /// </summary>
    public void TimeReduce()
    {
        ReadSecondNum--;
        ReadSecondText.text = ReadSecondNum.ToString();
    }
    #region 玩家复活运动 看视频复活
    /// <summary>
    /// 玩家复活
    /// </summary>
    public void PLayerResurgence()
    {
        // During a boss fight the revive refills HP to the selected ammo's character_hp and shows
        // the HP bar again.
        if (CarMove._instance.isBossBired)
        {
            HpManager._instance.totalHP = DataCtrl.Instance.AmmoLists[DataCtrl.Instance.SelectedAmmo].character_hp;
            HpManager._instance.UpdateUI();
            HpManager._instance.PLayerHpImage.gameObject.SetActive(true);
        }

        // The countdown is reset to 5 with a 1 s step, ready for the next death.
        ReadSecondNum = 5;
        ReadTime = 1f;
        ReadSecondText.text = ReadSecondNum.ToString();
        isClickADButton = true;

        // In a boss fight rotation is frozen, so the car can still move. Outside a boss fight
        // every axis is frozen while the revive transition runs.
        if (CarMove._instance.isBossBired)
        {
            ParentObj.transform.GetChild(0).GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotation;
        }
        else
        {
            ParentObj.transform.GetChild(0).GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;
        }

        // One life item is used. The guard keeps LifeAmount from going below zero.
        if (DataCtrl.Instance.LifeAmount > 0)
        {
            DataCtrl.Instance.LifeAmount -= 1;
            DataCtrl.Instance.WriteUserLocalIntData(DataObject.LIFEAMOUNT,DataCtrl.Instance.LifeAmount);
        }
        
        
        // Super and endless revives also increase NoNomrlModleFHnums. Common-level revives do not.
        if (_instance.leveltype == LevelType.SuperLevel)
        {
            NoNomrlModleFHnums++;
          
            TTManager.Instance.TTEventRevive(LevelNum, "超级模式", LevelNum, "用复活道具复活");
            TTManager.Instance.TTEventCostItems(_instance.LevelNum, "复活道具", "小心心", "超级模式", 1);
            for (int i = 0; i < SuperUIMsg._instance.AllSpcialImg.Length; i++)
            {
                SuperUIMsg._instance.AllSpcialImg[i].SetActive(false);
                AudioCtrl.Instance.ResumeBgm();
            }
           
        }
        if (_instance.leveltype == LevelType.Endless)
        {
            NoNomrlModleFHnums++;
            TTManager.Instance.TTEventRevive(LevelNum, "黑夜模式", LevelNum, "用复活道具复活");
            TTManager.Instance.TTEventCostItems(_instance.LevelNum, "复活道具", "小心心", "黑夜模式", 1);
            AudioCtrl.Instance.ResumeBgm();
        }
        else if (_instance.leveltype == LevelType.CommonLv)
        {
            TTManager.Instance.TTEventRevive(LevelNum, "普通模式", LevelNum, "用复活道具复活");
            TTManager.Instance.TTEventCostItems(_instance.LevelNum, "复活道具", "小心心", "普通模式", 1);
            if (InitData.stageData.StageList[_instance.LevelNum - 1].type == 2)
            {
                AudioCtrl.Instance.ResumeBgm();
            }
            else
            {
                AudioCtrl.Instance.ResumeBgm();
            }
        }

        AudioCtrl.Instance.StopSfx(AudioSFXType.COUNTDOWN);
        AudioCtrl.Instance.PlaySfx(AudioSFXType.SELECT);

        DataCtrl.Instance.ReviveTimes++;
        DataCtrl.Instance.WriteUserLocalIntData(DataObject.REVIVETIMES, DataCtrl.Instance.ReviveTimes);
        
        // Killing the DieReadSecond tween and cancelling TimeReduce stops the countdown, so it
        // cannot end the run after the revive.
        DieReadSecond.Kill();
        CancelInvoke("TimeReduce");
        PLayerInvincibleEff.SetActive(true);
        // The invincibility effect is placed at world z equal to ParentObj's local z. Rsurgnce
        // uses a local position instead.
        PLayerInvincibleEff.transform.position = new Vector3(0, 0,
            ParentObj.transform.localPosition.z);
        gameover.SetActive(false);
        
        // Both coroutines start together. ShowPLayer fires at 0.5 s and InstancePlayer at 3 s, so
        // the car stays frozen for about 2.5 s.
        StartCoroutine(ShowPLayer());
        StartCoroutine(InstancePlayer());
    }

    /// <summary>
    /// Maps CurrentMode to the mode label used in analytics. Any value other than 0, 1 or 2 falls
    /// back to the mode 0 label.
    /// </summary>
    public string GetMode()
    {
        string Model = "普通模式";

        switch (DataCtrl.Instance.CurrentMode)
        {
            case 0:
                Model = "普通模式";
                break;
            case 1:
                Model = "黑夜模式";
                break;
            case 2:
                Model = "超级模式";
                break;
        }

        return Model;
    }

    /// <summary>
    /// Counts revive-screen exposures for forced ads, but only once CurrentLevel is above
    /// CoerceABtestLevelCount. With CoerceABtestMethodCount at 3, the calls at counts 0, 1 and 2
    /// each raise the count if isStartQiangZhi is true. The next call then starts the video revive
    /// on its own.
    /// </summary>
    public void FHCoerceAD()
    {
        if (DataCtrl.Instance.CurrentLevel> DataCtrl.Instance.CoerceABtestLevelCount)
        {
            if (DataCtrl.Instance.AllGameClickCount >= DataCtrl.Instance.CoerceABtestMethodCount)
            {
                // isFHUpClick and UpdateCor mark this ad as forced. UpdateCor picks the forced
                // labels in LookTVPLayerResurgence, and the early return skips the log line.
                isFHUpClick = true;
                DataCtrl.Instance.UpdateCor = true;
                LookTVPLayerResurgence();
                return;
            }

            if (DataCtrl.Instance.isStartQiangZhi==true )
            {
                DataCtrl.Instance.AllGameClickCount+=1;
            }
        }
        print("曝光点计数="+DataCtrl.Instance.AllGameClickCount);
    }
    
    /// <summary>
    /// Starts a rewarded-video revive. The revive itself happens in Rsurgnce, from the ad's close
    /// callback.
    /// </summary>
    public void LookTVPLayerResurgence()
    {
        // A manual press, not a forced one, resets the forced-ad exposure counter to 0.
        if (!isFHUpClick)
        {
            DataCtrl.Instance.AllGameClickCount = 0;
        }

        isFHUpClick = false;
        
        isClickADButton = true;
        AudioCtrl.Instance.PlaySfx(AudioSFXType.OnClickBtnVidio);
        string model = GetMode();
        if (DataCtrl.Instance.UpdateCor)
        {
            TTManager.Instance.TTEventAdRequest(_instance.LevelNum, "激励视频", "强制曝光观看看视频复活",model , LevelNum);
        }
        else
        {
            TTManager.Instance.TTEventAdRequest(_instance.LevelNum, "激励视频", "看视频复活", model, LevelNum);

        }
        
        // The first callback only sets isRewrad. The close callback sends the reward-analytics
        // event and then revives only if isRewrad is set. Any other close path ends the run
        // through LookTVerror. The show callback clears isRewrad, so only a reward earned on this
        // ad counts.
        ADManager.Instance.ShowRewardAd(() =>
            {
                isRewrad = true;
            }, null
            ,() => 
            {
                if (DataCtrl.Instance.UpdateCor)
                {
                    TTManager.Instance.TTEventAdSend(_instance.LevelNum, " 激励视频", "强制曝光观看看视频复活",model , LevelNum);
                    DataCtrl.Instance.UpdateCor = false;
                }
                else
                {
                    TTManager.Instance.TTEventAdSend(_instance.LevelNum, "激励视频", "看视频复活", model, LevelNum);
                }
                
                // IsPlayingAD is cleared when the ad closes and set when it is shown, so it is
                // true only while the ad is on screen.
                ADManager.Instance.IsPlayingAD = false;

                if (isRewrad)
                {
                    // A rewarded revive also resets the exposure counter, so the forced-ad count
                    // starts again.
                    DataCtrl.Instance.AllGameClickCount = 0;
                    Rsurgnce();
                }
                else
                {
                    LookTVerror();
                }
            },null,
            ()=>
            {
                isRewrad = false;
                TTManager.Instance.TTEventADShow(LevelNum, "激励视频", "看视频复活", model, LevelNum);
                ADManager.Instance.IsPlayingAD = true;
                // The show callback stops the countdown as soon as the ad appears, so the
                // countdown cannot end the run while the video plays.
                DieReadSecond.Kill();
                CancelInvoke("TimeReduce");
            },null,0,null,null,ADID.Relive);
    }
    
    /// <summary>
    /// Ends the run when the video closes without a reward. It hides the revive panel and then
    /// calls Gameover.
    /// </summary>
    public void LookTVerror()
    {
        gameover.SetActive(false);
        Gameover();
    }
    
    /// <summary>
    /// 复活主逻辑
    /// </summary>
    void Rsurgnce()
    {
        // Shares most of its steps with PLayerResurgence: the HP refill in a boss fight, the
        // countdown reset, the Rigidbody constraints, the revive counter and the coroutines. The
        // differences are that it counts a REVIVE video ad and does not use a life item.
        if (CarMove._instance.isBossBired)
        {
            HpManager._instance.totalHP = DataCtrl.Instance.AmmoLists[DataCtrl.Instance.SelectedAmmo].character_hp;
            HpManager._instance.UpdateUI();
            HpManager._instance.PLayerHpImage.gameObject.SetActive(true);
        }
        ReadSecondNum = 5;
        ReadTime = 1f;
        ReadSecondText.text = ReadSecondNum.ToString();
        // The ad-button flags choose the analytics label in the same way as in FHtoGameOver.
        // isShowADButton is then cleared so the button is hidden until FHtoGameOver shows it
        // again.
        if (isShowADButton && isClickADButton)
        {
            if (DataCtrl.Instance.CurrentMode == 0)
            {
                TTManager.Instance.TTEventADShow("普通模式玩家复活","拉起广告");
            }
            
        }else
        {
            switch (DataCtrl.Instance.CurrentMode)
            {
                case 0:TTManager.Instance.TTEventADShow("普通模式玩家复活","关闭页面");
                    break;
                case 1:TTManager.Instance.TTEventADShow("黑夜模式玩家复活","关闭页面");
                    break;
                case 2:TTManager.Instance.TTEventADShow("超级模式玩家复活","关闭页面");
                    break;
            }
        }
        isShowADButton = false;
        
        if (CarMove._instance.isBossBired)
        {
            ParentObj.transform.GetChild(0).GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotation;
        }
        else
        {
            ParentObj.transform.GetChild(0).GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;
        }

        DataCtrl.Instance.AddVideoAdsAmount(ADType.REVIVE);
        if (_instance.leveltype == LevelType.SuperLevel)
        {
            NoNomrlModleFHnums++;
            TTManager.Instance.TTEventRevive(LevelNum, "超级模式", LevelNum, "观看激励视频复活");
            AudioCtrl.Instance.ResumeBgm();
        } 
        if (_instance.leveltype == LevelType.Endless)
        {
            NoNomrlModleFHnums++;
            AudioCtrl.Instance.ResumeBgm();
        }else if (_instance.leveltype == LevelType.CommonLv)
        {
           

            // The revive label depends on isFHUpClick at the time this runs.
            if (isFHUpClick)
            {
                TTManager.Instance.TTEventRevive(LevelNum, "普通模式", LevelNum, "强制曝光观看激励视频复活");
            }
            else
            {
                TTManager.Instance.TTEventRevive(LevelNum, "普通模式", LevelNum, "观看激励视频复活");
            }
            
            if (InitData.stageData.StageList[_instance.LevelNum - 1].type == 2)
            {
                AudioCtrl.Instance.ResumeBgm();
            }
            else
            {
                AudioCtrl.Instance.ResumeBgm();
            }
           
        }

        AudioCtrl.Instance.StopSfx(AudioSFXType.COUNTDOWN);
        AudioCtrl.Instance.PlaySfx(AudioSFXType.SELECT);

        DataCtrl.Instance.ReviveTimes++;
        DataCtrl.Instance.WriteUserLocalIntData(DataObject.REVIVETIMES, DataCtrl.Instance.ReviveTimes);
        PLayerInvincibleEff.SetActive(true);
        // The invincibility effect is placed at local z 10, which matches the car's local position
        // in ShowPLayer.
        PLayerInvincibleEff.transform.localPosition = new Vector3(0, 0, 10);
        gameover.SetActive(false);

        StartCoroutine(ShowPLayer());
        StartCoroutine(InstancePlayer());
    }
    #endregion
    #region 复活过渡
    /// <summary>
    /// 显示玩家
    /// </summary>
    /// <returns></returns>
    IEnumerator ShowPLayer()
    {
        // The 0.5 s wait leaves time for the revive panel to close before the car comes back.
        yield return new WaitForSeconds(0.5f);

        switch (leveltype)
        {
            case LevelType.CommonLv:
                TTManager.Instance.LevelRevive(LevelNum);
                break;
            case LevelType.SuperLevel:
                TTManager.Instance.CrazyRevive(LevelNum);
                break;
        }
        // The car is ParentObj's first child. It turns Invincible before ParentObj is activated,
        // so it takes no hit on the frame it appears.
        var cs = ParentObj.transform.GetChild(0);
        cs.transform.GetComponent<CarMove>().state = CarState.Invincible;
        ParentObj.SetActive(true);
        // After a boss-fight death with isDongDie set, the player model is moved 40 units past
        // DropPos. The camera is placed 21.2 units up and 25 units behind it. isDongDie is cleared
        // so this move happens once.
        if (CarMove._instance.isBossBired && isDongDie)
        {
            CarMove._instance.isDrop = false;
            CarMove._instance.isEndBoss = true;
            GameManager._instance.PLayerModle.transform.position = new Vector3(0, 0,
                CarMove._instance.DropPos.z + 40);
            Camera.main.transform.position = new Vector3(GameManager._instance.PLayerModle.transform.position.x,21.2f,GameManager._instance.PLayerModle.transform.position.z-25);
            // In both branches the car sits at local z 10, ahead of its parent.
            cs.transform.localPosition = new Vector3(0, 0, 10);
            isDongDie = false;
        }
        else
        {
            cs.transform.localPosition = new Vector3(0, 0, 10);

        }

        CarMove._instance.isSprintInvin_3 = true;
            
        // Any active skin named "CXK" has the animator on its fourth child turned off, and that
        // child is moved and scaled up to 1.5. InstancePlayer puts these values back.
        for (int i = 0; i < ParentObj.transform.GetChild(0).GetChild(0).childCount; i++)
        {
            if (ParentObj.transform.GetChild(0).GetChild(0).GetChild(i).gameObject.activeInHierarchy)
            {
                if (ParentObj.transform.GetChild(0).GetChild(0).GetChild(i).name == "CXK")
                {
                    ParentObj.transform.GetChild(0).GetChild(0).GetChild(i).GetChild(3).transform.GetComponent<Animator>()
                        .enabled = false;

                    ParentObj.transform.GetChild(0).GetChild(0).GetChild(i).GetChild(3).transform.localPosition =
                        new Vector3(0.9f, 2.85f, 0.32f);

                    ParentObj.transform.GetChild(0).GetChild(0).GetChild(i).GetChild(3).transform.localScale =
                        new Vector3(1.5f, 1.5f, 1.5f);
                }
            }
            
        }
            
        // Move speed 0 holds the car still until InstancePlayer restores it.
        Test._instance.PLayerMoveSpeed = 0;
    }
    
    /// <summary>
    /// 实例化玩家
    /// </summary>
    /// <returns></returns>
    IEnumerator InstancePlayer()
    {

        
        

        // This wait is counted from the revive, so it ends about 2.5 s after ShowPLayer has shown
        // the car.
        yield return new WaitForSeconds(3);
        ParentObj.transform.GetChild(0).transform.GetChild(3).gameObject.SetActive(true);
        
        // This checks the name of this component's own transform.
        if (this.transform.name == "body_mod_39")
        {
            ParentObj.transform.GetChild(0).transform.GetChild(3).transform.localPosition =
                new Vector3(0, 7.6f, -1.52f);
        }
        
        // 用于观看动画后，让UI引导复活后的教导
        ReliveEvent.Invoke();
        
        GameObject FH = Instantiate(FHboom);
        // The revive burst is spawned at the car's local x and 10 units ahead of the car's parent
        // on z.
        FH.transform.position =
            new Vector3(ParentObj.transform.GetChild(0).transform.localPosition.x, 0,
                ParentObj.transform.GetChild(0).transform.parent.localPosition.z+10);

        // Movement and bullet settings are copied back from GameManager. The "body_mod_21" skill
        // model overrides the bullet speed to 500 and the bullet life to 0.05 s.
        Test._instance.PLayerMoveSpeed = GameManager._instance.speed;

        Test._instance.BulletSpeed = GameManager._instance.throwFoce;

        if (GameManager._instance.playerskillMan.name == "body_mod_21")
        {
            Test._instance.BulletSpeed = 500;
            Test._instance.BulletDestroyTime = 0.05f;
        }
        else
        {
            Test._instance.BulletDestroyTime =
                DataCtrl.Instance.AmmoLists[DataCtrl.Instance.SelectedAmmo].Bullet_fadetime;
        }
        
        Test._instance.BulletInstance = GameManager._instance.generation;

        for (int i = 0; i < ParentObj.transform.GetChild(0).GetChild(0).childCount; i++)
        {
            if (ParentObj.transform.GetChild(0).GetChild(0).GetChild(i).gameObject.activeInHierarchy)
            {
                // AllPLayerModleRun is called once for each active child, not only for "CXK".
                GameManager._instance.AllPLayerModleRun();
                if (ParentObj.transform.GetChild(0).GetChild(0).GetChild(i).name == "CXK")
                {
                    // These values undo ShowPLayer's pose for "CXK": its position, a scale of 1
                    // and the animator turned back on.
                    ParentObj.transform.GetChild(0).GetChild(0).GetChild(i).GetChild(3).transform.localPosition =
                        new Vector3(-0.89f, 2.34f, -0.38f);

                    ParentObj.transform.GetChild(0).GetChild(0).GetChild(i).GetChild(3).transform.localScale =
                        new Vector3(1, 1, 1);

                    ParentObj.transform.GetChild(0).GetChild(0).GetChild(i).GetChild(3).transform.GetComponent<Animator>()
                        .enabled = true;       
                }
            }
           
        }
            
        // These flags reverse what FHtoGameOver set, so gameplay can go on. RecoverNormal is
        // started by name, so it can be stopped by that name.
        isSuccess = false;
        isGameOver = false;
        isReadSeconds = false;
        CanPLay = true;

        StartCoroutine("RecoverNormal");



        // In modes 0 and 1, if skills are unlocked, the skill bar is filled and 400 energy is
        // granted. This happens when the current boss type is not YuJingBossNum, or when the boss
        // has not appeared yet.
        if (DataCtrl.Instance.CurrentMode == 0 || DataCtrl.Instance.CurrentMode == 1)
        {      
            if (OpenNewUserContent.Instance.CanUseSkill())
            {
                if (DataCtrl.Instance.BossTypeNum != CarMove._instance.YuJingBossNum)
                {
                    SkillChargeBGBlick.gameObject.SetActive(true);
                    _instance.Skill_bar.fillAmount = 1f;
                    GameManager._instance.playerskill.AddEnergyNum = 400f;
                    GameManager._instance.playerskill.IsFull=false;
                }else if (CarMove._instance.isBossBired == false)
                {
                    SkillChargeBGBlick.gameObject.SetActive(true);
                    _instance.Skill_bar.fillAmount = 1f;
                    GameManager._instance.playerskill.AddEnergyNum = 400f;
                    GameManager._instance.playerskill.IsFull=false;
                }
                
            }
        }
        
    }

    
    #endregion
    #region 强制广告

    /// <summary>
    /// The forced-ad trigger for double money works like FHCoerceAD, but it tests LevelNum rather
    /// than CurrentLevel. It fires only when neither gold nor diamond tickets remain and the count
    /// has reached CoerceABtestMethodCount.
    /// </summary>
    public void CoerceAD()
    {
        if (LevelNum > DataCtrl.Instance.CoerceABtestLevelCount)
        {
            if (GameManager._instance.JinBiTicket <= 0 && GameManager._instance.ZuanShiTicket <= 0
                && DataCtrl.Instance.AllGameClickCount >= DataCtrl.Instance.CoerceABtestMethodCount)
            {
                // isUpClick, isUnskip and UpdateCor mark the next double-money ad as forced. The
                // return skips the counter increase.
                isUpClick = true;
                isUnskip = true;
                DataCtrl.Instance.UpdateCor = true;
                DoubleGetMoney();
                return;
            }

            if (DataCtrl.Instance.isStartQiangZhi == true)
            {
                DataCtrl.Instance.AllGameClickCount += 1;
            }
        }
        
    }

    #endregion
}
