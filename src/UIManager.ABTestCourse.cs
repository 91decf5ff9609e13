/*
 * Builds a randomized level from table data. Library ids from RandomLevelData are grouped by
 * difficulty, and each row of RandomLvABtestList then picks one id and one gap distance for its
 * difficulty. The summed library lengths and gaps give the level distance, unless an End(Clone)
 * object already exists. Libraries are then fetched from LibsManager one after another and placed
 * along z, each starting after the previous one's length plus its gap. Each is decorated with
 * coins, a boss, a gold box and road joints, then pushed onto inSceneLibs, and which of two
 * placement branches runs depends on whether the row count exceeds StartNum.
 */
using DG.Tweening;
using Sirenix.OdinInspector;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.Linq;
using UnityEngine.Events;
using UnityEngine.SceneManagement;

public partial class UIManager : MonoBehaviour
{
    public int ReadSecondNum = 5;//每秒读多少次表
    private List<GameObject> OBJs = new List<GameObject>();

    private int Nums = 1;

    public float RoadValue = 258;

    public int NowLevel = 1;

    public string User_IsFirest_Key = "User_IsFirest_Key";

    [HeaderAttribute("定义冷却CD的数字")]
    public float SkillCDTimeNums = 6;
    public float AddEnergyNum = 1;
    public float EnergySunm = 50;

    /// <summary>
    /// Libraries placed by ABtest130NewLv, pushed in placement order so the farthest one is on top.
    /// </summary>
    public Stack<GameObject> inSceneLibs = new Stack<GameObject>();
    /// <summary>
    /// When RandomLvABtestList has more rows than this, the placement branch that checks for the
    /// listed complex libraries runs; otherwise the branch that also spawns the end marker runs.
    /// </summary>
    public int StartNum = 7;
    public int StartInitBoardNums = 7;
    public int StartInitLandScapeNums = 2;

    public bool isFirest = true;//是否为第一次进入游戏

    string TwoScene = "TwoScene", ThreeScene = "ThreeScene", FourScene = "FourScene", FiveScene = "FiveScene", CurrentScene = "CurrentScene";

    /// <summary>
    /// Library ids from RandomLevelData grouped by hard value 1, 2 and 3; ABtest130NewLv draws from
    /// these according to each row's LibHard.
    /// </summary>
    public List<int> RandomLibOne = new List<int>();
    public List<int> RandomLibTwo = new List<int>();
    public List<int> RandomLibThree = new List<int>();
    /// <summary>
    /// Parallel to AllRandomLibPrefabsDistance: entry i of each is the library id and the gap
    /// rolled for row i of RandomLvABtestList.
    /// </summary>
    public List<int> AllRandomLibPrefabs = new List<int>();
    public List<int> AllRandomLibPrefabsDistance = new List<int>();
    public List<GameObject> RoadList = new List<GameObject>();
    private List<GameObject> rebackLibList = new List<GameObject>();
    private float ReadTime = 1;
    public UnityEvent ReliveEvent = new UnityEvent();

    [HeaderAttribute(" 定义读表的倍数")]
    public int multipleNums = 3;
    private readonly float boardWidth = 16;
    private readonly float boardHObsNum = 11;
    private readonly int leftCells = 4;
    private readonly int middleCells = 5;
    private readonly int rightCells = 6;
    private int currentLibMinIndex = -1;
    private int LibMinStartShowNum = 20;
    private List<GameObject> LibsMinList = new List<GameObject>();
    public int lastRandomNums = 10;
    public int lastRandom123 = 1;

    public void ABtest130NewLv()
    {



        // Rows with a hard value other than 1 to 3 go into no bucket.
        foreach (RandomLevelModle randomLevelData in InitData.RandomLevelData.RandomLevelList)
        {
            if (randomLevelData.hard == 1)
                RandomLibOne.Add(randomLevelData.library_id);

            if (randomLevelData.hard == 2)
                RandomLibTwo.Add(randomLevelData.library_id);

            if (randomLevelData.hard == 3)
                RandomLibThree.Add(randomLevelData.library_id);
        }

        ///选择那一个区间然后随机储存进所有随机关卡的列表里面
        for (int i = 0; i < InitData.RandomLvABtestData.RandomLvABtestList.Count; i++)
        {
            // Picks a uniform random entry of the bucket matching LibHard; Random.Range with ints
            // excludes the upper bound, so the index stays below Count.
            if (InitData.RandomLvABtestData.RandomLvABtestList[i].LibHard == 1)
            {
                randomLibIDIndex = Random.Range(0, RandomLibOne.Count);
                AllRandomLibPrefabs.Add(RandomLibOne[randomLibIDIndex]);
            }

            else if (InitData.RandomLvABtestData.RandomLvABtestList[i].LibHard == 2)
            {
                randomLibIDIndex = Random.Range(0, RandomLibTwo.Count);
                AllRandomLibPrefabs.Add(RandomLibTwo[randomLibIDIndex]);
            }
            else if (InitData.RandomLvABtestData.RandomLvABtestList[i].LibHard == 3)
            {
                randomLibIDIndex = Random.Range(0, RandomLibThree.Count);
                AllRandomLibPrefabs.Add(RandomLibThree[randomLibIDIndex]);
            }
        }
        for (int i = 0; i < InitData.RandomLvABtestData.RandomLvABtestList.Count; i++)
        {
            // Each Distance field is a min-max pair split on '-'. All three are split, but only
            // the one matching LibHard is parsed, and since Random.Range excludes the max, "20-30"
            // yields 20 to 29.
            string[] DistanceShuju1 = InitData.RandomLvABtestData.RandomLvABtestList[i].Distance_1.Split('-');
            string[] DistanceShuju2 = InitData.RandomLvABtestData.RandomLvABtestList[i].Distance_2.Split('-');
            string[] DistanceShuju3 = InitData.RandomLvABtestData.RandomLvABtestList[i].Distance_3.Split('-');

            if (InitData.RandomLvABtestData.RandomLvABtestList[i].LibHard == 1)
            {
                int Tempnum = Random.Range(int.Parse(DistanceShuju1[0]), int.Parse(DistanceShuju1[1]));
                AllRandomLibPrefabsDistance.Add(Tempnum);
            }

            else if (InitData.RandomLvABtestData.RandomLvABtestList[i].LibHard == 2)
            {
                int Tempnum = Random.Range(int.Parse(DistanceShuju2[0]), int.Parse(DistanceShuju2[1]));
                AllRandomLibPrefabsDistance.Add(Tempnum);
            }
            else if (InitData.RandomLvABtestData.RandomLvABtestList[i].LibHard == 3)
            {
                int Tempnum = Random.Range(int.Parse(DistanceShuju3[0]), int.Parse(DistanceShuju3[1]));
                AllRandomLibPrefabsDistance.Add(Tempnum);
            }
        }
        ///统计全部的随机库段的距离
        for (int i = 0; i < InitData.RandomLvABtestData.RandomLvABtestList.Count; i++)
        {
            if (i < InitData.RandomLvABtestData.RandomLvABtestList.Count)
            {
                // Ids 180 and 181 take their length from ArenaAndPlane and from the FlyDistance of
                // Libs[180] respectively; any other id reads AllLibraryNum.num at id minus 1, so
                // id 12 reads num[11].
                if (AllRandomLibPrefabs[i] == 180)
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


        // LastOBJ_Dic totals every rolled gap for the level distance.
        for (int i = 0; i < AllRandomLibPrefabsDistance.Count; i++)
        {
            LastOBJ_Dic += AllRandomLibPrefabsDistance[i];
        }

        //重新赋值距离
        if (GameObject.Find("End(Clone)") != null)
        {
            // An existing end object gives the distance directly from CarPos; otherwise it is
            // estimated as total library length plus total gaps plus 60, e.g. 900 + 150 + 60 =
            // 1110.
            Destination = GameObject.Find("End(Clone)");
            distances = Vector3.Distance(CarPos.transform.position, Destination.transform.position);
        }
        else
        {
            distances = CurrentLevelAllLibPrefabLength + LastOBJ_Dic + 60;
        }


        isCalculateDic = true;
        CanStatistics = true;
        // Holds the z of the last placed library and starts at 0 as the origin for the first one.
        float GameLibDecrease = 0;
        ///前面的都会出现
        if (InitData.RandomLvABtestData.RandomLvABtestList.Count > StartNum)
        {
            for (int i = 0; i < InitData.RandomLvABtestData.RandomLvABtestList.Count; i++)
            {
                GameObject CurrentOBJ = LibsManager._instance.GetGameObjectInDic(AllRandomLibPrefabs[i].ToString());
                if (CurrentOBJ == null)
                {
                    CurrentOBJ = LibsManager._instance.GetGameObjectInDic(AllRandomLibPrefabs[i].ToString());
                }

                ///统计当前关卡有多少敌人
                for (int k = 0; k < CurrentOBJ.transform.childCount; k++)
                {
                    // Only direct children tagged Enemy, CubeBarrier, Player or SpecialGlass add
                    // to CurrentLVEnemyCount; nested objects are not counted.
                    if (CurrentOBJ.transform.GetChild(k).transform.tag == "Enemy" || CurrentOBJ.transform.GetChild(k).transform.tag == "CubeBarrier" || CurrentOBJ.transform.GetChild(k).transform.tag == "Player" || CurrentOBJ.transform.GetChild(k).transform.tag == "SpecialGlass")
                    {
                        CurrentLVEnemyCount++;
                    }
                }


                ///如果没有添加脚本则进行添加，添加之前先判定一下有没有
                if (CurrentOBJ.transform.GetComponent<LibContorl>() == null)
                {
                    // Checking first keeps a reused library from getting a second LibContorl.
                    CurrentOBJ.AddComponent<LibContorl>();
                }



                // The first library sits a fixed 110 from the start instead of at its rolled gap.
                float GameLibDistance = i == 0 ? 110 : AllRandomLibPrefabsDistance[i];

                // libHalfLength still holds the value computed for the previous library, so with a
                // previous z of 300, that value at 40 and a gap of 25, this library lands at z
                // 365.
                float GameLibPosZ = GameLibDecrease + libHalfLength + GameLibDistance;


                CurrentOBJ.transform.position = new Vector3(0, 0, GameLibPosZ);
                CreateMoney(CurrentOBJ);

                //创建万寸百
                if (!isRanWanZun && InitData.stageData.StageList[LevelNum - 1].type == 4)
                {
                    // The boss is created only while isRanWanZun is false and the stage for
                    // LevelNum, read at index LevelNum - 1, has type 4.
                    CreatInstanceRandomBossObj(CurrentOBJ, i);
                }

                //创建金宝箱
                CreatRandomGoldBox(CurrentOBJ, i);
                //路的衔接
                RoadRandomjoint(CurrentOBJ, i);

                // Recorded before libHalfLength is recomputed, so the next iteration offsets from
                // this library's z by this library's length.
                GameLibDecrease = CurrentOBJ.transform.position.z;

                ///判断该库是否为竞技台库
                if (CurrentOBJ.transform.GetComponent<PrefabLib>().prefabLibType == PrefabLibType.ArenaForm)
                {
                    // Arena libraries use the world z size of child 0's mesh bounds, fly-plane
                    // libraries use the FlyDistance of Libs[180], and others use getLibLength;
                    // this value spaces out the next library.
                    ArenaSize = CurrentOBJ.transform.GetChild(0).GetComponent<MeshRenderer>().bounds.size.z;
                    libHalfLength = ArenaSize;
                }
                else if (CurrentOBJ.transform.GetComponent<PrefabLib>().prefabLibType == PrefabLibType.FlyPLane)
                {
                    FlyPlaneSize = UIRewads.Instance.Libs[180].transform.GetChild(0).GetComponent<FallObsController>().FlyDistance;
                    libHalfLength = FlyPlaneSize;
                }
                else
                {
                    libHalfLength = getLibLength(CurrentOBJ);
                }

                // LibParents is looked up by name on every iteration, so it must exist in the
                // scene.
                CurrentOBJ.transform.parent = GameObject.Find("LibParents").transform;


                // After the loop, these hold the last placed library's doubled length value and
                // its z.
                lastLibLength = libHalfLength * 2;

                lastLibPosZ = CurrentOBJ.transform.position.z;
                inSceneLibs.Push(CurrentOBJ);

                if (StartNum < InitData.RandomLvABtestData.RandomLvABtestList.Count)
                {
                    //进来的时候需要随机验证一次库是不是需要超级复杂库
                    if (AllRandomLibPrefabs[i] == 50 || AllRandomLibPrefabs[i] == 49 || AllRandomLibPrefabs[i] == 55 || AllRandomLibPrefabs[i] == 56 || AllRandomLibPrefabs[i] == 57 || AllRandomLibPrefabs[i] == 59 || AllRandomLibPrefabs[i] == 60 || AllRandomLibPrefabs[i] == 108 || AllRandomLibPrefabs[i] == 109 || AllRandomLibPrefabs[i] == 110)
                    {
                        // Each listed id triggers dynamicRandomCreateLib once per occurrence.
                        dynamicRandomCreateLib();
                    }
                }
            }
        }
        else
        {
            // Same placement as above, except there is no dynamicRandomCreateLib check and an end
            // marker is added after the last library.
            for (int i = 0; i < InitData.RandomLvABtestData.RandomLvABtestList.Count; i++)
            {
                GameObject CurrentOBJ = LibsManager._instance.GetGameObjectInDic(AllRandomLibPrefabs[i].ToString());
                if (CurrentOBJ == null)
                {
                    CurrentOBJ = LibsManager._instance.GetGameObjectInDic(AllRandomLibPrefabs[i].ToString());
                }

                ///统计当前关卡有多少敌人
                for (int k = 0; k < CurrentOBJ.transform.childCount; k++)
                {
                    if (CurrentOBJ.transform.GetChild(k).transform.tag == "Enemy" || CurrentOBJ.transform.GetChild(k).transform.tag == "CubeBarrier" || CurrentOBJ.transform.GetChild(k).transform.tag == "Player" || CurrentOBJ.transform.GetChild(k).transform.tag == "SpecialGlass")
                    {
                        CurrentLVEnemyCount++;
                    }
                }

                ///如果没有添加脚本则进行添加，添加之前先判定一下有没有
                if (CurrentOBJ.transform.GetComponent<LibContorl>() == null)
                {
                    CurrentOBJ.AddComponent<LibContorl>();
                }

                float GameLibDistance = i == 0 ? 110 : AllRandomLibPrefabsDistance[i];

                float GameLibPosZ = GameLibDecrease + libHalfLength + GameLibDistance;


                CurrentOBJ.transform.position = new Vector3(0, 0, GameLibPosZ);

                //生成金币
                CreateMoney(CurrentOBJ);

                //创建万寸百
                if (!isRanWanZun && InitData.stageData.StageList[LevelNum - 1].type == 4)
                {
                    CreatInstanceRandomBossObj(CurrentOBJ, i);
                }

                //创建金宝箱
                CreatRandomGoldBox(CurrentOBJ, i);
                //路的衔接
                RoadRandomjoint(CurrentOBJ, i);

                GameLibDecrease = CurrentOBJ.transform.position.z;

                ///判断该库是否为竞技台库
                if (CurrentOBJ.transform.GetComponent<PrefabLib>().prefabLibType == PrefabLibType.ArenaForm)
                {
                    ArenaSize = CurrentOBJ.transform.GetChild(0).GetComponent<MeshRenderer>().bounds.size.z;
                    libHalfLength = ArenaSize;
                }
                else if (CurrentOBJ.transform.GetComponent<PrefabLib>().prefabLibType == PrefabLibType.FlyPLane)
                {
                    FlyPlaneSize = UIRewads.Instance.Libs[180].transform.GetChild(0).GetComponent<FallObsController>().FlyDistance;
                    libHalfLength = FlyPlaneSize;
                }
                else
                {
                    libHalfLength = getLibLength(CurrentOBJ);
                }

                CurrentOBJ.transform.parent = GameObject.Find("LibParents").transform;


                lastLibLength = libHalfLength * 2;

                lastLibPosZ = CurrentOBJ.transform.position.z;
                inSceneLibs.Push(CurrentOBJ);

                //判断当前的库是否为竞技台库 如果不是就不生成终点
                if (i == InitData.RandomLvABtestData.RandomLvABtestList.Count - 1 && CurrentOBJ.transform.GetComponent<PrefabLib>().prefabLibType != PrefabLibType.ArenaForm)
                {
                    // Only after the last library, and only if it is not an arena, is an end
                    // marker placed 70 plus half of libHalfLength beyond its z.
                    float temP = getLibLength(CurrentOBJ);
                    GameObject objTemp1 = Instantiate(EndOBJ);
                    objTemp1.transform.position = new Vector3(0, 0, CurrentOBJ.transform.position.z + 70 + (libHalfLength / 2));


                    // A road piece scaled 50 along z is parented under AllRoad and placed
                    // getLibLength beyond the last library; e.g. a z of 800 with a length of 40
                    // puts it at 840.
                    GameObject objTemp = Instantiate(Bumo_road);

                    objTemp.transform.SetParent(AllRoad.transform);

                    objTemp.transform.position = new Vector3(0, 0, CurrentOBJ.transform.position.z + temP);
                    objTemp.transform.localScale = new Vector3(1, 1, 50);
                }
            }
        }
    }
}
