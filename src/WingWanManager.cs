/*
 * Holds scene references for wingmen, the orbit centre and their UI icons, reached through a
 * static _instance set in Awake. Every frame it refreshes the icons: both player icons take the
 * selected character's sprite, indexed by secondId minus one, and each wingman icon takes
 * AllManSprite at GameManager's random number for that side minus one. A side whose number is 0
 * keeps its current sprite.
 */
using UnityEngine;
using UnityEngine.UI;
using Sirenix.OdinInspector;

public class WingWanManager : MonoBehaviour
{

    public static WingWanManager _instance;

    /// <summary>
    /// 所有人物
    /// </summary>
    [Header("所有人物")]
    public GameObject[] AllMan;
    /// <summary>
    /// 所有人物图片
    /// </summary>
    [Header("所有人物图片")]
    public Sprite[] AllManSprite;

    /// <summary>
    /// 中心位置
    /// </summary>
    public GameObject RotateTarget;
    /// <summary>
    /// 右边僚机位置
    /// </summary>
    public GameObject RotateWingMan;
    /// <summary>
    /// 当前使用人物图标
    /// </summary>
    public Image[] CurrentMan;
    public Image WingManSprite_Left;
    public Image WingManSprite_Right;

    /// <summary>
    /// 僚机UI
    /// </summary>
    public GameObject WingManUI;

    /// <summary>
    /// 僚机护盾
    /// </summary>
    [Header("僚机护盾")]
    public GameObject WingManHudun;

    void Awake()
    {
        _instance = this;
    }

    void Start()
    {
    }

    void Update()
    {
        //当前玩家使用的人物
        CurrentMan[0].sprite = UIRewads.Instance.CharSelectSprites[DataCtrl.Instance.CharacterLists[DataCtrl.Instance.SelectedCharacter].secondId - 1];
        CurrentMan[1].sprite = UIRewads.Instance.CharSelectSprites[DataCtrl.Instance.CharacterLists[DataCtrl.Instance.SelectedCharacter].secondId - 1];

        //僚机图标
        if (GameManager._instance.randomWanManNum_Left != 0)
        {
            // A value of 1 picks AllManSprite[0], so the value must not exceed the array length.
            WingManSprite_Left.sprite = AllManSprite[GameManager._instance.randomWanManNum_Left - 1];
        }
        if (GameManager._instance.randomWanManNum_Right != 0)
        {
            WingManSprite_Right.sprite = AllManSprite[GameManager._instance.randomWanManNum_Right - 1];
        }
    }
}
