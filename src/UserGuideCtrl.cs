/*
 * Runs the forced first-run tutorial as a step machine whose current step is
 * DataCtrl.UserGuideStep, persisted after every change. StartUserGuide runs on entering the game
 * scene: it ends the guide for advanced players, rewinds half-finished steps to a resume point,
 * then calls CheckUserGuide. CheckUserGuide turns on the mask and moves the step's target control
 * under this object. It places the tip text and a hand on that control, sends a TT guide event and
 * returns the previous step's control to its own parent. SetUserGuideStep is called after each
 * guided action to advance, and step 11 marks the guide done.
 */
using UnityEngine;
using UnityEngine.UI;
using Sirenix.OdinInspector;//这行代码需要加上 这个插件前 看看文件里是否有这行代码 有则不加了

public class UserGuideCtrl : MonoBehaviour {
    public static UserGuideCtrl Instance;
    public Text tipText;
    public GameObject maskObj;
    public GameObject handClick;
    public GameObject handMerge;

    /// <summary>
    /// Each Transform is a control lifted during a step; the matching field ending in Parent is
    /// where it is put back.
    /// </summary>
    public Transform QuickBuyParent;
    public Transform QuickBuy;
    public Transform MergeItemParent;
    public Transform MergePosParent;
    public Transform MergePos1;
    public Transform MergePos2;
    public Transform GetNewCharParent;
    public Transform GetNewChar;
    public Transform ExchangeParent;
    public Transform Exchange;
    public Transform btnGuideStep;
    public Transform CharBackParent;
    public Transform CharBack;
    public Transform ExchangeAmmoParent;
    public Transform ExchangeAmmo;
    public Transform btnAmmoStep;
    public Transform AmmoBackParent;
    public Transform AmmoBack;
    public Transform Play;

    void Awake () {
        // Each Awake overwrites Instance, so the most recent instance wins.
        Instance = this;
	}

    //游戏场景需要引导新手时
    public void StartUserGuide()
    {
        // A finished guide only hides the mask and shows nothing.
        if (DataCtrl.Instance.UserGuideDone)
        {
            maskObj.SetActive(false);
            return;
        }
        // A max merge level above 2, or a level past 1 while the step is still below 0 (Play was
        // never pressed in the guide), ends the guide for good with no prompt.
        if (DataCtrl.Instance.MergeMaxLevel > 2 || (DataCtrl.Instance.CurrentLevel > 1 && DataCtrl.Instance.UserGuideStep < 0))
        {
            DataCtrl.Instance.WriteUserLocalIntData(DataObject.USERGUIDEDONE, 1);
            DataCtrl.Instance.UserGuideDone = true;
            return;
        }
        else
        {
            // Step 0 on level 1 means Play was pressed but no level was finished, so it rewinds to
            // -1 to ask for Play again; on later levels step 0 shows the buy prompt.
            if (DataCtrl.Instance.UserGuideStep == 0 && DataCtrl.Instance.CurrentLevel == 1)
            {
                DataCtrl.Instance.UserGuideStep = -1;
                DataCtrl.Instance.WriteUserLocalIntData(DataObject.USERGUIDESTEP, DataCtrl.Instance.UserGuideStep);
            }
            else if (DataCtrl.Instance.UserGuideStep == 1)
            {
                // One purchase done but not the second: back to 0 so both buys are guided again.
                DataCtrl.Instance.UserGuideStep = 0;
                DataCtrl.Instance.WriteUserLocalIntData(DataObject.USERGUIDESTEP, DataCtrl.Instance.UserGuideStep);
            }
            else if (DataCtrl.Instance.UserGuideStep == 3)
            {
                // Step 3, with the reward not yet claimed, resumes at 4, the character-screen
                // step.
                DataCtrl.Instance.UserGuideStep = 4;
                DataCtrl.Instance.WriteUserLocalIntData(DataObject.USERGUIDESTEP, DataCtrl.Instance.UserGuideStep);
            }
            else if(DataCtrl.Instance.UserGuideStep == 5 || DataCtrl.Instance.UserGuideStep == 6)
            {
                // A stop inside the character screen resumes at 4.
                DataCtrl.Instance.UserGuideStep = 4;
                DataCtrl.Instance.WriteUserLocalIntData(DataObject.USERGUIDESTEP, DataCtrl.Instance.UserGuideStep);
            }
            else if (DataCtrl.Instance.UserGuideStep == 8 || DataCtrl.Instance.UserGuideStep == 9)
            {
                // A stop inside the weapon screen resumes at 7.
                DataCtrl.Instance.UserGuideStep = 7;
                DataCtrl.Instance.WriteUserLocalIntData(DataObject.USERGUIDESTEP, DataCtrl.Instance.UserGuideStep);
            }
            else if(DataCtrl.Instance.MergeMaxLevel == 2)
            {
                // Remaining steps with max merge level 2, such as 2, 4, 7 or 10, restart at 4.
                DataCtrl.Instance.UserGuideStep = 4;
                DataCtrl.Instance.WriteUserLocalIntData(DataObject.USERGUIDESTEP, DataCtrl.Instance.UserGuideStep);
            }
        }
        // Reached for every step not finished above, including steps left as they were, such as 2
        // at max merge level 1.
        CheckUserGuide();
    }

    private void CheckUserGuide()
    {
        Debug.Log("user guide step : "+ DataCtrl.Instance.UserGuideStep);
        // The mask shows for every step and both hands start hidden; a step with no matching
        // branch below leaves only the mask.
        maskObj.SetActive(true);
        handClick.SetActive(false);
        handMerge.SetActive(false);
        //第一次开始时
        if(DataCtrl.Instance.MergeMaxLevel == 1)
        {
            if (DataCtrl.Instance.UserGuideStep == -1)
            {
                // Reparenting keeps world position, so Play's localPosition read afterwards is in
                // this object's space, which the tip and hand then use.
                Play.SetParent(transform);
                tipText.text = "点击这里开始游戏";
                tipText.transform.localPosition = new Vector3(0, Play.localPosition.y + 150, 0);
                handClick.transform.localPosition = Play.localPosition;
                handClick.SetActive(true);
                TTManager.Instance.TTEventGuiDe(DataCtrl.Instance.CurrentLevel, DataCtrl.Instance.UserGuideStep,"第一次开始游戏");
            }
            else if (DataCtrl.Instance.UserGuideStep == 0)
            {
                QuickBuy.parent = transform;
                tipText.text = "点击这里购买武器";
                tipText.transform.localPosition = new Vector3(0, QuickBuy.localPosition.y + 150, 0);
                handClick.transform.localPosition = QuickBuy.localPosition;
                handClick.SetActive(true);
                TTManager.Instance.TTEventGuiDe(DataCtrl.Instance.CurrentLevel, DataCtrl.Instance.UserGuideStep, "第一次购买武器");
            }else if(DataCtrl.Instance.UserGuideStep == 1)
            {
                QuickBuy.parent = transform;
                tipText.text = "再次购买一个武器";
                tipText.transform.localPosition = new Vector3(0, QuickBuy.localPosition.y + 150, 0);
                handClick.transform.localPosition = QuickBuy.localPosition;
                handClick.SetActive(true);
                TTManager.Instance.TTEventGuiDe(DataCtrl.Instance.CurrentLevel, DataCtrl.Instance.UserGuideStep, "第二次购买武器");
            }else if(DataCtrl.Instance.UserGuideStep == 2)
            {
                // The buy button lifted in steps 0 and 1 is returned before the merge targets are
                // lifted.
                QuickBuy.parent = QuickBuyParent;
                MergePos1.parent = transform;
                MergePos2.parent = transform;
                // Slots 1 and 2 hold the two bought weapons; Unity's bool test skips a missing or
                // destroyed item.
                if(MergeUtils.Instance.mergeItemLists[1])
                    MergeUtils.Instance.mergeItemLists[1].transform.parent = transform;
                if(MergeUtils.Instance.mergeItemLists[2])
                    MergeUtils.Instance.mergeItemLists[2].transform.parent = transform;
                tipText.text = "拖动相同武器合成高级武器";
                // Here the tip sits 200 units below the first merge slot rather than above it.
                tipText.transform.localPosition = new Vector3(0, MergePos1.localPosition.y - 200, 0);
                handClick.SetActive(false);
                // Dragging is shown with the merge hand instead of the click hand.
                handMerge.SetActive(true);
                TTManager.Instance.TTEventGuiDe(DataCtrl.Instance.CurrentLevel, DataCtrl.Instance.UserGuideStep, "拖动合成高级武器");
            }else if(DataCtrl.Instance.UserGuideStep == 3)
            {
                // The merge slots and items go back to their parents before the reward button is
                // lifted.
                MergePos1.parent = MergePosParent;
                MergePos2.parent = MergePosParent;
                if (MergeUtils.Instance.mergeItemLists[1])
                    MergeUtils.Instance.mergeItemLists[1].transform.parent = MergeItemParent;
                if (MergeUtils.Instance.mergeItemLists[2])
                    MergeUtils.Instance.mergeItemLists[2].transform.parent = MergeItemParent;
                GetNewChar.parent = transform;
                tipText.text = "恭喜获得新武器，点击这里领取";
                tipText.transform.localPosition = new Vector3(0, GetNewChar.localPosition.y + 100, 0);
                handMerge.SetActive(false);
                handClick.transform.localPosition = GetNewChar.localPosition;
                handClick.SetActive(true);
                TTManager.Instance.TTEventGuiDe(DataCtrl.Instance.CurrentLevel, DataCtrl.Instance.UserGuideStep, "领取新武器");
            }
        }
        else if(DataCtrl.Instance.MergeMaxLevel == 2)
        {
            if (DataCtrl.Instance.UserGuideStep == 4)
            {
                // Step 4 also returns the reward button lifted in step 3, which matters when
                // arriving straight from step 3.
                GetNewChar.parent = GetNewCharParent;
                Exchange.parent = transform;
                tipText.text = "点击这里进入角色界面";
                tipText.transform.localPosition = new Vector3(0, Exchange.localPosition.y + 100, 0);
                handClick.transform.localPosition = Exchange.localPosition;
                handClick.SetActive(true);
                TTManager.Instance.TTEventGuiDe(DataCtrl.Instance.CurrentLevel, DataCtrl.Instance.UserGuideStep, "进入角色界面");
            }else if(DataCtrl.Instance.UserGuideStep == 5)
            {
                Exchange.parent = ExchangeParent;
                // The step button is shown only in steps 5 and 8 and hidden again in steps 6 and
                // 9.
                btnGuideStep.gameObject.SetActive(true);
                btnGuideStep.parent = transform;
                tipText.text = "切换新角色";
                tipText.transform.localPosition = new Vector3(0, btnGuideStep.localPosition.y + 200, 0);
                handClick.transform.localPosition = btnGuideStep.localPosition;
                handClick.SetActive(true);
                TTManager.Instance.TTEventGuiDe(DataCtrl.Instance.CurrentLevel, DataCtrl.Instance.UserGuideStep, "切换角色");
            }else if (DataCtrl.Instance.UserGuideStep == 6)
            {
                btnGuideStep.gameObject.SetActive(false);
                CharBack.parent = transform;
                tipText.text = "新角色切换好了，点击这里返回";
                tipText.transform.localPosition = new Vector3(0, CharBack.localPosition.y + 150, 0);
                handClick.transform.localPosition = CharBack.localPosition;
                handClick.SetActive(true);
                TTManager.Instance.TTEventGuiDe(DataCtrl.Instance.CurrentLevel, DataCtrl.Instance.UserGuideStep, "角色界面返回");
            }

            // A second chain; since the step is a single value, at most one of the two chains
            // matches.
            if (DataCtrl.Instance.UserGuideStep == 7)
            {
                CharBack.parent = CharBackParent;
                ExchangeAmmo.parent = transform;
                tipText.text = "点击这里进入武器界面";
                tipText.transform.localPosition = new Vector3(0, ExchangeAmmo.localPosition.y + 100, 0);
                handClick.transform.localPosition = ExchangeAmmo.localPosition;
                handClick.SetActive(true);
                TTManager.Instance.TTEventGuiDe(DataCtrl.Instance.CurrentLevel, DataCtrl.Instance.UserGuideStep, "进入武器界面");
            }else if(DataCtrl.Instance.UserGuideStep == 8)
            {
                ExchangeAmmo.parent = ExchangeAmmoParent;
                btnAmmoStep.gameObject.SetActive(true);
                btnAmmoStep.parent = transform;
                tipText.text = "切换新武器";
                // This tip goes below its button.
                tipText.transform.localPosition = new Vector3(0, btnAmmoStep.localPosition.y - 200, 0);
                handClick.transform.localPosition = btnAmmoStep.localPosition;
                handClick.SetActive(true);
                TTManager.Instance.TTEventGuiDe(DataCtrl.Instance.CurrentLevel, DataCtrl.Instance.UserGuideStep, "切换武器");
            }
            else if (DataCtrl.Instance.UserGuideStep == 9)
            {
                btnAmmoStep.gameObject.SetActive(false);
                AmmoBack.parent = transform;
                tipText.text = "新武器切换好了，点击这里返回";
                tipText.transform.localPosition = new Vector3(0, AmmoBack.localPosition.y - 100, 0);
                handClick.transform.localPosition = AmmoBack.localPosition;
                handClick.SetActive(true);
                TTManager.Instance.TTEventGuiDe(DataCtrl.Instance.CurrentLevel, DataCtrl.Instance.UserGuideStep, "武器界面返回");
            }
            else if (DataCtrl.Instance.UserGuideStep == 10)
            {
                // Last prompt; the Play press then advances to 11, which ends the guide.
                AmmoBack.parent = AmmoBackParent;
                Play.parent = transform;
                tipText.text = "来一场全新的战斗吧!";
                tipText.transform.localPosition = new Vector3(0, Play.localPosition.y + 150, 0);
                handClick.transform.localPosition = Play.localPosition;
                handClick.SetActive(true);
                TTManager.Instance.TTEventGuiDe(DataCtrl.Instance.CurrentLevel, DataCtrl.Instance.UserGuideStep, "第二次开始游戏");
            }

        }
    }

    public void SetUserGuideStep()
    {
        // Calls after completion are ignored, so later button presses cannot restart the guide.
        if (DataCtrl.Instance.UserGuideDone)
        {
            return;
        }
        DataCtrl.Instance.UserGuideStep = DataCtrl.Instance.UserGuideStep + 1;
        DataCtrl.Instance.WriteUserLocalIntData(DataObject.USERGUIDESTEP, DataCtrl.Instance.UserGuideStep);
        // Going from -1 to 0 (Play pressed) draws no prompt; the buy prompt appears when
        // StartUserGuide runs on a later level.
        if (DataCtrl.Instance.UserGuideStep == 0)
            return;
        // Step 10 plus one gives 11: done is persisted, the mask hidden and a final TT event sent.
        if (DataCtrl.Instance.UserGuideStep == 11)
        {
            DataCtrl.Instance.WriteUserLocalIntData(DataObject.USERGUIDEDONE, 1);
            DataCtrl.Instance.UserGuideDone = true;
            maskObj.SetActive(false);
            TTManager.Instance.TTEventGuiDe(DataCtrl.Instance.CurrentLevel, DataCtrl.Instance.UserGuideStep, "新手强制引导结束");
        }
        else
        {
            // Every other step draws its prompt at once; e.g. going from 3 to 4 draws the
            // character-screen prompt only if max merge level is already 2, otherwise only the
            // mask shows.
            CheckUserGuide();
        }        
    }
}
