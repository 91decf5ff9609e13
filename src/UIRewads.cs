/*
 * Holds inspector-assigned sprites, prefabs, materials and animator controllers, shared through
 * the static Instance, and builds character objects from them. Awake registers the first instance
 * and asks LibsManager for one entry per Libs element, using keys "1", "2" and so on. GetCharacter
 * instantiates a prefab by a one-based id and passes it to ChangeAnimation. ChangeAnimation either
 * sets animator bools chosen by the clone's name or assigns a controller taken from the character
 * list. GetMotion builds the selected character with its material and a chosen motion controller.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIRewads : MonoBehaviour
{
    [Header("子弹图片")]
    public Sprite[] ammoSprites;
    [Header("多倍领取按钮")]
    public Sprite[] claimSprites;
    [Header("人物图片")]
    public Sprite[] characterSprites;
    [Header("金币")]
    public GameObject[] coins;
    [Header("炮车爆炸特效颜色")]
    public GameObject[] tanksColor;
    [Header("人物模型")]
    public GameObject[] characters;
    [Header("人物材质")]
    public Material[] materials;
    [Header("CXK人物材质")]
    public Material[] cxkMaterials;
    [Header("人物动作")]
    public RuntimeAnimatorController[] runtimeAnimatorControllers;
    [Header("主界面关卡进度背景")]
    public Sprite[] levelProgressBg;
    [Header("主界面特殊关卡描述背景")]
    public Sprite[] leveSpecialBg;
    [Header("主界面场景/BOSS/金币关等元素")]
    public Sprite[] levelBgSmall;
    [Header("主界面场景/BOSS")]
    public Sprite[] levelBossIcon;
    [Header("游戏场景/BOSS")]
    public Sprite[] GameBossIcon;
    [Header("库")]
    public GameObject[] Libs;
    [Header("小库")]
    public LibsConfig LowPrefabLibs;
    [Header("小飞机库")]
    public LibsConfig SmallPlanLibs;

    [Header("定义未解锁灰色材质")]
    public Material NotUnlockModleMaterial;


    [Header("抽奖界面物品")]
    public Sprite[] PrizeWheelSprites;

    [Header("角色界面人物")]
    public Sprite[] CharSelectSprites;

    [Header("抽奖界面未知人物")]
    public Sprite PrizeWheelCharacterWhoSprite;

    [Header("游戏界面人物")]
    public Sprite[] GameCharSprites;

    /// <summary>
    /// Set only by the first Awake, so a later copy of this component leaves it pointing at the
    /// first one.
    /// </summary>
    public static UIRewads Instance;

    public Transform LibsParet;

    public LevelEditorConfig[] levelEditorConfigs;

    public Material[] WeaponMats;

    public Sprite CoinSprite;
    public Sprite StoneSprite;

    public Sprite TaskCoinBGSprite;
    public Sprite TaskStoneBGSprite;

    private void Start()
    {

    }

    private void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
            // With three Libs entries this requests keys "1", "2" and "3"; the returned objects
            // are not kept here.
            for (int i = 0; i < Libs.Length; i++)
            {
                LibsManager._instance.GetGameObjectInDic((i + 1).ToString());
            }
        }
    }

    /// <summary>
    /// The id is one-based: id 1 returns characterSprites[0], while id 0 or an id past the array
    /// length throws IndexOutOfRangeException.
    /// </summary>
    public Sprite GetCharacterSprite(int id)
    {
        return characterSprites[id - 1];
    }

    /// <summary>
    /// Here id is a zero-based index into coins, and each call creates a new instance that the
    /// caller owns.
    /// </summary>
    public GameObject GetCoins(int id)
    {
        return Object.Instantiate(coins[id]);
    }

    public GameObject GetCharacter(int id)
    {
        // Instantiate names the copy after the prefab with "(Clone)" appended, and the name checks
        // here and in ChangeAnimation depend on that.
        GameObject go = Object.Instantiate(characters[id - 1]);
        if (go.name != "CXK(Clone)")
        {
            // changeId stays 0 when no entry has this secondId; if several entries match, the loop
            // keeps the last index, so matches at 2 and 5 give 5.
            int changeId = 0;
            for (int i = 0; i < DataCtrl.Instance.CharacterLists.Count; i++)
            {
                if (DataCtrl.Instance.CharacterLists[i].secondId == id)
                {
                    changeId = i;
                }
            }
            // changeId is an index into CharacterLists, not the prefab id; ChangeAnimation's last
            // branch reads motion_bangding through it.
            ChangeAnimation(go, changeId);
        }
        return go;
    }

    /// <summary>
    /// Tests the name against body-model substrings in a fixed order and returns at the first
    /// match, so if a name contained two of them, the earlier test wins. Most matches set that
    /// model's own bool to true and MoTuo to false; every match except body_mod_38 needs an
    /// Animator on the root object.
    /// </summary>
    public void ChangeAnimation(GameObject go, int id)
    {
        if (go.name.Contains("body_mod_10"))//医生
        {
            go.transform.GetComponent<Animator>().SetBool("MaLiAao", true);
            go.transform.GetComponent<Animator>().SetBool("MoTuo", false);
            return;
        }
        if (go.name.Contains("body_mod_16"))//长猪
        {
            // Moves the object to local y 1 and keeps x and z.
            go.transform.localPosition = new Vector3(go.transform.localPosition.x, 1f, go.transform.localPosition.z);
            go.transform.GetComponent<Animator>().SetBool("LongZhu", true);
            go.transform.GetComponent<Animator>().SetBool("MoTuo", false);
            return;
        }
        if (go.name.Contains("body_mod_11"))//忍者
        {
            go.transform.GetComponent<Animator>().SetBool("RenZhe", true);
            go.transform.GetComponent<Animator>().SetBool("MoTuo", false);
            return;
        }
        if (go.name.Contains("body_mod_32"))//牛头
        {
            go.transform.GetComponent<Animator>().SetBool("NiuTou", true);
            go.transform.GetComponent<Animator>().SetBool("MoTuo", false);
            return;
        }
        // This match sets only MoTuo to true and leaves the other bools unchanged.
        if (go.name.Contains("body_mod_38"))//草莓人 默认
        {
            go.transform.GetComponent<Animator>().SetBool("MoTuo", true);
            return;
        }
        if (go.name.Contains("body_mod_33"))//青蛙
        {
            go.transform.GetComponent<Animator>().SetBool("QingWa", true);
            go.transform.GetComponent<Animator>().SetBool("MoTuo", false);
            return;
        }
        if (go.name.Contains("body_mod_31"))//橘子
        {
            go.transform.GetComponent<Animator>().SetBool("JuXie", true);
            go.transform.GetComponent<Animator>().SetBool("MoTuo", false);
            return;
        }
        if (go.name.Contains("body_mod_05"))//粉恐龙
        {
            go.transform.GetComponent<Animator>().SetBool("PinkKongLong", true);
            go.transform.GetComponent<Animator>().SetBool("MoTuo", false);
            return;
        }
        if (go.name.Contains("body_mod_12"))//魅女
        {
            go.transform.GetComponent<Animator>().SetBool("MeiXi", true);
            go.transform.GetComponent<Animator>().SetBool("MoTuo", false);
            return;
        }
        if (go.name.Contains("body_mod_08"))//杰巴
        {
            go.transform.GetComponent<Animator>().SetBool("JieBa", true);
            go.transform.GetComponent<Animator>().SetBool("MoTuo", false);
            return;
        }
        if (go.name.Contains("body_mod_36"))//傲突男
        {
            go.transform.GetComponent<Animator>().SetBool("AoTuMan", true);
            go.transform.GetComponent<Animator>().SetBool("MoTuo", false);
            return;
        }
        if (go.name.Contains("body_mod_28"))//偏幅侠
        {
            go.transform.GetComponent<Animator>().SetBool("PianFuXia", true);
            go.transform.GetComponent<Animator>().SetBool("MoTuo", false);
            return;
        }
        if (go.name.Contains("body_mod_13"))//神器斯侠
        {
            go.transform.GetComponent<Animator>().SetBool("ShenQiSiXia", true);
            go.transform.GetComponent<Animator>().SetBool("MoTuo", false);
            return;
        }
        if (go.name.Contains("body_mod_04"))//钢铁侠
        {
            go.transform.GetComponent<Animator>().SetBool("GangTieXia", true);
            go.transform.GetComponent<Animator>().SetBool("MoTuo", false);
            return;
        }
        if (go.name.Contains("body_mod_39"))//蜘蛛侠
        {
            // Moves the object to local y 3 and keeps x and z.
            go.transform.localPosition = new Vector3(go.transform.localPosition.x, 3, go.transform.localPosition.z);
            go.transform.GetComponent<Animator>().SetBool("ZhiZhuXia", true);
            go.transform.GetComponent<Animator>().SetBool("MoTuo", false);
            return;
        }
        if (go.name.Contains("body_mod_19"))//步步鸟
        {
            go.transform.GetComponent<Animator>().SetBool("BuOu", true);
            go.transform.GetComponent<Animator>().SetBool("MoTuo", false);
            return;
        }
        if (go.name.Contains("body_mod_40"))//美国队长
        {
            go.transform.GetComponent<Animator>().SetBool("MeiGuoDuiZhang", true);
            go.transform.GetComponent<Animator>().SetBool("MoTuo", false);
            return;
        }
        if (go.name.Contains("body_mod_20"))//南瓜头
        {
            go.transform.GetComponent<Animator>().SetBool("NanGuaTou", true);
            go.transform.GetComponent<Animator>().SetBool("MoTuo", false);
            return;
        }
        if (go.name.Contains("body_mod_26"))//大黄
        {
            go.transform.GetComponent<Animator>().SetBool("DaHuang", true);
            go.transform.GetComponent<Animator>().SetBool("MoTuo", false);
            return;
        }
        if (go.name.Contains("body_mod_06"))//吧嘻嘟
        {
            go.transform.GetComponent<Animator>().SetBool("BaXiDui", true);
            go.transform.GetComponent<Animator>().SetBool("MoTuo", false);
            return;
        }
        if (go.name.Contains("body_mod_07"))//绿灯下
        {
            go.transform.GetComponent<Animator>().SetBool("LvDengXia", true);
            go.transform.GetComponent<Animator>().SetBool("MoTuo", false);
            return;
        }
        if (go.name.Contains("body_mod_17"))//绿局任
        {
            go.transform.GetComponent<Animator>().SetBool("LvJuRen", true);
            go.transform.GetComponent<Animator>().SetBool("MoTuo", false);
            return;
        }
        // Only names with no model match and no "run" reach this line. motion_bangding is
        // one-based, so a value of 2 picks runtimeAnimatorControllers[1].
        if (!go.name.Contains("run")) 
        {
            go.GetComponent<Animator>().runtimeAnimatorController = Instance.runtimeAnimatorControllers[DataCtrl.Instance.CharacterLists[id ].motion_bangding - 1];
        }
    }

    /// <summary>
    /// Uses the currently selected character rather than an id argument: secondId minus one picks
    /// both the prefab and the material. The id picks the one-based motion controller, so id 1 uses
    /// runtimeAnimatorControllers[0].
    /// </summary>
    public GameObject GetMotion(int id)
    {
        GameObject go = Object.Instantiate(characters[DataCtrl.Instance.CharacterLists[DataCtrl.Instance.SelectedCharacter].secondId - 1]);
        // The material goes on the first child's Renderer, so the prefab's child 0 must carry one.
        go.transform.GetChild(0).GetComponent<Renderer>().material = materials[DataCtrl.Instance.CharacterLists[DataCtrl.Instance.SelectedCharacter].secondId - 1];
        go.GetComponent<Animator>().runtimeAnimatorController = runtimeAnimatorControllers[id - 1];
        return go;
    }
}
