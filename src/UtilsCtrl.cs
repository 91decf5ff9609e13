/*
 * Gathers helper operations for the menu and game layers, and reaches them through the static
 * Instance that Awake sets. It shows the menu character model, drop, chest and trial panels, and
 * it adds coins, stones and life to the shared DataCtrl store, persisting and refreshing the UI
 * when asked. It also formats numbers and times, fills placeholders in localized strings, preloads
 * and activates scenes, tracks daily ticket grants and session time, and keeps a rolling set of
 * five dial-open timestamps with a four-hour expiry. Most state lives in DataCtrl.Instance; this
 * class keeps only scene load handles and the session-timer fields.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class UtilsCtrl : MonoBehaviour
{
  public string DateNow { get; set; }

  private void Awake()
  {
    Instance = this;
  }

  private void Start()
  {
    // Checks that the model slot for the selected character exists before showing it: secondId is
    // 1-based, so secondId 3 maps to charObject[2]. The element test relies on Unity's conversion
    // of an object to bool.
    if (charObject != null && charObject[DataCtrl.Instance.CharacterLists[DataCtrl.Instance.SelectedCharacter].secondId - 1])
    {
      // A negative TrialCharId means no trial character is active, so the selection is reset from
      // the locally saved value.
      if (DataCtrl.Instance.TrialCharId < 0)
      {
        DataCtrl.Instance.SelectedCharacter = DataCtrl.Instance.GetLocalCharSecondId();
      }

      ShowMenuMod(DataCtrl.Instance.SelectedCharacter);
    }
  }

  public void CheckDropList()
  {
    var list = new List<DropData>();
    list.Clear();
    // Characters that unlock automatically come first. When any exist, only the drop panel opens
    // and the trial panel waits for a later call.
    list.AddRange(DataCtrl.Instance.CheckAutoUnlocked());
    if (list.Count > 0)
    {
      ShowDrop(list);
      return;
    }

    // With no drops to show, an offline UI state in the menu is switched to the normal menu state
    // before the trial panel opens.
    if (DataCtrl.Instance.GameState == GameStatus.MENU &&
        DataCtrl.Instance.currUIType == UIType.OFFLINE)
    {
      DataCtrl.Instance.currUIType = UIType.MENU;
    }

    ShowTrial();
  }

  public void ShowCoinsParticle()
  {
    // Stopping the particle system before playing it makes a burst start again from the beginning,
    // even if the previous one is still running.
    coinsParticle.GetComponent<ParticleSystem>().Stop();
    coinsParticle.GetComponent<ParticleSystem>().Play();
  }

  public void ShowChest(int score)
  {
    chestObject.GetComponent<UIChest>().ShowChest(score);
  }

  /// <summary>
  /// The list goes through a HashSet, so repeated entries collapse as DropData equality defines
  /// them. HashSet enumeration order does not have to match the input order.
  /// </summary>
  public void ShowDrop(List<DropData> list, bool isChest = false)
  {
    var list2 = new List<DropData>(new HashSet<DropData>(list));
    dropObject.GetComponent<UIDrops>().ShowDrop(list2, true);
  }

  public void ShowTrial()
  {
    trialObj.GetComponent<UITrial>().ShowTrail();
  }

  /// <summary>
  /// selectedId is an index into CharacterLists. The value written to storage and passed to
  /// SetCharacterSelectDone is that entry's secondId, not the index.
  /// </summary>
  public void ChangeSelectedCharacter(int selectedId)
  {
    DataCtrl.Instance.SelectedCharacter = selectedId;
    DataCtrl.Instance.WriteUserLocalIntData(DataObject.SELECTEDCHARACTERID,
      DataCtrl.Instance.CharacterLists[DataCtrl.Instance.SelectedCharacter].secondId);
    DataCtrl.Instance.SetCharacterSelectDone
    (DataCtrl.Instance.CharacterLists[DataCtrl.Instance.SelectedCharacter].secondId);
    // The red-dot selection tips are refreshed before the model swap, after the new selection is
    // stored.
    RedDotTips.Instance.RefreshSelectionTips();
    ShowMenuMod(DataCtrl.Instance.SelectedCharacter);
  }

  /// <summary>
  /// Activates exactly one model, the one at secondId - 1, and hides every other. It then gives
  /// that model its animator, menu position, facing and scale. charObject must be long enough to
  /// hold that index, or the lookups below throw.
  /// </summary>
  public void ShowMenuMod(int selectedCharacter)
  {
    charParent.gameObject.SetActive(true);
    for (int i = 0; i < charObject.Length; i++)
    {
      if (i == DataCtrl.Instance.CharacterLists[selectedCharacter].secondId - 1)
      {
        charObject[i].SetActive(true);
      }
      else
      {
        charObject[i].SetActive(false);
      }
    }

    // The models named "CXK" and "body_mod_38" keep their own animator controller. Every other
    // model takes one from UIRewads by motion_bangding, which is also 1-based: motion_bangding 2
    // selects runtimeAnimatorControllers[1].
    if (charObject[DataCtrl.Instance.CharacterLists[selectedCharacter].secondId - 1].transform.name !=
        "CXK" &&
        charObject[DataCtrl.Instance.CharacterLists[selectedCharacter].secondId - 1].transform.name !=
        "body_mod_38")
    {
      charObject[DataCtrl.Instance.CharacterLists[selectedCharacter].secondId - 1].GetComponent<Animator>()
        .runtimeAnimatorController = UIRewads.Instance.runtimeAnimatorControllers[
        DataCtrl.Instance.CharacterLists[selectedCharacter].motion_bangding - 1];
    }

    // Turning the model 180 degrees about Y puts it at a fixed spot in front of the parent.
    charObject[DataCtrl.Instance.CharacterLists[selectedCharacter].secondId - 1].transform.localPosition =
      new Vector3(0f, 0f, -1.54f);
    charObject[DataCtrl.Instance.CharacterLists[selectedCharacter].secondId - 1].transform.localEulerAngles =
      new Vector3(0f, 180f, 0f);
    // For "CXK", child 1 and child 3 are rescaled and child 3 is moved, while the root scale is
    // left as it is. Every other model has its root scale reset to one.
    if (charObject[DataCtrl.Instance.CharacterLists[selectedCharacter].secondId - 1].transform.name == "CXK")
    {
      charObject[DataCtrl.Instance.CharacterLists[selectedCharacter].secondId - 1].transform.GetChild(1)
        .transform.localScale = new Vector3(2f, 2f, 2f);
      charObject[DataCtrl.Instance.CharacterLists[selectedCharacter].secondId - 1].transform.GetChild(3)
        .transform.localScale = new Vector3(1.5f, 1.5f, 1.5f);
      charObject[DataCtrl.Instance.CharacterLists[selectedCharacter].secondId - 1].transform.GetChild(3)
        .transform.localPosition = new Vector3(0.9f, 2.81f, 0.61f);
    }
    else
    {
      charObject[DataCtrl.Instance.CharacterLists[selectedCharacter].secondId - 1].transform.localScale =
        Vector3.one;
    }
  }

  /// <summary>
  /// BigInteger lets the coin total grow without overflow. The total is stored as its decimal
  /// string because the local int store cannot hold it.
  /// </summary>
  public void AddCoins(System.Numerics.BigInteger amount, bool isWriteToLocal = true, bool isRefreshUI = false)
  {
    DataCtrl.Instance.CoinsAmount += amount;
    if (isWriteToLocal)
    {
      DataCtrl.Instance.WriteUserLocalStringData(DataObject.COINSAMOUNT,
        DataCtrl.Instance.CoinsAmount.ToString());
    }

    if (isRefreshUI)
    {
      moneyObject.GetComponent<UIMoney>().RefreshCoins();
    }
  }

  /// <summary>
  /// Adds stones, where a negative amount is a spend. The write and refresh flags default to
  /// persisting the value without touching the money panel.
  /// </summary>
  public void AddStones(int amount, bool isWriteToLocal = true, bool isRefreshUI = false)
  {
    // A spend is also counted toward the daily stone-cost task. AddDailyTaskTime stores its
    // absolute value, so -30 adds 30 there.
    if (amount < 0)
    {
      this.AddDailyTaskTime(DailyTaskType.CostStone, amount);
    }

    DataCtrl.Instance.StonesAmount += amount;
    if (isWriteToLocal)
    {
      DataCtrl.Instance.WriteUserLocalIntData(DataObject.STONESAMOUNT, DataCtrl.Instance.StonesAmount);
    }

    if (isRefreshUI)
    {
      moneyObject.GetComponent<UIMoney>().RefreshStones();
    }
  }

  public void AddLife(int amount, bool isWriteToLocal = true, bool isRefreshUI = false)
  {
    DataCtrl.Instance.LifeAmount += amount;
    if (isWriteToLocal)
    {
      DataCtrl.Instance.WriteUserLocalIntData(DataObject.LIFEAMOUNT, DataCtrl.Instance.LifeAmount);
    }

    if (isRefreshUI)
    {
      moneyObject.GetComponent<UIMoney>().RefreshLife();
    }
  }

  public void Vibrate(int level)
  {
    _ = DataCtrl.Instance.Vibrate;
  }

  /// <summary>
  /// Returns plain digits below 1000 and thousands with a "k" suffix. For example, 999 gives "999",
  /// 1234 gives "1.23k" (two decimals under 10000), and 12345 gives "12.3k". Negative inputs give
  /// num2 &lt; 1, so they come back as plain digits, for example "-5000".
  /// </summary>
  public string FormatNum(int num)
  {
    var result = "";
    var num2 = num / 1000;
    if (num2 < 1)
    {
      result = num.ToString();
    }
    else if (num2 < 10)
    {
      var num3 = num / 1000d;
      result = num3.ToString("0.00") + "k";
    }
    else
    {
      result = (num / 1000d).ToString("0.0") + "k";
    }

    return result;
  }

  /// <summary>
  /// Splits whole seconds into hours, minutes and seconds, with each part zero-padded to two
  /// digits. For example, 3725 gives 1 h, 2 min and 5 s, so "01:02:05". Hours of 100 or more print
  /// with more digits. Zero or negative input gives the dashed placeholder.
  /// </summary>
  public string FormatTime(int seconds)
  {
    if (seconds <= 0)
    {
      return "--:--:--";
    }

    var num = seconds / 60 / 60;
    var num2 = (seconds - (num * 60 * 60)) / 60;
    var num3 = seconds - (num * 60 * 60) - (num2 * 60);
    return string.Format("{0:D2}", num) + ":" + string.Format("{0:D2}", num2) + ":" +
           string.Format("{0:D2}", num3);
  }

  /// <summary>
  /// Same split as FormatTime, but it appends hundredths taken from the fractional part by
  /// truncation. For example, 3725.456 gives "01:02:05.45".
  /// </summary>
  public string FormatTimeWithMillisecond(float seconds)
  {
    if (seconds <= 0f)
    {
      return "--:--:--.--";
    }

    var num = Mathf.FloorToInt(seconds);
    var num2 = num / 60 / 60;
    var num3 = (num - (num2 * 60 * 60)) / 60;
    var num4 = num - (num2 * 60 * 60) - (num3 * 60);
    var num5 = Mathf.FloorToInt((seconds - num) * 100f);
    return string.Format("{0:D2}", num2) + ":" + string.Format("{0:D2}", num3) + ":" +
           string.Format("{0:D2}", num4) + "." + string.Format("{0:D2}", num5);
  }

  /// <summary>
  /// Has no hour field, so minutes can go past 59. For example, 125 gives "02:05" and 3725 gives
  /// "62:05".
  /// </summary>
  public string FormatTimeNoHour(int seconds)
  {
    if (seconds <= 0)
    {
      return "--:--";
    }

    var num = seconds / 60;
    var num2 = seconds - (num * 60);
    return string.Format("{0:D2}", num) + ":" + string.Format("{0:D2}", num2);
  }

  /// <summary>
  /// "#.##" drops trailing zeros, so 1500 gives "1.5K" and 1000 gives "1K". Values under 1000, and
  /// all negative values, are returned as plain digits.
  /// </summary>
  public string FormatNumber(int num)
  {
    var num2 = num / 1000f;
    if (num2 < 1f)
    {
      return num.ToString();
    }

    return num2.ToString("#.##") + "K";
  }

  /// <summary>
  /// Substitutes the value for every "@" in the template, so "Get @ coins" with 5 gives "Get 5
  /// coins".
  /// </summary>
  public string GetLocalizeData(string localize, int replace)
  {
    var newValue = replace.ToString();
    return localize.Replace("@", newValue);
  }

  /// <summary>
  /// Replacements run in sequence: "@" first, then "#", then "*" in the three-value forms. A "#" or
  /// "*" inside an earlier replacement value is therefore also replaced by the later step.
  /// </summary>
  public string GetLocalizeData(string localize, int replace1, int replace2)
  {
    var newValue = replace1.ToString();
    var newValue2 = replace2.ToString();
    return localize.Replace("@", newValue).Replace("#", newValue2);
  }

  public string GetLocalizeData(string localize, int replace1, int replace2, int replace3)
  {
    var newValue = replace1.ToString();
    var newValue2 = replace2.ToString();
    var newValue3 = replace3.ToString();
    return localize.Replace("@", newValue).Replace("#", newValue2).Replace("*", newValue3);
  }

  /// <summary>
  /// float.ToString uses the current culture, so the decimal separator in the result depends on the
  /// device locale.
  /// </summary>
  public string GetLocalizeData(string localize, float replace)
  {
    var newValue = replace.ToString();
    return localize.Replace("@", newValue);
  }

  public string GetLocalizeData(string localize, float replace1, float replace2)
  {
    var newValue = replace1.ToString();
    var newValue2 = replace2.ToString();
    return localize.Replace("@", newValue).Replace("#", newValue2);
  }

  public string GetLocalizeData(string localize, float replace1, float replace2, float replace3)
  {
    var newValue = replace1.ToString();
    var newValue2 = replace2.ToString();
    var newValue3 = replace3.ToString();
    return localize.Replace("@", newValue).Replace("#", newValue2).Replace("*", newValue3);
  }

  public string GetLocalizeData(string localize, string replace)
  {
    var newValue = replace;
    return localize.Replace("@", newValue);
  }

  /// <summary>
  /// The string overloads insert the values as given. A "#" inside replace1 is still rewritten by
  /// the second Replace.
  /// </summary>
  public string GetLocalizeData(string localize, string replace1, string replace2)
  {
    var newValue = replace1;
    var newValue2 = replace2;
    return localize.Replace("@", newValue).Replace("#", newValue2);
  }

  public string GetLocalizeData(string localize, string replace1, string replace2, string replace3)
  {
    var newValue = replace1;
    var newValue2 = replace2;
    var newValue3 = replace3;
    return localize.Replace("@", newValue).Replace("#", newValue2).Replace("*", newValue3);
  }

  /// <summary>
  /// Expects three integer channels from 0 to 255 joined by '.', and scales each to 0..1. For
  /// example, "255.128.0" gives R 1, G about 0.502 and B 0. Because '.' is the separator, channels
  /// cannot carry decimals. Fewer than three parts, or text that is not a number, make this throw.
  /// </summary>
  public void SplitSceneCamera_FogColor(string Parameter, out float R, out float G, out float B)
  {
    var array = Parameter.Split('.');
    R = float.Parse(array[0]) / 255f;
    G = float.Parse(array[1]) / 255f;
    B = float.Parse(array[2]) / 255f;
  }

  /// <summary>
  /// Starts an async load of the scene whose build index equals the enum value. With
  /// allowSceneActivation false, Unity holds the load at 90% progress and does not activate the
  /// scene until ChangeScene releases it.
  /// </summary>
  public void PreLoadScene(SceneID id)
  {
    switch (id)
    {
      case SceneID.Loading:
        Loading = SceneManager.LoadSceneAsync((int)id);
        Loading.allowSceneActivation = false;
        return;
      case SceneID.Main:
        Main = SceneManager.LoadSceneAsync((int)id);
        Main.allowSceneActivation = false;
        return;
      case SceneID.Normal:
        Normal = SceneManager.LoadSceneAsync((int)id);
        Normal.allowSceneActivation = false;
        return;
      case SceneID.Dark:
        Dark = SceneManager.LoadSceneAsync((int)id);
        Dark.allowSceneActivation = false;
        return;
      default:
        return;
    }
  }

  /// <summary>
  /// Releases a load started by PreLoadScene for the same id. Calling it first leaves the handle
  /// null and throws. The scene then activates as soon as its load finishes.
  /// </summary>
  public void ChangeScene(SceneID id)
  {
    switch (id)
    {
      case SceneID.Loading:
        Loading.allowSceneActivation = true;
        return;
      case SceneID.Main:
        Main.allowSceneActivation = true;
        return;
      case SceneID.Normal:
        Normal.allowSceneActivation = true;
        return;
      case SceneID.Dark:
        Dark.allowSceneActivation = true;
        return;
      default:
        return;
    }
  }

  public bool CheckNightModeLimit()
  {
    return false;
  }

  public int GetSystemTimeDay()
  {
    return DateTime.Now.DayOfYear;
  }

  public int GetSystemTimeYear()
  {
    return DateTime.Now.Year;
  }

  /// <summary>
  /// Compares year and day-of-year against the last grant. For example, with the last grant on day
  /// 300, day 301 of the same year gives true, and day 5 of the next year also gives true through
  /// the second clause. The same day gives false.
  /// </summary>
  public bool CanGetNewTicket()
  {
    return this.GetSystemTimeYear() >= DataCtrl.Instance.LastGetTicketYear &&
           this.GetSystemTimeDay() > DataCtrl.Instance.LastGetTicketDay ||
           this.GetSystemTimeYear() > DataCtrl.Instance.LastGetTicketYear &&
           this.GetSystemTimeDay() < DataCtrl.Instance.LastGetTicketDay;
  }

  /// <summary>
  /// Stamps the current day and year as the last grant, then adds to both ticket counters. Every
  /// value is written to local storage at once, so a restart keeps the grant.
  /// </summary>
  public void UpdateGetNewTicketTime(int addDarkModeTicketCount, int addSuperModeTicketCount)
  {
    DataCtrl.Instance.LastGetTicketDay = this.GetSystemTimeDay();
    DataCtrl.Instance.WriteUserLocalIntData(DataObject.LASTGETTICKETDAY, DataCtrl.Instance.LastGetTicketDay);
    DataCtrl.Instance.LastGetTicketYear = this.GetSystemTimeYear();
    DataCtrl.Instance.WriteUserLocalIntData(DataObject.LASTGETTICKETYEAR, DataCtrl.Instance.LastGetTicketYear);
    DataCtrl.Instance.DarkModeTicketCount += addDarkModeTicketCount;
    DataCtrl.Instance.WriteUserLocalIntData(DataObject.DARKMODETICKETCOUNT, DataCtrl.Instance.DarkModeTicketCount);
    DataCtrl.Instance.SuperModeTicketCount += addSuperModeTicketCount;
    DataCtrl.Instance.WriteUserLocalIntData(DataObject.SUPERMODETICKETCOUNT,
      DataCtrl.Instance.SuperModeTicketCount);
  }

  /// <summary>
  /// A second start while recording is ignored, so the first start time is kept until
  /// RecordGameTimeEnd.
  /// </summary>
  public void RecordGameTimeStart()
  {
    if (!isRecord)
    {
      isRecord = true;
      GameStartTime = DateTime.Now;
    }
  }

  /// <summary>
  /// Returns whole elapsed seconds, truncated, and stops recording. Without a matching start it
  /// returns 0.
  /// </summary>
  public int RecordGameTimeEnd()
  {
    var result = 0;
    if (isRecord)
    {
      result = (int)(DateTime.Now - GameStartTime).TotalSeconds;
      isRecord = false;
    }

    return result;
  }

  /// <summary>
  /// Scans the five dial timestamps in slot order and returns the first one that is under four
  /// hours old. It returns "" when none is. Each non-empty slot must parse with Convert.ToDateTime,
  /// or this throws.
  /// </summary>
  public string GetLastNotExpiredMainViewOpenDialTime()
  {
    var result = "";
    if (DataCtrl.Instance.LastMainViewDialRotateTime != "" &&
        (DateTime.Now - Convert.ToDateTime(DataCtrl.Instance.LastMainViewDialRotateTime)).TotalHours < 4)
    {
      result = DataCtrl.Instance.LastMainViewDialRotateTime;
    }
    else if (DataCtrl.Instance.LastMainViewDialRotateTimeOne != "" &&
             (DateTime.Now - Convert.ToDateTime(DataCtrl.Instance.LastMainViewDialRotateTimeOne)).TotalHours < 4)
    {
      result = DataCtrl.Instance.LastMainViewDialRotateTimeOne;
    }
    else if (DataCtrl.Instance.LastMainViewDialRotateTimeTwo != "" &&
             (DateTime.Now - Convert.ToDateTime(DataCtrl.Instance.LastMainViewDialRotateTimeTwo)).TotalHours < 4)
    {
      result = DataCtrl.Instance.LastMainViewDialRotateTimeTwo;
    }
    else if (DataCtrl.Instance.LastMainViewDialRotateTimeThree != "" &&
             (DateTime.Now - Convert.ToDateTime(DataCtrl.Instance.LastMainViewDialRotateTimeThree)).TotalHours < 4)
    {
      result = DataCtrl.Instance.LastMainViewDialRotateTimeThree;
    }
    else if (DataCtrl.Instance.LastMainViewDialRotateTimeFour != "" &&
             (DateTime.Now - Convert.ToDateTime(DataCtrl.Instance.LastMainViewDialRotateTimeFour)).TotalHours < 4)
    {
      result = DataCtrl.Instance.LastMainViewDialRotateTimeFour;
    }

    return result;
  }

  /// <summary>
  /// Counts the slots that are empty or at least four hours old. The stored amount is 5 minus that
  /// count, which is the number of dial openings still inside their four-hour window. For example,
  /// slots [1 h ago, 5 h ago, "", "", ""] give a count of 4, so the amount is 1.
  /// </summary>
  public void AutoCheckMainViewDialRotateAmountUnlock()
  {
    var flag = false;
    var flag2 = false;
    var flag3 = false;
    var flag4 = false;
    var flag5 = false;
    if (DataCtrl.Instance.LastMainViewDialRotateTime != "")
    {
      flag = (DateTime.Now - Convert.ToDateTime(DataCtrl.Instance.LastMainViewDialRotateTime)).TotalHours >= 4;
    }

    if (DataCtrl.Instance.LastMainViewDialRotateTimeOne != "")
    {
      flag2 = (DateTime.Now - Convert.ToDateTime(DataCtrl.Instance.LastMainViewDialRotateTimeOne)).TotalHours >= 4;
    }

    if (DataCtrl.Instance.LastMainViewDialRotateTimeTwo != "")
    {
      flag3 = (DateTime.Now - Convert.ToDateTime(DataCtrl.Instance.LastMainViewDialRotateTimeTwo)).TotalHours >= 4;
    }

    if (DataCtrl.Instance.LastMainViewDialRotateTimeThree != "")
    {
      flag4 = (DateTime.Now - Convert.ToDateTime(DataCtrl.Instance.LastMainViewDialRotateTimeThree)).TotalHours >= 4;
    }

    if (DataCtrl.Instance.LastMainViewDialRotateTimeFour != "")
    {
      flag5 = (DateTime.Now - Convert.ToDateTime(DataCtrl.Instance.LastMainViewDialRotateTimeFour)).TotalHours >= 4;
    }

    var num = 0;
    if (flag || DataCtrl.Instance.LastMainViewDialRotateTime == "")
    {
      num++;
    }

    if (flag2 || DataCtrl.Instance.LastMainViewDialRotateTimeOne == "")
    {
      num++;
    }

    if (flag3 || DataCtrl.Instance.LastMainViewDialRotateTimeTwo == "")
    {
      num++;
    }

    if (flag4 || DataCtrl.Instance.LastMainViewDialRotateTimeThree == "")
    {
      num++;
    }

    if (flag5 || DataCtrl.Instance.LastMainViewDialRotateTimeFour == "")
    {
      num++;
    }

    DataCtrl.Instance.mainViewOpenDialRotateAmount = 5 - num;
    DataCtrl.Instance.WriteUserLocalIntData(DataObject.MainViewOpenDialRotateAmount,
      DataCtrl.Instance.mainViewOpenDialRotateAmount);
  }

  /// <summary>
  /// Bumps the in-window opening count by one and persists it without re-checking the timestamps.
  /// AutoCheckMainViewDialRotateAmountUnlock recomputes the count from scratch.
  /// </summary>
  public void AddMainViewDialRotateAmount()
  {
    DataCtrl.Instance.mainViewOpenDialRotateAmount++;
    DataCtrl.Instance.WriteUserLocalIntData(DataObject.MainViewOpenDialRotateAmount,
      DataCtrl.Instance.mainViewOpenDialRotateAmount);
  }

  /// <summary>
  /// Falls back to the current time, in the same format the slots use, when the first slot is
  /// empty. It does not store that value.
  /// </summary>
  public string GetLastMainViewOpenDialTime()
  {
    if (DataCtrl.Instance.LastMainViewDialRotateTime != "")
    {
      return DataCtrl.Instance.LastMainViewDialRotateTime;
    }

    return DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
  }

  /// <summary>
  /// Slots form a queue whose oldest entry sits in the first slot. If that entry is four hours old
  /// or more, every slot shifts down by one and the last is cleared, all persisted under the base
  /// key plus suffixes "1" to "4". Only one entry is dropped per call. The current time then goes
  /// into the first empty slot. When none is empty, the last slot is overwritten.
  /// </summary>
  public void SaveLastMainViewOpenDialTime()
  {
    if (DataCtrl.Instance.LastMainViewDialRotateTime != "")
    {
      if ((DateTime.Now - Convert.ToDateTime(DataCtrl.Instance.LastMainViewDialRotateTime)).TotalHours >= 4)
      {
        DataCtrl.Instance.LastMainViewDialRotateTime = DataCtrl.Instance.LastMainViewDialRotateTimeOne;
        DataCtrl.Instance.LastMainViewDialRotateTimeOne = DataCtrl.Instance.LastMainViewDialRotateTimeTwo;
        DataCtrl.Instance.LastMainViewDialRotateTimeTwo = DataCtrl.Instance.LastMainViewDialRotateTimeThree;
        DataCtrl.Instance.LastMainViewDialRotateTimeThree = DataCtrl.Instance.LastMainViewDialRotateTimeFour;
        DataCtrl.Instance.LastMainViewDialRotateTimeFour = "";
        DataCtrl.Instance.WriteUserLocalStringData(DataObject.LASTOPENMAINVIEWDIALTIME,
          DataCtrl.Instance.LastMainViewDialRotateTime);
        DataCtrl.Instance.WriteUserLocalStringData(DataObject.LASTOPENMAINVIEWDIALTIME + "1",
          DataCtrl.Instance.LastMainViewDialRotateTimeOne);
        DataCtrl.Instance.WriteUserLocalStringData(DataObject.LASTOPENMAINVIEWDIALTIME + "2",
          DataCtrl.Instance.LastMainViewDialRotateTimeTwo);
        DataCtrl.Instance.WriteUserLocalStringData(DataObject.LASTOPENMAINVIEWDIALTIME + "3",
          DataCtrl.Instance.LastMainViewDialRotateTimeThree);
        DataCtrl.Instance.WriteUserLocalStringData(DataObject.LASTOPENMAINVIEWDIALTIME + "4",
          DataCtrl.Instance.LastMainViewDialRotateTimeFour);
      }
    }

    if (DataCtrl.Instance.LastMainViewDialRotateTime == "")
    {
      // The "yyyy-MM-dd HH:mm:ss" format is the one read back through Convert.ToDateTime in the
      // expiry checks.
      DataCtrl.Instance.LastMainViewDialRotateTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
      DataCtrl.Instance.WriteUserLocalStringData(DataObject.LASTOPENMAINVIEWDIALTIME,
        DataCtrl.Instance.LastMainViewDialRotateTime);
      return;
    }

    if (DataCtrl.Instance.LastMainViewDialRotateTimeOne == "")
    {
      DataCtrl.Instance.LastMainViewDialRotateTimeOne = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
      DataCtrl.Instance.WriteUserLocalStringData(DataObject.LASTOPENMAINVIEWDIALTIME + "1",
        DataCtrl.Instance.LastMainViewDialRotateTimeOne);
      return;
    }

    if (DataCtrl.Instance.LastMainViewDialRotateTimeTwo == "")
    {
      DataCtrl.Instance.LastMainViewDialRotateTimeTwo = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
      DataCtrl.Instance.WriteUserLocalStringData(DataObject.LASTOPENMAINVIEWDIALTIME + "2",
        DataCtrl.Instance.LastMainViewDialRotateTimeTwo);
      return;
    }

    if (DataCtrl.Instance.LastMainViewDialRotateTimeThree == "")
    {
      DataCtrl.Instance.LastMainViewDialRotateTimeThree = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
      DataCtrl.Instance.WriteUserLocalStringData(DataObject.LASTOPENMAINVIEWDIALTIME + "3",
        DataCtrl.Instance.LastMainViewDialRotateTimeThree);
      return;
    }

    DataCtrl.Instance.LastMainViewDialRotateTimeFour = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
    DataCtrl.Instance.WriteUserLocalStringData(DataObject.LASTOPENMAINVIEWDIALTIME + "4",
      DataCtrl.Instance.LastMainViewDialRotateTimeFour);
  }

  /// <summary>
  /// Adds to the matching daily task counter and writes it straight to PlayerPrefs under that
  /// task's key. Stone cost uses the absolute value, so spends passed as negatives still count
  /// upward. Types that are not listed change nothing.
  /// </summary>
  public void AddDailyTaskTime(DailyTaskType type, int nums = 1)
  {
    switch (type)
    {
      case DailyTaskType.shootObs:
        DataCtrl.Instance.DayShootFallObsNums += nums;
        PlayerPrefs.SetInt(DataObject.DAYSHOOTOBS, DataCtrl.Instance.DayShootFallObsNums);
        return;
      case DailyTaskType.ThroughLevel:
        DataCtrl.Instance.DayThroughLevelNums += nums;
        PlayerPrefs.SetInt(DataObject.DAYTHROUGHLEVEL, DataCtrl.Instance.DayThroughLevelNums);
        return;
      case DailyTaskType.LookAd:
        DataCtrl.Instance.DayLookADNums += nums;
        PlayerPrefs.SetInt(DataObject.DAYLOOKAD, DataCtrl.Instance.DayLookADNums);
        return;
      case DailyTaskType.CostStone:
        DataCtrl.Instance.DayCostStoneNums += Mathf.Abs(nums);
        PlayerPrefs.SetInt(DataObject.DAYCOSTSTONE, DataCtrl.Instance.DayCostStoneNums);
        return;
      case DailyTaskType.SpecialModePlayTime:
        DataCtrl.Instance.DayPlaySuperAndEndlessNums += nums;
        PlayerPrefs.SetInt(DataObject.DAYSPECIALMODEPLAYTIME,
          DataCtrl.Instance.DayPlaySuperAndEndlessNums);
        return;
      case DailyTaskType.Relive:
        DataCtrl.Instance.DayReliveNums += nums;
        PlayerPrefs.SetInt(DataObject.DAYRELIVE, DataCtrl.Instance.DayReliveNums);
        return;
      default:
        return;
    }
  }

  /// <summary>
  /// Starts from the noSkills text and picks a name by skill type. For most types, the default text
  /// version uses the localized name. Otherwise the selected character's skill_se picks it: 0 and 1
  /// use the localized name, and 2 and 3 use the fixed literals below. Any value that is not listed
  /// keeps noSkills.
  /// </summary>
  public string GetSkillName(int skillID)
  {
    var text = DataCtrl.Instance.LocalizationData.noSkills;
    switch ((SkillType)skillID)
    {
      case SkillType.Sprint:
        if (DataCtrl.Instance.GameSkillTextVersion == GameSkillTextVersion.versionDefault ||
            DataCtrl.Instance.GameSkillTextVersion == GameSkillTextVersion.versionDefault)
        {
          text = DataCtrl.Instance.LocalizationData.pressanattack;
        }
        else if (DataCtrl.Instance.CharacterLists[DataCtrl.Instance.SelectedCharacter].skill_se == 1)
        {
          text = DataCtrl.Instance.LocalizationData.pressanattack;
        }
        else if (DataCtrl.Instance.CharacterLists[DataCtrl.Instance.SelectedCharacter].skill_se == 2)
        {
          text = "金钟护身";
        }
        else if (DataCtrl.Instance.CharacterLists[DataCtrl.Instance.SelectedCharacter].skill_se == 3)
        {
          text = "金钟护身";
        }
        else if (DataCtrl.Instance.CharacterLists[DataCtrl.Instance.SelectedCharacter].skill_se == 0)
        {
          text = DataCtrl.Instance.LocalizationData.pressanattack;
        }

        break;
      case SkillType.BulletLargen:
        if (DataCtrl.Instance.GameSkillTextVersion == GameSkillTextVersion.versionDefault ||
            DataCtrl.Instance.GameSkillTextVersion == GameSkillTextVersion.versionDefault)
        {
          text = DataCtrl.Instance.LocalizationData.bullettext;
        }
        else if (DataCtrl.Instance.CharacterLists[DataCtrl.Instance.SelectedCharacter].skill_se == 1)
        {
          text = DataCtrl.Instance.LocalizationData.bullettext;
        }
        else if (DataCtrl.Instance.CharacterLists[DataCtrl.Instance.SelectedCharacter].skill_se == 2)
        {
          text = "螺旋弹";
        }
        else if (DataCtrl.Instance.CharacterLists[DataCtrl.Instance.SelectedCharacter].skill_se == 3)
        {
          text = "金雷";
        }
        else if (DataCtrl.Instance.CharacterLists[DataCtrl.Instance.SelectedCharacter].skill_se == 0)
        {
          text = DataCtrl.Instance.LocalizationData.bullettext;
        }

        break;
      case SkillType.ScatBullet:
        if (DataCtrl.Instance.GameSkillTextVersion == GameSkillTextVersion.versionDefault ||
            DataCtrl.Instance.GameSkillTextVersion == GameSkillTextVersion.versionDefault)
        {
          text = DataCtrl.Instance.LocalizationData.Morebullets;
        }
        else if (DataCtrl.Instance.CharacterLists[DataCtrl.Instance.SelectedCharacter].skill_se == 1)
        {
          text = DataCtrl.Instance.LocalizationData.Morebullets;
        }
        else if (DataCtrl.Instance.CharacterLists[DataCtrl.Instance.SelectedCharacter].skill_se == 2)
        {
          text = "月弧";
        }
        else if (DataCtrl.Instance.CharacterLists[DataCtrl.Instance.SelectedCharacter].skill_se == 3)
        {
          text = "耀光";
        }
        else if (DataCtrl.Instance.CharacterLists[DataCtrl.Instance.SelectedCharacter].skill_se == 0)
        {
          text = DataCtrl.Instance.LocalizationData.Morebullets;
        }

        break;
      case SkillType.RapidFire:
        if (DataCtrl.Instance.GameSkillTextVersion == GameSkillTextVersion.versionDefault ||
            DataCtrl.Instance.GameSkillTextVersion == GameSkillTextVersion.versionDefault)
        {
          text = DataCtrl.Instance.LocalizationData.RapidFire;
        }
        else if (DataCtrl.Instance.CharacterLists[DataCtrl.Instance.SelectedCharacter].skill_se == 1)
        {
          text = DataCtrl.Instance.LocalizationData.RapidFire;
        }
        else if (DataCtrl.Instance.CharacterLists[DataCtrl.Instance.SelectedCharacter].skill_se == 2)
        {
          text = "闪电连射";
        }
        else if (DataCtrl.Instance.CharacterLists[DataCtrl.Instance.SelectedCharacter].skill_se == 3)
        {
          text = "爆裂冲击";
        }
        else if (DataCtrl.Instance.CharacterLists[DataCtrl.Instance.SelectedCharacter].skill_se == 0)
        {
          text = DataCtrl.Instance.LocalizationData.RapidFire;
        }

        break;
      case SkillType.ScatteringFire:
        // These cases ignore the text version and skill_se and always use the localized name.
        text = DataCtrl.Instance.LocalizationData.Scatteringbullets;
        break;
      case SkillType.Psyesis:
        if (DataCtrl.Instance.GameSkillTextVersion == GameSkillTextVersion.versionDefault ||
            DataCtrl.Instance.GameSkillTextVersion == GameSkillTextVersion.versionDefault)
        {
          text = DataCtrl.Instance.LocalizationData.Psyesis;
        }
        else if (DataCtrl.Instance.CharacterLists[DataCtrl.Instance.SelectedCharacter].skill_se == 1)
        {
          text = DataCtrl.Instance.LocalizationData.Psyesis;
        }
        else if (DataCtrl.Instance.CharacterLists[DataCtrl.Instance.SelectedCharacter].skill_se == 2)
        {
          text = "晋升";
        }
        else if (DataCtrl.Instance.CharacterLists[DataCtrl.Instance.SelectedCharacter].skill_se == 3)
        {
          text = "晋升";
        }
        else if (DataCtrl.Instance.CharacterLists[DataCtrl.Instance.SelectedCharacter].skill_se == 0)
        {
          text = DataCtrl.Instance.LocalizationData.Psyesis;
        }

        break;
      // Annihilate has no branch for skill_se 3, so in a non-default version that character keeps
      // the noSkills text.
      case SkillType.Annihilate:
        if (DataCtrl.Instance.GameSkillTextVersion == GameSkillTextVersion.versionDefault ||
            DataCtrl.Instance.GameSkillTextVersion == GameSkillTextVersion.versionDefault)
        {
          text = DataCtrl.Instance.LocalizationData.Annihilate;
        }
        else if (DataCtrl.Instance.CharacterLists[DataCtrl.Instance.SelectedCharacter].skill_se == 1)
        {
          text = DataCtrl.Instance.LocalizationData.Annihilate;
        }
        else if (DataCtrl.Instance.CharacterLists[DataCtrl.Instance.SelectedCharacter].skill_se == 2)
        {
          text = "紫炎";
        }
        else if (DataCtrl.Instance.CharacterLists[DataCtrl.Instance.SelectedCharacter].skill_se == 0)
        {
          text = DataCtrl.Instance.LocalizationData.Annihilate;
        }

        break;
      case SkillType.flashBeforeOne:
        text = DataCtrl.Instance.LocalizationData.flashBeforeOne;
        break;
      case SkillType.SiBaDa:
        text = DataCtrl.Instance.LocalizationData.Implosion;
        break;
    }

    return text;
  }

  /// <summary>
  /// Parent of the UIDrops component that ShowDrop drives.
  /// </summary>
  [Header("掉落")]
  public Transform dropObject;

  [Header("宝箱")]
  public GameObject chestObject;

  [Header("角色")]
  public Transform charParent;

  /// <summary>
  /// Menu character models, indexed by secondId - 1. ShowMenuMod keeps exactly one of them active.
  /// </summary>
  [Header("主界面角色")]
  public GameObject[] charObject;

  /// <summary>
  /// Holds the UIMoney component that refreshes the coin, stone and life displays.
  /// </summary>
  [Header("money")]
  public GameObject moneyObject;

  [Header("金币特效")]
  public GameObject coinsParticle;

  [Header("试用obj")]
  public GameObject trialObj;

  [Header("uimenu obj")]
  public GameObject uiMenuObj;

  [Header("离线obj")]
  public GameObject offlineObj;

  /// <summary>
  /// Set in Awake, so other scripts can use it safely only after this object has awoken.
  /// </summary>
  public static UtilsCtrl Instance;

  /// <summary>
  /// Pending scene load handles, each filled by PreLoadScene and released by ChangeScene for the
  /// same SceneID.
  /// </summary>
  private AsyncOperation Dark;

  /// <summary>
  /// Start of the current timed session. It is valid only while isRecord is true.
  /// </summary>
  private DateTime GameStartTime;

  private bool isRecord;

  private AsyncOperation Loading;

  private AsyncOperation Main;

  private AsyncOperation Normal;
}
