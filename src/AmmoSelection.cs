/*
 * Runs the ammo-selection panel. OnBtnList opens it and starts LoadList, which builds or refreshes
 * one button per AmmoLists entry, each with lock, check and new-tip children. Clicking an item
 * calls OnBtnAmmo: a locked ammo is only previewed with an unlock hint, while an unlocked one
 * becomes the selection, has its secondId saved and has its model shown through AmmoMod.
 * ShowSelectedItem fills the title, description and AmmoAttr panel. Opening, closing and clicking
 * item 1 during guide step 8 each advance the user guide.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class AmmoSelection : MonoBehaviour {
	public Text titleText;
	public Text tipsText;
	public Text unlockText;
	public Text lvText;
	public Text descText;

	public GameObject ammoItem;
	public Transform ammoScrollParent;
	public GameObject ammoAttrObj;

    public Button btnGuideStep;

	/// <summary>
	/// List index of the item last clicked, which can be a locked one being previewed.
	/// DataCtrl.Instance.SelectedAmmo holds the ammo actually in use.
	/// </summary>
	private int currAmmo;

	
	// Use this for initialization
	void Start () {
		SetLocalizeString();
		// The unlock hint starts hidden and is shown only by clicking a locked item.
		unlockText.gameObject.SetActive(false);
	}

	void SetLocalizeString()
	{
		titleText.text = DataCtrl.Instance.LocalizationData.ammoSelection;
		unlockText.text = DataCtrl.Instance.LocalizationData.ammoUnlock;
	}



    public void OnBtnList()
    {
        //美术要求
        MergeUtils.Instance.GetMergeBaseObj().GetComponent<MergeBase>().ShowStageParticle(false);
        DataCtrl.Instance.currUIType = UIType.SELECTION;
        // The preview is reset to the saved selection each time the panel opens.
        currAmmo = DataCtrl.Instance.SelectedAmmo;
        gameObject.SetActive(true);

        UserGuideCtrl.Instance.SetUserGuideStep();

        // The object is activated before this call because Unity cannot start a coroutine on an
        // inactive GameObject.
        StartCoroutine(LoadList());
	}



    /// <summary>
    /// The items are built once; a build cut short by closing the panel goes on at the next
    /// opening. Later openings only refresh them, which assumes AmmoLists keeps its size.
    /// </summary>
    IEnumerator LoadList()
    {
        if (ammoScrollParent.childCount < DataCtrl.Instance.AmmoLists.Count)
        {
            for (int i = ammoScrollParent.childCount; i < DataCtrl.Instance.AmmoLists.Count; i++)
            {
                var go = GameObject.Instantiate(ammoItem);
                go.transform.SetParent(ammoScrollParent);
                go.transform.localPosition = Vector3.zero;
                go.transform.localEulerAngles = Vector3.zero;
                go.transform.localScale = Vector3.one;

                // The loop variable is copied so that each listener keeps its own index, not the
                // value the shared loop variable has when the click happens.
                int tmpInt = i;
                go.GetComponent<Button>().onClick.RemoveAllListeners();
                go.GetComponent<Button>().onClick.AddListener(() => { OnBtnAmmo(go.transform, tmpInt); });

                // Item 1 is also wired to the guide's button, but only when the guide is at step 8
                // with MergeMaxLevel 2, and only while this item is being created.
                if (i == 1)
                {
                    if(!DataCtrl.Instance.UserGuideDone && DataCtrl.Instance.MergeMaxLevel == 2 && DataCtrl.Instance.UserGuideStep == 8)
                    {
                        btnGuideStep.onClick.AddListener(() => { OnBtnAmmo(go.transform, tmpInt); });

                    }
                }
                // The item prefab's child order is relied on here and in RefreshList and
                // OnBtnAmmo: 0 is the lock, 1 the check mark, 2 the new-tip badge.
                bool b = DataCtrl.Instance.GetAmmoLocked(DataCtrl.Instance.AmmoLists[tmpInt].secondId);
                //lock
                go.transform.GetChild(0).gameObject.SetActive(b);
                //check
                go.transform.GetChild(1).gameObject.SetActive((tmpInt) == DataCtrl.Instance.SelectedAmmo);

                //icon
                go.GetComponent<Image>().sprite = UIRewads.Instance.ammoSprites[DataCtrl.Instance.AmmoLists[tmpInt].secondId - 1];
                // Locked icons are tinted black, and unlocked ones keep their own colours.
                go.GetComponent<Image>().color = b ? Color.black : Color.white  ;
                //new tips 如果是NewBoneMultiTime 显示Tips
                go.transform.GetChild(2).gameObject.SetActive(DataCtrl.Instance.GetAmmoTips(DataCtrl.Instance.AmmoLists[tmpInt].secondId));

                // Yields a frame after i = 2, 5, 8 and so on, so ten items take three yields. A
                // resumed build that starts at i = 4 yields first at 5.
                if ((i + 1) % 3 == 0)
                {
                    yield return null;//跳出一帧
                }
            }
        }
        else
        {
            RefreshList();
        }

        // Runs after either branch, so the details show the saved selection and not a previewed
        // one.
        ShowSelectedItem(DataCtrl.Instance.SelectedAmmo);
    }

    void RefreshList()
    {
        // Assumes child i matches AmmoLists[i]. Only the lock, check, tint and badge are updated,
        // and sprites are kept as they are.
        for (int i = 0; i < DataCtrl.Instance.AmmoLists.Count; i++)
        {
            Transform tf = ammoScrollParent.GetChild(i).transform;
            //lock
            bool b = DataCtrl.Instance.GetAmmoLocked(DataCtrl.Instance.AmmoLists[i].secondId);
            tf.GetChild(0).gameObject.SetActive(b);
            //check
            tf.GetChild(1).gameObject.SetActive(i == DataCtrl.Instance.SelectedAmmo);

            tf.GetComponent<Image>().color = b ? Color.black : Color.white;
            //new tips 如果是NewBoneMultiTime 显示Tips
            tf.GetChild(2).gameObject.SetActive(DataCtrl.Instance.GetAmmoTips(DataCtrl.Instance.AmmoLists[i].secondId));
        }
    }

	/// <summary>
	/// id is 0-based: id 2 shows "LV:3", and AmmoAttr receives level 3.
	/// </summary>
	void ShowSelectedItem(int id)
	{
		//设置标题
		lvText.text = "LV:" + (id + 1) + "  " + DataCtrl.Instance.AmmoLists[id].nameCn;
		descText.text = DataCtrl.Instance.AmmoLists[id].descCn;
		ammoAttrObj.GetComponent<AmmoAttr>().ShowAmmoAttr(id + 1);
	}
	

	public void OnBtnAmmo(Transform tf, int id)
	{
		// tf is a Unity object, so this test is false for both null and destroyed objects.
		if (tf) 
		{
            // A locked item only changes currAmmo and the details. The saved selection, check
            // marks and model stay as they were.
            if (DataCtrl.Instance.GetAmmoLocked(DataCtrl.Instance.AmmoLists[id].secondId))
            {
                currAmmo = id;
                unlockText.gameObject.SetActive(true);
			}
			else
			{
				//hide tips
				unlockText.gameObject.SetActive(false);

                // The check mark is cleared on the previously saved item before the selection
                // moves.
                ammoScrollParent.GetChild(DataCtrl.Instance.SelectedAmmo).GetChild(1).gameObject.SetActive(false);

                currAmmo = id;
                // Clicking an item that shows its new-tip badge hides the badge, records that
                // ammo's secondId as seen and refreshes the red-dot tips.
                if (tf.GetChild(2).gameObject.activeInHierarchy)
                {
                    tf.GetChild(2).gameObject.SetActive(false);
                    DataCtrl.Instance.SetAmmoSelectDone(DataCtrl.Instance.AmmoLists[currAmmo].secondId);
                    RedDotTips.Instance.RefreshSelectionAmmoTips();
                }
                tf.GetChild(1).gameObject.SetActive(true);

                // Memory keeps the list index and local data keeps the secondId under
                // SELECTEDAMMOSECONDID. AmmoMod then shows the child at that same index.
                DataCtrl.Instance.SelectedAmmo = currAmmo;
                DataCtrl.Instance.WriteUserLocalIntData(DataObject.SELECTEDAMMOSECONDID, (DataCtrl.Instance.AmmoLists[currAmmo].secondId));
                AmmoMod.Instance.ShowAmmo(DataCtrl.Instance.SelectedAmmo);
            }

            ShowSelectedItem(currAmmo);

            //userGuide
            if (id == 1)
            {
                // This guide step also fires when item 1 is locked, since the check comes after
                // either branch.
                if (!DataCtrl.Instance.UserGuideDone && DataCtrl.Instance.MergeMaxLevel == 2 && DataCtrl.Instance.UserGuideStep == 8)
                {
                    btnGuideStep.gameObject.SetActive(false);
                    UserGuideCtrl.Instance.SetUserGuideStep();
                }
            }
        }
		
	}

    /// <summary>
    /// Reverses OnBtnList: returns to MENU, hides the panel, turns the stage particles back on and
    /// advances the guide again.
    /// </summary>
    public void OnBtnClose()
    {
        DataCtrl.Instance.currUIType = UIType.MENU;
        gameObject.SetActive(false);
        MergeUtils.Instance.GetMergeBaseObj().GetComponent<MergeBase>().ShowStageParticle(true);
        UserGuideCtrl.Instance.SetUserGuideStep();
    }
	
	// Update is called once per frame
	void Update () {
		
	}



}
