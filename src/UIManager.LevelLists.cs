/*
 * Reads level tables from Resources text assets and lays out a run's track pieces along the z
 * axis, either from a fixed list or from randomly assembled pools. Both paths parse
 * comma-separated rows into InitData and estimate the total run distance. They then fetch each
 * piece from LibsManager, count its tagged children, place it after the previous piece, and attach
 * money, gold boxes, road joints and, for stage type 4, boss objects. Placement carries state
 * through currentPos, libHalfLength, lastLibLength, lastLibPosZ and the inSceneLibs stack, so
 * pieces must be placed strictly in list order. When every piece is built in one pass, an end
 * marker and a stretched Bumo_road follow the last non-arena piece.
 */
using DG.Tweening;
using System;
using UnityEngine;
using Random = UnityEngine.Random;


public partial class UIManager : MonoBehaviour
{
    /// <summary>
    /// 读取当前冒险模式下的列表
    /// </summary>
    public void NomailLVList()
    {
        // Random.Range with int arguments excludes the maximum, so one of 19 tables,
        // LevelJson10001 to LevelJson10019, is chosen.
        int levelId = Random.Range(10001, 10020);
        string ss = "LevelJson"+ levelId;
        print(ss);
        TextAsset txt = Resources.Load(ss) as TextAsset;
        // Resources.Load gives null for a missing asset, and the as cast gives null for a non-text
        // asset; either way the method returns before InitData.levelData is replaced, so the
        // previous level data stays in place.
        if (!txt)
        {
            return;
        }
        // Splitting on both CR and LF with RemoveEmptyEntries makes CRLF and LF files yield the
        // same rows and drops blank lines. The loop below starts at 1, so row 0 is treated as a
        // header.
        string[] lines = txt.text.Split(new char[] { '\r', '\n' }, System.StringSplitOptions.RemoveEmptyEntries);
        InitData.levelData = new LevelData();
        for (int i = 1; i < lines.Length; i++)
        {
            // Each row needs at least five comma-separated integer fields, in the order color,
            // library id, level id, area id and distance. A shorter row throws
            // IndexOutOfRangeException and a non-integer makes int.Parse throw FormatException,
            // which stops the whole layout.
            string[] t = lines[i].Split(',');
            LevelModle zhuxing;
            zhuxing.color = int.Parse(t[0]);
            zhuxing.library_id = int.Parse(t[1]);
            zhuxing.level_id = int.Parse(t[2]);
            zhuxing.area_id = int.Parse(t[3]);
            zhuxing.distance = int.Parse(t[4]);
    
            // Rows keep file order, and that order is the placement order used below.
            InitData.levelData.bumpgostagelist.Add(zhuxing);
        }
        // Sums the length of each listed piece into CurrentLevelAllLibPrefabLength; the bound
        // check on j limits the sum to the first min(num.Count, row count) entries. Id 180 takes
        // its length from ArenaAndPlane, id 181 from the FlyDistance of Libs[180]'s first child,
        // and every other id reads num at library_id - 1, so ids are 1-based there.
        for (int j = 0; j < AllGameobject.transform.GetComponent<AllLibraryNum>().num.Count; j++)
        {
            if (j < InitData.levelData.bumpgostagelist.Count)
            {
                if (InitData.levelData.bumpgostagelist[j].library_id == 180)//如果当前面片是
                {
                    CurrentLevelAllLibPrefabLength += ArenaAndPlane();
                }
                else if (InitData.levelData.bumpgostagelist[j].library_id == 181)
                {
                    CurrentLevelAllLibPrefabLength += UIRewads.Instance.Libs[180].transform.GetChild(0).GetComponent<FallObsController>().FlyDistance;
                }
                else
                {
                    CurrentLevelAllLibPrefabLength += AllGameobject.transform.GetComponent<AllLibraryNum>().num[InitData.levelData.bumpgostagelist[j].library_id - 1];
                }
            }
        }
        // Adds every row's gap distance onto LastOBJ_Dic, which, like
        // CurrentLevelAllLibPrefabLength, is added to here rather than reset.
        for (int i = 0; i < InitData.levelData.bumpgostagelist.Count; i++)
        {
            LastOBJ_Dic += InitData.levelData.bumpgostagelist[i].distance;
        }

        // When an object named End(Clone) exists, distances is measured from the car to it.
        // Otherwise it is estimated as summed piece lengths plus gaps plus 60, e.g. 300 + 120 + 60
        // = 480.
        if (GameObject.Find("End(Clone)") != null)
        {
            Destination = GameObject.Find("End(Clone)");
            distances = Vector3.Distance(CarPos.transform.position, Destination.transform.position);
        }
        else
        {
            distances = CurrentLevelAllLibPrefabLength + LastOBJ_Dic + 60;
        }

        // These flags and _instance are set only after distances holds its value for this level.
        isCalculateDic = true;
        _instance = this;
        CanStatistics = true;
        float currentPos = 0.0f;//初始位置
        // With more rows than StartNum, only the first StartNum pieces are built now. Otherwise
        // every row is built, and the end marker goes after the last one.
        if (InitData.levelData.bumpgostagelist.Count > StartNum)
        {
            for (int i = 0; i < StartNum; i++)
            {
                GameObject Lib = LibsManager._instance.GetGameObjectInDic(InitData.levelData.bumpgostagelist[i].library_id.ToString());
                if (Lib == null)
                {
                   Lib = LibsManager._instance.GetGameObjectInDic
                   (InitData.levelData.bumpgostagelist[i].library_id.ToString());
                }


                // Only direct children are examined. Children tagged Enemy, CubeBarrier or
                // FlyCubeBarrier stop receiving shadows and must carry a MeshRenderer. Children
                // tagged Enemy, CubeBarrier, Player or SpecialGlass each add one to
                // CurrentLVEnemyCount, which accumulates over all pieces.
                for (int j = 0; j < Lib.transform.childCount; j++)
                {
                    if (Lib.transform.GetChild(j).tag == "Enemy" || Lib.transform.GetChild(j).tag == "CubeBarrier" || Lib.transform.GetChild(j).tag == "FlyCubeBarrier")
                    {
                        Lib.transform.GetChild(j).GetComponent<MeshRenderer>().receiveShadows = false;
                    }
                    if (Lib.transform.GetChild(j).tag == "Enemy" || Lib.transform.GetChild(j).tag == "CubeBarrier" || Lib.transform.GetChild(j).tag == "Player" || Lib.transform.GetChild(j).tag == "SpecialGlass")
                    {
                        CurrentLVEnemyCount += 1;
                    }
                }

                // LibContorl is added at most once, so a reused piece that already has one keeps
                // it.
                if (Lib.transform.GetComponent<LibContorl>() == null)
                {
                    Lib.AddComponent<LibContorl>();
                }

                // The gap before a piece is its row's distance. The first piece also gets an extra
                // lead of 100 if it is an arena and 30 otherwise, and it adds whatever
                // libHalfLength holds on entry.
                float nextLibLength = i == 0 ? InitData.levelData.bumpgostagelist[0].distance : InitData.levelData.bumpgostagelist[i].distance;
                float nextPos;
                if (i == 0)
                {
                    if (Lib.transform.GetComponent<PrefabLib>().prefabLibType == PrefabLibType.ArenaForm)
                    {
                        nextPos = currentPos + libHalfLength + (nextLibLength + 100);
                    }
                    else
                    {
                        nextPos = currentPos + libHalfLength + (nextLibLength + 30);
                    }
                }
                else
                {
                    // Example: a previous piece at z = 200 with libHalfLength 40, followed by a
                    // gap of 15, puts this piece at 200 + 40 + 15 = 255.
                    nextPos = currentPos + libHalfLength + nextLibLength;
                }

                // Only z carries the layout; x and y are fixed at 0.
                Lib.transform.position = new Vector3(0f, 0, nextPos);
                //下一个面片向后移动距离
                CreateMoney(Lib);

                // Boss objects are created only outside isRanWanZun and only when the current
                // stage's type is 4. StageList is indexed by LevelNum - 1, so LevelNum counts from
                // 1.
                if (!isRanWanZun)
                {
                    if (InitData.stageData.StageList[LevelNum - 1].type == 4)//简单模式创建boss物体
                    {
                        CreatInstanceBossObj(Lib, i);
                    }
                }

                // The gold box and road joint receive the piece together with its index i, after
                // the piece already has its final z.
                CreatGoldBox(Lib, i);

                Roadjoint(Lib, i);
                // currentPos takes this piece's z before libHalfLength is updated, so the next
                // iteration adds this piece's length and the next gap onto it.
                currentPos = Lib.transform.position.z;//更改当前位置
                //获取当前模块长度 竞技场地面长度的计算方式不同
                if (Lib.transform.GetComponent<PrefabLib>().prefabLibType == PrefabLibType.ArenaForm)
                {
                    ArenaSize = Lib.transform.GetChild(0).GetComponent<MeshRenderer>().bounds.size.z;
                    libHalfLength = ArenaSize;
                }
                else if (Lib.transform.GetComponent<PrefabLib>().prefabLibType == PrefabLibType.FlyPLane)
                {
                    FlyPlaneSize = UIRewads.Instance.Libs[180].transform.GetChild(0).GetComponent<FallObsController>().FlyDistance;
                    libHalfLength = FlyPlaneSize;
                }
                else
                {

                    libHalfLength = getLibLength(Lib);
                }

                // Setting Transform.parent keeps the world position by default, so the placement
                // above survives reparenting under LibParents, which GameObject.Find must be able
                // to locate.
                Lib.transform.parent = GameObject.Find("LibParents").transform;
                // lastLibLength is twice libHalfLength and lastLibPosZ is the piece's z.
                // inSceneLibs is a stack, so the piece placed most recently is on top.
                lastLibLength = libHalfLength * 2;
                lastLibPosZ = currentPos;
                inSceneLibs.Push(Lib);
            }
            // Looks at the first row not yet built, index StartNum; dynamicCreateLib runs only
            // when that row's id is one of the ten listed ids.
            if (StartNum<InitData.levelData.bumpgostagelist.Count)//如果面片数大于当前展示的面片数
            {
                if (InitData.levelData.bumpgostagelist[StartNum].library_id == 50 || InitData.levelData.bumpgostagelist[StartNum].library_id == 49 || InitData.levelData.bumpgostagelist[StartNum].library_id == 55 || InitData.levelData.bumpgostagelist[StartNum].library_id == 56
                        || InitData.levelData.bumpgostagelist[StartNum].library_id == 57 || InitData.levelData.bumpgostagelist[StartNum].library_id == 59 || InitData.levelData.bumpgostagelist[StartNum].library_id == 60 || InitData.levelData.bumpgostagelist[StartNum].library_id == 108
                        || InitData.levelData.bumpgostagelist[StartNum].library_id == 109 || InitData.levelData.bumpgostagelist[StartNum].library_id == 110)
               {
                    dynamicCreateLib();
                }
            }
        }
        else
        {
            // Here the list is no longer than StartNum, so every row is built in one pass, using
            // the same placement, tagging and attachment steps as above.
            for (int i = 0; i < InitData.levelData.bumpgostagelist.Count; i++)
            {
                GameObject Lib = LibsManager._instance.GetGameObjectInDic(InitData.levelData.bumpgostagelist
                [i].library_id.ToString());
                if (Lib == null)
                {
                    Lib = LibsManager._instance.GetGameObjectInDic
                    (InitData.levelData.bumpgostagelist[i].library_id.ToString());
                }
                // The piece starts at the origin; its real z is set below once the gap is known.
                Lib.transform.position = new Vector3(0.0f, 0, 0f);
    
                for (int j = 0; j < Lib.transform.childCount; j++)
                {
                    if (Lib.transform.GetChild(j).tag == "Enemy" || Lib.transform.GetChild(j).tag == "CubeBarrier" || Lib.transform.GetChild(j).tag == "FlyCubeBarrier")
                    {
                        Lib.transform.GetChild(j).GetComponent<MeshRenderer>().receiveShadows = false;
                    }
                    if (Lib.transform.GetChild(j).tag == "Enemy" || Lib.transform.GetChild(j).tag == "CubeBarrier" || Lib.transform.GetChild(j).tag == "Player" || Lib.transform.GetChild(j).tag == "SpecialGlass")
                    {
                        CurrentLVEnemyCount += 1;
                    }
                }

                if (Lib.transform.GetComponent<LibContorl>() == null)
                {
                    Lib.AddComponent<LibContorl>();
                }


                float nextLibLength = i == 0 ? InitData.levelData.bumpgostagelist[0].distance : InitData.levelData.bumpgostagelist[i].distance;
                float nextPos;
                if (i == 0)
                {
                    if (Lib.transform.GetComponent<PrefabLib>().prefabLibType == PrefabLibType.ArenaForm)
                    {
                        nextPos = currentPos + libHalfLength + (nextLibLength + 100);
                    }
                    else
                    {
                        nextPos = currentPos + libHalfLength + (nextLibLength + 30);
                    }
                }
                else
                {
                    nextPos = currentPos + libHalfLength + nextLibLength;
                }

                Lib.transform.position = new Vector3(0f, 0, nextPos);
                //下一个面片向后移动距离
                CreateMoney(Lib);

                if (!isRanWanZun)
                {
                    if (InitData.stageData.StageList[LevelNum - 1].type == 4)//简单模式创建boss物体
                    {
                        CreatInstanceBossObj(Lib, i);
                    }
                }
  
                CreatGoldBox(Lib, i);

                Roadjoint(Lib, i);
                currentPos = Lib.transform.position.z;//更改当前位置
                //获取当前模块长度 竞技场地面长度的计算方式不同
                if (Lib.transform.GetComponent<PrefabLib>().prefabLibType == PrefabLibType.ArenaForm)
                {
                    ArenaSize = Lib.transform.GetChild(0).GetComponent<MeshRenderer>().bounds.size.z;
                    libHalfLength = ArenaSize;
                }
                else if (Lib.transform.GetComponent<PrefabLib>().prefabLibType == PrefabLibType.FlyPLane)
                {
                    FlyPlaneSize = UIRewads.Instance.Libs[180].transform.GetChild(0).GetComponent<FallObsController>().FlyDistance;
                    libHalfLength = FlyPlaneSize;
                }
                else
                {
                  
                        libHalfLength = getLibLength(Lib);
                }

                Lib.transform.parent = GameObject.Find("LibParents").transform;
                lastLibLength = libHalfLength * 2;
                lastLibPosZ = currentPos;
                inSceneLibs.Push(Lib);


                // After the last row, a non-arena piece gets the end marker at its z plus 70 plus
                // half of libHalfLength, e.g. 900 + 70 + 20 = 990 for libHalfLength 40. It also
                // gets a Bumo_road under AllRoad at its z plus getLibLength, stretched to 50 on z.
                // An arena as the last piece gets neither.
                if (i == InitData.levelData.bumpgostagelist.Count - 1)//判断是否为最后一个
                {
                    if (Lib.transform.GetComponent<PrefabLib>().prefabLibType != PrefabLibType.ArenaForm)
                    {
                        float bumo_road_length = getLibLength(Lib);
                        Instantiate(EndOBJ).transform.position = new Vector3(0, 0, Lib.transform.position.z + 70 + libHalfLength / 2);
                        GameObject bumo = Instantiate(Bumo_road);
                        bumo.transform.SetParent(AllRoad.transform);
                        bumo.transform.position = new Vector3(0, 0, Lib.transform.position.z + bumo_road_length);
                        bumo.transform.localScale = new Vector3(1, 1, 50);//拖长末端布幕
                    }
                }
            }
        }      
    }
    /// <summary>
    /// 读取当前无尽模式下的列表
    /// </summary>
    /// <param name="Path"></param>
    public void Random0r130Lv(string Path)
    {
        // Path names the table of candidate pieces. A missing or non-text asset returns before
        // InitData.RandomLevelData is replaced.
        TextAsset txt = Resources.Load(Path) as TextAsset;
        if (!txt)
        {
            return;
        }
        // Uses the same header-skipping parse as the fixed list. Each row needs seven integer
        // fields: number, library id, weight, min distance, max distance, length and hard.
        string[] lines = txt.text.Split(new char[] { '\r', '\n' }, System.StringSplitOptions.RemoveEmptyEntries);
        InitData.RandomLevelData = new RandomLevelData();
        for (int i = 1; i < lines.Length; i++)
        {
            string[] t = lines[i].Split(',');
            RandomLevelModle zhuxing;
            zhuxing.Number = int.Parse(t[0]);
            zhuxing.library_id = int.Parse(t[1]);
            zhuxing.weight = int.Parse(t[2]);
            zhuxing.MinDistance = int.Parse(t[3]);
            zhuxing.MaxDistance = int.Parse(t[4]);
            zhuxing.length = int.Parse(t[5]);
            zhuxing.hard = int.Parse(t[6]);

            // Rows keep file order; the weight, distance, length and hard values feed the count
            // setting and the random build below.
            InitData.RandomLevelData.RandomLevelList.Add(zhuxing);
        }

        // Picks one of five alternative tables, 130LvListJson1 to 130LvListJson5, because the int
        // maximum is excluded. If that asset is missing, the method returns after RandomLevelData
        // has already been replaced but before any layout.
        TextAsset txt2 = Resources.Load("AB/EndLessList/130LvListJson" + Random.Range(1, 6)) as TextAsset;
        if (!txt2)
        {
            return;
        }
        string[] lines2 = txt2.text.Split(new char[] { '\r', '\n' }, System.StringSplitOptions.RemoveEmptyEntries);
        InitData.RandomLvABtestData = new RandomLvABtestData();
        for (int i = 1; i < lines2.Length; i++)
        {
            // These rows need at least five fields; the three distance columns are kept as strings
            // and are not parsed.
            string[] t = lines2[i].Split(',');
            RandomLvABtestModle zhuxing2;
            zhuxing2.ID = int.Parse(t[0]);
            zhuxing2.LibHard = int.Parse(t[1]);
            zhuxing2.Distance_1 = t[2];
            zhuxing2.Distance_2 = t[3];
            zhuxing2.Distance_3 = t[4];
            InitData.RandomLvABtestData.RandomLvABtestList.Add(zhuxing2);
        }
        // Under version130New, SaveFaceNum becomes the first row's length minus 10 when that
        // length is over 25 (e.g. 40 gives 30), and 15 otherwise. Both cases write the value to
        // local user data, and other versions leave SaveFaceNum unchanged.
        if (!isRanWanZun)
        {
            switch (DataCtrl.Instance.EndlessListVersion)
            {
                case GameLoadEndlessListVersion.version130New:
                    //随机面片数为 适配面片数时加载已通关面片数，否则显示的是15
                    if (InitData.RandomLevelData.RandomLevelList[0].length > 25)
                    {
                        DataCtrl.Instance.SaveFaceNum = InitData.RandomLevelData.RandomLevelList[0].length - 10;
                        DataCtrl.Instance.WriteUserLocalIntData(DataObject.SaveFaceNum, DataCtrl.Instance.SaveFaceNum);
                    }
                    else
                    {
                        DataCtrl.Instance.SaveFaceNum = 15;
                        DataCtrl.Instance.WriteUserLocalIntData(DataObject.SaveFaceNum, DataCtrl.Instance.SaveFaceNum);
                    }
                    break;
                default:
                    break;
            }
        }

        // Outside isRanWanZun, the layout is handed to Normail130lv or ABtest130NewLv by version,
        // and any other version builds nothing here. Under isRanWanZun the layout is built below.
        if (!isRanWanZun)
        {
            switch (DataCtrl.Instance.EndlessListVersion)
            {
                case GameLoadEndlessListVersion.versionDefault:
                    Normail130lv();
                    break;
                case GameLoadEndlessListVersion.version75New:
                    ABtest130NewLv();
                    break;
                case GameLoadEndlessListVersion.version130New:
                    ABtest130NewLv();
                    break;
                case GameLoadEndlessListVersion.version130Now:
                    Normail130lv();
                    break;
                default:
                    break;
            }
        }
        else
        {
            // Fills three weighted pools keyed by hard 1, 2 and 3. A row is added as many times as
            // its weight, so within its pool a weight-3 id is three times as likely as a weight-1
            // id. Rows with weight 0 or any other hard value are left out, and the pools are added
            // to here, not cleared.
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
            // The pick runs through a single if/else chain, so each iteration adds exactly one id
            // and AllRandomLibPrefabs gains SaveFaceNum entries, which are used below.
            for (int i = 0; i < DataCtrl.Instance.SaveFaceNum; i++)
            {
                // num is 1, 2 or 3. lastRandom123 prevents two picks in a row from pool two or two
                // in a row from pool three, while pool one may repeat. Because it is a field, the
                // first pick of a call sees the last pick of the previous call. Random.Range(0, 0)
                // returns 0, so an empty pool throws on indexing.
                int num = Random.Range(1, 4);
                if (num == 1)
                {
                    randomLibIDIndex = Random.Range(0, RandomLibOne.Count);
                    AllRandomLibPrefabs.Add(RandomLibOne[randomLibIDIndex]);
                    lastRandom123 = 1;
                }
                else if (num == 2 && lastRandom123 != 2)
                {
                    randomLibIDIndex = Random.Range(0, RandomLibTwo.Count);
                    AllRandomLibPrefabs.Add(RandomLibTwo[randomLibIDIndex]);
                    lastRandom123 = 2;
                }
                else if (num == 2)
                {
                    // Reached when num is 2 right after a pool-two pick; firstPick 0 or 1 chooses
                    // pool one or pool three at even odds.
                    int firstPick = Random.Range(0, 2);
                    if (firstPick == 0)
                    {
                        randomLibIDIndex = Random.Range(0, RandomLibOne.Count);
                        AllRandomLibPrefabs.Add(RandomLibOne[randomLibIDIndex]);
                        lastRandom123 = 1;
                    }
                    if (firstPick == 1)
                    {
                        randomLibIDIndex = Random.Range(0, RandomLibThree.Count);
                        AllRandomLibPrefabs.Add(RandomLibThree[randomLibIDIndex]);
                        lastRandom123 = 3;
                    }
                }
                else if (num == 3 && lastRandom123 != 3)
                {
                    randomLibIDIndex = Random.Range(0, RandomLibThree.Count);
                    AllRandomLibPrefabs.Add(RandomLibThree[randomLibIDIndex]);
                    lastRandom123 = 3;
                }
                else
                {
                    // Reached only when num is 3 right after a pool-three pick; secondPick 0 or 1
                    // chooses pool one or pool two at even odds.
                    int secondPick = Random.Range(0, 2);
                    if (secondPick == 0)
                    {
                        randomLibIDIndex = Random.Range(0, RandomLibOne.Count);
                        AllRandomLibPrefabs.Add(RandomLibOne[randomLibIDIndex]);
                        lastRandom123 = 1;
                    }
                    if (secondPick == 1)
                    {
                        randomLibIDIndex = Random.Range(0, RandomLibTwo.Count);
                        AllRandomLibPrefabs.Add(RandomLibTwo[randomLibIDIndex]);
                        lastRandom123 = 2;
                    }
                }
            }


            // For each picked id, CurrentSurfaceIndex ends at the last row with that id, and keeps
            // its earlier value if no row matches. The gap is drawn from MinDistance up to
            // MaxDistance minus 1, e.g. 20 and 30 give 20 to 29, while equal bounds give that
            // value.
            for (int i = 0; i < DataCtrl.Instance.SaveFaceNum; i++)
            {
                for (int j = 0; j < InitData.RandomLevelData.RandomLevelList.Count; j++)
                {
                    if (InitData.RandomLevelData.RandomLevelList[j].library_id == AllRandomLibPrefabs[i])
                    {
                        CurrentSurfaceIndex = j;
                    }
                }
                int distance = Random.Range(InitData.RandomLevelData.RandomLevelList[CurrentSurfaceIndex].MinDistance,
                        InitData.RandomLevelData.RandomLevelList[CurrentSurfaceIndex].MaxDistance);
                AllRandomLibPrefabsDistance.Add(distance);


            }


            // Sums the picked pieces' lengths with the same rules as the fixed list: ids 180 and
            // 181 are handled separately, and other ids index num at id - 1.
            for (int i = 0; i < DataCtrl.Instance.SaveFaceNum; i++)
            {
                if (i < DataCtrl.Instance.SaveFaceNum)
                {
                    if (AllRandomLibPrefabs[i] == 180)//如果当前面片是
                    {
                        CurrentLevelAllLibPrefabLength += ArenaAndPlane();
                    }
                    else if (AllRandomLibPrefabs[i] == 181)
                    {
                        CurrentLevelAllLibPrefabLength += UIRewads.Instance.Libs[180].transform.GetChild(0).GetComponent<FallObsController>().FlyDistance;
                    }
                    else
                    {
                        CurrentLevelAllLibPrefabLength += AllGameobject.transform.GetComponent<AllLibraryNum>().num[AllRandomLibPrefabs[i] - 1];
                    }
                }
            }
            // Adds the drawn gaps onto LastOBJ_Dic. distances then follows the same
            // measured-or-estimated rule as the fixed list.
            for (int i = 0; i < AllRandomLibPrefabsDistance.Count; i++)
            {
                LastOBJ_Dic += AllRandomLibPrefabsDistance[i];
            }
            if (GameObject.Find("End(Clone)") != null)
            {
                Destination = GameObject.Find("End(Clone)");
                distances = Vector3.Distance(CarPos.transform.position, Destination.transform.position);
            }
            else
            {
                distances = CurrentLevelAllLibPrefabLength + LastOBJ_Dic + 60;
            }

            isCalculateDic = true;
            _instance = this;
            CanStatistics = true;
            float currentPos = 0;//初始位置
            // Both branches build all SaveFaceNum picked pieces. With more than StartNum pieces,
            // dynamicRandomCreateLib follows each piece whose id is in the listed set and no end
            // marker is placed; otherwise the end marker follows the last piece.
            if (DataCtrl.Instance.SaveFaceNum > StartNum)
            {
                for (int i = 0; i < DataCtrl.Instance.SaveFaceNum; i++)
                {
                    GameObject Lib = LibsManager._instance.GetGameObjectInDic(AllRandomLibPrefabs[i].ToString());

                    if (Lib == null)
                    {
                        Lib = LibsManager._instance.GetGameObjectInDic(AllRandomLibPrefabs[i].ToString());
                    }

                    // Only the tagged-child count is updated here; shadow settings on children are
                    // left as they are.
                    for (int j = 0; j < Lib.transform.childCount; j++)
                    {
                        if (Lib.transform.GetChild(j).tag == "Enemy" || Lib.transform.GetChild(j).tag == "CubeBarrier" || Lib.transform.GetChild(j).tag == "Player" || Lib.transform.GetChild(j).tag == "SpecialGlass")
                        {
                            CurrentLVEnemyCount += 1;
                        }
                    }

                    if (Lib.transform.GetComponent<LibContorl>() == null)
                    {
                        Lib.AddComponent<LibContorl>();
                    }
                    // CurrentSurfaceIndex is set again for this piece, to the last row matching
                    // its id, before the attachment calls run.
                    for (int j = 0; j < InitData.RandomLevelData.RandomLevelList.Count; j++)
                    {
                        if (InitData.RandomLevelData.RandomLevelList[j].library_id == AllRandomLibPrefabs[i])
                        {
                            CurrentSurfaceIndex = j;
                        }
                    }
                    // The first piece uses a fixed gap of 110 and later pieces use their drawn
                    // gap. For example, a piece after one at z = 300 with libHalfLength 35 and gap
                    // 25 lands at 360.
                    float nextLibLength = i == 0 ? 110 : AllRandomLibPrefabsDistance[i];
                    float nextPos = currentPos + libHalfLength + nextLibLength;
                    Lib.transform.position = new Vector3(0f, 0, nextPos);
                    //下一个面片向后移动距离
                    CreateMoney(Lib);

                    if (!isRanWanZun)
                    {
                        if (InitData.stageData.StageList[LevelNum - 1].type == 4)//简单模式创建boss物体
                        {
                            CreatInstanceRandomBossObj(Lib, i);
                        }
                    }
               
                    // The random variants of the gold box and road joint receive the piece and its
                    // index, after the piece has its final z.
                    CreatRandomGoldBox(Lib, i);
                    RoadRandomjoint(Lib, i);
                    currentPos = Lib.transform.position.z;
                    if (Lib.transform.GetComponent<PrefabLib>().prefabLibType == PrefabLibType.ArenaForm)
                    {
                        ArenaSize = Lib.transform.GetChild(0).GetComponent<MeshRenderer>().bounds.size.z;
                        libHalfLength = ArenaSize;
                    }
                    else if (Lib.transform.GetComponent<PrefabLib>().prefabLibType == PrefabLibType.FlyPLane)
                    {
                        FlyPlaneSize = UIRewads.Instance.Libs[180].transform.GetChild(0).GetComponent<FallObsController>().FlyDistance;
                        libHalfLength = FlyPlaneSize;
                    }
                    else
                    {
                        libHalfLength = getLibLength(Lib);
                    }
                    Lib.transform.parent = GameObject.Find("LibParents").transform;
                    lastLibLength = libHalfLength * 2;
                    lastLibPosZ = currentPos;
                    inSceneLibs.Push(Lib);
                    // Checked per piece, so each listed id in the run triggers
                    // dynamicRandomCreateLib right after that piece is pushed onto inSceneLibs.
                    if (StartNum < DataCtrl.Instance.SaveFaceNum)
                    {
                        if (AllRandomLibPrefabs[i] == 50 || AllRandomLibPrefabs[i] == 49 || AllRandomLibPrefabs[i] == 55 || AllRandomLibPrefabs[i] == 56 || AllRandomLibPrefabs[i] == 57 || AllRandomLibPrefabs[i] == 59
                              || AllRandomLibPrefabs[i] == 60 || AllRandomLibPrefabs[i] == 108 || AllRandomLibPrefabs[i] == 109 || AllRandomLibPrefabs[i] == 110)
                        {
                            dynamicRandomCreateLib();

                        }

                    }
                }
            }
            else
            {
                for (int i = 0; i < DataCtrl.Instance.SaveFaceNum; i++)
                {
                    GameObject Lib = LibsManager._instance.GetGameObjectInDic(AllRandomLibPrefabs[i].ToString());

                    if (Lib == null)
                    {
                        Lib = LibsManager._instance.GetGameObjectInDic(AllRandomLibPrefabs[i].ToString());
                    }

                    for (int j = 0; j < Lib.transform.childCount; j++)
                    {
                        if (Lib.transform.GetChild(j).tag == "Enemy" || Lib.transform.GetChild(j).tag == "CubeBarrier" || Lib.transform.GetChild(j).tag == "Player" || Lib.transform.GetChild(j).tag == "SpecialGlass")
                        {
                            CurrentLVEnemyCount += 1;
                        }
                    }

                    if (Lib.transform.GetComponent<LibContorl>() == null)
                    {
                        Lib.AddComponent<LibContorl>();
                    }
                    for (int j = 0; j < InitData.RandomLevelData.RandomLevelList.Count; j++)
                    {
                        if (InitData.RandomLevelData.RandomLevelList[j].library_id == AllRandomLibPrefabs[i])
                        {
                            CurrentSurfaceIndex = j;
                        }
                    }
                    // Same placement rule as the other branch: a gap of 110 before the first
                    // piece, then the drawn gap.
                    float nextLibLength = i == 0 ? 110 : AllRandomLibPrefabsDistance[i];
                    float nextPos = currentPos + libHalfLength + nextLibLength;
                    Lib.transform.position = new Vector3(0f, 0, nextPos);
                    //下一个面片向后移动距离
                    CreateMoney(Lib);

                    if (!isRanWanZun)
                    {
                        if (InitData.stageData.StageList[LevelNum - 1].type == 4)//简单模式创建boss物体
                        {
                            CreatInstanceRandomBossObj(Lib, i);
                        }
                    }
          
                    CreatRandomGoldBox(Lib, i);
                    RoadRandomjoint(Lib, i);
                    currentPos = Lib.transform.position.z;
                    if (Lib.transform.GetComponent<PrefabLib>().prefabLibType == PrefabLibType.ArenaForm)
                    {
                        ArenaSize = Lib.transform.GetChild(0).GetComponent<MeshRenderer>().bounds.size.z;
                        libHalfLength = ArenaSize;
                    }
                    else if (Lib.transform.GetComponent<PrefabLib>().prefabLibType == PrefabLibType.FlyPLane)
                    {
                        FlyPlaneSize = UIRewads.Instance.Libs[180].transform.GetChild(0).GetComponent<FallObsController>().FlyDistance;
                        libHalfLength = FlyPlaneSize;
                    }
                    else
                    {
                        libHalfLength = getLibLength(Lib);
                    }
                    Lib.transform.parent = GameObject.Find("LibParents").transform;
                    lastLibLength = libHalfLength * 2;
                    lastLibPosZ = currentPos;
                    inSceneLibs.Push(Lib);

                    // The last piece, unless it is an arena, gets the end marker at z + 70 +
                    // libHalfLength / 2 and a Bumo_road stretched to 50 on z at z plus
                    // getLibLength. For a piece that is neither arena nor fly plane, both lengths
                    // come from getLibLength.
                    if (i == DataCtrl.Instance.SaveFaceNum - 1)//判断是否为最后一个
                    {
                        if (Lib.transform.GetComponent<PrefabLib>().prefabLibType != PrefabLibType.ArenaForm)
                        {
                            float bumo_road_length = getLibLength(Lib);
                            Instantiate(EndOBJ).transform.position = new Vector3(0, 0, Lib.transform.position.z + 70 + libHalfLength / 2);
                            GameObject go = Instantiate(Bumo_road);
                            go.transform.SetParent(AllRoad.transform);
                            go.transform.position = new Vector3(0, 0, Lib.transform.position.z + bumo_road_length);
                            go.transform.localScale = new Vector3(1, 1, 50);//拖长末端布幕
                        }
                    }
                }
            }
        }        
    }
}
