/*
 * Drives the merge board's clock. IdleFunc runs once a second and advances elapsed time, the
 * auto-merge countdown, the regular and UFO drop timers, the extra speed-up offer and three boost
 * countdowns. It calls MergeBase to refresh a label or switch a feature off when its count reaches
 * zero. Update runs each frame, adds elapsed milliseconds to every occupied slot and pays that
 * slot's income once its scaled duration has passed. OnApplicationPause records when the app went
 * to the background and, after ten or more minutes away, fetches network time before opening the
 * offline-earnings panel.
 */
using UnityEngine;
using System.Numerics;

public class MergeIdle : MonoBehaviour
{
    
    void Start()
    {

        InvokeRepeating("IdleFunc", 0f, 1f);

    }

    void OnApplicationPause(bool pause)
    {
        // Pauses are not tracked before the user guide is done, so resuming during the guide never
        // opens the offline panel.
        if (!DataCtrl.Instance.UserGuideDone)
        {
            return;
        }

        if (pause)
        {
            MergeDataCtrl.Instance.pausedTime = System.DateTime.Now;
        }
        else if (!pause)
        {
            System.TimeSpan timeSpan = System.DateTime.Now - MergeDataCtrl.Instance.pausedTime;
            // Absences under ten minutes are ignored; longer ones go through the network time
            // request, and the panel opens only from its callback.
            if (timeSpan.TotalMinutes >= 10)
            {
                SdkCtrl.Instance.GetTimeFormNet(OfflineCallback);
            }
        }
    }

    private void OfflineCallback()
    {
        UtilsCtrl.Instance.offlineObj.GetComponent<UIOffline>().OnBackGameOffline(DataCtrl.Instance.GetOfflineTimeCount());
    }

    private void IdleFunc()
    {
        // InvokeRepeating calls this at a one-second interval, so every counter stepped here is in
        // seconds.
        MergeDataCtrl.Instance.gamePassedSeconds++;

        //自动合并金属
        if (MergeDataCtrl.Instance.isAutoMerge)
        {
            MergeDataCtrl.Instance.autoMergeTimeCount--;
            MergeDataCtrl.Instance.autoMergeTimePassed++;
            // Clamping before the positive test ends auto-merge on the tick the count drops to
            // zero. For example, a count of 1 becomes 0 and SetAutoMerge(false) runs with no last
            // refresh.
            if (MergeDataCtrl.Instance.autoMergeTimeCount <= 0)
            {
                MergeDataCtrl.Instance.autoMergeTimeCount = 0;
            }
            if (MergeDataCtrl.Instance.autoMergeTimeCount > 0)
            {
                MergeUtils.Instance.GetMergeBaseObj().GetComponent<MergeBase>().RefreshAutoMerteTime();
                // With autoMergeTimeDuration 2, autoMergeTimePassed reaches 2 on every second
                // tick, so AutoMerge runs once every two seconds while time remains.
                if (MergeDataCtrl.Instance.autoMergeTimePassed >= MergeDataCtrl.Instance.autoMergeTimeDuration)
                {
                    MergeDataCtrl.Instance.autoMergeTimePassed = 0;
                    MergeUtils.Instance.GetMergeBaseObj().GetComponent<MergeBase>().AutoMerge();
                }
            }
            else
            {
                MergeUtils.Instance.GetMergeBaseObj().GetComponent<MergeBase>().SetAutoMerge(false);
            }
        }

        if (DataCtrl.Instance.MergeMaxLevel > 0)
        {
            //掉落空投
            if (MergeUtils.Instance.GetMergeBaseObj().GetComponent<MergeBase>().isDropable)
            {
                // The timer restarts at each attempt, every 30 seconds by default, whether or not
                // CreateOneDrop succeeds; dropTimes advances only when it returns true.
                if (Time.time - MergeDataCtrl.Instance.timeBegin >= MergeDataCtrl.Instance.dropDuration)
                {
                    MergeDataCtrl.Instance.timeBegin = Time.time;
                    if(MergeUtils.Instance.GetMergeBaseObj().GetComponent<MergeBase>().CreateOneDrop(MergeDataCtrl.Instance.dropTimes))
                    {
                        MergeDataCtrl.Instance.dropTimes++;
                    }
                }

            }

            //UFO空投
            if (MergeUtils.Instance.GetMergeBaseObj().GetComponent<MergeBase>().isUFODropable)
            {
                // The UFO timer restarts each time ShowUFO is called, so UFOs are spaced at least
                // ufoDropDuration apart.
                if (Time.time - MergeDataCtrl.Instance.timeBeginUFO >= MergeDataCtrl.Instance.ufoDropDuration)
                {
                    MergeDataCtrl.Instance.timeBeginUFO = Time.time;
                    MergeUtils.Instance.GetMergeBaseObj().GetComponent<MergeBase>().ShowUFO(true);
                }
            }

            //展示空投助力
            if (!MergeDataCtrl.Instance.isSpeedUp)
            {
                // While no speed-up runs, the offer timer counts up. Once it reaches
                // speepUpExtraDuration with the offer hidden, ShowSpeedUpExtra is called. While
                // the offer is shown, a second counter must reach speepUpExtraContinued before
                // ResetSpeedUpExtra runs.
                MergeDataCtrl.Instance.timeSpeedUpExtraPassed++;
                if (!MergeDataCtrl.Instance.isSpeedUpExtraShow && MergeDataCtrl.Instance.timeSpeedUpExtraPassed >= MergeDataCtrl.Instance.speepUpExtraDuration)
                {
                    MergeDataCtrl.Instance.timeSpeedExtraBegin = 0;
                    MergeUtils.Instance.GetMergeBaseObj().GetComponent<MergeBase>().ShowSpeedUpExtra();
                }
                else if(MergeDataCtrl.Instance.isSpeedUpExtraShow)
                {
                    MergeDataCtrl.Instance.timeSpeedExtraBegin++;
                    if(MergeDataCtrl.Instance.timeSpeedExtraBegin >= MergeDataCtrl.Instance.speepUpExtraContinued)
                    {
                        MergeDataCtrl.Instance.timeSpeedExtraBegin = 0;
                        MergeUtils.Instance.GetMergeBaseObj().GetComponent<MergeBase>().ResetSpeedUpExtra();
                    }
                }
            }

            //加速计时
            if (MergeDataCtrl.Instance.isSpeedUp)
            {
                // The three boost countdowns share one pattern: decrement, clamp at zero, refresh
                // the label while time remains, and switch the boost off on the tick the count
                // reaches zero.
                MergeDataCtrl.Instance.speedUpTimeCount--;
                if(MergeDataCtrl.Instance.speedUpTimeCount <= 0)
                {
                    MergeDataCtrl.Instance.speedUpTimeCount = 0;
                }
                if (MergeDataCtrl.Instance.speedUpTimeCount > 0)
                {
                    MergeUtils.Instance.GetMergeBaseObj().GetComponent<MergeBase>().RefreshSpeedUpText();
                }
                else
                {
                    MergeUtils.Instance.GetMergeBaseObj().GetComponent<MergeBase>().SetSpeedUp(false);
                }
            }

            if(MergeDataCtrl.Instance.isIncomeSpeedUp)
            {
                MergeDataCtrl.Instance.incomeSpeedUpTimeCount--;
                if (MergeDataCtrl.Instance.incomeSpeedUpTimeCount <= 0)
                {
                    MergeDataCtrl.Instance.incomeSpeedUpTimeCount = 0;
                }
                if (MergeDataCtrl.Instance.incomeSpeedUpTimeCount > 0)
                {
                    MergeUtils.Instance.GetMergeBaseObj().GetComponent<MergeBase>().RefreshIncomeSpeedUpText();
                }
                else
                {
                    MergeUtils.Instance.GetMergeBaseObj().GetComponent<MergeBase>().SetIncomeSpeedUp(false);
                }
            }

            if (MergeDataCtrl.Instance.isDiscountSpeedUp)
            {
                MergeDataCtrl.Instance.discountSpeedUpTimeCount--;
                if (MergeDataCtrl.Instance.discountSpeedUpTimeCount <= 0)
                {
                    MergeDataCtrl.Instance.discountSpeedUpTimeCount = 0;
                }
                if (MergeDataCtrl.Instance.discountSpeedUpTimeCount > 0)
                {
                    MergeUtils.Instance.GetMergeBaseObj().GetComponent<MergeBase>().RefreshDiscountSpeedUpText();
                }
                else
                {
                    MergeUtils.Instance.GetMergeBaseObj().GetComponent<MergeBase>().SetDiscountSpeedUp(false);
                }
            }
        }
    }

	// Update is called once per frame
	void Update () {

        

        if (DataCtrl.Instance.MergeMaxLevel > 0)
        {
            for (int i = 0; i < 12; i++)
            {
                // A stored value of 0 marks an empty slot, which earns nothing.
                if (DataCtrl.Instance.MergePosObjLists[i] > 0)
                {
                    // Elapsed time is kept as whole milliseconds, so each frame truncates; at 60
                    // frames a second, 16.67 ms becomes 16.
                    MergeUtils.Instance.timePassLists[i] += (int)(Time.deltaTime * 1000);
                    float speedB = 1;

                    if (MergeDataCtrl.Instance.isSpeedUp)
                    {
                        // speedB scales the base income duration; with speed-up on and speedUpRate
                        // 2, it starts at 0.5, halving the wait.
                        speedB = 1f / MergeDataCtrl.Instance.speedUpRate;
                    }
                    // The buff term applies whether or not speed-up is on. For example, with no
                    // speed-up, rate 2 and a buff of 100, the factor is (200 - 50) / 100 = 1.5,
                    // giving 1.5 times the base duration. With speed-up on, it is 0.5 × 1.5 =
                    // 0.75.
                    speedB *= ((200f - DataCtrl.Instance.GetBuffSpeedUp() * 1f / MergeDataCtrl.Instance.speedUpRate)) / 100;

                    // MergePosObjLists holds a 1-based level, so value - 1 indexes MergeBaseLists.
                    if (DataCtrl.Instance.MergeBaseLists[DataCtrl.Instance.MergePosObjLists[i] - 1].uiIncomeDuration * speedB <= MergeUtils.Instance.timePassLists[i])
                    {
                        MergeUtils.Instance.ResetTimePass(i);
                        // Income is uiIncome times the income buff over 100 in BigInteger, so the
                        // buff acts as a percentage and the division truncates. The last argument
                        // is true whenever the game state is not GAMING.
                        UtilsCtrl.Instance.AddCoins(DataCtrl.Instance.MergeBaseLists[DataCtrl.Instance.MergePosObjLists[i] - 1].uiIncome * (BigInteger)(DataCtrl.Instance.GetBuffIncome()) / 100, true, !(DataCtrl.Instance.GameState == GameStatus.GAMING));
                        // Coins are added either way; only the animation depends on
                        // MergeItemActive.
                        if (MergeDataCtrl.Instance.MergeItemActive)
                        {
                            MergeUtils.Instance.GetMergeBaseObj().GetComponent<MergeBase>().AddCoinsAnim(i);
                        }
                    }
                }
            }
        }
    }
}
