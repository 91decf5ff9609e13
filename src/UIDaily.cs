/*
 * Draws the daily sign-in calendar and grants the day's reward. ShowRewardList splits the sign-in
 * count DataCtrl.DailyReward into pages of rewardImages.Length slots. It marks each slot as past,
 * current or upcoming, and puts the current day's DropData into dropList through
 * GetDailyRewardInfo. BtnGet grants dropList as it is, and DoubleBtnGet grants it with the first
 * amount tripled after a rewarded ad. Both stamp LastSignInTime, advance DailyReward, persist both
 * values and redraw. When no slot is current, dropList is empty and neither button grants
 * anything.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class UIDaily : MonoBehaviour {

    [Header("领取按钮")]
    public Button btnGet;
    [Header("领取 本地化")]
    public Text getLocal;
    [Header("双倍领取 本地化")]
    public Text getDoubleLocal;
    [Header("第几天 本地化")]
    public Text[] daysLocal;
    [Header("当前可以签到状态")]
    public GameObject[] selected;
    [Header("奖励内容图片")]
    public Image[] rewardImages;
    [Header("奖励数量")]
    public Text[] rewardAmounts;
    [Header("已经签过")]
    public GameObject[] signed;
    public GameObject[] days;
    public Sprite[] bgSprites;
    public Transform BtnSignTextAD;
    public Transform BtnSignADIcon;
    public Transform BtnSignText;
    /// <summary>
    /// Holds at most the current day's reward and is rebuilt from empty on every ShowRewardList
    /// call.
    /// </summary>
    List<DropData> dropList = new List<DropData>();
    /// <summary>
    /// Reused across calls; GetDailyRewardInfo resets dropType, id, secondId, amount and
    /// DropPosition on it before returning it.
    /// </summary>
    DropData info;
    bool isRewrad;

    void Start () {
        SetLocalizeString();
    }

    void SetLocalizeString () {
        getLocal.text = DataCtrl.Instance.LocalizationData.collect;
        getDoubleLocal.text = DataCtrl.Instance.LocalizationData.doubleCoins;
    }

    void ShowRewardList () {
        dropList.Clear();

        // The claim button is visible only when DataCtrl allows a sign-in now.
        btnGet.gameObject.SetActive(DataCtrl.Instance.CanSignIn());

        for (int i = 0; i < rewardImages.Length; i++) {

            // First day of the current page plus the slot. With 7 slots and DailyReward 9, (9 / 7)
            // * 7 = 7, so the slots show days 8 to 14, because the label uses index + 1.
            int index = ((DataCtrl.Instance.DailyReward / rewardImages.Length) * rewardImages.Length) + i;

            daysLocal[i].text = UtilsCtrl.Instance.GetLocalizeData(DataCtrl.Instance.LocalizationData.days, index + 1);
            rewardImages[i].sprite = GetDailyRewardSprite(index);

            // Size follows the award type at slot position i, or the coin size once DailyReward
            // has run past the award table; any other type keeps the size and scale the image
            // already has.
            if (DataCtrl.Instance.GetDropType(DataCtrl.Instance.SignAwards[i].type) == DropType.COIN || DataCtrl.Instance.DailyReward >= DataCtrl.Instance.SignAwards.Count) {
                rewardImages[i].GetComponent<RectTransform>().sizeDelta = new Vector2(
                    DataCtrl.Instance.CommonData.dailyCoinsSize[0], 
                    DataCtrl.Instance.CommonData.dailyCoinsSize[1]);
                rewardImages[i].transform.localScale = Vector3.one;
            } else if (DataCtrl.Instance.GetDropType(DataCtrl.Instance.SignAwards[i].type) == DropType.CHARACTER) {
                rewardImages[i].GetComponent<RectTransform>().sizeDelta = new Vector2(
                    DataCtrl.Instance.CommonData.dailyOhterSize[0], 
                    DataCtrl.Instance.CommonData.dailyOhterSize[1]);
                rewardImages[i].transform.localScale = Vector3.one;
            } 

            // Slots below DailyReward % length are already claimed on this page. With DailyReward
            // 9 and 7 slots, these are slots 0 and 1.
            if (i < DataCtrl.Instance.DailyReward % rewardImages.Length) {
                selected[i].SetActive(false);
                rewardAmounts[i].gameObject.SetActive(false);
                signed[i].SetActive(true);

                days[i].GetComponent<Image>().sprite = bgSprites[0];
            } else if (i == DataCtrl.Instance.DailyReward % rewardImages.Length && DataCtrl.Instance.CanSignIn()) {
                // Moves the claim button over today's slot.
                btnGet.transform.position = signed[i].transform.position;
                selected[i].SetActive(true);
                signed[i].SetActive(false);
                days[i].GetComponent<Image>().sprite = bgSprites[1];
                
                info = GetDailyRewardInfo();
                // Only this branch fills dropList, so the claim buttons have something to grant
                // only while today can be claimed.
                dropList.Add(info);
                if (info.dropType == DropType.COIN) {
                    rewardAmounts[i].gameObject.SetActive(true);
                    rewardAmounts[i].text = $"X{info.amount}";
                } else {
                    rewardAmounts[i].gameObject.SetActive(false);
                }
            } else {
                selected[i].SetActive(false);
                rewardAmounts[i].gameObject.SetActive(false);
                signed[i].SetActive(false);

                // Upcoming character rewards use bgSprites[2]. bgSprites[0] is used for claimed
                // slots and other upcoming slots, and bgSprites[1] for today's slot.
                if (DataCtrl.Instance.GetDropType(DataCtrl.Instance.SignAwards[i].type) == DropType.CHARACTER) {
                    days[i].GetComponent<Image>().sprite = bgSprites[2];
                } else {
                    days[i].GetComponent<Image>().sprite = bgSprites[0];
                }
            }
            
        }
    }

    /// <summary>
    /// 当天领取的是什么(今日领)
    /// </summary>
    /// <returns></returns>
    DropData GetDailyRewardInfo () {

        // These defaults describe one stone; coin awards keep the stone type and change only the
        // amount.
        info.dropType = DropType.STONE;
        info.id = 1;
        info.secondId = 1;
        info.amount = 1;
        info.DropPosition = "每日签到";

        // Past the end of the award table, every day pays the award of the second-to-last entry:
        // with 30 entries, day 35 pays entry 28's award. The table needs at least two entries
        // here, or Count - 2 is out of range.
        if (DataCtrl.Instance.DailyReward >= DataCtrl.Instance.SignAwards.Count) {
            info.amount = DataCtrl.Instance.SignAwards[DataCtrl.Instance.SignAwards.Count - 2].award;
        } else {
            if (DataCtrl.Instance.GetDropType(DataCtrl.Instance.SignAwards[DataCtrl.Instance.DailyReward].type) == DropType.COIN) {
                info.amount = DataCtrl.Instance.SignAwards[DataCtrl.Instance.DailyReward].award;
            } else {
                // For non-coin awards, award holds the item's secondId. The id is looked up from
                // it and the amount is one.
                info.id = GetDailyRewardId(DataCtrl.Instance.SignAwards[DataCtrl.Instance.DailyReward].type, DataCtrl.Instance.SignAwards[DataCtrl.Instance.DailyReward].award);
                info.secondId = DataCtrl.Instance.SignAwards[DataCtrl.Instance.DailyReward].award;
                info.amount = 1;
                info.dropType = DataCtrl.Instance.GetDropType(DataCtrl.Instance.SignAwards[DataCtrl.Instance.DailyReward].type);
                // 解锁新角色
                if (info.dropType == DropType.CHARACTER) {
                    info.DropPosition = "解锁新角色-每日签到奖励";
                }
            }
        }
 
        return info;
    }

    Sprite GetDailyRewardSprite (int day) {
        // Stays null for award types that are neither coin nor character.
        Sprite sprite = null;

        // Days past the table and coin days both show the stone sprite, whatever their position in
        // the week.
        if (day >= DataCtrl.Instance.SignAwards.Count) {
            if ((day + 1) % 7 == 0) {
                sprite = UIRewads.Instance.StoneSprite;
            } else {
                sprite = UIRewads.Instance.StoneSprite;
            }
        } else {
            int type = DataCtrl.Instance.SignAwards[day].type;
            if (type == (int)DropType.COIN) {
                if ((day + 1) % 7 == 0) {
                    sprite = UIRewads.Instance.StoneSprite;
                } else {
                    sprite = UIRewads.Instance.StoneSprite;
                }
            } else if (type == (int)DropType.CHARACTER) {
                // Here award holds the character's secondId.
                sprite = UIRewads.Instance.GetCharacterSprite(DataCtrl.Instance.SignAwards[day].award);
            }
        }

        return sprite;
    }

    int GetDailyRewardId (int type, int secondId) {
        // This 0 is returned when the type is not tank, character, motion or scene, or when no
        // entry in that list has the given secondId.
        int id = 0;
        if (type == (int)DropType.TANK) {
            for (int i = 0; i < DataCtrl.Instance.TankLists.Count; i++) {
                // Each list is searched in order, and the first entry with a matching secondId
                // wins.
                if (DataCtrl.Instance.TankLists[i].secondId == secondId) {
                    return DataCtrl.Instance.TankLists[i].id;
                }
            }
        } else if (type == (int)DropType.CHARACTER) {
            for (int i = 0; i < DataCtrl.Instance.CharacterLists.Count; i++) {
                if (DataCtrl.Instance.CharacterLists[i].secondId == secondId) {
                    return DataCtrl.Instance.CharacterLists[i].id;
                }
            }
        } else if (type == (int)DropType.MOTION) {
            for (int i = 0; i < DataCtrl.Instance.MotionLists.Count; i++) {
                if (DataCtrl.Instance.MotionLists[i].secondId == secondId) {
                    return DataCtrl.Instance.MotionLists[i].id;
                }
            }
        } else if (type == (int)DropType.SCENE) {
            for (int i = 0; i < DataCtrl.Instance.SceneLists.Count; i++) {
                if (DataCtrl.Instance.SceneLists[i].secondId == secondId) {
                    return DataCtrl.Instance.SceneLists[i].id;
                }
            }
        }

        return id;
    }

    public void BtnDaily () {
        ShowRewardList();
    }

    /// <summary>
    /// 领取
    /// </summary>
    public void BtnGet () {
        AudioCtrl.Instance.PlaySfx(AudioSFXType.NOTIFY);

        // Empty when no slot can be claimed, so a repeated click grants nothing and leaves the
        // counters unchanged.
        if (dropList.Count > 0) {
            UtilsCtrl.Instance.ShowDrop(dropList, false);

            // The claim time and the advanced day count are both written to local storage at once,
            // so the claim survives a restart.
            DataCtrl.Instance.LastSignInTime = DataCtrl.Instance.DateNow;
            DataCtrl.Instance.WriteUserLocalStringData(DataObject.LASTSIGNINTIME, DataCtrl.Instance.LastSignInTime);

            DataCtrl.Instance.DailyReward++;
            DataCtrl.Instance.WriteUserLocalIntData(DataObject.DAILYREWARD, DataCtrl.Instance.DailyReward);
            // Redraws so that the claimed slot shows as signed and dropList is rebuilt for the new
            // state.
            ShowRewardList();
        }

        // Runs even when nothing was granted.
        RedDotTips.Instance.RefreshDailyTips(false);
    }

    /// <summary>
    /// 广告 翻倍领取奖励
    /// </summary>
    public void DoubleBtnGet () {
        if (dropList.Count > 0) {

            TTManager.Instance.TTEventAdRequest(UIManager._instance.LevelNum, "激励视频", "每日签到钻石翻倍", "每日签到", UIManager._instance.LevelNum);

            isRewrad = false;
            ADManager.Instance.ShowRewardAd(() => {
                
                // isRewrad is cleared before each ad, so only a reward earned on this ad counts.
                isRewrad = true;

            }, null, () => {

                // This result lambda logs the ad event and clears IsPlayingAD before it checks the
                // reward flag, so IsPlayingAD is cleared whether or not the reward was earned.
                TTManager.Instance.TTEventAdSend(UIManager._instance.LevelNum, "激励视频", "每日签到钻石翻倍", "每日签到", UIManager._instance.LevelNum);

                ADManager.Instance.IsPlayingAD = false;

                if (isRewrad) {
                    AudioCtrl.Instance.PlaySfx(AudioSFXType.NOTIFY);

                    // The first entry is copied, its amount is tripled and the copy is written
                    // back: an amount of 50 becomes 150.
                    DropData tempData = dropList[0];
                    tempData.amount *= 3;
                    dropList[0] = tempData;

                    UtilsCtrl.Instance.ShowDrop(dropList, false);

                    DataCtrl.Instance.LastSignInTime = DataCtrl.Instance.DateNow;
                    DataCtrl.Instance.WriteUserLocalStringData(DataObject.LASTSIGNINTIME, DataCtrl.Instance.LastSignInTime);

                    DataCtrl.Instance.DailyReward++;
                    DataCtrl.Instance.WriteUserLocalIntData(DataObject.DAILYREWARD, DataCtrl.Instance.DailyReward);
                    // Also returns the current UI type to the menu, which BtnGet does not do.
                    DataCtrl.Instance.currUIType = UIType.MENU;
                    ShowRewardList();

                    RedDotTips.Instance.RefreshDailyTips(false);
                }

            }, null, () => {
                TTManager.Instance.TTEventADShow(UIManager._instance.LevelNum, "激励视频", "每日签到钻石翻倍", "每日签到", UIManager._instance.LevelNum);
                // Set while the ad is showing and cleared again in the result lambda above.
                ADManager.Instance.IsPlayingAD = true;
            }, null, 0, null, null, ADID.Sign);


        }
    }
}
