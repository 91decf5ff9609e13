/*
 * Plays background music and sound effects through the AudioSource components on the BGM and SFX
 * objects. Each array is indexed by the int value of an AudioBGMType or AudioSFXType, so the
 * component order must match the enum order. The current track is kept in DataCtrl.currBgmType,
 * which the BGM methods read and update, and the SoundOff and SfxOff flags there make PlayBgm and
 * PlaySfx return early.
 */
using DG.Tweening;
using UnityEngine;

public class AudioCtrl : MonoBehaviour
{
    public GameObject BGM;
    public GameObject SFX;

    public AudioSource[] audioBGMSources { get; set; }
    public AudioSource[] audioSFXSources { get; set; }

    public static AudioCtrl Instance;
    private AudioBGMType preBGM;

    void Awake()
    {
        // A later instance returns before filling its arrays, so only the first one is wired up as
        // Instance.
        if (Instance != null) return;
        Instance = this;
        audioBGMSources = BGM.GetComponents<AudioSource>();
        audioSFXSources = SFX.GetComponents<AudioSource>();

        DOTween.Init();//初始化dotweem
    }


    public void PlayBgm(AudioBGMType audioType) {

        //如果静音的话 直接返回 不播放
        if (DataCtrl.Instance.SoundOff == 1)
        {
            return;
        }

        Debug.Log("初始游戏播放音乐 " + (int)audioType);
        // Stops the track recorded as current before the new one starts and is recorded.
        StopBgm();
        audioBGMSources[(int)audioType].Play();
        DataCtrl.Instance.currBgmType = audioType;
    }

    /// <summary>
    /// 记录当前bgm
    /// </summary>
    public void RecoredPreBGM() {
        preBGM = DataCtrl.Instance.currBgmType;
    }

    public void ResumePreBgm() {
        if (preBGM == DataCtrl.Instance.currBgmType)
        {
            return;
        }
        audioBGMSources[(int)DataCtrl.Instance.currBgmType].Stop();
        DataCtrl.Instance.currBgmType = preBGM;
        // Restores the track saved by RecoredPreBGM by restarting it at volume 0 and fading it to
        // 1 over 2 seconds with DOTween.
        audioBGMSources[(int)preBGM].volume = 0;
        audioBGMSources[(int)preBGM].Play();
        audioBGMSources[(int)preBGM].DOFade(1,2);
    }
    public void StopBgm()
    {
        if (audioBGMSources[(int)DataCtrl.Instance.currBgmType].isPlaying)
        {
            audioBGMSources[(int)DataCtrl.Instance.currBgmType].Stop();
        }
    }

    public void ResetBgm()
    {
        if (!audioBGMSources[(int)DataCtrl.Instance.currBgmType].isPlaying)
        {
            // Goes through PlayBgm, so nothing restarts while SoundOff is 1.
            PlayBgm(DataCtrl.Instance.currBgmType);
        }
    }
    public void PauseBgm()
    {
        if (audioBGMSources[(int)DataCtrl.Instance.currBgmType].isPlaying)
        {
            audioBGMSources[(int)DataCtrl.Instance.currBgmType].Pause();
        }
    }

    public void ResumeBgm()
    {
        audioBGMSources[(int)DataCtrl.Instance.currBgmType].UnPause();
    }
    public void PlaySfx(AudioSFXType audioType)
    {
        if (DataCtrl.Instance.SfxOff == 1)
        {
            return;
        }
        audioSFXSources[(int)audioType].Play();
    }

    public void StopSfx(AudioSFXType audioType)
    {
        audioSFXSources[(int)audioType].Stop();
    }
}
