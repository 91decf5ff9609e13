/*
 * Shows a floating coin-change label through the static Instance set in Awake. Each Show call
 * resets the label's position and color, then starts new two-second tweens upward and toward
 * endColor.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
public class CoinAddScirpt : MonoBehaviour
{
    #region 单例模式
    public static CoinAddScirpt Instance;

    private void Awake()
    {
        Instance = this;
    }
    #endregion

    public Text AddShowText;

    public Color defaultColor;
    public Color endColor;
    Vector2 startPos = new Vector2(78f, -110f);
    Vector2 endPos = new Vector2(78f, -65f);
    private void Start()
    {
        DOTween.Init();
    }

    public void Show(System.Numerics.BigInteger addCoins)
    {
        // Only non-negative amounts get a "+" prefix; negative ones are shown as the converter
        // returns them.
        if(addCoins<0)
            AddShowText.text = MergeUtils.Instance.ConvertBigIntToString(addCoins);
        else
        AddShowText.text ="+"+MergeUtils.Instance.ConvertBigIntToString(addCoins);
        AddShowText.GetComponent<RectTransform>().anchoredPosition = startPos;
        AddShowText.color = defaultColor;
        AddShowText.rectTransform.DOAnchorPosY(endPos.y, 2);
        AddShowText.DOColor(endColor, 2).SetEase(Ease.InCirc);
    }
}
