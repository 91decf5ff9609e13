/*
 * Runs a trial panel that offers one character to try in return for watching a rewarded video ad.
 * ShowTrail takes a candidate from DataCtrl.GetRandomTrialCharacter, fills the name, skill and
 * stat bars through UpdateDesc, places the character model under rewardObject and starts showCor,
 * which may press the trial button on the player's behalf through CoerceAD. OnBtnTrial requests
 * the ad, and AdsCallback finishes the grant: it records and saves the trial in DataCtrl, then
 * hands over to ShowTrying, which selects the character and closes the panel. The flags
 * isRewarded, isFirst and isUpClick carry state between these steps, and TTManager receives a
 * tracking event at each stage.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class UITrial : MonoBehaviour {

    [Header("标题 本地化")]
    public Text titleLocal;

    [Header("试用 本地化")]
    public Text trialLocal;

    [Header("no 本地化")]
    public Text noLocal;

    [Header("奖励内容父节点")]
    public Transform rewardObject;
    [Header("武器模型节点")]
    public Transform weapons;

    /// <summary>
    /// 是否已经奖励
    /// </summary>
    bool isRewarded;
    /// <summary>
    /// 是否显示广告按钮
    /// </summary>
    bool isShowADButton;
    /// <summary>
    /// Set when the trial button launches an ad; OnBtnClose reads it together with isShowADButton
    /// to choose which close event to send.
    /// </summary>
    bool isClickADButton;

    /// <summary>
    /// Trial id for the panel now showing; GetCharacterID turns it into an index into
    /// CharacterLists, and a negative value makes ShowTrail return before the panel is activated.
    /// </summary>
    int TempTrialID;

    /// <summary>
    /// When true, AdsCallback grants the trial even without the reward callback and sends a
    /// different event; OnBtnTrial clears it before every ad.
    /// </summary>
    bool isFirst;

    /// <summary>
    /// Handle of the running showCor, checked so an earlier one is stopped before a new showing
    /// starts another.
    /// </summary>
    public Coroutine cor;

    /// <summary>
    /// Marks that OnBtnTrial was reached through CoerceAD rather than a tap, so the shared click
    /// counter is not zeroed on entry; OnBtnTrial clears it at once.
    /// </summary>
    bool isUpClick;

    [Header("人物名字")] public Text CName;
    [Header("攻速距离Title")] public Text throwFoce;
    [Header("技能Title")] public Text fadeTime;
    [Header("攻击速度Title")] public Text generation;
    [Header("机动性Title")] public Text speed;

    /// <summary>
    /// Filled by UpdateDesc with the computed stat values, formatted to two decimals.
    /// </summary>
    [Header("攻速距离num")] public Text throwFoceNum;
    [Header("技能num")] public Text skillNum;
    [Header("攻击速度num")] public Text generationNum;
    [Header("机动性num")] public Text speedNum;

    /// <summary>
    /// Fill images that UpdateDesc tweens to each stat divided by its maximum from DataCtrl.
    /// </summary>
    [Header("攻速距离")] public Image throwFoceImage;
    [Header("技能")] public Image skillImage;
    [Header("攻击速度")] public Image generationImage;
    [Header("机动性")] public Image speedNumImage;

    [Header("技能名字")] public Text skillNameText;

    void Start ()
    {
        SetLocalizeString();
    }

    void SetLocalizeString()
    {
        titleLocal.text = DataCtrl.Instance.LocalizationData.freeTrial;
        trialLocal.text = DataCtrl.Instance.LocalizationData.tryout;
        noLocal.text = DataCtrl.Instance.LocalizationData.nothanks;
    }

    /// <summary>
    /// 人物试用面板显示
    /// </summary>
    public void ShowTrail()
    {
        // The panel opens only when DataCtrl reports both a trial available and merge-mode
        // unlocking allowed; otherwise the method returns with no change.
        if (DataCtrl.Instance.TrialAvaliable() == false
            || DataCtrl.Instance.CanUnlockCharacterMergeMode() == false)
        {
            return;
        }

        // GetCharacterID maps the trial id to the CharacterLists index that UpdateDesc uses for
        // the name, skill and stat bars.
        TempTrialID = DataCtrl.Instance.GetRandomTrialCharacter();
        int id = DataCtrl.Instance.GetCharacterID(TempTrialID);//皮肤id
        UpdateDesc(id);

        // A negative id means there is no candidate, so no sound plays and the panel stays
        // inactive.
        if (TempTrialID < 0)
        {
            return;
        }

        AudioCtrl.Instance.PlaySfx(AudioSFXType.GET);
        AudioCtrl.Instance.PlaySfx(AudioSFXType.DROP);

        gameObject.SetActive(true);

        // Any earlier showCor is stopped by name before a new one starts, so the delayed forced-ad
        // check runs once per showing.
        if (cor != null)
        {
            StopCoroutine("showCor");
        }

        cor = StartCoroutine("showCor");

        // Reports that the ad button was shown, then sets the flags that OnBtnClose reads to pick
        // its event.
        TTManager.Instance.TTEventAdButtonShow(UIManager._instance.LevelNum,
            "激励视频", "试用皮肤", "免费试用",
            UIManager._instance.LevelNum);

        isShowADButton = true;
        isClickADButton = false;

        // Destroy only takes effect at the end of the frame, so childCount stays the same and this
        // index loop reaches every old preview.
        for (int i = 0; i < rewardObject.childCount; i++)
        {
            Destroy(rewardObject.GetChild(i).gameObject);
        }

        // The preview is reparented with a zero local position and rotation and a unit scale, so
        // it sits at the origin of rewardObject; a null model leaves the area empty.
        GameObject go = UIRewads.Instance.GetCharacter(TempTrialID);
        if (go != null)
        {
            go.transform.parent = rewardObject;
            go.transform.localPosition = Vector3.zero;
            go.transform.localEulerAngles = Vector3.zero;

            go.transform.localScale = Vector3.one;
        }

        // The holder is then turned -180 degrees about Y, which also turns the model just placed
        // there with zero local rotation.
        rewardObject.localEulerAngles = new Vector3(0, -180, 0);
    }

    IEnumerator showCor()
    {
        // After half a second the forced ad is tried, but only when DataCtrl.isOpenCoerce equals
        // 1.
        yield return new WaitForSeconds(0.5f);

        if (DataCtrl.Instance.isOpenCoerce==1)
        {
            CoerceAD();
        }      
    }

    /// <summary>
    /// 在试用界面弹出弹窗
    /// </summary>
    public void CoerceAD()
    {
        // Forcing applies only past level CoerceABtestLevelCount. Once AllGameClickCount reaches
        // CoerceABtestMethodCount the ad starts without a tap; otherwise the counter rises by one
        // while isStartQiangZhi is set. Example: with a threshold of 3 and a count of 2, this call
        // raises the count to 3, and the next showing forces the ad.
        if (DataCtrl.Instance.CurrentLevel > DataCtrl.Instance.CoerceABtestLevelCount)
        {
            if (DataCtrl.Instance.AllGameClickCount >= DataCtrl.Instance.CoerceABtestMethodCount)
            {
                // isUpClick stops OnBtnTrial from zeroing the counter on entry, and UpdateCor
                // makes the request and send events carry the forced-exposure label until
                // AdsCallback clears it.
                isUpClick = true;

                DataCtrl.Instance.UpdateCor = true;
                    OnBtnTrial();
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

    /// <summary>
    /// 选择看广告试用人物
    /// 点击'试用'
    /// </summary>
    public void OnBtnTrial()
    {
        // A player tap zeroes the shared click counter at once; a forced call leaves it for
        // AdsCallback, which zeroes it when it runs.
        if (!isUpClick)
        {
            DataCtrl.Instance.AllGameClickCount = 0;
        }
        
        isUpClick = false;
        AudioCtrl.Instance.PlaySfx(AudioSFXType.SELECT);
        AudioCtrl.Instance.PlaySfx(AudioSFXType.OnClickBtnVidio);

        // Both grant flags are cleared before each request, so a reward from an earlier ad cannot
        // carry over into this one.
        isFirst = false;
        isRewarded = false;

        if (DataCtrl.Instance.UpdateCor)
        {
            TTManager.Instance.TTEventAdRequest(UIManager._instance.LevelNum,
                "激励视频", "强制曝光观看试用皮肤", "免费试用",
                UIManager._instance.LevelNum);
        }
        else
        {
            TTManager.Instance.TTEventAdRequest(UIManager._instance.LevelNum,
                "激励视频", "试用皮肤", "免费试用",
                UIManager._instance.LevelNum);
        }

        isClickADButton = true;

        // The first lambda only sets isRewarded; AdsCallback, passed third, does the granting and
        // checks that flag. The fifth argument logs the ad show and raises ADManager.IsPlayingAD,
        // which AdsCallback lowers.
        ADManager.Instance.ShowRewardAd(() => {
            isRewarded = true;
        }, null,
        AdsCallback, null,
        () => {
            TTManager.Instance.TTEventADShow(UIManager._instance.LevelNum,
                                        "激励视频", "试用皮肤", "免费试用",
                                        UIManager._instance.LevelNum);
            ADManager.Instance.IsPlayingAD = true;
        }, null, 0, null, null, ADID.Trail);

    }

    /// <summary>
    /// Zeroes the click counter, clears IsPlayingAD and sends one of three completion events, then
    /// stops unless isRewarded or isFirst is set. On a grant it stores TrialCharId in DataCtrl and
    /// local data, resets trial availability, passes type-18 characters to the video-unlock calls,
    /// shows any drops and ends in ShowTrying.
    /// </summary>
    void AdsCallback()
    {

        DataCtrl.Instance.AllGameClickCount = 0;
        ADManager.Instance.IsPlayingAD = false;

        if (isFirst)
        {
            TTManager.Instance.TTEventAdSend(UIManager._instance.LevelNum,
                    "第一次不看广告免费", "试用皮肤", "免费试用",
                    UIManager._instance.LevelNum);
        }
        else
        {
            // UpdateCor is consumed here, so only the ad that CoerceAD forced is tagged as forced
            // exposure.
            if (DataCtrl.Instance.UpdateCor)
            {
                TTManager.Instance.TTEventAdSend(UIManager._instance.LevelNum,
                 "激励视频", "强制曝光观看试用皮肤", "免费试用",
                 UIManager._instance.LevelNum);

                DataCtrl.Instance.UpdateCor = false;
            }
            else
            {
                TTManager.Instance.TTEventAdSend(UIManager._instance.LevelNum,
                  "激励视频", "试用皮肤", "免费试用",
                  UIManager._instance.LevelNum);
            }

           
        }

        // With neither the reward callback nor isFirst set, the player gets nothing, although the
        // events above have already been sent.
        if (!isRewarded && !isFirst)
        {
            return;
        }

        //将角色增加到已试用皮肤的队列
        DataCtrl.Instance.AddCharacterTrialToList(TempTrialID);
        DataCtrl.Instance.TrialCharId = TempTrialID;
        DataCtrl.Instance.WriteUserLocalIntData(DataObject.TRIALCHARID, DataCtrl.Instance.TrialCharId);

        TTManager.Instance.TTEventGetItems(UIManager._instance.LevelNum,
              "获得人物皮肤试用", DataCtrl.Instance.TrialCharId.ToString(), "角色试用", 1);

        DataCtrl.Instance.TrialAvaliableReset();

        int id = DataCtrl.Instance.GetCharacterID(DataCtrl.Instance.TrialCharId);

        // Characters whose unlockedType is 18 pass their secondId to SetCharVideoAdsAmount and
        // VideoSkinUnlock.
        if (DataCtrl.Instance.CharacterLists[id].unlockedType == 18)
        {
            DataCtrl.Instance.SetCharVideoAdsAmount(DataCtrl.Instance.CharacterLists[id].secondId);
            TTManager.Instance.VideoSkinUnlock(DataCtrl.Instance.CharacterLists[id].secondId);
        }

        List<DropData> drops = new List<DropData>();
        drops.Clear();
    
        TTManager.Instance.TTEventCostItems(UIManager._instance.LevelNum,
              "皮肤", DataCtrl.Instance.TrialCharId.ToString(), "皮肤试用", id);

        drops.AddRange (DataCtrl.Instance.GetCharFromVideoAds(id));
        // Both branches end in ShowTrying; drops are only shown first when GetCharFromVideoAds
        // returns some.
        if (drops.Count > 0)
        {
            UtilsCtrl.Instance.ShowDrop(drops, false);

            ShowTrying();
        }
        else
        {
            ShowTrying();
        }
    }


    /// <summary>
    /// Makes the trial character the selected one, shows its menu model, detaches the weapon holder
    /// and hides its ammo, then closes the panel.
    /// </summary>
    void ShowTrying()
    {
        DataCtrl.Instance.SelectedCharacter = DataCtrl.Instance.GetCharacterID(DataCtrl.Instance.TrialCharId);

        UtilsCtrl.Instance.ShowMenuMod(DataCtrl.Instance.SelectedCharacter);

        weapons.transform.parent = null;
        HideWeapons();

        gameObject.SetActive(false);
    }

    /// <summary>
    /// 关闭试用
    /// </summary>
    public void OnBtnClose()
    {
        AudioCtrl.Instance.PlaySfx(AudioSFXType.SELECT);

        // The close event records whether an ad was launched while the ad button was on offer.
        if (isShowADButton && isClickADButton)
        {
            TTManager.Instance.TTEventADShow("试用皮肤", "拉起广告");
        }
        else
        {
            TTManager.Instance.TTEventADShow("试用皮肤", "关闭页面");
        }

        // Closing clears isShowADButton and trial availability, while isClickADButton keeps its
        // value until the next ShowTrail.
        isShowADButton = false;

        HideWeapons();
        weapons.transform.parent = null;

        DataCtrl.Instance.TrialAvaliableReset();

        gameObject.SetActive(false);
    }

    /// <summary>
    /// World position the weapon holder moves to while a weapon is shown; HideWeapons moves it back
    /// to the origin.
    /// </summary>
    Vector3 weaponPos = new Vector3(-2, -0.9f, 0);
    /// <summary>
    /// First hides whichever ammo showWeaponID points to, then uses the character's ammo_id as a
    /// child index under the holder's first child, reparents the holder beside rewardObject and
    /// shows that child. ammo_id must be below that child count, or GetChild throws.
    /// </summary>
    public void ShowWeapons(int id)
    {
        HideWeapons();

        weapons.position = weaponPos;
        showWeaponID = DataCtrl.Instance.CharacterLists[id].ammo_id;
        Transform ammo = weapons.GetChild(0).transform.GetChild(showWeaponID);
        weapons.transform.parent = rewardObject.parent;
        ammo.gameObject.SetActive(true);
    }

    /// <summary>
    /// Index of the ammo child last shown; it starts at 0, so a hide before any show turns off
    /// child 0.
    /// </summary>
    int showWeaponID;

    public void HideWeapons()
    {
        weapons.position = Vector3.zero;
        Transform ammo = weapons.GetChild(0).transform.GetChild(showWeaponID);
        ammo.gameObject.SetActive(false);
    }

    /// <summary>
    /// Each stat is a base value plus or minus a per-level amount times GetCharacterLvUp(secondId).
    /// Example: throwforce 10, force_ex 2, level 3 and fadetime 0.5 give (10 + 2*3) * 0.5 = 8.00;
    /// chargerate 1.5 minus 0.1 * 3 gives 1.20. Generation is shown multiplied by 100.
    /// </summary>
    void UpdateDesc(int id)
    {
        string realName = "???";
        realName = GetName(id);

        skillNameText.text = DataCtrl.Instance.LocalizationData.BulletSkill + ": " +
            UtilsCtrl.Instance.GetSkillName(DataCtrl.Instance.CharacterLists[id].skillId);

        CName.text = realName;

        float throwforce = (DataCtrl.Instance.CharacterLists[id].bullet_throwforce
            + DataCtrl.Instance.CharacterLists[id].bullet_force_ex *
            DataCtrl.Instance.GetCharacterLvUp(DataCtrl.Instance.CharacterLists[id].secondId)) *
            DataCtrl.Instance.CharacterLists[id].Bullet_fadetime;

        float fadetime = DataCtrl.Instance.CharacterLists[id].chargerate -
            DataCtrl.Instance.CharacterLists[id].chargerate_ex *
            DataCtrl.Instance.GetCharacterLvUp(DataCtrl.Instance.CharacterLists[id].secondId);

        float generation = DataCtrl.Instance.CharacterLists[id].Bullet_generation;

        float speed = DataCtrl.Instance.CharacterLists[id].move_speed +
            DataCtrl.Instance.CharacterLists[id].move_speed_ex *
            DataCtrl.Instance.GetCharacterLvUp(DataCtrl.Instance.CharacterLists[id].secondId);

        throwFoceNum.text = throwforce.ToString("f2");
        skillNum.text = fadetime.ToString("f2");
        generationNum.text = (generation * 100).ToString("f2");
        speedNum.text = speed.ToString("f2");

        throwFoce.text = DataCtrl.Instance.LocalizationData.BulletThrowFoce;
        fadeTime.text = DataCtrl.Instance.LocalizationData.BulletSkill;
        this.generation.text = DataCtrl.Instance.LocalizationData.BulletGeneration;
        this.speed.text = DataCtrl.Instance.LocalizationData.BulletMoveSpeed;

        // The bars tween over half a second to each value over its DataCtrl maximum, and Image
        // keeps the fill within 0 to 1.
        throwFoceImage.DOFillAmount(throwforce / DataCtrl.Instance.ThrowForceMax, 0.5f);
        skillImage.DOFillAmount(fadetime / DataCtrl.Instance.SkillMax, 0.5f);
        generationImage.DOFillAmount(generation / DataCtrl.Instance.GenerationMax, 0.5f);
        speedNumImage.DOFillAmount(speed / DataCtrl.Instance.SpeedMax, 0.5f);
    }

    /// <summary>
    /// Uses the English name unless the current language is Simplified Chinese.
    /// </summary>
    string GetName(int id)
    {
        string realName = DataCtrl.Instance.CharacterLists[id].nameEn;
        if (DataCtrl.Instance.currentLanguage == SystemLanguage.ChineseSimplified)
        {
            realName = DataCtrl.Instance.CharacterLists[id].nameCn;
        }

        return realName;
    }
}
