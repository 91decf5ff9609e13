/*
 * Runs a character-selection panel. Opening it builds or refreshes one button per entry of the
 * character table, sorted into four scroll views by unlock type, and clicking a button previews
 * that character's model, stats and unlock condition. Two selections are kept apart: currCharacter
 * is the previewed index, while DataCtrl.SelectedCharacter is the committed one, and selectedItem
 * points at the highlighted button. Stone upgrades, ad upgrades, ad unlocks and random unlocks all
 * write through DataCtrl and then call RefreshList to redraw. OnBtnList must run before the other
 * handlers, because it caches the scroll parents and starts the build that sets selectedItem.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class UICharacterList : MonoBehaviour
{
    /// <summary>
    /// Played on both upgrade paths; child 0 of this object must carry a ParticleSystem.
    /// </summary>
    public GameObject particleUpgrade;
    /// <summary>
    /// During one tutorial step, LoadList gives this button a listener that selects character index
    /// 1, and OnBtnCharacter hides it once that step is done.
    /// </summary>
    public Button btnGuideStep;

    [Header("返回 本地化")]
    public Text backLocal;

    [Header("钻石 本地化")]
    public Text stoneLocal;

    [Header("成就 本地化")]
    public Text achiLocal;

    [Header("转盘 本地化")]
    public Text wheelLocal;

    [Header("签到 本地化")]
    public Text signLocal;

    [Header("条件")]
    public GameObject conditionObj;

    [Header("解锁条件")]
    public Text conditionText;

    [Header("prefab")]
    public GameObject item;

    [Header("scrollViewStone")]
    public GameObject scrollViewStone;

    [Header("scrollViewAchi")]
    public GameObject scrollViewAchi;

    [Header("scrollViewWheel")]
    public GameObject scrollViewWheel;

    [Header("scrollViewDaily")]
    public GameObject scrollViewDaily;

    [Header("按钮钻石")]
    public GameObject btnStoneSelected;

    [Header("按钮成就")]
    public GameObject btnAchiSelected;

    [Header("按钮转盘")]
    public GameObject btnWheelSelected;

    [Header("按钮签到")]
    public GameObject btnDailySelected;

    public Button btnUpgrade;
    public Button btnUpgradeAD;

    public Text randomText;
    public Text randomCost;
    public GameObject btnRandom;

    public GameObject btnClose;

    [Header("人物名字")]
    public Text CName;

    [Header("人物品质")]
    public Text CQua;

    [Header("人物技能描述")]
    public Text CDes;

    [Header("品质颜色")]
    public Color[] QuaColors;

    [Header("攻速距离Title")]
    public Text throwFoce;

    [Header("技能Title")]
    public Text fadeTime;

    [Header("攻击速度Title")]
    public Text generation;

    [Header("机动性Title")]
    public Text speed;

    [Header("攻速距离num")]
    public Text throwFoceNum;

    [Header("技能num")]
    public Text skillNum;

    [Header("攻击速度num")]
    public Text generationNum;

    [Header("机动性num")]
    public Text speedNum;

    /// <summary>
    /// Each stat has three fill bars: the plain one for the current level, Next for the next level
    /// and Max for level_max. UpdateDesc divides all of them by DataCtrl's per-stat maximum.
    /// </summary>
    [Header("攻速距离最大")]
    public Image throwFoceImageMax;

    [Header("攻速距离下一級")]
    public Image throwFoceImageNext;

    [Header("攻速距离")]
    public Image throwFoceImage;

    [Header("技能最大")]
    public Image skillImageMax;

    [Header("技能下一級")]
    public Image skillImageNext;

    [Header("技能")]
    public Image skillImage;

    [Header("攻击速度最大")]
    public Image generationImageMax;

    [Header("攻击速度下一級")]
    public Image generationImageNext;

    [Header("攻击速度")]
    public Image generationImage;

    [Header("机动性最大")]
    public Image speedNumImageMax;

    [Header("机动性下一級")]
    public Image speedNumImageNext;

    [Header("机动性")]
    public Image speedNumImage;

    [Header("技能名字")]
    public Text skillNameText;

    public GameObject weapon;
    public Text weaponText;
    /// <summary>
    /// Both ad flows clear this flag before showing an ad, and only the success callback sets it,
    /// so the close callback grants a reward only after a completed view.
    /// </summary>
    private bool isRewarded;

    /// <summary>
    /// Starts at -1 so the first OnBtnType call, with 0 or 1, is never swallowed by its same-id
    /// early return.
    /// </summary>
    private int currType = -1;
    /// <summary>
    /// Index into CharacterLists of the character being previewed. It can differ from
    /// DataCtrl.SelectedCharacter while a locked character is shown.
    /// </summary>
    private int currCharacter = -1;

    /// <summary>
    /// Filled in CharacterLists order, so allItems[i] is the button for CharacterLists[i];
    /// RefreshList and OnBtnRandom index both lists with the same number.
    /// </summary>
    private List<GameObject> allItems = new List<GameObject>();
    private Transform scrollStoneParent;
    private Transform scrollAchiParent;
    private Transform scrollWheelParent;
    private Transform scrollDailyParent;
    /// <summary>
    /// Button whose child 0 highlight is on. OnBtnCharacter turns that highlight off before
    /// anything else, so this must be assigned before the first click.
    /// </summary>
    private GameObject selectedItem;

    public static UICharacterList Instance;

    /// <summary>
    /// Set while a locked character is previewed, since its BGM may have replaced the menu music;
    /// CloseResetBGM consumes it.
    /// </summary>
    private bool resumePreBGM;

    private void Awake()
    {
        // Assigned in Awake so other scripts can reach the panel through Instance before any Start
        // runs.
        Instance = this;
        DOTween.Init();
    }

    private void Start()
    {
        SetLocalizeString();
        initShowUI();
    }

    private void initShowUI()
    {
        skillNameText.gameObject.SetActive(false);
        // The quality label takes the skill-name text's colour, and that text is then hidden.
        CQua.color = skillNameText.color;
    }

    /// <summary>
    /// The random-unlock button appears only on the stone tab. The close button moves to local x
    /// -150 to make room and returns to x 0 otherwise, keeping its y and z.
    /// </summary>
    private void ShowRandom(bool isShow)
    {
        if (isShow)
        {
            btnRandom.SetActive(true);
            var closetrans = btnClose.transform.localPosition;
            closetrans = new Vector3(-150, closetrans.y, closetrans.z);
            btnClose.transform.localPosition = closetrans;
        }
        else
        {
            btnRandom.SetActive(false);
            var closetrans = btnClose.transform.localPosition;
            closetrans = new Vector3(0, closetrans.y, closetrans.z);
            btnClose.transform.localPosition = closetrans;
        }
    }

    /// <summary>
    /// Called only from Start, so these labels are filled once per panel instance.
    /// </summary>
    private void SetLocalizeString()
    {
        backLocal.text = DataCtrl.Instance.LocalizationData.backMenu;
        stoneLocal.text = DataCtrl.Instance.LocalizationData.stone;
        achiLocal.text = DataCtrl.Instance.LocalizationData.Achi;
        wheelLocal.text = DataCtrl.Instance.LocalizationData.MergeGamble;
        signLocal.text = DataCtrl.Instance.LocalizationData.sign;
        randomText.text = DataCtrl.Instance.LocalizationData.randomUnlock;
    }

    /// <summary>
    /// Entry point for opening the panel. It resets the preview to the committed character, records
    /// the current BGM for CloseResetBGM, activates the panel and caches the four content
    /// transforms. The coroutine starts last because Unity cannot start a coroutine on an inactive
    /// GameObject.
    /// </summary>
    public void OnBtnList()
    {
        MergeUtils.Instance.GetMergeBaseObj().GetComponent<MergeBase>().ShowStageParticle(false);

        DataCtrl.Instance.currUIType = UIType.SELECTION;
        currCharacter = DataCtrl.Instance.SelectedCharacter;
        ShowCondition(false);
        AudioCtrl.Instance.RecoredPreBGM();
        GameManager._instance.OpenUI();
        gameObject.SetActive(true);
        scrollStoneParent = scrollViewStone.GetComponent<ScrollRect>().content;
        scrollAchiParent = scrollViewAchi.GetComponent<ScrollRect>().content;
        scrollWheelParent = scrollViewWheel.GetComponent<ScrollRect>().content;
        scrollDailyParent = scrollViewDaily.GetComponent<ScrollRect>().content;
        UserGuideCtrl.Instance.SetUserGuideStep();
        
        
        StartCoroutine(LoadList());
    }

    /// <summary>
    /// Builds the list the first time, and goes on with a build cut short by closing the panel.
    /// Later openings reuse the items and only refresh them.
    /// </summary>
    IEnumerator LoadList()
    {
        if (allItems.Count < DataCtrl.Instance.CharacterLists.Count)
        {
            if (DataCtrl.Instance.UserGuideDone)
            {
                // A finished tutorial opens the second tab, which also runs its new-day check.
                // Otherwise the stone tab opens with the random button.
                OnBtnType(1);
            }
            else
            {
                OnBtnType(0);
            }
            
            // The description is drawn from the committed character before any item exists, so it
            // does not depend on the build finishing.
            UpdateDesc(DataCtrl.Instance.SelectedCharacter, true);
            for (int i = allItems.Count; i < DataCtrl.Instance.CharacterLists.Count; i++)
            {
                // Item prefab child layout as used here: 0 highlight, 1 locked look, 2 portrait, 3
                // ad-unlock button with its count text at child 0, 4 tip badge, 7 trial marker, 8
                // level label. Children 5 and 6 are not touched.
                GameObject go = Instantiate<GameObject>(item);
                var unlockType = DataCtrl.Instance.GetMergeUnlockType(DataCtrl.Instance.CharacterLists[i].unlockedType);
                // DEFAULT and STONE share the stone view. An unlock type outside the four listed
                // leaves the item without a parent.
                if (unlockType == MergeUnlockType.DEFAULT || unlockType == MergeUnlockType.STONE)
                {
                    go.transform.SetParent(scrollStoneParent);
                }
                else if (unlockType == MergeUnlockType.ACHIEVEMENT)
                {
                    go.transform.SetParent(scrollAchiParent);
                }
                else if (unlockType == MergeUnlockType.WHEEL)
                {
                    go.transform.SetParent(scrollWheelParent);
                }
                else if (unlockType == MergeUnlockType.DAILY)
                {
                    go.transform.SetParent(scrollDailyParent);
                }

                go.transform.localPosition = Vector3.zero;
                go.transform.localEulerAngles = Vector3.zero;
                go.transform.localScale = Vector3.one;
                // Copies the loop variable because all iterations of a C# for loop share one
                // variable; without the copy every closure would see the final value of i.
                int tmpInt = i;
                go.GetComponent<Button>().onClick.RemoveAllListeners();
                go.GetComponent<Button>().onClick.AddListener(() =>
                {
                    OnBtnCharacter(go.transform, tmpInt);
                });

                // Only in the tutorial state checked here, and only for index 1, does the guide
                // button also select this character.
                if (i == 1 && !DataCtrl.Instance.UserGuideDone && DataCtrl.Instance.MergeMaxLevel == 2 && DataCtrl.Instance.UserGuideStep == 5)
                {
                    btnGuideStep.onClick.AddListener(() => { OnBtnCharacter(go.transform, tmpInt); });
                }

                go.transform.GetChild(0).gameObject.SetActive(tmpInt == DataCtrl.Instance.SelectedCharacter);
                if (tmpInt == DataCtrl.Instance.SelectedCharacter)
                {
                    selectedItem = go;
                }
                
                bool isInTrial = DataCtrl.Instance.IsCharacterInTrial(DataCtrl.Instance.CharacterLists[tmpInt].secondId);
                // A character in trial counts as unlocked for display, so it shows its portrait
                // instead of the locked look.
                bool btnNewLockOn = DataCtrl.Instance.GetCharacterNewLocked(DataCtrl.Instance.CharacterLists[tmpInt].secondId) && !isInTrial;
                go.transform.GetChild(1).gameObject.SetActive(btnNewLockOn);
                go.transform.GetChild(2).gameObject.SetActive(!btnNewLockOn);
                // secondId is treated as 1-based: secondId 3 uses sprite 2.
                go.transform.GetChild(2).GetComponent<Image>().sprite = UIRewads.Instance.CharSelectSprites[
                    DataCtrl.Instance.CharacterLists[tmpInt].secondId - 1];
                // For ad-unlocked characters the button shows the views still needed: parm 3 with
                // 1 view watched gives "X2". This test ignores trial status, so a locked ad
                // character in trial still shows the button.
                if (DataCtrl.Instance.GetCharacterNewLocked(DataCtrl.Instance.CharacterLists[tmpInt].secondId) &&
                    DataCtrl.Instance.CharacterLists[tmpInt].unlockedType == (int)CharacterActionID.Ads)
                {
                    go.transform.GetChild(3).gameObject.SetActive(true);
                    go.transform.GetChild(3).GetComponent<Button>().onClick.RemoveAllListeners();
                    go.transform.GetChild(3).GetComponent<Button>().onClick.AddListener(() =>
                    {
                        OnBtnVideoAds(go.transform, tmpInt);
                    });
                    go.transform.GetChild(3).GetChild(0).GetComponent<Text>().text = "X" +
                        (DataCtrl.Instance.CharacterLists[tmpInt].parm -
                         DataCtrl.Instance.GetCharacterVideoAds(DataCtrl.Instance.CharacterLists[tmpInt].secondId));
                }
                else
                {
                    go.transform.GetChild(3).gameObject.SetActive(false);
                }

                go.transform.GetChild(4).gameObject.SetActive(
                    DataCtrl.Instance.GetCharacterTips(DataCtrl.Instance.CharacterLists[tmpInt].secondId));
                go.transform.GetChild(7).gameObject.SetActive(isInTrial);
                // The level label is always hidden here; its text is still filled for unlocked
                // characters.
                go.transform.GetChild(8).gameObject.SetActive(false);
                if (!btnNewLockOn)
                {
                    go.transform.GetChild(8).GetChild(0).GetComponent<Text>().text =
                        (DataCtrl.Instance.GetCharacterLvUp(DataCtrl.Instance.CharacterLists[tmpInt].secondId))
                        .ToString();
                }

                allItems.Add(go);

                // Yields after the 3rd, 6th, 9th… item (i = 2, 5, 8…), spreading instantiation
                // over frames. With 7 items, the 7th and the cost label land in the frame after
                // the second yield.
                if ((i + 1) % 3 == 0)
                {
                    yield return null;
                }
            }

            // Set only when the loop finishes; a build cut short by closing the panel fills this
            // on a later opening.
            randomCost.text = DataCtrl.Instance.CharacterRandCost.ToString();
        }
        else
        {
            RefreshList();
        }
    }

    /// <summary>
    /// Switches among the four tabs by toggling each scroll view and its selected-state button.
    /// Repeating the current id returns before the sound plays. An id outside 0–3 still updates
    /// currType and plays the sound, but changes no view.
    /// </summary>
    public void OnBtnType(int id)
    {
        if (id == currType)
            return;

        currType = id;
        AudioCtrl.Instance.PlaySfx(AudioSFXType.SELECT);
        if (currType == 0)
        {
            scrollViewStone.SetActive(true);
            scrollViewAchi.SetActive(false);
            scrollViewWheel.SetActive(false);
            scrollViewDaily.SetActive(false);
            btnStoneSelected.SetActive(true);
            btnAchiSelected.SetActive(false);
            btnWheelSelected.SetActive(false);
            btnDailySelected.SetActive(false);
            ShowRandom(true);
        }
        else if (currType == 1)
        {
            // Only this tab checks for a new day; when it finds one, it resets the daily data and
            // refreshes the red-dot tips.
            if (DataCtrl.Instance.IsNewDay())
            {
                DataCtrl.Instance.ResetDay();
                RedDotTips.Instance.RefreshSelectionTips();
            }
            
            scrollViewStone.SetActive(false);
            scrollViewAchi.SetActive(true);
            scrollViewWheel.SetActive(false);
            scrollViewDaily.SetActive(false);
            btnStoneSelected.SetActive(false);
            btnAchiSelected.SetActive(true);
            btnWheelSelected.SetActive(false);
            btnDailySelected.SetActive(false);
            ShowRandom(false);
        }
        else if (currType == 2)
        {
            scrollViewStone.SetActive(false);
            scrollViewAchi.SetActive(false);
            scrollViewWheel.SetActive(true);
            scrollViewDaily.SetActive(false);
            btnStoneSelected.SetActive(false);
            btnAchiSelected.SetActive(false);
            btnWheelSelected.SetActive(true);
            btnDailySelected.SetActive(false);
            ShowRandom(false);
        }
        else if (currType == 3)
        {
            scrollViewStone.SetActive(false);
            scrollViewAchi.SetActive(false);
            scrollViewWheel.SetActive(false);
            scrollViewDaily.SetActive(true);
            btnStoneSelected.SetActive(false);
            btnAchiSelected.SetActive(false);
            btnWheelSelected.SetActive(false);
            btnDailySelected.SetActive(true);
            ShowRandom(false);
        }
    }

    /// <summary>
    /// Redraws every existing item from current DataCtrl state, using the same rules as the build
    /// in LoadList, then resets the description to the committed character, replacing any locked
    /// preview. Listeners are not re-added, since each item keeps the ones set when it was built.
    /// Runs the loop up to allItems.Count, so a partly built list redraws only the items it has.
    /// </summary>
    private void RefreshList()
    {
        for (int i = 0; i < allItems.Count; i++)
        {
            Transform tf = allItems[i].transform;
            tf.transform.GetChild(0).gameObject.SetActive(i == DataCtrl.Instance.SelectedCharacter);
            
            bool isInTrial = DataCtrl.Instance.IsCharacterInTrial(DataCtrl.Instance.CharacterLists[i].secondId);
            bool btnNewLockOn = DataCtrl.Instance.GetCharacterNewLocked(DataCtrl.Instance.CharacterLists[i].secondId) && !isInTrial;
            tf.transform.GetChild(1).gameObject.SetActive(btnNewLockOn);
            tf.transform.GetChild(2).gameObject.SetActive(!btnNewLockOn);
            tf.transform.GetChild(2).GetComponent<Image>().sprite =
                UIRewads.Instance.CharSelectSprites[DataCtrl.Instance.CharacterLists[i].secondId - 1];
            if (DataCtrl.Instance.GetCharacterNewLocked(DataCtrl.Instance.CharacterLists[i].secondId) &&
                DataCtrl.Instance.CharacterLists[i].unlockedType == (int)CharacterActionID.Ads)
            {
                tf.transform.GetChild(3).gameObject.SetActive(true);
                tf.transform.GetChild(3).GetChild(0).GetComponent<Text>().text = "X" +
                    (DataCtrl.Instance.CharacterLists[i].parm -
                     DataCtrl.Instance.GetCharacterVideoAds(DataCtrl.Instance.CharacterLists[i].secondId));
            }
            else
            {
                tf.transform.GetChild(3).gameObject.SetActive(false);
            }

            tf.transform.GetChild(4).gameObject.SetActive(
                DataCtrl.Instance.GetCharacterTips(DataCtrl.Instance.CharacterLists[i].secondId));

            tf.transform.GetChild(7).gameObject.SetActive(isInTrial);
            tf.transform.GetChild(8).gameObject.SetActive(false);
            if (!btnNewLockOn)
            {
                tf.transform.GetChild(8).GetChild(0).GetComponent<Text>().text =
                    (DataCtrl.Instance.GetCharacterLvUp(DataCtrl.Instance.CharacterLists[i].secondId)).ToString();
            }
        }
        
        randomCost.text = DataCtrl.Instance.CharacterRandCost.ToString();
        UpdateDesc(DataCtrl.Instance.SelectedCharacter, true);
    }

    /// <summary>
    /// UseSkin returns an int that is forwarded to TTManager.ChangeSkin as the level value.
    /// </summary>
    public void AddChangeSkinEvent(int skinID)
    {
        int lvup = DataCtrl.Instance.UseSkin(skinID);
        TTManager.Instance.ChangeSkin(skinID, lvup);
    }

    /// <summary>
    /// Both upgrade buttons show only when the previewed character is below level_max, not locked
    /// and not in trial. The price is lvup_price + (level + 1) × 10; a base of 50 at level 2 gives
    /// 50 + 30 = 80, shown as "X80".
    /// </summary>
    private void ShowUpgradeBtn()
    {
        var isInTrial = DataCtrl.Instance.IsCharacterInTrial(DataCtrl.Instance.CharacterLists[currCharacter].secondId);
        var isNewLock = DataCtrl.Instance.GetCharacterNewLocked(DataCtrl.Instance.CharacterLists[currCharacter].secondId);
        bool isShow = DataCtrl.Instance.GetCharacterLvUp(DataCtrl.Instance.CharacterLists[currCharacter].secondId) < DataCtrl.Instance.CharacterLists[currCharacter].level_max && !isNewLock && !isInTrial;
        btnUpgrade.gameObject.SetActive(isShow);
        btnUpgradeAD.gameObject.SetActive(isShow);

        var tmpInt = DataCtrl.Instance.GetCharacterLvUp(DataCtrl.Instance.CharacterLists[currCharacter].secondId) + 1;
        int cost = DataCtrl.Instance.CharacterLists[DataCtrl.Instance.SelectedCharacter].lvup_price + tmpInt * 10;
        btnUpgrade.transform.GetChild(1).GetChild(0).GetComponent<Text>().text = "X" + cost;
        btnUpgradeAD.transform.GetChild(1).GetChild(0).GetComponent<Text>().text = DataCtrl.Instance.LocalizationData.UpGradeAD;
    }

    /// <summary>
    /// Clears the old highlight, plays the character's BGM and marks its tip as seen. A locked,
    /// non-trial character is then only previewed: the condition text appears, its model has every
    /// material slot replaced by the not-unlocked material, its name is hidden and
    /// SelectedCharacter stays unchanged. Otherwise the skin is applied, the materials are
    /// restored, and both the highlight and DataCtrl.SelectedCharacter move to this item.
    /// </summary>
    public void OnBtnCharacter(Transform charItem, int id)
    {
        selectedItem.transform.GetChild(0).gameObject.SetActive(false);
        currCharacter = id;
        if (DataCtrl.Instance.CharacterLists[currCharacter].bgm != -1)
        {
            // A bgm value of -1 means no music change; any other value is shifted by 9 to index
            // AudioBGMType.
            AudioCtrl.Instance.PlayBgm((AudioBGMType) (DataCtrl.Instance.CharacterLists[currCharacter].bgm + 9));
        }

        Transform tf = charItem;
        // Unity's bool conversion also treats a destroyed Transform as false, in which case only
        // the tutorial check below runs.
        if (tf)
        {
            // The badge counts only if it is visible; hiding it and calling SetCharacterSelectDone
            // marks the tip as handled.
            if (tf.transform.GetChild(4).gameObject.activeInHierarchy)
            {
                tf.transform.GetChild(4).gameObject.SetActive(false);
                DataCtrl.Instance.SetCharacterSelectDone(DataCtrl.Instance.CharacterLists[currCharacter].secondId);
                RedDotTips.Instance.RefreshSelectionTips();
            }

            var isInTrial = DataCtrl.Instance.IsCharacterInTrial(DataCtrl.Instance.CharacterLists[currCharacter].secondId);
            if (DataCtrl.Instance.GetCharacterNewLocked(DataCtrl.Instance.CharacterLists[currCharacter].secondId) && !isInTrial)
            {
                ShowCondition(true, DataCtrl.Instance.GetUnlockDesc(currCharacter));
                UtilsCtrl.Instance.ShowMenuMod(currCharacter);
                // Unity's materials getter returns an array, so the edited array has to be
                // assigned back to the renderer before the change appears.
                int count = UtilsCtrl.Instance
                    .charObject[DataCtrl.Instance.CharacterLists[currCharacter].secondId - 1].transform.GetChild(0)
                    .GetComponent<SkinnedMeshRenderer>().materials.Length;
                Material[] tempMaters =
                    UtilsCtrl.Instance.charObject[DataCtrl.Instance.CharacterLists[currCharacter].secondId - 1]
                        .transform.GetChild(0).GetComponent<SkinnedMeshRenderer>().materials;
                for (int i = 0; i < count; i++)
                {
                    tempMaters[i] = UIRewads.Instance.NotUnlockModleMaterial;
                }

                UtilsCtrl.Instance.charObject[DataCtrl.Instance.CharacterLists[currCharacter].secondId - 1].transform
                    .GetChild(0).GetComponent<SkinnedMeshRenderer>().materials = tempMaters;
                UpdateDesc(currCharacter, false);
                resumePreBGM = true;
            }
            else
            {
                if (isInTrial)
                {
                    ShowCondition(true, DataCtrl.Instance.GetUnlockDesc(currCharacter));
                }
                else
                {
                    ShowCondition(false);
                }
                
                AddChangeSkinEvent(id);
                // A model whose first child is named "CXK" receives a whole material set. Every
                // other model gets all its slots filled with one material indexed by secondId - 1.
                if (UtilsCtrl.Instance.charObject[DataCtrl.Instance.CharacterLists[currCharacter].secondId - 1].transform
                        .GetChild(0).name != "CXK")
                {
                    int count = UtilsCtrl.Instance
                        .charObject[DataCtrl.Instance.CharacterLists[currCharacter].secondId - 1].transform.GetChild(0)
                        .GetComponent<SkinnedMeshRenderer>().materials.Length;
                    Material[] tempMaters =
                        UtilsCtrl.Instance.charObject[DataCtrl.Instance.CharacterLists[currCharacter].secondId - 1]
                            .transform.GetChild(0).GetComponent<SkinnedMeshRenderer>().materials;
                    for (int i = 0; i < count; i++)
                    {
                        tempMaters[i] = UIRewads.Instance.materials[
                            DataCtrl.Instance.CharacterLists[currCharacter].secondId - 1];
                    }

                    UtilsCtrl.Instance.charObject[DataCtrl.Instance.CharacterLists[currCharacter].secondId - 1]
                        .transform
                        .GetChild(0).GetComponent<SkinnedMeshRenderer>().materials = tempMaters;
                }
                else
                {
                    UtilsCtrl.Instance.charObject[DataCtrl.Instance.CharacterLists[currCharacter].secondId - 1]
                        .transform.GetChild(0).GetComponent<SkinnedMeshRenderer>().materials =
                        UIRewads.Instance.cxkMaterials;
                }

                tf.transform.GetChild(0).gameObject.SetActive(true);
                DataCtrl.Instance.SelectedCharacter = currCharacter;
                selectedItem = tf.gameObject;
                // A trial character is committed as SelectedCharacter but skips
                // ChangeSelectedCharacter; it records TrialCharId and shows the model instead.
                if (!isInTrial)
                {
                    UtilsCtrl.Instance.ChangeSelectedCharacter(currCharacter);
                }
                else
                {
                    DataCtrl.Instance.TrialCharId = DataCtrl.Instance.CharacterLists[currCharacter].secondId;
                    UtilsCtrl.Instance.ShowMenuMod(DataCtrl.Instance.SelectedCharacter);
                }
                UpdateDesc(currCharacter, true);
                resumePreBGM = false;
            }
        }

        // Same tutorial condition as in LoadList; selecting index 1 then hides the guide button
        // and advances the guide.
        if (id == 1 && !DataCtrl.Instance.UserGuideDone && DataCtrl.Instance.MergeMaxLevel == 2 &&
            DataCtrl.Instance.UserGuideStep == 5)
        {
            btnGuideStep.gameObject.SetActive(false);
            UserGuideCtrl.Instance.SetUserGuideStep();
        }
    }

    /// <summary>
    /// Shows a rewarded ad to unlock character id. The close callback clears IsPlayingAD and calls
    /// ManualVideoAds only if the success callback set isRewarded, while the show callback sets
    /// IsPlayingAD. The close report through TTManager is sent whether or not a reward was earned.
    /// </summary>
    public void OnBtnVideoAds(Transform tf, int id)
    {
        TTManager.Instance.TTEventAdRequest(UIManager._instance.LevelNum, "激励视频", "看视频购买", "人物商店",
            UIManager._instance.LevelNum);
        isRewarded = false;
        ADManager.Instance.ShowRewardAd(() =>
            {
                // 看视频成功
                isRewarded = true;
            },
            null,
            () =>
            {
                TTManager.Instance.TTEventAdSend(UIManager._instance.LevelNum, "激励视频", "看视频购买", "人物商店",
                    UIManager._instance.LevelNum);
                ADManager.Instance.IsPlayingAD = false;
                if (isRewarded)
                {
                    ManualVideoAds(tf, id);
                }
            }, null,
            () =>
            {
                TTManager.Instance.TTEventADShow(UIManager._instance.LevelNum, "激励视频", "看视频购买", "人物商店",
                    UIManager._instance.LevelNum);
                ADManager.Instance.IsPlayingAD = true;
            },
            null, 0, null, null, ADID.BuyCharacter);
    }

    /// <summary>
    /// Counts one view. When parm minus the views reaches 0 or less, it queues a character drop:
    /// with parm 3, the third view gives 3 - 3 = 0. It then redraws and re-selects the item, so
    /// OnBtnCharacter runs with whatever lock state DataCtrl now reports.
    /// </summary>
    private void ManualVideoAds(Transform tf, int id)
    {
        DataCtrl.Instance.SetCharacterVideoAds(DataCtrl.Instance.CharacterLists[id].secondId);

        if (DataCtrl.Instance.CharacterLists[id].parm - DataCtrl.Instance.GetCharacterVideoAds(DataCtrl.Instance.CharacterLists[id].secondId) <= 0)
        {
            DropData drop = new DropData();
            drop.dropType = DropType.CHARACTER;
            drop.id = id;
            drop.secondId = DataCtrl.Instance.CharacterLists[id].secondId;
            drop.amount = 1;
            drop.CallBack = null;

            drop.DropPosition = "解锁新角色-视频广告购买";
            List<DropData> temp = new List<DropData>();
            temp.Add(drop);
            var datalist = temp;
            UtilsCtrl.Instance.ShowDrop(datalist, false);
        }

        RefreshList();
        OnBtnCharacter(tf, id);
    }

    /// <summary>
    /// Fills the name, description and skill line, then computes each stat at the current level, at
    /// curr_lvup and at level_max. The numbers go into the labels and the bars are tweened toward
    /// value / stat maximum. When isUnlock is false, the name is replaced by "???".
    /// </summary>
    private void UpdateDesc(int id, bool isUnlock)
    {
        string name = "???";
        string desc = "????????";

        if (name != "?")
        {
            name = GetName(id);
            GetRank(id);
            desc = GetDesc(id);
        }

        if (!isUnlock)
        {
            name = "???";
        }

        CQua.text = DataCtrl.Instance.LocalizationData.BulletSkill + ": " +
                    UtilsCtrl.Instance.GetSkillName(DataCtrl.Instance.CharacterLists[id].skillId);
        CommonEndManager._instance.ShowManSkill();
        CName.text = name;
        CDes.text = desc;

        // Throw force is (base + per-level extra × level) × fade time; base 10, extra 0.5, level 4
        // and fade time 2 give (10 + 2) × 2 = 24, shown as "24.00".
        float tmp_throwFoce = (DataCtrl.Instance.CharacterLists[id].bullet_throwforce +
                               DataCtrl.Instance.CharacterLists[id].bullet_force_ex *
                               DataCtrl.Instance.GetCharacterLvUp(DataCtrl.Instance.CharacterLists[id].secondId)) *
                              DataCtrl.Instance.CharacterLists[id].Bullet_fadetime;
        // The skill value falls with level: chargerate 5, extra 0.2 and level 4 give 5 - 0.8 =
        // 4.2.
        float tmp_skill = DataCtrl.Instance.CharacterLists[id].chargerate -
                          DataCtrl.Instance.CharacterLists[id].chargerate_ex *
                          DataCtrl.Instance.GetCharacterLvUp(DataCtrl.Instance.CharacterLists[id].secondId);
        float tmp_generation = DataCtrl.Instance.CharacterLists[id].Bullet_generation;
        float tmp_speed = DataCtrl.Instance.CharacterLists[id].move_speed +
                          DataCtrl.Instance.CharacterLists[id].move_speed_ex *
                          DataCtrl.Instance.GetCharacterLvUp(DataCtrl.Instance.CharacterLists[id].secondId);

        // The level used for every "next" value comes from GetNextCharacterLvUp with the entry's
        // lvuprate and level_max.
        int curr_lvup = DataCtrl.Instance.GetNextCharacterLvUp(DataCtrl.Instance.CharacterLists[DataCtrl.Instance.SelectedCharacter].secondId,
            DataCtrl.Instance.CharacterLists[DataCtrl.Instance.SelectedCharacter].lvuprate,
            DataCtrl.Instance.CharacterLists[DataCtrl.Instance.SelectedCharacter].level_max);
        float tmp_throwFoce_next = (DataCtrl.Instance.CharacterLists[id].bullet_throwforce +
                                    DataCtrl.Instance.CharacterLists[id].bullet_force_ex * curr_lvup) *
                                   DataCtrl.Instance.CharacterLists[id].Bullet_fadetime;
        float tmp_throwFoce_max = (DataCtrl.Instance.CharacterLists[id].bullet_throwforce +
                                   DataCtrl.Instance.CharacterLists[id].bullet_force_ex *
                                   DataCtrl.Instance.CharacterLists[id].level_max) *
                                  DataCtrl.Instance.CharacterLists[id].Bullet_fadetime;

        float tmp_skill_next = DataCtrl.Instance.CharacterLists[id].chargerate -
                               DataCtrl.Instance.CharacterLists[id].chargerate_ex * curr_lvup;
        float tmp_skill_max = DataCtrl.Instance.CharacterLists[id].chargerate -
                              DataCtrl.Instance.CharacterLists[id].chargerate_ex *
                              DataCtrl.Instance.CharacterLists[id].level_max;

        float tmp_generation_max = DataCtrl.Instance.CharacterLists[id].Bullet_generation;
        float tmp_generation_next = DataCtrl.Instance.CharacterLists[id].Bullet_generation;

        float tmp_speed_next = DataCtrl.Instance.CharacterLists[id].move_speed +
                               DataCtrl.Instance.CharacterLists[id].move_speed_ex * curr_lvup;
        float tmp_speed_max = DataCtrl.Instance.CharacterLists[id].move_speed +
                              DataCtrl.Instance.CharacterLists[id].move_speed_ex *
                              DataCtrl.Instance.CharacterLists[id].level_max;

        throwFoceNum.text = tmp_throwFoce.ToString("f2");
        skillNum.text = tmp_skill.ToString("f2");
        // Generation does not scale with level. Only its label is multiplied by 100; the bars use
        // the raw value.
        generationNum.text = (tmp_generation * 100).ToString("f2");
        speedNum.text = tmp_speed.ToString("f2");

        throwFoce.text = DataCtrl.Instance.LocalizationData.BulletThrowFoce;
        fadeTime.text = DataCtrl.Instance.LocalizationData.BulletSkill;
        generation.text = DataCtrl.Instance.LocalizationData.BulletGeneration;
        speed.text = DataCtrl.Instance.LocalizationData.BulletMoveSpeed;

        // Each DOTween fill tween runs for 0.5 s. Unity's Image clamps fillAmount to the range
        // 0–1, so a ratio above the maximum shows as a full bar.
        throwFoceImage.DOFillAmount(tmp_throwFoce / DataCtrl.Instance.ThrowForceMax, 0.5f);
        skillImage.DOFillAmount(tmp_skill / DataCtrl.Instance.SkillMax, 0.5f);
        generationImage.DOFillAmount(tmp_generation / DataCtrl.Instance.GenerationMax, 0.5f);
        speedNumImage.DOFillAmount(tmp_speed / DataCtrl.Instance.SpeedMax, 0.5f);

        throwFoceImageNext.DOFillAmount(tmp_throwFoce_next / DataCtrl.Instance.ThrowForceMax, 0.5f);
        skillImageNext.DOFillAmount(tmp_skill_next / DataCtrl.Instance.SkillMax, 0.5f);
        generationImageNext.DOFillAmount(tmp_generation_next / DataCtrl.Instance.GenerationMax, 0.5f);
        speedNumImageNext.DOFillAmount(tmp_speed_next / DataCtrl.Instance.SpeedMax, 0.5f);

        throwFoceImageMax.DOFillAmount(tmp_throwFoce_max / DataCtrl.Instance.ThrowForceMax, 0.5f);
        skillImageMax.DOFillAmount(tmp_skill_max / DataCtrl.Instance.SkillMax, 0.5f);
        generationImageMax.DOFillAmount(tmp_generation_max / DataCtrl.Instance.GenerationMax, 0.5f);
        speedNumImageMax.DOFillAmount(tmp_speed_max / DataCtrl.Instance.SpeedMax, 0.5f);
        // Called last so the upgrade buttons reflect the same level state the stats were drawn
        // from.
        ShowUpgradeBtn();
    }

    /// <summary>
    /// English by default; only SystemLanguage.ChineseSimplified switches to the Chinese field, so
    /// every other language gets English. GetDesc and GetRank follow the same rule.
    /// </summary>
    private string GetName(int id)
    {
        string name = DataCtrl.Instance.CharacterLists[id].nameEn;
        if (DataCtrl.Instance.currentLanguage == SystemLanguage.ChineseSimplified)
        {
            name = DataCtrl.Instance.CharacterLists[id].nameCn;
        }

        return name;
    }

    private string GetDesc(int id)
    {
        string desc = DataCtrl.Instance.CharacterLists[id].descEn;
        if (DataCtrl.Instance.currentLanguage == SystemLanguage.ChineseSimplified)
        {
            desc = DataCtrl.Instance.CharacterLists[id].descCn;
        }

        return desc;
    }

    private string GetRank(int id)
    {
        string rank = DataCtrl.Instance.CharacterLists[id].rankEn;
        if (DataCtrl.Instance.currentLanguage == SystemLanguage.ChineseSimplified)
        {
            rank = DataCtrl.Instance.CharacterLists[id].rankCn;
        }

        return rank;
    }

    public void HideWeapon()
    {
    }

    public void ShowWeapon()
    {
    }

    /// <summary>
    /// Text is written only when showing, so hiding leaves the previous condition text in place.
    /// </summary>
    private void ShowCondition(bool isShow, string text = "")
    {
        conditionObj.SetActive(isShow);
        if (isShow)
        {
            conditionText.text = text;
        }
    }

    /// <summary>
    /// Uses the same price formula as ShowUpgradeBtn. When stones are short it plays a sound, shows
    /// a message and changes nothing. Otherwise the stones are deducted before the level is raised
    /// for the committed character with the flag false; the ad path passes true. RefreshList then
    /// redraws the stats.
    /// </summary>
    public void OnBtnUpgrade()
    {
        var tmpInt = DataCtrl.Instance.GetCharacterLvUp(DataCtrl.Instance.CharacterLists[currCharacter].secondId) + 1;
        int cost = DataCtrl.Instance.CharacterLists[DataCtrl.Instance.SelectedCharacter].lvup_price + tmpInt * 10;
        if (cost > DataCtrl.Instance.StonesAmount)
        {
            AudioCtrl.Instance.PlaySfx(AudioSFXType.CRASHRIGIBODY);
            Msg.Instance.ShowMsg(DataCtrl.Instance.LocalizationData.stonesNotEnough, false);
            return;
        }

        AudioCtrl.Instance.PlaySfx(AudioSFXType.UPGRADE);
        particleUpgrade.transform.GetChild(0).GetComponent<ParticleSystem>().Play();
        TTManager.Instance.TTEventCostCoins(UIManager._instance.LevelNum, "钻石", "商店界面升级角色", cost, DataCtrl.Instance.StonesAmount);
        UtilsCtrl.Instance.AddStones(-cost, true, true);
        DataCtrl.Instance.SetCharacterLvUp(DataCtrl.Instance.CharacterLists[DataCtrl.Instance.SelectedCharacter].secondId,
            DataCtrl.Instance.CharacterLists[DataCtrl.Instance.SelectedCharacter].lvuprate,
            DataCtrl.Instance.CharacterLists[DataCtrl.Instance.SelectedCharacter].level_max, false);
        RefreshList();
    }

    /// <summary>
    /// Costs no stones. The level is raised, with the flag true, only after a completed view, and
    /// unlike OnBtnVideoAds the close report is sent only on a reward.
    /// </summary>
    public void OnBtnUpgradeAD()
    {
        AudioCtrl.Instance.PlaySfx(AudioSFXType.OnClickBtnVidio);
        isRewarded = false;
        TTManager.Instance.TTEventAdRequest(UIManager._instance.LevelNum, "激励视频", "人物升级", "人物商店", UIManager._instance.LevelNum);
        ADManager.Instance.ShowRewardAd(() =>
            {
                // 看视频成功
                isRewarded = true;
            },
            null,
            () =>
            {
                ADManager.Instance.IsPlayingAD = false;
                if (!isRewarded) return;
                TTManager.Instance.TTEventAdSend(UIManager._instance.LevelNum, "激励视频", "人物升级", "人物商店", UIManager._instance.LevelNum);
                
                AudioCtrl.Instance.PlaySfx(AudioSFXType.UPGRADE);
                particleUpgrade.transform.GetChild(0).GetComponent<ParticleSystem>().Play();
                DataCtrl.Instance.SetCharacterLvUp(DataCtrl.Instance.CharacterLists[DataCtrl.Instance.SelectedCharacter].secondId,
                    DataCtrl.Instance.CharacterLists[DataCtrl.Instance.SelectedCharacter].lvuprate,
                    DataCtrl.Instance.CharacterLists[DataCtrl.Instance.SelectedCharacter].level_max, true);
                RefreshList();
            }, null,
            () =>
            {
                TTManager.Instance.TTEventADShow(UIManager._instance.LevelNum, "激励视频", "人物升级", "人物商店", UIManager._instance.LevelNum);
                ADManager.Instance.IsPlayingAD = true;
            }, null, 0,
            null,null,ADID.UpgradeCharacter);
    }

    /// <summary>
    /// If the preview differs from the committed character, the model is switched back first.
    /// Deactivating the panel stops a running LoadList, which is why LoadList resumes on the next
    /// opening.
    /// </summary>
    public void OnBtnClose()
    {
        if (currCharacter != DataCtrl.Instance.SelectedCharacter)
        {
            UtilsCtrl.Instance.ChangeSelectedCharacter(DataCtrl.Instance.SelectedCharacter);
        }

        CloseResetBGM();
        GameManager._instance.CloseUI();
        gameObject.SetActive(false);
        MergeUtils.Instance.GetMergeBaseObj().GetComponent<MergeBase>().ShowStageParticle(true);
        UserGuideCtrl.Instance.SetUserGuideStep();
    }

    /// <summary>
    /// Buys a random locked character for stones. A random id of 0 or less means none is left, and
    /// nothing is charged. The price doubles only while the purchase count is 0 or less: at count 0
    /// and cost 100, the player pays 100, the cost becomes 200 and the count becomes 1; later buys
    /// keep 200. The count is written to local user data.
    /// </summary>
    public void OnBtnRandom()
    {
        if (DataCtrl.Instance.StonesAmount < DataCtrl.Instance.CharacterRandCost)
        {
            AudioCtrl.Instance.PlaySfx(AudioSFXType.SELECT);
            Msg.Instance.ShowMsg(DataCtrl.Instance.LocalizationData.stonesNotEnough, false);
            return;
        }

        int character = DataCtrl.Instance.GetCharacterRandomId();
        if (character <= 0)
        {
            Msg.Instance.ShowMsg(DataCtrl.Instance.LocalizationData.noMoreCharacters, false);
            return;
        }
        int id = DataCtrl.Instance.GetCharacterID(character);
        
        AudioCtrl.Instance.PlaySfx(AudioSFXType.MergeBuy);
        UtilsCtrl.Instance.AddStones(-DataCtrl.Instance.CharacterRandCost, true, true);
        DropData drop = new DropData();
        drop.dropType = DropType.CHARACTER;
        drop.id = id;
        drop.secondId = character;
        drop.amount = 1;
        drop.CallBack = null;

        drop.DropPosition = "解锁新角色-钻石随机购买";
        List<DropData> temp = new List<DropData>();
        temp.Add(drop);
        var datalist = temp;
        UtilsCtrl.Instance.ShowDrop(datalist, false);

        if (DataCtrl.Instance.CharacterDiscountBuyTimes <= 0)
            DataCtrl.Instance.CharacterRandCost *= 2;
        DataCtrl.Instance.CharacterDiscountBuyTimes++;
        DataCtrl.Instance.WriteUserLocalIntData(DataObject.CHARACTERDISCOUNTBUYTIMES,
            DataCtrl.Instance.CharacterDiscountBuyTimes);

        RedDotTips.Instance.RefreshSelectionTips();
        // Selects the new character through allItems[id], which needs that item to exist already,
        // and then redraws every item.
        OnBtnCharacter(allItems[id].transform, id);
        RefreshList();
    }

    /// <summary>
    /// Clears the flag before resuming, so each locked preview leads to at most one ResumePreBgm.
    /// </summary>
    private void CloseResetBGM()
    {
        if (resumePreBGM)
        {
            resumePreBGM = false;
            AudioCtrl.Instance.ResumePreBgm();
        }
    }
}
