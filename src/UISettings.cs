/*
 * Shows and toggles the music, sound-effect and vibration settings. Each setting is an int in
 * DataCtrl, where 0 means on. Start paints all three rows. Each button flips its value, saves it
 * with WriteUserLocalIntData, then repaints that row. Opening the panel hides the merge base's
 * stage particles, and closing it shows them again.
 */
using UnityEngine;
using UnityEngine.UI;

public class UISettings : MonoBehaviour
{
    [Header("标题 本地化")]
    public Text titleLocal;
    [Header("音乐 本地化")]
    public Text soundLocal;
    [Header("音效 本地化")]
    public Text sfxLocal;
    [Header("震动 本地化")]
    public Text vibrateLocal;
    [Header("音乐开 本地化")]
    public Text soundOnLocal;
    [Header("音效开 本地化")]
    public Text sfxOnLocal;
    [Header("震动开 本地化")]
    public Text vibrateOnLocal;
    [Header("音乐开")]
    public GameObject soundOn;
    [Header("音效开")]
    public GameObject sfxOn;
    [Header("震动开")]
    public GameObject vibrateOn;
    /// <summary>
    /// Index 0 is the on image and index 1 the off image, so the array needs at least two entries.
    /// </summary>
    public Sprite[] stateSprites;

    private void Start()
    {
        SetLocalizeString();
        SetSound();
        SetSfx();
        SetVibrate();
    }

    private void SetLocalizeString()
    {
        titleLocal.text = DataCtrl.Instance.LocalizationData.settings;
        soundLocal.text = DataCtrl.Instance.LocalizationData.sound;
        sfxLocal.text = DataCtrl.Instance.LocalizationData.sfx;
        vibrateLocal.text = DataCtrl.Instance.LocalizationData.vibrate;
    }

    /// <summary>
    /// Besides the icon and label, this also starts or stops the background music, so the Start
    /// call applies a saved off state; SetSfx and SetVibrate change only the display.
    /// </summary>
    private void SetSound()
    {
        
        if (DataCtrl.Instance.SoundOff == 0)
        {
            soundOn.GetComponent<Image>().sprite = stateSprites[0];
            soundOnLocal.text = DataCtrl.Instance.LocalizationData.on;
            AudioCtrl.Instance.ResetBgm();
        }
        else
        {
            soundOn.GetComponent<Image>().sprite = stateSprites[1];
            soundOnLocal.text = DataCtrl.Instance.LocalizationData.off;
            AudioCtrl.Instance.StopBgm();
        }
    }

    private void SetSfx()
    {
        if (DataCtrl.Instance.SfxOff == 0)
        {
            sfxOn.GetComponent<Image>().sprite = stateSprites[0];
            sfxOnLocal.text = DataCtrl.Instance.LocalizationData.on;
        }
        else
        {
            sfxOn.GetComponent<Image>().sprite = stateSprites[1];
            sfxOnLocal.text = DataCtrl.Instance.LocalizationData.off;
        }
    }

    private void SetVibrate()
    {
        if (DataCtrl.Instance.Vibrate == 0)
        {
            vibrateOn.GetComponent<Image>().sprite = stateSprites[0];
            vibrateOnLocal.text = DataCtrl.Instance.LocalizationData.on;
        }
        else
        {
            vibrateOn.GetComponent<Image>().sprite = stateSprites[1];
            vibrateOnLocal.text = DataCtrl.Instance.LocalizationData.off;
        }
    }

    public void BtnSound()
    {
        AudioCtrl.Instance.PlaySfx(AudioSFXType.SELECT);
        // Zero becomes 1 and any other value becomes 0, so 0 goes to 1, and both 1 and a stored 2
        // go to 0.
        DataCtrl.Instance.SoundOff = DataCtrl.Instance.SoundOff == 0 ? 1 : 0;
        // The value is saved before the row is repainted, so the stored value matches what the row
        // shows.
        DataCtrl.Instance.WriteUserLocalIntData(DataObject.SOUNDOFF, DataCtrl.Instance.SoundOff);
        SetSound();
    }

    public void BtnSfx()
    {
        AudioCtrl.Instance.PlaySfx(AudioSFXType.SELECT);
        DataCtrl.Instance.SfxOff = DataCtrl.Instance.SfxOff == 0 ? 1 : 0;
        DataCtrl.Instance.WriteUserLocalIntData(DataObject.SFXOFF, DataCtrl.Instance.SfxOff);
        SetSfx();
    }

    public void BtnVibrate()
    {
        AudioCtrl.Instance.PlaySfx(AudioSFXType.SELECT);
        DataCtrl.Instance.Vibrate = DataCtrl.Instance.Vibrate == 0 ? 1 : 0;
        DataCtrl.Instance.WriteUserLocalIntData(DataObject.VIBRATE, DataCtrl.Instance.Vibrate);
        SetVibrate();
    }

    public void OnBtnSettings()
    {
        AudioCtrl.Instance.PlaySfx(AudioSFXType.SELECT);
        // The panel shows itself and hides the merge base's stage particles while it is open.
        gameObject.SetActive(true);
        MergeUtils.Instance.GetMergeBaseObj().GetComponent<MergeBase>().ShowStageParticle(false);
    }

    public void OnBtnBack()
    {
        AudioCtrl.Instance.PlaySfx(AudioSFXType.SELECT);
        gameObject.SetActive(false);
        // Shows the stage particles again; this needs MergeUtils to return an object with a
        // MergeBase component.
        MergeUtils.Instance.GetMergeBaseObj().GetComponent<MergeBase>().ShowStageParticle(true);
    }

    public void OnBtnLogOut()
    {
    }
}
