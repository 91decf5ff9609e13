/*
 * Runs a breakable reward box that spawns one drop item at its position. BoxBoom starts the break
 * animation once BoxHp is zero or below, and ShowOBJ waits half a second, then spawns through
 * ShowObj. ShowObj reads the entry at the saved cursor DataCtrl.HypocrisyBoxNum, skips entries
 * whose mode is not yet available, instantiates DropObj at the entry's ID minus one and fires the
 * matching ObjMove event and analytics by tag. NoSuperBlickLvRandom and NoSuperLvRandom instead
 * pick a drop by a weighted roll over GoldBoxList. Every spawn passes Num to the drop and hides
 * the box 0.2 s later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class GoldBox : MonoBehaviour
{
    [Header("所有掉落的物体")]
    public GameObject[] DropObj;
    /// <summary>
    /// Copied onto each spawned drop's ObjMove.ObjNum.
    /// </summary>
    public int Num;
    /// <summary>
    /// Set after the first spawn from ShowOBJ; ShowObj itself does not check it.
    /// </summary>
    public bool isInstanceBox;
    public int SumNum;

    [Header("没有超级模式和黑夜模式")]
    public int randomNum;
    [Header("没有超级模式")]
    public int randomNums;
    private void Start()
    {

    }

    private void Update()
    {

    }

    public void BoxBoom()
    {
        // Only checks BoxHp, which starts at 3 and is lowered elsewhere.
        if (BoxHp <= 0)
        {
            transform.GetComponent<Animator>().SetInteger("AnimState", 1);
        }
    }

    public IEnumerator ShowOBJ()
    {
        yield return new WaitForSeconds(0.5f);
        // Set after ShowObj returns, so a second ShowOBJ that resumes later sees it and spawns
        // nothing.
        if (!isInstanceBox)
        {
            ShowObj();
            isInstanceBox = true;
        }
    }

    public int BoxHp=3;

    public void ShowObj()
    {
        // Slot 3 is skipped when dark-mode tickets are not allowed, slot 4 when super-mode tickets
        // are not, and slot 2 while merge mode is locked. Skipping advances and saves the cursor.
        // If the new entry is slot 3 or 4, or slot 2 while locked, ShowObj restarts so every check
        // runs on it. At the last entry the cursor wraps to 0 without a restart, and the later
        // checks then apply to entry 0.
        if (!OpenNewUserContent.Instance.CanGetDrakModeTicket() && InitData.HypocrisyBoxData.HypocrisyBoxList[DataCtrl.Instance.HypocrisyBoxNum].ID - 1 == 3)
        {
            // Example: IDs 1, 4, 5, 2 with the cursor at 1 and dark tickets not allowed. ID 4 is
            // slot 3, so the cursor moves to 2 (slot 4) and ShowObj restarts; if super tickets are
            // allowed, it spawns DropObj[4].
            if (DataCtrl.Instance.HypocrisyBoxNum < InitData.HypocrisyBoxData.HypocrisyBoxList.Count - 1)
            {
                DataCtrl.Instance.HypocrisyBoxNum++;
                DataCtrl.Instance.WriteUserLocalIntData(DataObject.HypocrisyBoxNum, DataCtrl.Instance.HypocrisyBoxNum);
                if (InitData.HypocrisyBoxData.HypocrisyBoxList[DataCtrl.Instance.HypocrisyBoxNum].ID - 1 == 2 && !DataCtrl.Instance.CanUnlockCharacterMergeMode())
                {
                    ShowObj();
                    return;
                }
                else if (InitData.HypocrisyBoxData.HypocrisyBoxList[DataCtrl.Instance.HypocrisyBoxNum].ID - 1 == 3 || InitData.HypocrisyBoxData.HypocrisyBoxList[DataCtrl.Instance.HypocrisyBoxNum].ID - 1 == 4)
                {
                    ShowObj();
                    return;
                }
            }
            else
            {
                DataCtrl.Instance.HypocrisyBoxNum = 0;
                DataCtrl.Instance.WriteUserLocalIntData(DataObject.HypocrisyBoxNum, DataCtrl.Instance.HypocrisyBoxNum);
            }
        }
        // Same skip rule for slot 4 when super-mode tickets are not allowed.
        if (!OpenNewUserContent.Instance.CanGetSupertModeTicket() && InitData.HypocrisyBoxData.HypocrisyBoxList[DataCtrl.Instance.HypocrisyBoxNum].ID - 1 == 4)
        {

            if (DataCtrl.Instance.HypocrisyBoxNum < InitData.HypocrisyBoxData.HypocrisyBoxList.Count - 1)
            {
                DataCtrl.Instance.HypocrisyBoxNum++;
                DataCtrl.Instance.WriteUserLocalIntData(DataObject.HypocrisyBoxNum, DataCtrl.Instance.HypocrisyBoxNum);
                if (InitData.HypocrisyBoxData.HypocrisyBoxList[DataCtrl.Instance.HypocrisyBoxNum].ID - 1 == 2 && !DataCtrl.Instance.CanUnlockCharacterMergeMode())
                {
                    ShowObj();
                    return;
                }
                else if (InitData.HypocrisyBoxData.HypocrisyBoxList[DataCtrl.Instance.HypocrisyBoxNum].ID - 1 == 3 || InitData.HypocrisyBoxData.HypocrisyBoxList[DataCtrl.Instance.HypocrisyBoxNum].ID - 1 == 4)
                {
                    ShowObj();
                    return;
                }
            }
            else
            {
                DataCtrl.Instance.HypocrisyBoxNum = 0;
                DataCtrl.Instance.WriteUserLocalIntData(DataObject.HypocrisyBoxNum, DataCtrl.Instance.HypocrisyBoxNum);
            }
        }
        // Same skip rule for slot 2 while merge mode cannot be unlocked.
        if (!DataCtrl.Instance.CanUnlockCharacterMergeMode() && InitData.HypocrisyBoxData.HypocrisyBoxList[DataCtrl.Instance.HypocrisyBoxNum].ID - 1 == 2)
        {


            if (DataCtrl.Instance.HypocrisyBoxNum < InitData.HypocrisyBoxData.HypocrisyBoxList.Count - 1)
            {
                DataCtrl.Instance.HypocrisyBoxNum++;
                DataCtrl.Instance.WriteUserLocalIntData(DataObject.HypocrisyBoxNum, DataCtrl.Instance.HypocrisyBoxNum);
                if (InitData.HypocrisyBoxData.HypocrisyBoxList[DataCtrl.Instance.HypocrisyBoxNum].ID - 1 == 2 && !DataCtrl.Instance.CanUnlockCharacterMergeMode())
                {
                    ShowObj();
                    return;
                }
                else if (InitData.HypocrisyBoxData.HypocrisyBoxList[DataCtrl.Instance.HypocrisyBoxNum].ID - 1 == 3 || InitData.HypocrisyBoxData.HypocrisyBoxList[DataCtrl.Instance.HypocrisyBoxNum].ID - 1 == 4)
                {
                    ShowObj();
                    return;
                }
            }
            else
            {
                DataCtrl.Instance.HypocrisyBoxNum = 0;
                DataCtrl.Instance.WriteUserLocalIntData(DataObject.HypocrisyBoxNum, DataCtrl.Instance.HypocrisyBoxNum);
            }
        }
 

        // Spawns the current entry's slot; ShowObj moves the cursor only when it skips.
        GameObject goldBox = Instantiate(DropObj[InitData.HypocrisyBoxData.HypocrisyBoxList[DataCtrl.Instance.HypocrisyBoxNum].ID - 1]);

       

        // GameManager.GoldBoxTarget points at the newest drop.
        GameManager._instance.GoldBoxTarget = goldBox;

       
        // The tag picks the ObjMove event and the analytics item name; a drop with none of these
        // tags gets neither.
        if (goldBox.tag == "BoxJinBi")
        {
            goldBox.transform.GetComponent<ObjMove>().JinBiEvent();
            TTManager.Instance.TTEventGetItems(UIManager._instance.LevelNum, "获得金币券", "宝箱掉落", "获得成功", 1);
        }
        else if (goldBox.tag == "BoxZuanShi")
        {
            goldBox.transform.GetComponent<ObjMove>().ZuanShiEvent();
            TTManager.Instance.TTEventGetItems(UIManager._instance.LevelNum, "获得钻石券", "宝箱掉落", "获得成功", 1);
        }
        else if (goldBox.tag == "BoxShiYong")
        {
            goldBox.transform.GetComponent<ObjMove>().ShiYongEvent();
            TTManager.Instance.TTEventGetItems(UIManager._instance.LevelNum, "获得试用券", "宝箱掉落", "获得成功", 1);
        }
        else if (goldBox.tag == "BoxHeiYe")
        {
            goldBox.transform.GetComponent<ObjMove>().HeiYeEvent();
            TTManager.Instance.TTEventGetItems(UIManager._instance.LevelNum, "获得黑夜模式券", "宝箱掉落", "获得成功", 1);
        }
        else if (goldBox.tag == "BoxChaoJi")
        {
            goldBox.transform.GetComponent<ObjMove>().ChaoJiEvent();
            TTManager.Instance.TTEventGetItems(UIManager._instance.LevelNum, "获得超级模式券", "宝箱掉落", "获得成功", 1);
        }
        else if (goldBox.tag == "TenMustipleTicket")
        {
            goldBox.transform.GetComponent<ObjMove>().TenMultipleEvent();
            TTManager.Instance.TTEventGetItems(UIManager._instance.LevelNum, "获得十倍倍数券", "宝箱掉落", "获得成功", 1);
        }


        // Placed at the box after the event call, then handed to move.
        goldBox.transform.position = transform.position;

        move(goldBox);
    }

    public void BoxDropObj()
    {

    }

    public void move(GameObject Money)
    {
        Money.transform.GetComponent<ObjMove>().ObjNum = Num;
        // The coroutine runs on this box and hides it 0.2 s later.
        StartCoroutine(CloseObj());
    }

    private IEnumerator CloseObj()
    {
        yield return new WaitForSeconds(0.2f);
        this.gameObject.SetActive(false);
    }

    public void NoSuperBlickLvRandom()
    {

        // Random.Range with int bounds excludes the max, so the +1 makes the roll run from 0 to
        // the total weight inclusive; slots 2 and 5 are left out. Example with weights 10, 20, 30,
        // 40: 0-9 gives DropObj[0], 10-29 DropObj[1], 30-59 DropObj[3] and 60-100 DropObj[4], so
        // the last bucket gets one extra value.
        randomNum = Random.Range(0, (InitData.GoldBoxData.GoldBoxList[0].Weight + InitData.GoldBoxData.GoldBoxList[1].Weight + InitData.GoldBoxData.GoldBoxList[3].Weight+ InitData.GoldBoxData.GoldBoxList[4].Weight) + 1);
        if (randomNum < InitData.GoldBoxData.GoldBoxList[0].Weight)
        {
            GameObject goldBox = Instantiate(DropObj[0]);
            // If the prefab's tag differs, the drop is still placed and moved but gets no event or
            // analytics.
            if (goldBox.tag == "BoxJinBi")
            {
                goldBox.transform.GetComponent<ObjMove>().JinBiEvent();
                TTManager.Instance.TTEventGetItems(UIManager._instance.LevelNum, "获得金币券", "宝箱掉落", "获得成功", 1);
            }
            goldBox.transform.position = transform.position;
            move(goldBox);
        }
        else if (randomNum < (InitData.GoldBoxData.GoldBoxList[0].Weight + InitData.GoldBoxData.GoldBoxList[1].Weight))
        {
            GameObject goldBox = Instantiate(DropObj[1]);
            if (goldBox.tag == "BoxZuanShi")
            {
                goldBox.transform.GetComponent<ObjMove>().ZuanShiEvent();
                TTManager.Instance.TTEventGetItems(UIManager._instance.LevelNum, "获得钻石券", "宝箱掉落", "获得成功", 1);

            }
            goldBox.transform.position = transform.position;
            move(goldBox);
        }
        else if (randomNum < (InitData.GoldBoxData.GoldBoxList[0].Weight + InitData.GoldBoxData.GoldBoxList[1].Weight + InitData.GoldBoxData.GoldBoxList[3].Weight))
        {
            GameObject goldBox = Instantiate(DropObj[3]);
            if (goldBox.tag == "TenMustipleTicket")
            {
                goldBox.transform.GetComponent<ObjMove>().TenMultipleEvent();
                TTManager.Instance.TTEventGetItems(UIManager._instance.LevelNum, "获得十倍倍数券", "宝箱掉落", "获得成功", 1);
            }
            goldBox.transform.position = transform.position;
            move(goldBox);
        }
        else
        {
            GameObject goldBox = Instantiate(DropObj[4]);
            if (goldBox.tag == "BoxShiYong")
            {
                goldBox.transform.GetComponent<ObjMove>().ShiYongEvent();
                TTManager.Instance.TTEventGetItems(UIManager._instance.LevelNum, "获得试用券", "宝箱掉落", "获得成功", 1);
            }
            goldBox.transform.position = transform.position;
            move(goldBox);
        }
   
    }
    public void NoSuperLvRandom()
    {
        // Same roll with slot 5's weight added and slot 5 as the last bucket; slot 2 stays out.
        randomNums = Random.Range(0, (InitData.GoldBoxData.GoldBoxList[0].Weight + InitData.GoldBoxData.GoldBoxList[1].Weight + InitData.GoldBoxData.GoldBoxList[3].Weight + InitData.GoldBoxData.GoldBoxList[4].Weight+ InitData.GoldBoxData.GoldBoxList[5].Weight) + 1);
        if (randomNums < InitData.GoldBoxData.GoldBoxList[0].Weight)
        {
            GameObject goldBox = Instantiate(DropObj[0]);
            if (goldBox.tag == "BoxJinBi")
            {
                goldBox.transform.GetComponent<ObjMove>().JinBiEvent();
                TTManager.Instance.TTEventGetItems(UIManager._instance.LevelNum, "获得金币券", "宝箱掉落", "获得成功", 1);
            }
            goldBox.transform.position = transform.position;
            move(goldBox);
        }
        else if (randomNums < (InitData.GoldBoxData.GoldBoxList[0].Weight + InitData.GoldBoxData.GoldBoxList[1].Weight))
        {
            GameObject goldBox = Instantiate(DropObj[1]);
            if (goldBox.tag == "BoxZuanShi")
            {
                goldBox.transform.GetComponent<ObjMove>().ZuanShiEvent();
                TTManager.Instance.TTEventGetItems(UIManager._instance.LevelNum, "获得钻石券", "宝箱掉落", "获得成功", 1);
            }
            goldBox.transform.position = transform.position;
            move(goldBox);
        }
        else if (randomNums < (InitData.GoldBoxData.GoldBoxList[0].Weight + InitData.GoldBoxData.GoldBoxList[1].Weight + InitData.GoldBoxData.GoldBoxList[3].Weight))
        {
            GameObject goldBox = Instantiate(DropObj[3]);
            if (goldBox.tag == "TenMustipleTicket")
            {
                goldBox.transform.GetComponent<ObjMove>().TenMultipleEvent();
                TTManager.Instance.TTEventGetItems(UIManager._instance.LevelNum, "获得十倍倍数券", "宝箱掉落", "获得成功", 1);
            }
            goldBox.transform.position = transform.position;
            move(goldBox);
        }
        else if (randomNums < (InitData.GoldBoxData.GoldBoxList[0].Weight + InitData.GoldBoxData.GoldBoxList[1].Weight + InitData.GoldBoxData.GoldBoxList[3].Weight + InitData.GoldBoxData.GoldBoxList[4].Weight))
        {
            GameObject goldBox = Instantiate(DropObj[4]);
            if (goldBox.tag == "BoxShiYong")
            {
                goldBox.transform.GetComponent<ObjMove>().ShiYongEvent();
                TTManager.Instance.TTEventGetItems(UIManager._instance.LevelNum, "获得试用券", "宝箱掉落", "获得成功", 1);
            }
            goldBox.transform.position = transform.position;
            move(goldBox);
        }
        else
        {
            GameObject goldBox = Instantiate(DropObj[5]);
            if (goldBox.tag == "BoxHeiYe")
            {
                goldBox.transform.GetComponent<ObjMove>().HeiYeEvent();
                TTManager.Instance.TTEventGetItems(UIManager._instance.LevelNum, "获得黑夜模式券", "宝箱掉落", "获得成功", 1);
            }
            goldBox.transform.position = transform.position;
            move(goldBox);
        }

    }
}
