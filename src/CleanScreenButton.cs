/*
 * Links a button to the clean-screen skill and its stored charge count. During play, GameClick
 * spends a charge and calls Shoot, or, when no charges remain, shows a rewarded ad and shoots from
 * its callback. On the main menu, MainUIClick shows an ad that adds a charge. UpdateUI copies the
 * count into Amount and, outside the main menu, toggles the Video marker.
 */
using UnityEngine;
using UnityEngine.UI;

public class CleanScreenButton : MonoBehaviour
{
           public GameObject Video;
           public Text Amount;
           /// <summary>
           /// Expected to carry a CleanScreen component; GameClick does nothing when it is null.
           /// </summary>
           public GameObject CleanScreen;

           /// <summary>
           /// Set for the main-menu copy, where UpdateUI never touches Video.
           /// </summary>
           public bool isMainUI;
           // Start is called before the first frame update
           void Start()
           {
                      UpdateUI();
                      
           }

           public void GameClick()
           {
                      // With zero or fewer charges the ad path runs; if the field is null or a
                      // shot is running, the else branch's own check also fails and the click does
                      // nothing.
                      if (DataCtrl.Instance.CleanScreenAmount <= 0 && CleanScreen != null && !CleanScreen.GetComponent<CleanScreen>().isShooting)
                      {
                                 TTManager.Instance.TTEventAdRequest(UIManager._instance.LevelNum, "激励视频", "增加清屏大招次数", "游戏中", UIManager._instance.LevelNum);
                                 // The callback passed third clears IsPlayingAD and fires the
                                 // skill without spending a charge; the one passed fifth marks the
                                 // ad as playing.
                                 ADManager.Instance.ShowRewardAd(() => { }, null, () => {
                                            TTManager.Instance.TTEventAdSend(UIManager._instance.LevelNum, "激励视频", "增加清屏大招次数", "游戏中", UIManager._instance.LevelNum);

                                            ADManager.Instance.IsPlayingAD = false;
                                            if (CleanScreen != null) CleanScreen.GetComponent<CleanScreen>().Shoot();
                                 },
                                 null, () => {
                                            TTManager.Instance.TTEventADShow(UIManager._instance.LevelNum, "激励视频", "增加清屏大招次数", "游戏中", UIManager._instance.LevelNum);

                                            ADManager.Instance.IsPlayingAD = true;
                                            UpdateUI();
                                 }, null, 0, null, null, ADID.AddCleanScreen);
                      }
                      else
                      {
                                 // A charge is only spent when a shot can actually start.
                                 if (CleanScreen != null && !CleanScreen.GetComponent<CleanScreen>().isShooting)
                                 {
                                            // The charge is taken and saved before Shoot, so the
                                            // shown count drops at once.
                                            DataCtrl.Instance.CleanScreenAmount -= 1;
                                            DataCtrl.Instance.WriteUserLocalIntData(DataObject.CLEANSCREENAMOUNT, DataCtrl.Instance.CleanScreenAmount);
                                            UpdateUI();
                                            CleanScreen.GetComponent<CleanScreen>().Shoot();
                                 }

                      }
           }
           public void MainUIClick()
           {
                      TTManager.Instance.TTEventAdRequest(UIManager._instance.LevelNum, "激励视频", "增加清屏大招次数", "主界面", DataCtrl.Instance.CleanScreenAmount);
                      ADManager.Instance.ShowRewardAd(() =>
                      {

                      }, null, () => {
                                 TTManager.Instance.TTEventAdSend(UIManager._instance.LevelNum, "激励视频", "增加清屏大招次数", "主界面", DataCtrl.Instance.CleanScreenAmount);
                                 ADManager.Instance.IsPlayingAD = false;
                                 // Each completed ad on the main menu adds one charge; no shot is
                                 // fired here.
                                 DataCtrl.Instance.CleanScreenAmount += 1;
                                 DataCtrl.Instance.WriteUserLocalIntData(DataObject.CLEANSCREENAMOUNT, DataCtrl.Instance.CleanScreenAmount);
                                 UpdateUI();

                      },
                      null, () => {
                                 TTManager.Instance.TTEventADShow(UIManager._instance.LevelNum, "激励视频", "增加清屏大招次数", "主界面", DataCtrl.Instance.CleanScreenAmount);
                                 ADManager.Instance.IsPlayingAD = true;
                      }, null, 0, null, null, ADID.AddCleanScreen);
           }

           private void UpdateUI()
           {
                      if (Amount != null)
                      {
                                 Amount.text = DataCtrl.Instance.CleanScreenAmount.ToString();
                                 // Video is shown only while no charges remain, marking that the
                                 // next click goes to an ad.
                                 if (DataCtrl.Instance.CleanScreenAmount > 0 && !isMainUI) Video.SetActive(false);
                                 if (DataCtrl.Instance.CleanScreenAmount <= 0 && !isMainUI) Video.SetActive(true);
                      }
           }


}
