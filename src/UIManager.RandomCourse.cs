/*
 * Lays out a level's track by fetching library prefabs from LibsManager by id and placing them one
 * after another along the z axis. CreatLibLevel picks the route from the current stage: boss
 * stages go to RewardManager or fall back to a random level, stage_type 2 goes to CreateLibMin,
 * and repeated deaths or later levels also take random routes. All other levels are read from a
 * comma-separated text resource. Normail130lv builds a random sequence from weighted difficulty
 * pools. Both builders first estimate the course length into distances, then place pieces. While
 * placing, they carry the previous piece's z and size in num, libHalfLength, lastLibLength and
 * lastLibPosZ, and push each piece onto inSceneLibs.
 */
using System.Linq;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using System;
using Sirenix.OdinInspector;

public partial class UIManager : MonoBehaviour
{
    #region  130 关卡 随机创建
    /// <summary>
    /// Builds a course of length pieces in four stages: expand the ids into three weighted pools,
    /// draw a tier per slot, draw a gap per piece, then measure and place the pieces. The pools,
    /// the AllRandomLibPrefabs lists and the length fields are appended or added to, and nothing
    /// here clears them, so any starting contents carry into this build.
    /// </summary>
    public void Normail130lv()
    {
        // An entry with weight 3 and hard 2 puts its library_id into RandomLibTwo three times, so
        // a uniform index into that pool picks it three times as often as a weight 1 entry.
        // Entries whose hard is not 1, 2 or 3, or whose weight is 0 or less, join no pool.
        for (int i = 0; i < InitData.RandomLevelData.RandomLevelList.Count; i++)
        {
            for (int j = 0; j < InitData.RandomLevelData.RandomLevelList[i].weight; j++)
            {
                if (InitData.RandomLevelData.RandomLevelList[i].hard == 1)
                {
                    RandomLibOne.Add(InitData.RandomLevelData.RandomLevelList[i].library_id);
                }
                if (InitData.RandomLevelData.RandomLevelList[i].hard == 2)
                {
                    RandomLibTwo.Add(InitData.RandomLevelData.RandomLevelList[i].library_id);
                }
                if (InitData.RandomLevelData.RandomLevelList[i].hard == 3)
                {
                    RandomLibThree.Add(InitData.RandomLevelData.RandomLevelList[i].library_id);
                }
            }
        }

        // Only the first entry's length sets the piece count. The later loops use the same bound,
        // so AllRandomLibPrefabs and AllRandomLibPrefabsDistance must hold at least this many
        // items.
        int length = InitData.RandomLevelData.RandomLevelList[0].length;//总的长度;

        for (int i = 0; i < length; i++)
        {
            // Integer Random.Range excludes its upper bound, so temp is 1, 2 or 3 with equal odds.
            // A tier pool that is empty when drawn gives Range(0, 0) = 0, and indexing it then
            // throws.
            int temp = UnityEngine.Random.Range(1, 4);//1表示简单，2表示中级，3表示困难
            if (temp == 1)
            {
                randomLibIDIndex = UnityEngine.Random.Range(0, RandomLibOne.Count);
                AllRandomLibPrefabs.Add(RandomLibOne[randomLibIDIndex]);//获取难度1中随机生产的一个Lib
                lastRandom123 = 1;
            }
            // One chain, so every pass appends exactly one id. A tier equal to lastRandom123 is
            // turned into a coin flip between the other two tiers, which steers away from
            // repeating the tier of the id just added.
            else if (temp == 2 && lastRandom123 != 2)
            {
                randomLibIDIndex = UnityEngine.Random.Range(0, RandomLibTwo.Count);
                AllRandomLibPrefabs.Add(RandomLibTwo[randomLibIDIndex]);
                lastRandom123 = 2;
            }
            else if (temp == 2)
            {
                // Range(0, 2) yields 0 or 1, so exactly one of the two following branches runs.
                int temp2 = UnityEngine.Random.Range(0, 2);
                if (temp2 == 0)
                {
                    randomLibIDIndex = UnityEngine.Random.Range(0, RandomLibOne.Count);
                    AllRandomLibPrefabs.Add(RandomLibOne[randomLibIDIndex]);
                    lastRandom123 = 1;
                }
                if (temp2 == 1)
                {
                    randomLibIDIndex = UnityEngine.Random.Range(0, RandomLibThree.Count);
                    AllRandomLibPrefabs.Add(RandomLibThree[randomLibIDIndex]);
                    lastRandom123 = 3;
                }
            }
            else if (temp == 3 && lastRandom123 != 3)
            {
                randomLibIDIndex = UnityEngine.Random.Range(0, RandomLibThree.Count);
                AllRandomLibPrefabs.Add(RandomLibThree[randomLibIDIndex]);
                lastRandom123 = 3;
            }
            else
            {
                int temp3 = UnityEngine.Random.Range(0, 2);
                if (temp3 == 0)
                {
                    randomLibIDIndex = UnityEngine.Random.Range(0, RandomLibOne.Count);
                    AllRandomLibPrefabs.Add(RandomLibOne[randomLibIDIndex]);
                    lastRandom123 = 1;
                }
                if (temp3 == 1)
                {
                    randomLibIDIndex = UnityEngine.Random.Range(0, RandomLibTwo.Count);
                    AllRandomLibPrefabs.Add(RandomLibTwo[randomLibIDIndex]);
                    lastRandom123 = 2;
                }
            }
        }

        for (int i = 0; i < length; i++)
        {
            // Finds the config row of the chosen id. The loop does not stop at a match, so with
            // duplicate ids the last row wins, and with no match CurrentSurfaceIndex keeps its
            // earlier value.
            for (int j = 0; j < InitData.RandomLevelData.RandomLevelList.Count; j++)
            {
                if (InitData.RandomLevelData.RandomLevelList[j].library_id == AllRandomLibPrefabs[i])
                {
                    //当前物体的索引值等于 j
                    CurrentSurfaceIndex = j;
                }
            }
            // The upper bound is exclusive: MinDistance 10 and MaxDistance 20 give a gap from 10
            // to 19. Gap i belongs to piece i. The first piece's gap is replaced by 110 during
            // placement but still counts in LastOBJ_Dic.
            int randomDistance = UnityEngine.Random.Range
                (InitData.RandomLevelData.RandomLevelList[CurrentSurfaceIndex].MinDistance,
           InitData.RandomLevelData.RandomLevelList[CurrentSurfaceIndex].MaxDistance);
            //随机物体间隔加到List
            AllRandomLibPrefabsDistance.Add(randomDistance);
        }

        //随机生成关卡的总长度
        for (int i = 0; i < length; i++)
        {
            if (i < InitData.RandomLevelData.RandomLevelList[0].length)
            {
                if (AllRandomLibPrefabs[i] == 180)
                {
                    // Id 180 takes its length from ArenaAndPlane, and id 181 from the FlyDistance
                    // of library 180's first child. Every other id indexes AllLibraryNum.num with
                    // id - 1, so ids are 1-based there: id 5 reads num[4].
                    CurrentLevelAllLibPrefabLength += ArenaAndPlane();
                }
                else if (AllRandomLibPrefabs[i] == 181)
                {
                    CurrentLevelAllLibPrefabLength +=
                        UIRewads.Instance.Libs[180].transform.GetChild(0).GetComponent<FallObsController>().FlyDistance;
                }
                else
                {
                    CurrentLevelAllLibPrefabLength +=
                AllGameobject.transform.GetComponent<AllLibraryNum>().num[AllRandomLibPrefabs[i] - 1];
                }



            }
        }
        for (int i = 0; i < AllRandomLibPrefabsDistance.Count; i++)
        {
            // LastOBJ_Dic becomes the sum of all drawn gaps; gaps of 30, 25 and 40 add 95.
            LastOBJ_Dic += AllRandomLibPrefabsDistance[i];
        }
        if (GameObject.Find("End(Clone)") != null)
        {
            Destination = GameObject.Find("End(Clone)");
            // When an end marker already exists, the remaining distance is measured from the car
            // to it. Otherwise it is estimated as piece lengths plus gaps plus 60, e.g. 300 + 95 +
            // 60 = 455.
            distances = Vector3.Distance(CarPos.transform.position, Destination.transform.position);
        }
        else
        {
            distances = (CurrentLevelAllLibPrefabLength + LastOBJ_Dic) + 60;
        }
        // These flags are raised only after distances holds a value.
        isCalculateDic = true;
        CanStatistics = true;

        #region 创建very lv
        float num = 0;
        //创建方法
        if (InitData.RandomLevelData.RandomLevelList[0].length > StartNum)
        {
            for (int i = 0; i < InitData.RandomLevelData.RandomLevelList[0].length; i++)
            {

                {
                    GameObject pfb = LibsManager._instance.GetGameObjectInDic(AllRandomLibPrefabs[i].ToString());
                    if (pfb == null)
                    {
                        pfb = LibsManager._instance.GetGameObjectInDic(AllRandomLibPrefabs[i].ToString());
                    }
                    for (int j = 0; j < pfb.transform.childCount; j++)
                    {
                        // Only direct children are checked, so tagged objects nested deeper do not
                        // add to CurrentLVEnemyCount.
                        if (pfb.transform.GetChild(j).tag == "Enemy"
                            || pfb.transform.GetChild(j).tag == "CubeBarrier"
                            || pfb.transform.GetChild(j).tag == "Player"
                            || pfb.transform.GetChild(j).tag == "SpecialGlass")
                        {
                            CurrentLVEnemyCount++;
                        }
                    }
                    // Each placed piece gets a LibContorl if it lacks one, so every piece in the
                    // course carries that component.
                    if (pfb.transform.GetComponent<LibContorl>() == null)
                    {
                        pfb.AddComponent<LibContorl>();
                    }
                    for (int j = 0; j < InitData.RandomLevelData.RandomLevelList.Count; j++)
                    {
                        if (InitData.RandomLevelData.RandomLevelList[j].library_id == AllRandomLibPrefabs[i])
                        {
                            //当前物体的索引值等于 j
                            CurrentSurfaceIndex = j;
                        }
                    }
                    //一开始创建的时候预留出110
                    int temp = i == 0 ? 110 : AllRandomLibPrefabsDistance[i];
                    // num holds the previous piece's z and libHalfLength the size taken from it,
                    // so the new piece starts past it: previous z 200, libHalfLength 40 and gap 25
                    // give z 265. For the first piece, num is 0 and libHalfLength is whatever the
                    // field holds on entry.
                    float offsetZ = num + libHalfLength + temp;
                    pfb.transform.position = new Vector3(0, 0, offsetZ);

                    //创建钱
                    CreateMoney(pfb);
                    //创建BOSS物体
                    if (!isRanWanZun && InitData.stageData.StageList[LevelNum - 1].type == 4)
                    {
                        CreatInstanceRandomBossObj(pfb, i);
                    }

                    //创建金盒子
                    CreatRandomGoldBox(pfb, i);
                    //创建边线
                    RoadRandomjoint(pfb, i);


                    // From here on, the piece just placed sets libHalfLength for the next slot. An
                    // arena uses its first child's full mesh bounds depth, a fly plane uses
                    // library 180's FlyDistance, and any other piece uses getLibLength.
                    num = pfb.transform.position.z;
                    if (pfb.transform.GetComponent<PrefabLib>().prefabLibType == PrefabLibType.ArenaForm)
                    {
                        ArenaSize = pfb.transform.GetChild(0).GetComponent<MeshRenderer>().bounds.size.z;
                        libHalfLength = ArenaSize;
                    }
                    else if (pfb.transform.GetComponent<PrefabLib>().prefabLibType == PrefabLibType.FlyPLane)
                    {
                        FlyPlaneSize = UIRewads.Instance.Libs[180].transform.GetChild(0).GetComponent<FallObsController>().FlyDistance;
                        libHalfLength = FlyPlaneSize;
                    }
                    else
                    {
                        libHalfLength = getLibLength(pfb);
                    }

                    // GameObject.Find runs for every piece and needs an object named LibParents in
                    // the scene.
                    pfb.transform.parent = GameObject.Find("LibParents").transform;

                    // lastLibLength is twice the value just stored, so a getLibLength of 40 gives
                    // 80. inSceneLibs is a stack, so the last placed piece sits on top.
                    lastLibLength = libHalfLength * 2;
                    lastLibPosZ = num;
                    inSceneLibs.Push(pfb);


                    //生成计算中间库
                    if(StartNum< InitData.RandomLevelData.RandomLevelList[0].length)
                    {
                        // The test uses the piece just placed at slot i, so dynamicRandomCreateLib
                        // can run several times in one build.
                        if (AllRandomLibPrefabs[i] == 50 ||
                  AllRandomLibPrefabs[i] == 49 ||
                  AllRandomLibPrefabs[i] == 55 ||
                  AllRandomLibPrefabs[i] == 56 ||
                  AllRandomLibPrefabs[i] == 57 ||
                  AllRandomLibPrefabs[i] == 59 ||
                  AllRandomLibPrefabs[i] == 60 ||
                  AllRandomLibPrefabs[i] == 108 ||
                  AllRandomLibPrefabs[i] == 109 ||
                  AllRandomLibPrefabs[i] == 110)
                        {
                            dynamicRandomCreateLib();
                        }
                    }
                                   
                }
            }
            return;
        }
        else
        {
            // Same placement steps as the branch above, plus the end marker after the final slot.
            for (int i = 0; i < InitData.RandomLevelData.RandomLevelList[0].length; i++)
            {
                {
                    GameObject pfb = LibsManager._instance.GetGameObjectInDic(AllRandomLibPrefabs[i].ToString());
                    if (pfb == null)
                    {
                        pfb = LibsManager._instance.GetGameObjectInDic(AllRandomLibPrefabs[i].ToString());
                    }
                    for (int j = 0; j < pfb.transform.childCount; j++)
                    {
                        if (pfb.transform.GetChild(j).tag == "Enemy"
                            || pfb.transform.GetChild(j).tag == "CubeBarrier"
                            || pfb.transform.GetChild(j).tag == "Player"
                            || pfb.transform.GetChild(j).tag == "SpecialGlass")
                        {
                            CurrentLVEnemyCount++;
                        }
                    }
                    if (pfb.transform.GetComponent<LibContorl>() == null)
                    {
                        pfb.AddComponent<LibContorl>();
                    }

                    for (int j = 0; j < InitData.RandomLevelData.RandomLevelList.Count; j++)
                    {
                        if (InitData.RandomLevelData.RandomLevelList[j].library_id == AllRandomLibPrefabs[i])
                        {
                            //当前物体的索引值等于 j
                            CurrentSurfaceIndex = j;
                        }
                    }
                    //一开始创建的时候预留出110
                    int temp = i == 0 ? 110 : AllRandomLibPrefabsDistance[i];
                    float offsetZ = num + libHalfLength + temp;
                    pfb.transform.position = new Vector3(0, 0, offsetZ);

                    //创建钱
                    CreateMoney(pfb);
                    //创建BOSS物体
                    if (!isRanWanZun && InitData.stageData.StageList[LevelNum - 1].type == 4)
                    {
                        CreatInstanceRandomBossObj(pfb, i);
                    }

                    //创建金盒子
                    CreatRandomGoldBox(pfb, i);
                    //创建边线
                    RoadRandomjoint(pfb, i);


                    num = pfb.transform.position.z;
                    if (pfb.transform.GetComponent<PrefabLib>().prefabLibType == PrefabLibType.ArenaForm)
                    {
                        ArenaSize = pfb.transform.GetChild(0).GetComponent<MeshRenderer>().bounds.size.z;
                        libHalfLength = ArenaSize;
                    }
                    else if (pfb.transform.GetComponent<PrefabLib>().prefabLibType == PrefabLibType.FlyPLane)
                    {
                        FlyPlaneSize = UIRewads.Instance.Libs[180].transform.GetChild(0).GetComponent<FallObsController>().FlyDistance;
                        libHalfLength = FlyPlaneSize;
                    }
                    else
                    {
                        libHalfLength = getLibLength(pfb);
                    }

                    pfb.transform.parent = GameObject.Find("LibParents").transform;


                    //创建结束物体，最后一个物体在创建随机数加入创建结束物体条件
                    if (i == InitData.RandomLevelData.RandomLevelList[0].length - 1 && pfb.transform.GetComponent<PrefabLib>().prefabLibType != PrefabLibType.ArenaForm)
                    {
                        // This local lastLibLength hides the field only inside the block; the
                        // field is set just after it.
                        float lastLibLength = getLibLength(pfb);
                        // The end marker goes 70 units plus half of libHalfLength past the last
                        // piece, and libHalfLength already holds that piece's size: libHalfLength
                        // 40 at z 900 puts it at 990. A final arena gets no end marker and no
                        // extra road.
                        Instantiate(EndOBJ).transform.position = new Vector3(0, 0, pfb.transform.position.z + 70 + libHalfLength / 2);
                        GameObject road = Instantiate(Bumo_road);
                        road.transform.SetParent(AllRoad.transform);
                        // The extra road starts one getLibLength past the last piece and is
                        // stretched 50 times along z.
                        road.transform.position = new Vector3(0, 0, pfb.transform.position.z + lastLibLength);
                        road.transform.localScale = new Vector3(1, 1, 50);
                    }
                    lastLibLength = libHalfLength * 2;
                    lastLibPosZ = num;
                    inSceneLibs.Push(pfb);
                }
            }
        }

        #endregion

    }

    #endregion
    public void CreatPlanebossRoad()
    {
        CommonEndManager._instance.BossdiejiaRoad.SetActive(true);
    }
    /// <summary>
    /// Recycles boards in a ring: the front board moves to just past the last one, and the indices
    /// shift. With three boards, first 0 and last 2, board 0 moves to board 2's z plus boardLength,
    /// then first becomes 1 and last 0.
    /// </summary>
    public void dynamicChangePLaneBossBoard()
    {
        if (!lockChangeBoardPos)
        {
            lockChangeBoardPos = true;
            Transform board1 = boards[firstBoardIndex].transform;
            Transform board2 = boards[lastBoardIndex].transform;
            int tempIndex1 = boards.ToList().IndexOf(board1.gameObject);
            int tempIndex2 = boards.ToList().IndexOf(board2.gameObject);
            // tempIndex1 is board1's own slot, so the next front index wraps to 0 after the final
            // slot.
            int nextIndex = tempIndex1 + 1 > boards.Length - 1 ? 0 : firstBoardIndex + 1;
            board1.position = new Vector3(0, 0, board2.position.z + boardLength);
            firstBoardIndex = nextIndex;
            lastBoardIndex = tempIndex1;
            lockChangeBoardPos = false;
            // Both boards are switched on if inactive, so a moved board is visible at its new
            // spot.
            if (!board2.gameObject.activeInHierarchy)
            {
                board2.gameObject.SetActive(true);
            }
            if (!board1.gameObject.activeInHierarchy)
            {
                board1.gameObject.SetActive(true);
            }
        }
    }

    //关闭boss，掉落boss解锁金蛋
    public void BossPutOff()
    {
        // Runs only on a type 4 stage. Inside it, the death flag is reset and saved whether or not
        // a mapping matched.
        if (InitData.stageData.StageList[LevelNum - 1].type == 4)
        {
            // After a death on the boss stage, BossTypeNum is mapped from one CarMove number to a
            // fixed value and saved. The checks run in order and the first match wins; an
            // unmatched value is left as it is.
            if (DataCtrl.Instance.IsBossLvPLayDie > 0)
            {
                if (DataCtrl.Instance.BossTypeNum == CarMove._instance.TuZiNum)
                {
                    DataCtrl.Instance.BossTypeNum = 2;
                    DataCtrl.Instance.WriteUserLocalIntData(DataObject.BossTypeNum, DataCtrl.Instance.BossTypeNum);
                }
                else if (DataCtrl.Instance.BossTypeNum == CarMove._instance.PLBPLaneNum)
                {
                    DataCtrl.Instance.BossTypeNum = 4;
                    DataCtrl.Instance.WriteUserLocalIntData(DataObject.BossTypeNum, DataCtrl.Instance.BossTypeNum);
                }
                else if (DataCtrl.Instance.BossTypeNum == CarMove._instance.TankNum)
                {
                    DataCtrl.Instance.BossTypeNum = 3;
                    DataCtrl.Instance.WriteUserLocalIntData(DataObject.BossTypeNum, DataCtrl.Instance.BossTypeNum);
                }
                else if (DataCtrl.Instance.BossTypeNum == CarMove._instance.GoldPigNum)
                {
                    DataCtrl.Instance.BossTypeNum = 1;
                    DataCtrl.Instance.WriteUserLocalIntData(DataObject.BossTypeNum, DataCtrl.Instance.BossTypeNum);
                }
                else if (DataCtrl.Instance.BossTypeNum == CarMove._instance.TuZiSuperNum)
                {
                    DataCtrl.Instance.BossTypeNum = 5;
                    DataCtrl.Instance.WriteUserLocalIntData(DataObject.BossTypeNum, DataCtrl.Instance.BossTypeNum);
                }
                else if (DataCtrl.Instance.BossTypeNum == CarMove._instance.MonkeyBossNum)
                {
                    DataCtrl.Instance.BossTypeNum = 7;
                    DataCtrl.Instance.WriteUserLocalIntData(DataObject.BossTypeNum, DataCtrl.Instance.BossTypeNum);
                }
                else if (DataCtrl.Instance.BossTypeNum == CarMove._instance.YuJingBossNum)
                {
                    DataCtrl.Instance.BossTypeNum = 0;
                    DataCtrl.Instance.WriteUserLocalIntData(DataObject.BossTypeNum, DataCtrl.Instance.BossTypeNum);
                }

            }
            DataCtrl.Instance.IsBossLvPLayDie = 0;
            DataCtrl.Instance.WriteUserLocalIntData(DataObject.IsBossLvPLayDie, DataCtrl.Instance.IsBossLvPLayDie);
        }
    }



    //创建地面生成库
    public void CreatLibLevel(int lvNum)
    {
       

        // LevelNum is 1-based, so StageList[LevelNum - 1] is the current stage. The check of
        // StageList[LevelNum] below reads the next stage.
        if (InitData.stageData.StageList[LevelNum - 1].stage_type == 4)
        {
            // On a stage_type 4 stage, three or more total deaths or two in this level drop the
            // boss and switch to the random level with isRanWanZun set. Otherwise RewardManager
            // builds the level.
            if (DataCtrl.Instance.PLayerDiedCount >= 3 || DataCtrl.Instance.CurrentLVPLayerDiedCount >= 2)
            {
                BossPutOff();
                isRanWanZun = true;
                Random0r130Lv("RandomLevel/RandomLevel");
                return;
            }
            RewardManager._instance.RewardLevel();
            return;

        }
        // stage_type 2 stages are built by CreateLibMin and skip everything below.
        if (InitData.stageData.StageList[LevelNum - 1].stage_type == 2)
        {
            CreateLibMin();
            return;
        }
        // Same death limits as the boss stage. Past lvNum, every fifth level still loads
        // NomailLVList: LevelNum 10 with lvNum 8 goes there, while LevelNum 9 takes the random
        // fallback.
        if (DataCtrl.Instance.PLayerDiedCount >= 3 || DataCtrl.Instance.CurrentLVPLayerDiedCount >= 2)
        {
            if (LevelNum > lvNum)
            {
                if (LevelNum % 5 == 0)
                {
                    NomailLVList();
                    return;
                }
            }
            BossPutOff();
            isRanWanZun = true;
            Random0r130Lv("RandomLevel/RandomLevel");
            return;

        }

        // Reaching this line means both death counts are under their limits, so the test below
        // reduces to LevelNum % 5 == 0. StageList[LevelNum] is read only when LevelNum <= lvNum,
        // and then a stage after the current one must exist.
        if (LevelNum > lvNum || InitData.stageData.StageList[LevelNum].stage_type == 3)
        {
            if (DataCtrl.Instance.PLayerDiedCount < 3 && DataCtrl.Instance.CurrentLVPLayerDiedCount < 2 && LevelNum % 5 == 0)
            {
                NomailLVList();
                return;
            }
            // Other levels in this range are built from the 130 surface random set.
            Random0r130Lv("130RandomSurface/130RandomSurface");
            return;
        }

        //读取CSV文件
        string str = "LevelJson" + InitData.stageData.StageList[LevelNum - 1].level_id;
        //打包后修改版本
        if (DataCtrl.Instance.StageListVersion == GameLoadStageListVersion.versionDefault)
        {
            // The resource path depends on the stage list version. versionDefault and version3799
            // share the version2 folder, and any other value keeps the bare LevelJson name.
            // Resources.Load takes a path under a Resources folder without its extension.
            str = "AB/StageList/version2/LevelJson" + InitData.stageData.StageList[LevelNum - 1].level_id;

        }
        else if (DataCtrl.Instance.StageListVersion == GameLoadStageListVersion.version3770)
        {
            str = "AB/StageList/version1/LevelJson" + InitData.stageData.StageList[LevelNum - 1].level_id;

        }
        else if (DataCtrl.Instance.StageListVersion == GameLoadStageListVersion.version3799)
        {
            str = "AB/StageList/version2/LevelJson" + InitData.stageData.StageList[LevelNum - 1].level_id;

        }
        else if (DataCtrl.Instance.StageListVersion == GameLoadStageListVersion.version3911)
        {
            str = "AB/StageList/version3/LevelJson" + InitData.stageData.StageList[LevelNum - 1].level_id;

        }

        // A missing asset ends the build with no pieces placed and no length estimate.
        TextAsset binAsset = Resources.Load(str) as TextAsset;
        if (!binAsset)
        {
            return;
        }
        // Splitting on both CR and LF with RemoveEmptyEntries keeps CRLF files from yielding blank
        // rows. Row 0 is skipped below as a header.
        string[] LibraryData = binAsset.text.Split(new char[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);

        InitData.levelData = new LevelData();
        for (int i = 1; i < LibraryData.Length; i++)
        {
            string[] temp = LibraryData[i].Split(new char[] { ',' });
            {
                // Each row needs at least five comma fields, read in order as color, library_id,
                // level_id, area_id and distance; int.Parse throws on a non-integer field.
                // levelData is replaced on each call.
                LevelModle model = new LevelModle()
                {
                    color = int.Parse(temp[0]),
                    library_id = int.Parse(temp[1]),
                    level_id = int.Parse(temp[2]),
                    area_id = int.Parse(temp[3]),
                    distance = int.Parse(temp[4]),
                };
                InitData.levelData.bumpgostagelist.Add(model);
            }

        }


        // More than 25 rows saves the row count minus 10, so 30 rows give 20; 25 or fewer rows
        // save 15.
        if (InitData.levelData.bumpgostagelist.Count > 25)
        {
            DataCtrl.Instance.SaveFaceNum = InitData.levelData.bumpgostagelist.Count - 10;
            DataCtrl.Instance.WriteUserLocalIntData(DataObject.SaveFaceNum, DataCtrl.Instance.SaveFaceNum);
        }
        else
        {
            DataCtrl.Instance.SaveFaceNum = 15;
            DataCtrl.Instance.WriteUserLocalIntData(DataObject.SaveFaceNum, DataCtrl.Instance.SaveFaceNum);
        }

        //先模拟总长度
        for (int i = 0; i < AllGameobject.transform.GetComponent<AllLibraryNum>().num.Count; i++)
        {
            // The estimate covers only the first min(num.Count, row count) rows. It uses the same
            // id 180, id 181 and id - 1 rules as the random builder.
            if (i < InitData.levelData.bumpgostagelist.Count)
            {
                if (InitData.levelData.bumpgostagelist[i].library_id == 180)
                {
                    CurrentLevelAllLibPrefabLength += ArenaAndPlane();
                }
                else if (InitData.levelData.bumpgostagelist[i].library_id == 181)
                {
                    CurrentLevelAllLibPrefabLength +=
                        UIRewads.Instance.Libs[180].transform.GetChild(0).GetComponent<FallObsController>().FlyDistance;
                }
                else
                {
                    CurrentLevelAllLibPrefabLength +=
                AllGameobject.transform.GetComponent<AllLibraryNum>().num[InitData.levelData.bumpgostagelist[i].library_id - 1];
                }
            }

        }
        // Gaps come from each row's distance column.
        for (int i = 0; i < InitData.levelData.bumpgostagelist.Count; i++)
        {
            LastOBJ_Dic += InitData.levelData.bumpgostagelist[i].distance;
        }
        if (GameObject.Find("End(Clone)") != null)
        {
            Destination = GameObject.Find("End(Clone)");
            distances = Vector3.Distance(CarPos.transform.position, Destination.transform.position);
        }
        else
        {
            distances = (CurrentLevelAllLibPrefabLength + LastOBJ_Dic) + 60;
        }
        isCalculateDic = true;
        // Sets the shared instance to this object.
        _instance = this;
        CanStatistics = true;
        float num = 0;
        // With more rows than StartNum, only rows 0 to StartNum - 1 are placed here, and the row
        // at StartNum decides whether dynamicCreateLib runs. Otherwise all rows are placed and the
        // last one gets the end marker.
        if (InitData.levelData.bumpgostagelist.Count > StartNum)
        {
            for (int i = 0; i < StartNum; i++)
            {
                // Rows for another level_id are skipped without moving num, so the next matching
                // row is placed relative to the last placed one.
                if (InitData.levelData.bumpgostagelist[i].level_id == InitData.stageData.StageList[LevelNum - 1].level_id)
                {
                    GameObject pfb = LibsManager._instance.GetGameObjectInDic(InitData.levelData.bumpgostagelist[i].library_id.ToString());
                    if (pfb == null)
                    {
                        pfb = LibsManager._instance.GetGameObjectInDic(InitData.levelData.bumpgostagelist[i].library_id.ToString());
                    }


                    for (int j = 0; j < pfb.transform.childCount; j++)
                    {
                        //障碍物关闭阴影接受
                        if (pfb.transform.GetChild(j).tag == "Enemy"
                            || pfb.transform.GetChild(j).tag == "CubeBarrier"
                            || pfb.transform.GetChild(j).tag == "FlyCubeBarrier")
                        {
                            // These children must have a MeshRenderer. Shadows are turned off on
                            // them before they are counted, and only this builder does so.
                            pfb.transform.GetChild(j).GetComponent<MeshRenderer>().receiveShadows = false;
                        }
                        if (pfb.transform.GetChild(j).tag == "Enemy"
                            || pfb.transform.GetChild(j).tag == "CubeBarrier"
                            || pfb.transform.GetChild(j).tag == "Player"
                            || pfb.transform.GetChild(j).tag == "SpecialGlass")
                        {
                            CurrentLVEnemyCount++;
                        }

                    }


                    if (pfb.transform.GetComponent<LibContorl>() == null)
                    {
                        pfb.AddComponent<LibContorl>();
                    }

                    float offsetZ = 0;
                    if (i == 0)
                    {
                        offsetZ = InitData.levelData.bumpgostagelist[0].distance;
                    }
                    else
                    {
                        offsetZ = InitData.levelData.bumpgostagelist[i].distance;
                    }


                    // The first piece gets extra space. With num 0, libHalfLength 40 and distance
                    // 20, an arena lands at 40 + 120 = 160 and any other piece at 40 + 50 = 90.
                    if (i == 0)
                    {
                        if (pfb.transform.GetComponent<PrefabLib>().prefabLibType == PrefabLibType.ArenaForm)
                        {
                            offsetZ = num + libHalfLength + (offsetZ + 100);
                        }
                        else
                        {
                            offsetZ = num + libHalfLength + (offsetZ + 30); //第二个场景偏移一定距离
                        }
                    }
                    else
                    {
                        offsetZ = num + libHalfLength + offsetZ;
                    }


                    pfb.transform.position = new Vector3(0, 0, offsetZ);


                    CreateMoney(pfb);
                    //创建BOSS物体
                    if (!isRanWanZun && InitData.stageData.StageList[LevelNum - 1].type == 4)
                    {
                        // File-based levels use CreatInstanceBossObj, CreatGoldBox and Roadjoint,
                        // where the random builder uses their Random counterparts.
                        CreatInstanceBossObj(pfb, i);
                    }
                    //创建金盒子
                    CreatGoldBox(pfb, i);
                    //创建边线
                    Roadjoint(pfb, i);
                    num = pfb.transform.position.z;

                    if (pfb.transform.GetComponent<PrefabLib>().prefabLibType == PrefabLibType.ArenaForm)
                    {
                        ArenaSize = pfb.transform.GetChild(0).GetComponent<MeshRenderer>().bounds.size.z;
                        libHalfLength = ArenaSize;
                    }
                    else if (pfb.transform.GetComponent<PrefabLib>().prefabLibType == PrefabLibType.FlyPLane)
                    {
                        FlyPlaneSize = UIRewads.Instance.Libs[180].transform.GetChild(0).GetComponent<FallObsController>().FlyDistance;
                        libHalfLength = FlyPlaneSize;
                    }
                    else
                    {
                        libHalfLength = getLibLength(pfb);
                    }


                    pfb.transform.parent = GameObject.Find("LibParents").transform;
                    lastLibLength = libHalfLength * 2;
                    lastLibPosZ = num;
                    inSceneLibs.Push(pfb);
                }
            }
            if (StartNum < InitData.levelData.bumpgostagelist.Count)
            {
                //生成计算中间库
                if (InitData.levelData.bumpgostagelist[StartNum].library_id == 50 ||
                    InitData.levelData.bumpgostagelist[StartNum].library_id == 49 ||
                    InitData.levelData.bumpgostagelist[StartNum].library_id == 55 ||
                    InitData.levelData.bumpgostagelist[StartNum].library_id == 56 ||
                    InitData.levelData.bumpgostagelist[StartNum].library_id == 57 ||
                    InitData.levelData.bumpgostagelist[StartNum].library_id == 59 ||
                    InitData.levelData.bumpgostagelist[StartNum].library_id == 60 ||
                    InitData.levelData.bumpgostagelist[StartNum].library_id == 108 ||
                    InitData.levelData.bumpgostagelist[StartNum].library_id == 109 ||
                    InitData.levelData.bumpgostagelist[StartNum].library_id == 110)
                {
                    dynamicCreateLib();
                }
            }


        }
        else
        {
            for (int i = 0; i < InitData.levelData.bumpgostagelist.Count; i++)
            {
                if (InitData.levelData.bumpgostagelist[i].level_id == InitData.stageData.StageList[LevelNum - 1].level_id)
                {
                    GameObject pfb = LibsManager._instance.GetGameObjectInDic(InitData.levelData.bumpgostagelist[i].library_id.ToString());
                    if (pfb == null)
                    {
                        pfb = LibsManager._instance.GetGameObjectInDic(InitData.levelData.bumpgostagelist[i].library_id.ToString());
                    }
                    // This position is overwritten below once offsetZ is known.
                    pfb.transform.position = new Vector3(0, 0, 0);
                    for (int j = 0; j < pfb.transform.childCount; j++)
                    {
                        //障碍物关闭阴影接受
                        if (pfb.transform.GetChild(j).tag == "Enemy"
                            || pfb.transform.GetChild(j).tag == "CubeBarrier"
                            || pfb.transform.GetChild(j).tag == "FlyCubeBarrier")
                        {
                            pfb.transform.GetChild(j).GetComponent<MeshRenderer>().receiveShadows = false;
                        }
                        if (pfb.transform.GetChild(j).tag == "Enemy"
                            || pfb.transform.GetChild(j).tag == "CubeBarrier"
                            || pfb.transform.GetChild(j).tag == "Player"
                            || pfb.transform.GetChild(j).tag == "SpecialGlass")
                        {
                            CurrentLVEnemyCount++;
                        }

                    }


                    if (pfb.transform.GetComponent<LibContorl>() == null)
                    {
                        pfb.AddComponent<LibContorl>();
                    }

                    float offsetZ = 0;
                    if (i == 0)
                    {
                        offsetZ = InitData.levelData.bumpgostagelist[0].distance;
                    }
                    else
                    {
                        offsetZ = InitData.levelData.bumpgostagelist[i].distance;
                    }


                    if (i == 0)
                    {
                        if (pfb.transform.GetComponent<PrefabLib>().prefabLibType == PrefabLibType.ArenaForm)
                        {
                            offsetZ = num + libHalfLength + (offsetZ + 100);
                        }
                        else
                        {
                            offsetZ = num + libHalfLength + (offsetZ + 30); //第二个场景偏移一定距离
                        }
                    }
                    else
                    {
                        offsetZ = num + libHalfLength + offsetZ;
                    }


                    pfb.transform.position = new Vector3(0, 0, offsetZ);


                    CreateMoney(pfb);
                    //创建BOSS物体
                    if (!isRanWanZun && InitData.stageData.StageList[LevelNum - 1].type == 4)
                    {
                        CreatInstanceBossObj(pfb, i);
                    }
                    //创建金盒子
                    CreatGoldBox(pfb, i);
                    //创建边线
                    Roadjoint(pfb, i);
                    num = pfb.transform.position.z;

                    if (pfb.transform.GetComponent<PrefabLib>().prefabLibType == PrefabLibType.ArenaForm)
                    {
                        ArenaSize = pfb.transform.GetChild(0).GetComponent<MeshRenderer>().bounds.size.z;
                        libHalfLength = ArenaSize;
                    }
                    else if (pfb.transform.GetComponent<PrefabLib>().prefabLibType == PrefabLibType.FlyPLane)
                    {
                        FlyPlaneSize = UIRewads.Instance.Libs[180].transform.GetChild(0).GetComponent<FallObsController>().FlyDistance;
                        libHalfLength = FlyPlaneSize;
                    }
                    else
                    {
                        libHalfLength = getLibLength(pfb);
                    }


                    pfb.transform.parent = GameObject.Find("LibParents").transform;
                    lastLibLength = libHalfLength * 2;
                    lastLibPosZ = num;
                    inSceneLibs.Push(pfb);

                    // The end marker is added only when the final row belongs to this level and is
                    // not an arena; otherwise none is made here.
                    if (i == InitData.levelData.bumpgostagelist.Count - 1 && pfb.transform.GetComponent<PrefabLib>().prefabLibType != PrefabLibType.ArenaForm)
                    {
                        float lastLibLength = getLibLength(pfb);
                        Instantiate(EndOBJ).transform.position = new Vector3(0, 0, pfb.transform.position.z + 70 + libHalfLength / 2);
                        GameObject road = Instantiate(Bumo_road);
                        road.transform.SetParent(AllRoad.transform);
                        road.transform.position = new Vector3(0, 0, pfb.transform.position.z + lastLibLength);
                        road.transform.localScale = new Vector3(1, 1, 50);
                    }
                }
            }

        }
    }
}
