/*
 * Coroutine that adds 10 to the saved online earnings, shows the total on two texts and saves it,
 * then waits 5 seconds. The 1000 limit is tested on the in-memory value before that value is
 * reloaded from PlayerPrefs.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class OnLineCtrl
{
    public static OnLineCtrl _instance;

    public IEnumerator AddMony()
    {
        if (UserUIManager._instance.OnLineMoneyNum < 1000)      // 产码总数不大于1000
        {
            UserUIManager._instance.OnLineMoneyNum = PlayerPrefs.GetInt(AllKeyCtrl.User_BtnEarnNum_Key);
            UserUIManager._instance.OnLineMoneyNum += 10;
            UserUIManager._instance.BtnEarnText.text = UserUIManager._instance.OnLineMoneyNum.ToString();
            UserUIManager._instance.EarningsText.text = UserUIManager._instance.OnLineMoneyNum.ToString();
            PlayerPrefs.SetInt(AllKeyCtrl.User_BtnEarnNum_Key, UserUIManager._instance.OnLineMoneyNum);
        }
        yield return new WaitForSeconds(5f);
    }
}
