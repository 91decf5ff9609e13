/*
 * Sets the leaderboard label from localization data at Start; pressing the button plays the select
 * sound and shows the coming-soon message.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIRank : MonoBehaviour
{
    public Text rankText;

    private void Start()
    {
        SetLocalizeString();
    }

    private void SetLocalizeString()
    {
        rankText.text = DataCtrl.Instance.LocalizationData.leaderboard;
    }

    public void OnBtnRank()
    {
        AudioCtrl.Instance.PlaySfx(AudioSFXType.SELECT);
        Msg.Instance.ShowMsg(DataCtrl.Instance.LocalizationData.comingSoon, false);
    }
}
