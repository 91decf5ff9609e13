/*
 * Runs a one-time, multi-step intro for the endless mode and then hands control on. GameStart
 * stores the caller's callback and calls ShowStep. While the saved EndlessGuide flag is 0, each
 * OnBtnNext hides the current step and shows the next; after the last step the flag is saved as 1
 * and GameManager's GameStart is called. Whether the guide ran or was skipped, level 6 and above
 * opens the wingman panel and lower levels invoke the callback directly.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIGuideEndless : MonoBehaviour
{
    /// <summary>
    /// guide
    /// </summary>
    [Header("guide")]
    public GameObject guide;
    /// <summary>
    /// step
    /// </summary>
    [Header("steps")]
    public GameObject[] steps;
    /// <summary>
    /// Text
    /// </summary>
    [Header("step1Text")]
    public Text step1Text;
    [Header("step2Text")]
    public Text step2Text;
    [Header("step3Text")]
    public Text step3Text;
    [Header("点击继续")]
    public Text[] continueText;
    /// <summary>
    /// Index into steps. It is never reset, so it stays at steps.Length after the guide finishes.
    /// </summary>
    private int currStep;

    public static UIGuideEndless _instance;

    private void Awake()
    {
        _instance = this;
    }
    /// <summary>
    /// Public because UIGuideLevel invokes it in mode 1 once the wingman choice is settled.
    /// </summary>
    public System.Action startCallBack;

    /// <summary>
    /// Start is called on the frame when a script is enabled just before
    /// any of the Update methods is called the first time.
    /// </summary>
    void Start()
    {

    }

    public void GameStart(System.Action callback)
    {
        // isGuideOver stays false until the guide finishes or ShowStep skips it.
        UIManager._instance.isGuideOver = false;
        SetLocalizeString();
        startCallBack = callback;
        ShowStep();
    }

    private void SetLocalizeString()
    {
        step1Text.text = DataCtrl.Instance.LocalizationData.endlessStep1;
        step2Text.text = DataCtrl.Instance.LocalizationData.endlessStep2;
        step3Text.text = DataCtrl.Instance.LocalizationData.endlessStep3;
        for (int i=0; i<continueText.Length; i++)
        {
            continueText[i].text = DataCtrl.Instance.LocalizationData.clickContinue;
        }
    }

    public void ShowStep()
    {
        if(DataCtrl.Instance.EndlessGuide == 0)
        {
            TTManager.Instance.TTEventGuiDe(UIManager._instance.LevelNum, currStep, "黑夜模式引导点击继续");
            guide.SetActive(true);
            steps[currStep].SetActive(true);
        }
        else
        {
            UIManager._instance.isGuideOver = true;
            //显示僚机界面
            if (UIManager._instance.LevelNum >= 6)
            {
                //显示临时僚机界面
                WingWanManager._instance.WingManUI.SetActive(true);
            }
            else
            {
                if(startCallBack != null)
                startCallBack();
            }
        }
    }

    public void OnBtnNext()
    {
        steps[currStep].SetActive(false);
        currStep++;
        if(currStep >= steps.Length)
        {
            // The saved flag makes later calls to ShowStep take the skip branch.
            DataCtrl.Instance.EndlessGuide = 1;
            DataCtrl.Instance.WriteUserLocalIntData(DataObject.ENDLESSGUIDE, 1);
            guide.SetActive(false);
            UIManager._instance.isGuideOver = true;
            GameManager._instance.GameStart();
            if (UIManager._instance.LevelNum >= 6)
            {
                //显示临时僚机界面
                WingWanManager._instance.WingManUI.SetActive(true);
            }
            else
            {
                if (startCallBack != null)
                startCallBack();
            }
        }
        else
        {
            ShowStep();
        }
    }

    /// <summary>
    /// Update is called every frame, if the MonoBehaviour is enabled.
    /// </summary>
    void Update()
    {

    }
}
