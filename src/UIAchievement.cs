/*
 * Builds the achievement panel, with one row per achievement chain in
 * DataCtrl.Instance.AchievementLists, and keeps each row showing the current stage of its chain.
 * The index of that stage comes from GetAchievementCleared. Row i is paired with chain i by
 * position, and fixed child indices of the row prefab hold the text, progress bar, reward, collect
 * button and go-to button. An empty progress string marks a stage as ready to claim. OnBtnGet
 * claims one row; OnBtnDouble plays a rewarded ad whose callback claims every ready row at twice
 * the reward.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

//整体任务成就界面脚本
public class UIAchievement : MonoBehaviour
{

    [Header("item prefab")]
    public GameObject itemPrefab;
    [Header("Transform achievenmentList")]
    public Transform scrollParent;

    /// <summary>
    /// Reset at the start of every RefreshList and set true when any row has a claimable stage.
    /// </summary>
    private bool hasAchieve=false;
    /// <summary>
    /// Cleared before each ad and set true only by the ad's first callback; DoubleCallback pays out
    /// only when it is true.
    /// </summary>
    private bool isRewarded;

    public ResRefConfig ResRefConfig;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    //button按下点击回调
    public void OnBtnAchievement()
    {
        ShowAchievementList();
    }

    private void ShowAchievementList()
    {
        // Rows are created only on the first open; later opens reuse them and only refresh their
        // contents.
        if(scrollParent.childCount==0){
            for(int i = 0; i < DataCtrl.Instance.AchievementLists.Count; i++){
                var item = Instantiate(itemPrefab);
                item.transform.SetParent(scrollParent);
                item.transform.localPosition = Vector3.zero;
                item.transform.localEulerAngles = Vector3.zero;
                item.transform.localScale = Vector3.one;

                // A per-iteration copy, because a C# for loop shares one variable i, and the
                // lambda would otherwise see its final value, Count.
                int tmpInt = i;
                //collect
                item.transform.GetChild(6).GetChild(0).GetComponent<Text>().text = DataCtrl.Instance.LocalizationData.collect;
                // Clearing first leaves OnBtnGet with this row's index as the collect button's
                // only listener.
                item.transform.GetChild(6).GetComponent<Button>().onClick.RemoveAllListeners();
                item.transform.GetChild(6).GetComponent<Button>().onClick.AddListener(() => {
                    this.OnBtnGet(tmpInt);
                });
                //go to
                item.transform.GetChild(8).GetComponent<Button>().onClick.AddListener(()=>{
                    UIDailyAchTaskControl.Instance.BtnClose();
                });
                item.transform.GetChild(8).GetChild(0).GetComponent<Text>().text = DataCtrl.Instance.LocalizationData.go;
            }
        }
        RefreshList();
    }

    private void CheckCompleteBG(){
        var runAchieve=isAllAchievementClear();
    }

    /// <summary>
    /// Returns true only when every chain's cleared count has reached its stage count; with no
    /// chains it returns true.
    /// </summary>
    private bool isAllAchievementClear(){
        bool hasFinished=true;
        for(int i = 0; i < DataCtrl.Instance.AchievementLists.Count; i++){
            List<AchievementList> items = DataCtrl.Instance.AchievementLists[i];
            // The cleared count doubles as the index of the chain's current stage, e.g. 1 of 3
            // cleared means items[1] is current.
            if(DataCtrl.Instance.GetAchievementCleared(i)<items.Count)
                hasFinished=false;
        }
        return hasFinished;
    }

    private void RefreshList(){
        hasAchieve = false;
        
        // Row index is used as the chain index, so there must be at least as many chains as rows.
        for(int i = 0; i < scrollParent.childCount; i++){
            List<AchievementList> items = DataCtrl.Instance.AchievementLists[i];
            Transform obj = scrollParent.GetChild(i);

            // mode icon
            obj.GetChild(4).GetComponent<Image>().sprite = this.ResRefConfig.Textures[DataCtrl.Instance.GetModeIconIndex(items[0].mode)];

            if(DataCtrl.Instance.GetAchievementCleared(i)<items.Count){ 
                obj.GetChild(1).GetComponent<Text>().text = DataCtrl.Instance.GetAchievementCondDesc(items[DataCtrl.Instance.GetAchievementCleared(i)].conditionType,items[DataCtrl.Instance.GetAchievementCleared(i)].conditionParm);
                string progress =    DataCtrl.Instance.GetAchievementProgress(items[DataCtrl.Instance.GetAchievementCleared(i)].conditionType,items[DataCtrl.Instance.GetAchievementCleared(i)].conditionParm);
                // Empty progress means the condition is met: the bar is filled and the text comes
                // from GetAchievementedProgress.
                if(progress==""){
                    obj.GetChild(3).GetComponent<Image>().fillAmount = 1;
                    obj.GetChild(3).GetChild(0).GetComponent<Text>().text = DataCtrl.Instance.GetAchievementedProgress(items[DataCtrl.Instance.GetAchievementCleared(i)].conditionType,items[DataCtrl.Instance.GetAchievementCleared(i)].conditionParm);
                }
                else if(progress.Contains("/")){
                    // A value like "3/10" splits at the slash into 3 and 10, giving a fill of 0.3
                    // while the text shows the raw string.
                    float curValue = float.Parse(progress.Substring(0,progress.IndexOf("/")));
                    float targetValue = float.Parse(progress.Substring(progress.IndexOf("/")+1,progress.Length-(progress.IndexOf("/")+1)));
                    float amount = curValue / targetValue;
                    obj.GetChild(3).GetComponent<Image>().fillAmount = amount;
                    obj.GetChild(3).GetChild(0).GetComponent<Text>().text = progress;
                }

                obj.GetChild(5).GetChild(0).GetComponent<Text>().text = items[DataCtrl.Instance.GetAchievementCleared(i)].rewardParm.ToString();
                // Collect (child 6) shows only when ready and go-to (child 8) otherwise;
                // DoubleCallback reads child 6 to find ready rows.
                obj.GetChild(6).gameObject.SetActive(progress=="");
                obj.GetChild(8).gameObject.SetActive(progress!="");
                hasAchieve = hasAchieve || progress == "";
            }
            else{
                // Fully cleared chain: the reward shows "-", both buttons are hidden, child 7 is
                // shown and the bar shows the last stage's progress.
                obj.GetChild(1).GetComponent<Text>().text = DataCtrl.Instance.LocalizationData.completed;
                obj.GetChild(5).GetChild(0).GetComponent<Text>().text = "-";
                obj.GetChild(5).gameObject.SetActive(true);
                obj.GetChild(6).gameObject.SetActive(false);
                obj.GetChild(7).gameObject.SetActive(true);
                obj.GetChild(8).gameObject.SetActive(false);
                obj.GetChild(3).GetComponent<Image>().fillAmount = 1;
                obj.GetChild(3).GetChild(0).GetComponent<Text>().text = DataCtrl.Instance.GetAchievementedProgress(items[items.Count - 1].conditionType,items[items.Count-1].conditionParm);
            }
        }
        CheckCompleteBG();
        // Red dots are refreshed after the row states change.
        RedDotTips.Instance.RefreshAchievementTips();
    }

    //领取成就点击回调
    // 因为是二级界面上使用，remove所在的容错机制，所以还是使用idx进行对应，另外一套逻辑重做
    public void OnBtnGet(int idx){
        AudioCtrl.Instance.PlaySfx(AudioSFXType.NOTIFY);
        List<AchievementList> items = DataCtrl.Instance.AchievementLists[idx];
        DropData data = new DropData();
        data.dropType = DropType.STONE;
        data.id = 1;
        data.secondId = 1;
        // The amount is read before SetAchievementClear advances the chain, so this order must
        // stay.
        data.amount = items[DataCtrl.Instance.GetAchievementCleared(idx)].rewardParm;
        data.DropPosition = "任务成就";
        data.CallBack = null;

        List<DropData> dropDatas = new List<DropData>();
        dropDatas.Add(data);

        UtilsCtrl.Instance.ShowDrop(dropDatas);
        // Advances this chain, so the RefreshList below shows its next stage.
        DataCtrl.Instance.SetAchievementClear(idx);
        TTManager.Instance.AchievementRewardGet(1);

        RefreshList();
        RedDotTips.Instance.RefreshDailyTips(false);
    }

    //一键双倍领取成就列表
    public void OnBtnDouble(){
        AudioCtrl.Instance.PlaySfx(AudioSFXType.NOTIFY);
        isRewarded = false;
        TTManager.Instance.TTEventAdRequest(UIManager._instance.LevelNum, "激励视频", "成就领取金币翻倍", "成就界面", UIManager._instance.LevelNum);
        // The first delegate marks the reward as earned, DoubleCallback is passed third, and the
        // fifth flags an ad as playing.
        ADManager.Instance.ShowRewardAd(()=>{
            isRewarded = true;
        }, null, DoubleCallback, null, () => {
            TTManager.Instance.TTEventADShow(UIManager._instance.LevelNum, "激励视频", "成就领取金币翻倍", "成就界面", UIManager._instance.LevelNum);
            ADManager.Instance.IsPlayingAD=true;
        },null,gameSlotId:ADID.Achievement);
    }

    private void DoubleCallback(){
        ADManager.Instance.IsPlayingAD=false;
        TTManager.Instance.TTEventAdSend(UIManager._instance.LevelNum, "激励视频", "成就领取金币翻倍", "成就界面", UIManager._instance.LevelNum);
        // Without the reward flag it only clears the playing state and logs, with no payout.
        if(!isRewarded)
            return;
        
        DataCtrl.Instance.AddVideoAdsAmount(ADType.DOUBLE);
        
        DropData data = new DropData();
        data.dropType = DropType.STONE;
        data.id = 1;
        data.secondId = 1;
        data.amount = 0;
        data.DropPosition = "任务成就";

        for(var i=0 ; i< scrollParent.childCount; i++){
            List<AchievementList> items = DataCtrl.Instance.AchievementLists[i];
            // Uses the collect button's state from the last RefreshList; activeInHierarchy also
            // depends on every parent being active.
            if(scrollParent.GetChild(i).GetChild(6).gameObject.activeInHierarchy){
                // Each chain gives at most one stage per call, since the buttons are not refreshed
                // inside this loop.
                data.amount+=items[DataCtrl.Instance.GetAchievementCleared(i)].rewardParm;
                DataCtrl.Instance.SetAchievementClear(i);
                TTManager.Instance.AchievementRewardGet(1);
            }
        }
        // Example: ready rows worth 50 and 30 sum to 80 and become one drop of 160.
        data.amount *= 2;

        data.CallBack = null;
        List<DropData> dropDatas = new List<DropData>();
        dropDatas.Add(data);

        UtilsCtrl.Instance.ShowDrop(dropDatas);

        RefreshList();
    }
}
