using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Idle earnings panel: holds the saved money and the pending earnings, and pays them out once or
/// tripled.
/// </summary>
public class UserUIManager : MonoBehaviour
{

    public static UserUIManager _instance;

    /// <summary>
    /// Money文本
    /// </summary>
    public Text MoneyText;

    /// <summary>
    /// 存在本地的钱
    /// </summary>
    public int UserMoneyNum;

    /// <summary>
    /// 收益数
    /// </summary>
    public int OnLineMoneyNum;

    /// <summary>
    /// 点击菜单的Btn
    /// </summary>
    public Button BtnNowEarnings;

    /// <summary>
    /// 收益图片
    /// </summary>
    public GameObject EarningsImg;

    /// <summary>
    /// 收益文本Btn
    /// </summary>
    public Text BtnEarnText;

    /// <summary>
    /// 领取btn
    /// </summary>
    public Button BtnGet;

    /// <summary>
    /// 领取*3
    /// </summary>
    public Button BtnGet_3;

    public Text EarningsText;

    /// <summary>
    /// 当前关卡text
    /// </summary>
    public Text CurrentLevel;

    public void NightButtonClick()
    {
    }

    void Awake()
    {
        // The last instance to wake replaces any earlier one as the static reference.
        _instance = this;
    }

    void Start()
    {
        //收益按钮
        BtnNowEarnings.onClick.AddListener(ToEarningsBG);

        //领取按钮
        BtnGet.onClick.AddListener(GetOnLineMoney);

        //领取*3
        BtnGet_3.onClick.AddListener(GetOnLineMoney_3);

        UserMoneyNum = PlayerPrefs.GetInt(AllKeyCtrl.User_MoneyNum_Key);
        MoneyText.text = UserMoneyNum.ToString();

        //未领取收益数
        OnLineMoneyNum = PlayerPrefs.GetInt(AllKeyCtrl.User_BtnEarnNum_Key);
        BtnEarnText.text = OnLineMoneyNum.ToString();
        OnLineCtrl._instance = new OnLineCtrl();
        StartCoroutine(AddMonyOnLine());

        //当前关卡
        if (PlayerPrefs.GetInt(AllKeyCtrl.User_Level_Key) == 0)
        {
            CurrentLevel.text = 1.ToString();
        }
        else
        {
            CurrentLevel.text = PlayerPrefs.GetInt(AllKeyCtrl.User_Level_Key).ToString();
        }
    }

    /// <summary>
    /// AddMony adds once and then waits 5 s, so it is run again each time it ends while the menu is up.
    /// </summary>
    IEnumerator AddMonyOnLine()
    {
        while (true)
        {
            yield return StartCoroutine(OnLineCtrl._instance.AddMony());
        }
    }

    void Update()
    {
        // Redraws every frame so changes to UserMoneyNum from elsewhere appear on screen.
        MoneyText.text = UserMoneyNum.ToString();
    }

    /// <summary>
    /// 点击打开收益菜单
    /// </summary>
    public void ToEarningsBG()
    {
        EarningsText.text = OnLineMoneyNum.ToString();

        EarningsImg.SetActive(true);
    }

    /// <summary>
    /// 点击关闭收益菜单
    /// </summary>
    public void CloseEarningsBG()
    {
        EarningsImg.SetActive(false);
    }

    /// <summary>
    /// 点击获得收益
    /// </summary>
    public void GetOnLineMoney()
    {
        // Pending earnings are added, saved, then zeroed and saved, so the same amount cannot be
        // claimed twice.
        UserMoneyNum += OnLineMoneyNum;
        MoneyText.text = UserMoneyNum.ToString();
        PlayerPrefs.SetInt(AllKeyCtrl.User_MoneyNum_Key, UserMoneyNum);

        EarningsImg.SetActive(false);

        OnLineMoneyNum = 0;
        BtnEarnText.text = OnLineMoneyNum.ToString();
        EarningsText.text = OnLineMoneyNum.ToString();
        PlayerPrefs.SetInt(AllKeyCtrl.User_BtnEarnNum_Key, OnLineMoneyNum);

        print("领取成功+" + MoneyText.text);
    }

    /// <summary>
    /// 点击获得收益*3
    /// </summary>
    public void GetOnLineMoney_3()
    {
        // Triple claim; e.g. 50 pending adds 150. The amount is an int, so very large totals wrap
        // around.
        UserMoneyNum += OnLineMoneyNum * 3;
        MoneyText.text = UserMoneyNum.ToString();
        PlayerPrefs.SetInt(AllKeyCtrl.User_MoneyNum_Key, UserMoneyNum);
        EarningsImg.SetActive(false);
        OnLineMoneyNum = 0;
        BtnEarnText.text = OnLineMoneyNum.ToString();
        PlayerPrefs.SetInt(AllKeyCtrl.User_BtnEarnNum_Key, OnLineMoneyNum);
        print("3倍领取成功+" + MoneyText.text);
    }
}
