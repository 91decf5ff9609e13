/*
 * Lays out a level's track one segment prefab at a time and decorates it with coins, a treasure
 * box and a boss barrier. Roadjoint (level mode) and RoadRandomjoint (random mode) each add a
 * stretched road piece under AllRoad that covers the segment plus its configured gap. Both read
 * and then overwrite the shared LastEnemy and LastEnemySize fields, so segments must be fed in
 * order with nums starting at 0. The box and boss spawners compare the caller's segment index with
 * a target index and set a flag after spawning, so once a flag is set, later calls do nothing.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public partial class UIManager : MonoBehaviour
{
    //这里是关卡模式
    /// <summary>
    /// 生成游戏关卡
    /// </summary>
    public void Roadjoint(GameObject lib, int nums)
    {
        // Measures the segment by type. Arenas use the z extent of the first child's mesh bounds.
        // Fly planes read FlyDistance from the first child of Libs[180], not from lib itself.
        // Every other type uses getLibLength.
        if (lib.transform.GetComponent<PrefabLib>().prefabLibType == PrefabLibType.ArenaForm)
        {
            ArenaSize = lib.transform.GetChild(0).GetComponent<MeshRenderer>().bounds.size.z;
        }
        else if (lib.transform.GetComponent<PrefabLib>().prefabLibType == PrefabLibType.FlyPLane)
        {
            FlyPlaneSize = UIRewads.Instance.Libs[180].transform.GetChild(0).GetComponent<FallObsController>().FlyDistance;
        }
        else
        {
            LengthSelf = getLibLength(lib);
        }

        // In each branch the road's z scale is its wanted length divided by Bumo_roadSize. For
        // example, a first MoveRoad with distance 50 and Bumo_roadSize 10 gets scale (50 + 30) /
        // 10 = 8.
        if (lib.transform.GetComponent<PrefabLib>().prefabLibType == PrefabLibType.MoveRoad)
        {
            // The first segment's road starts at the origin and gets 30 extra units. Later roads
            // start where the previous segment ends, at LastEnemy's z plus LastEnemySize. For
            // MoveRoad the road covers only the gap, not the segment's own length.
            if (nums == 0)
            {
                GameObject NewRoad = Instantiate(Bumo_road);
                NewRoad.transform.SetParent(AllRoad.transform);
                NewRoad.transform.position = new Vector3(0, 0, 0);
                NewRoad.transform.localScale = new Vector3(1, 1, (InitData.levelData.bumpgostagelist[nums].distance + 30) / Bumo_roadSize);
            }
            else
            {
                GameObject NewRoad = Instantiate(Bumo_road);
                NewRoad.transform.SetParent(AllRoad.transform);
                NewRoad.transform.position = new Vector3(0, 0, LastEnemy.transform.position.z + LastEnemySize);
                NewRoad.transform.localScale = new Vector3(1, 1, InitData.levelData.bumpgostagelist[nums].distance / Bumo_roadSize);
            }
        }
        else if (lib.transform.GetComponent<PrefabLib>().prefabLibType == PrefabLibType.ArenaForm)
        {
            // Arena roads also cover only the gap. The first one gets a lead of 100 instead of 30.
            if (nums == 0)
            {
                GameObject NewRoad = Instantiate(Bumo_road);
                NewRoad.transform.SetParent(AllRoad.transform);
                NewRoad.transform.position = new Vector3(0, 0, 0);
                NewRoad.transform.localScale = new Vector3(1, 1, (InitData.levelData.bumpgostagelist[nums].distance + 100) / Bumo_roadSize);
            }
            else
            {
                GameObject NewRoad = Instantiate(Bumo_road);
                NewRoad.transform.SetParent(AllRoad.transform);
                NewRoad.transform.position = new Vector3(0, 0, LastEnemy.transform.position.z + LastEnemySize);
                NewRoad.transform.localScale = new Vector3(1, 1, InitData.levelData.bumpgostagelist[nums].distance / Bumo_roadSize);
            }
        }
        else if (lib.transform.GetComponent<PrefabLib>().prefabLibType == PrefabLibType.FlyPLane)
        {
            // Fly-plane roads cover the gap plus FlyPlaneSize, so the road runs under the whole
            // flight distance.
            if (nums == 0)
            {
                GameObject NewRoad = Instantiate(Bumo_road);
                NewRoad.transform.SetParent(AllRoad.transform);
                NewRoad.transform.position = new Vector3(0, 0, 0);
                NewRoad.transform.localScale = new Vector3(1, 1, (InitData.levelData.bumpgostagelist[nums].distance + FlyPlaneSize + 30) / Bumo_roadSize);
            }
            else
            {
                GameObject NewRoad = Instantiate(Bumo_road);
                NewRoad.transform.SetParent(AllRoad.transform);
                NewRoad.transform.position = new Vector3(0, 0, LastEnemy.transform.position.z + LastEnemySize);
                NewRoad.transform.localScale = new Vector3(1, 1, (InitData.levelData.bumpgostagelist[nums].distance + FlyPlaneSize) / Bumo_roadSize);
            }
        }
        else
        {
            // All other types get a road covering their own length plus the gap.
            GameObject NewRoad = Instantiate(Bumo_road);
            NewRoad.transform.SetParent(AllRoad.transform);
            if (nums == 0)
            {
                NewRoad.transform.position = new Vector3(0, 0, 0);
                NewRoad.transform.localScale = new Vector3(1, 1, (LengthSelf + InitData.levelData.bumpgostagelist[nums].distance + 30) / Bumo_roadSize);
            }
            else
            {
                // After a MoveRoad, the road starts 3 units early and is 3 units longer, so its
                // far end stays put. With the previous z at 100, LastEnemySize 20, LengthSelf 10
                // and distance 40, it spans 117 to 117 + 53 = 170, the same end as 120 + 50.
                if (LastEnemy.transform.GetComponent<PrefabLib>().prefabLibType == PrefabLibType.MoveRoad)
                {
                    NewRoad.transform.position = new Vector3(0, 0, LastEnemy.transform.position.z + LastEnemySize - 3);
                    NewRoad.transform.localScale = new Vector3(1, 1, (LengthSelf + InitData.levelData.bumpgostagelist[nums].distance + 3) / Bumo_roadSize);
                }
                else
                {
                    NewRoad.transform.position = new Vector3(0, 0, LastEnemy.transform.position.z + LastEnemySize);
                    NewRoad.transform.localScale = new Vector3(1, 1, (LengthSelf + InitData.levelData.bumpgostagelist[nums].distance) / Bumo_roadSize);
                }
            }

        }

        // Records this segment so the next call can find its end. LastEnemySize takes the size
        // that matches the segment's type.
        LastEnemy = lib;
        if (lib.transform.GetComponent<PrefabLib>().prefabLibType == PrefabLibType.ArenaForm)
        {
            LastEnemySize = ArenaSize;
        }
        else if (lib.transform.GetComponent<PrefabLib>().prefabLibType == PrefabLibType.FlyPLane)
        {
            LastEnemySize = FlyPlaneSize;
        }
        else
        {
            LastEnemySize = LengthSelf;
        }

    }


    //这里是随机模式多一个路段
    /// <summary>
    /// 生成随机关卡
    /// </summary>
    public void RoadRandomjoint(GameObject lib, int nums)
    {
        // Works like Roadjoint, except the gaps come from AllRandomLibPrefabsDistance[nums], the
        // first road uses a fixed 110-unit lead, and arena roads include ArenaSize.
        if (lib.transform.GetComponent<PrefabLib>().prefabLibType == PrefabLibType.ArenaForm)
        {
            ArenaSize = lib.transform.GetChild(0).GetComponent<MeshRenderer>().bounds.size.z;
        }
        else if (lib.transform.GetComponent<PrefabLib>().prefabLibType == PrefabLibType.FlyPLane)
        {
            FlyPlaneSize = UIRewads.Instance.Libs[180].transform.GetChild(0).GetComponent<FallObsController>().FlyDistance;
        }
        else
        {
            LengthSelf = getLibLength(lib);
        }

        // In random mode a MoveRoad after the first also starts 3 units early and is lengthened by
        // 3.
        if (lib.transform.GetComponent<PrefabLib>().prefabLibType == PrefabLibType.MoveRoad)
        {
            if (nums == 0)
            {
                GameObject NewRoad = Instantiate(Bumo_road);
                NewRoad.transform.SetParent(AllRoad.transform);
                NewRoad.transform.position = new Vector3(0, 0, 0);
                // The first MoveRoad road is a fixed 110 units long, whatever the segment's size.
                NewRoad.transform.localScale = new Vector3(1, 1, 110 / Bumo_roadSize);
            }
            else
            {
                GameObject NewRoad = Instantiate(Bumo_road);
                NewRoad.transform.SetParent(AllRoad.transform);
                NewRoad.transform.position = new Vector3(0, 0, LastEnemy.transform.position.z + LastEnemySize - 3);
                NewRoad.transform.localScale = new Vector3(1, 1, (AllRandomLibPrefabsDistance[nums] + 3) / Bumo_roadSize);
            }
        }
        else if (lib.transform.GetComponent<PrefabLib>().prefabLibType == PrefabLibType.ArenaForm)
        {
            if (nums == 0)
            {
                GameObject NewRoad = Instantiate(Bumo_road);
                NewRoad.transform.SetParent(AllRoad.transform);
                NewRoad.transform.position = new Vector3(0, 0, 0);
                // The first arena road covers the 110 lead plus the arena itself. Later ones cover
                // the arena plus the gap.
                NewRoad.transform.localScale = new Vector3(1, 1, (110 + ArenaSize) / Bumo_roadSize);
            }
            else
            {
                GameObject NewRoad = Instantiate(Bumo_road);
                NewRoad.transform.SetParent(AllRoad.transform);
                NewRoad.transform.position = new Vector3(0, 0, LastEnemy.transform.position.z + LastEnemySize);
                NewRoad.transform.localScale = new Vector3(1, 1, (ArenaSize + AllRandomLibPrefabsDistance[nums]) / Bumo_roadSize);
            }
        }
        else if (lib.transform.GetComponent<PrefabLib>().prefabLibType == PrefabLibType.FlyPLane)
        {
            if (nums == 0)
            {
                GameObject NewRoad = Instantiate(Bumo_road);
                NewRoad.transform.SetParent(AllRoad.transform);
                NewRoad.transform.position = new Vector3(0, 0, 0);
                // Fly-plane roads add FlyPlaneSize to the lead or gap, as in level mode.
                NewRoad.transform.localScale = new Vector3(1, 1, (110 + FlyPlaneSize) / Bumo_roadSize);
            }
            else
            {
                GameObject NewRoad = Instantiate(Bumo_road);
                NewRoad.transform.SetParent(AllRoad.transform);
                NewRoad.transform.position = new Vector3(0, 0, LastEnemy.transform.position.z + LastEnemySize);
                NewRoad.transform.localScale = new Vector3(1, 1, (AllRandomLibPrefabsDistance[nums] + FlyPlaneSize) / Bumo_roadSize);
            }
        }
        else
        {
            GameObject NewRoad = Instantiate(Bumo_road);
            NewRoad.transform.SetParent(AllRoad.transform);
            if (nums == 0)
            {
                NewRoad.transform.position = new Vector3(0, 0, 0);
                NewRoad.transform.localScale = new Vector3(1, 1, (LengthSelf + 110) / Bumo_roadSize);
            }
            else
            {
                // The same 3-unit overlap applies as in Roadjoint, so the road still ends at
                // previous end + LengthSelf + gap.
                if (LastEnemy.transform.GetComponent<PrefabLib>().prefabLibType == PrefabLibType.MoveRoad)
                {
                    NewRoad.transform.position = new Vector3(0, 0, LastEnemy.transform.position.z + LastEnemySize - 3);
                    NewRoad.transform.localScale = new Vector3(1, 1, (LengthSelf + AllRandomLibPrefabsDistance[nums] + 3) / Bumo_roadSize);
                }
                else
                {
                    NewRoad.transform.position = new Vector3(0, 0, LastEnemy.transform.position.z + LastEnemySize);
                    NewRoad.transform.localScale = new Vector3(1, 1, (LengthSelf + AllRandomLibPrefabsDistance[nums]) / Bumo_roadSize);
                }
            }

        }

        // Bookkeeping matches Roadjoint. Both modes share LastEnemy and LastEnemySize.
        LastEnemy = lib;
        if (lib.transform.GetComponent<PrefabLib>().prefabLibType == PrefabLibType.ArenaForm)
        {
            LastEnemySize = ArenaSize;
        }
        else if (lib.transform.GetComponent<PrefabLib>().prefabLibType == PrefabLibType.FlyPLane)
        {
            LastEnemySize = FlyPlaneSize;
        }
        else
        {
            LastEnemySize = LengthSelf;
        }

    }

    /// <summary>
    /// 获取竞技场加飞机的总长度
    /// </summary>
    public float ArenaAndPlane()
    {
        // Sums getLibLength over the three Libs entries at indices 11, 12 and 52. The result
        // depends only on those entries, not on the current level.
        float AresSize = 0; //竞技场总长度
        List<int> Ints = new List<int> { 11, 12, 52 };
        GameObject[] Gs = new GameObject[Ints.Count];
        for (int i = 0; i < Ints.Count; i++)
        {
            Gs[i] = UIRewads.Instance.Libs[Ints[i]];
        }

        foreach (GameObject Ls in Gs)
        {
            AresSize += getLibLength(Ls);
        }
        return AresSize;
    }


    /// <summary>
    /// 显示绿色的砖块
    /// </summary>
    public IEnumerator ShowGreen()
    {

        // Must be started as a coroutine. After 0.1 seconds it sets PBox_02_A to opaque green.
        yield return new WaitForSeconds(0.1f);
        PBox_02_A.color = new Color(0, 1f, 0, 1f);
    }



    /// <summary>
    /// 带血量的敌人触发受击效果
    /// </summary>
    public IEnumerator HaveHpEnemy(GameObject items)
    {
        // After 0.03 seconds it clears the Animator's "isHit" bool, which ends the hit state.
        // items must have an Animator.
        yield return new WaitForSeconds(0.03f);
        items.transform.GetComponent<Animator>().SetBool("isHit", false);
    }

    /// <summary>
    /// 给带血量的物品加死亡特效
    /// </summary>
    public void AddHaveHpEnemyEff(GameObject lib, int d)
    {

        // Parents a new HaveHpEffect to child d of lib, moves it to that child's world position
        // and resets its local scale to one, so it takes on the child's scale.
        GameObject nums1 = Instantiate(HaveHpEffect);
        nums1.transform.SetParent(lib.transform.GetChild(d).transform);
        nums1.transform.position = lib.transform.GetChild(d).position;
        nums1.transform.localScale = Vector3.one;
    }

    /// <summary>
    /// Same as AddHaveHpEnemyEff, but it attaches to the first child of child d.
    /// </summary>
    public void AddHaveHpEnemyEff_2(GameObject lib, int d)
    {

        GameObject nums1 = Instantiate(HaveHpEffect);
        nums1.transform.SetParent(lib.transform.GetChild(d).GetChild(0).transform);
        nums1.transform.position = lib.transform.GetChild(d).GetChild(0).position;
        nums1.transform.localScale = Vector3.one;
    }



    /// <summary>
    /// 显示积木总分数
    /// </summary>
    public void ShowSumScore()
    {
        // Keeps the highest PassLVrecord in SumPassLVrecord and saves it locally. Because the test
        // is >=, an equal value is written again.
        if (DataCtrl.Instance.PassLVrecord >= DataCtrl.Instance.SumPassLVrecord)
        {
            DataCtrl.Instance.SumPassLVrecord = DataCtrl.Instance.PassLVrecord;
            DataCtrl.Instance.WriteUserLocalIntData(DataObject.SumPassLVrecord, DataCtrl.Instance.SumPassLVrecord);
        }

    }


    /// <summary>
    /// 木板生成金币
    /// </summary>
    public void CreateMoney(GameObject lib)
    {
        // Stages of type 2 get no coins. LevelNum is treated as 1-based, since the stage list is
        // indexed with LevelNum - 1.
        if (InitData.stageData.StageList[LevelNum - 1].type != 2)
        {
            // The integer Random.Range excludes its upper bound, so RandomMoney is 0, 1 or 2.
            // Exactly one of the three blocks below runs, each using MoneyLV at the same index.
            int RandomMoney = UnityEngine.Random.Range(0, 3);
            if (RandomMoney == 0)
            {
                GameObject MonoyItems = Instantiate(MoneyLV[0]);
                MonoyItems.AddComponent<LibContorl>();
                // The x position is an integer from -4 to 3. The coin sits 2 units up and 15 units
                // before the segment's origin on z.
                MonoyItems.transform.position = new Vector3(UnityEngine.Random.Range(-4, 4), 2f, lib.transform.position.z - 15);
                MonoyItems.transform.SetParent(GameManager._instance.PigParent.transform);
            }
            if (RandomMoney == 1)
            {
                GameObject MonoyItems = Instantiate(MoneyLV[1]);
                MonoyItems.AddComponent<LibContorl>();
                MonoyItems.transform.position = new Vector3(UnityEngine.Random.Range(-4, 4), 2f, lib.transform.position.z - 15);
                MonoyItems.transform.SetParent(GameManager._instance.PigParent.transform);
            }
            if (RandomMoney == 2)
            {
                GameObject MonoyItems = Instantiate(MoneyLV[2]);
                MonoyItems.AddComponent<LibContorl>();
                MonoyItems.transform.position = new Vector3(UnityEngine.Random.Range(-4, 4), 2f, lib.transform.position.z - 15);
                MonoyItems.transform.SetParent(GameManager._instance.PigParent.transform);
            }
        }
        return;
    }


    /// <summary>
    /// 在关卡中随机采用一个位置产生一个宝箱
    /// </summary>
    public void CreatGoldBox(GameObject lib, int StartNum)
    {
        // Only one box per level. Once isInstanceBox is true, every later call returns without
        // doing anything.
        if (isInstanceBox == false)
        {
            if (InitData.stageData.StageList[LevelNum - 1].type == 4)
            {
                if (isRandom == false)
                {
                    // For stage type 4 the target is 20% of the segment count, truncated. For
                    // example, 12 segments give (int)2.4 = 2.
                    GoldNum = (int)(InitData.levelData.bumpgostagelist.Count * 0.2f);
                    isRandom = true;
                }
                // The box appears only if a call arrives with exactly this index. If no call uses
                // GoldNum, no box is spawned.
                if (StartNum == GoldNum)
                {
                    GameObject GoldBox = Instantiate(RoadSurface);
                    GoldBox.GetComponent<GoldBox>().Num = 1;
                    // The box is placed 15 units past the end of the segment and turned 180
                    // degrees about y.
                    GoldBox.transform.position = new Vector3(0, 1, lib.transform.position.z + getLibLength(lib) + 15);
                    GoldBox.transform.rotation = Quaternion.Euler(new Vector3(0, 180, 0));
                    isInstanceBox = true;
                }
            }
            else
            {
                if (isRandom == false)
                {
                    // Random.Range(1, 8) yields 1 to 7, so the target falls between 10% and 70% of
                    // the segment count. For example, 10 segments and a roll of 5 give 5. isRandom
                    // makes this roll happen only once, so later calls compare against the same
                    // GoldNum.
                    GoldNum = (int)(InitData.levelData.bumpgostagelist.Count * (UnityEngine.Random.Range(1, 8) * 0.1f));
                    isRandom = true;
                }
                if (StartNum == GoldNum)
                {
                    GameObject GoldBox = Instantiate(RoadSurface);
                    GoldBox.GetComponent<GoldBox>().Num = 1;
                    // Outside type-4 stages the box is shifted 2 units to the side on x.
                    GoldBox.transform.position = new Vector3(2, 1, lib.transform.position.z + getLibLength(lib) + 15);
                    GoldBox.transform.rotation = Quaternion.Euler(new Vector3(0, 180, 0));
                    isInstanceBox = true;
                }
            }
        }
    }
    /// <summary>
    /// 在关卡设定的指定地方产生一个宝箱
    /// </summary>
    public void ManualCreatGoldBox(GameObject lib, int StartNum)
    {
        if (isInstanceBox == false)
        {
            if (InitData.stageData.StageList[LevelNum - 1].type == 4)
            {
                // The target is recomputed on every call instead of being cached: 20% of the
                // segment count for type-4 stages.
                int RandomNum = (int)(InitData.levelData.bumpgostagelist.Count * 0.2f);
                if (StartNum == RandomNum)
                {
                    GameObject GoldBox = Instantiate(RoadSurface);
                    GoldBox.GetComponent<GoldBox>().Num = 1;
                    GoldBox.transform.position = new Vector3(0, 1, lib.transform.position.z + getLibLength(lib) + 15);
                    GoldBox.transform.rotation = Quaternion.Euler(new Vector3(0, 180, 0));
                    isInstanceBox = true;
                }
            }
            else
            {
                // Other stages use the midpoint. For example, 9 segments give (int)4.5 = 4.
                int RandomNum = (int)(InitData.levelData.bumpgostagelist.Count * 0.5f);
                if (StartNum == RandomNum)
                {
                    GameObject GoldBox = Instantiate(RoadSurface);
                    GoldBox.transform.position = new Vector3(0, 1, lib.transform.position.z + getLibLength(lib) + 15);
                    GoldBox.transform.rotation = Quaternion.Euler(new Vector3(0, 180, 0));
                    isInstanceBox = true;
                }
            }

        }

    }
    /// <summary>
    /// 随机模式下生成宝箱
    /// </summary>
    public void CreatRandomGoldBox(GameObject lib, int StartNum)
    {
        if (isInstanceBox == false)
        {
            if (InitData.stageData.StageList[LevelNum - 1].type == 4)
            {
                if (isRandom == false)
                {
                    // Same as CreatGoldBox, but it counts segments from the first RandomLevelList
                    // entry's length. It also shares the isRandom and GoldNum fields with
                    // CreatGoldBox.
                    GoldNum = (int)(InitData.RandomLevelData.RandomLevelList[0].length * 0.2f);
                    isRandom = true;
                }
                if (StartNum == GoldNum)
                {
                    GameObject GoldBox = Instantiate(RoadSurface);
                    GoldBox.GetComponent<GoldBox>().Num = 1;
                    GoldBox.transform.position = new Vector3(0, 1, lib.transform.position.z + getLibLength(lib) + 15);
                    GoldBox.transform.rotation = Quaternion.Euler(new Vector3(0, 180, 0));
                    isInstanceBox = true;
                }
            }
            else
            {
                if (isRandom == false)
                {
                    // The roll works as in CreatGoldBox: 10% to 70% of the random level's length,
                    // picked once.
                    GoldNum = (int)(InitData.RandomLevelData.RandomLevelList[0].length * (UnityEngine.Random.Range(1, 8) * 0.1f));
                    isRandom = true;
                }
                if (StartNum == GoldNum)
                {
                    GameObject GoldBox = Instantiate(RoadSurface);
                    GoldBox.GetComponent<GoldBox>().Num = 1;
                    GoldBox.transform.position = new Vector3(2, 1, lib.transform.position.z + getLibLength(lib) + 15);
                    GoldBox.transform.rotation = Quaternion.Euler(new Vector3(0, 180, 0));
                    isInstanceBox = true;
                }
            }
        }
    }

    /// <summary>
    /// 关卡模式中生成boss屏障
    /// </summary>
    public void CreatInstanceBossObj(GameObject lib, int StartNum)
    {
        if (IsInstanceBoss == false)
        {
            // The barrier goes after the segment at 40% of the count. For example, 10 segments
            // give index 4.
            int RandomNum = (int)(InitData.levelData.bumpgostagelist.Count * 0.4f);
            if (StartNum == RandomNum)
            {
                GameObject Bo = Instantiate(BossEnchantment);
                // The barrier sits exactly at the segment's far end, with no extra offset, unlike
                // the boxes.
                Bo.transform.position = new Vector3(0, 0, lib.transform.position.z + getLibLength(lib));
                IsInstanceBoss = true;
            }
        }
    }
    /// <summary>
    /// 随机模式中生成boss屏障
    /// </summary>
    public void CreatInstanceRandomBossObj(GameObject lib, int StartNum)
    {
        if (IsInstanceBoss == false)
        {
            // Random mode takes its count from the first RandomLevelList entry's length instead of
            // the level's segment list.
            int RandomNum = (int)(InitData.RandomLevelData.RandomLevelList[0].length * 0.4f);
            if (StartNum == RandomNum)
            {
                GameObject Bo = Instantiate(BossEnchantment);
                Bo.transform.position = new Vector3(0, 0, lib.transform.position.z + getLibLength(lib));
                IsInstanceBoss = true;
            }
        }
    }

}
