/*
 * Holds shared state for the merge board, most of it runtime-only. This covers the timers for
 * drops and the UFO, the active and configured drop speed-up values, the income and discount
 * boosts, the auto-merge counters and the moment the app was paused. Awake publishes the component
 * as the static Instance. Start seeds the drop timers and copies the normal speed-up rate, added
 * time and stone cost into the active fields. Other components, chiefly the once-per-second idle
 * tick, read and write these fields directly, so Instance must be set before they run.
 */
using UnityEngine;
using System.Numerics;
using LitJson;
using System;

public class MergeDataCtrl : MonoBehaviour {

    public static MergeDataCtrl Instance;
    [HideInInspector]
    public bool MergeItemActive;
    

    [HideInInspector]
    public float gamePassedSeconds;

	[HideInInspector]
    public float timeBegin;
    [HideInInspector]
    public float timeBeginUFO;
    [HideInInspector]
    public float dropDuration = 30f;

    //props
    [HideInInspector]
    public float timeSpeedUpExtraPassed;
    [HideInInspector]
    public bool isSpeedUpExtraShow;
    [HideInInspector]
    public bool isSpeedUp;
    [HideInInspector]
    public float speedUpTimeCount;

    public int speedUpRateNormal = 2;
    public int speedUpTimeAddNormal = 120;
    public int speedUpCostStonesNormal = 30;

    public int speedUpRateExtra = 5;
    public int speedUpTimeAddExtra = 120;
    public int speedUpCostStonesExtra = 50;

    public int speepUpExtraDuration = 120;
    public int speepUpExtraContinued = 120;
    [HideInInspector]
    public int speedUpRate = 2;
    [HideInInspector]
    public int speedUpTimeAdd = 120;
    [HideInInspector]
    public int speedUpCostStones = 30;
    [HideInInspector]
    public int speedUpBuff = 1;

    [HideInInspector]
    public float timeSpeedExtraBegin;

    [HideInInspector]
    public bool isIncomeSpeedUp;
    [HideInInspector]
    public float incomeSpeedUpTimeCount;
    [HideInInspector]
    public int incomeSpeedUpBuff = 1;

    [HideInInspector]
    public bool isDiscountSpeedUp;
    [HideInInspector]
    public float discountSpeedUpTimeCount;
    [HideInInspector]
    public float discountSpeedUpBuff = 1f;

    public float ufoDropDuration = 60f;

    [HideInInspector]
    public int dropTimes = 1;

    [HideInInspector]
    public DateTime pausedTime = System.DateTime.Now;

    public bool isAutoMerge;
    public float autoMergeTimeCount;
    public float autoMergeTimePassed;
    public float autoMergeTimeDuration = 2f;

    public float autoMergeTime = 300f;    

    private void Awake()
    {
        Instance = this;
    }

    // Use this for initialization
    void Start() {

        timeBegin = Time.time;
        // timeBeginUFO starts 15 seconds in the past, so with the default ufoDropDuration of 60
        // the first UFO check can pass 45 seconds after start instead of 60.
        timeBeginUFO = Time.time - 15f;

        // The active speed-up values begin as the Normal set; the Extra set is a separate group of
        // the same three settings.
        speedUpRate = Instance.speedUpRateNormal;
        speedUpTimeAdd = Instance.speedUpTimeAddNormal;
        speedUpCostStones = Instance.speedUpCostStonesNormal;

	}
}
