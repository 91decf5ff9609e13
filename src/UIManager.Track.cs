/*
 * Builds, places and recycles the level track for this partial UIManager. Segment prefabs are
 * fetched by id from LibsManager and laid end to end along Z, counted toward CurrentLVEnemyCount
 * and given money, gold boxes, bosses and road joints. Fixed stages take their order and gaps from
 * InitData.levelData.bumpgostagelist, and random stages take them from AllRandomLibPrefabs and
 * AllRandomLibPrefabsDistance; CommonRebackLib picks between the two by level number and list
 * version. Every placement path reads and advances the shared StartNum, lastLibPosZ and
 * libHalfLength, so calls must run one after another. Update moves road boards and landscape tiles
 * forward as the player passes them, and also drives the progress bar and the game-over countdown.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Sirenix.OdinInspector;
using LitJson;
using DG.Tweening;
using Cinemachine;
using System.Linq;

public partial class UIManager : MonoBehaviour
{
    /// <summary>
    /// 动态130
    /// </summary>
    public void DynamicRandom130()
    {
        // The length field of the first RandomLevelList entry is the segment count for the whole
        // random run; once StartNum reaches it, the call does nothing.
        if (StartNum < InitData.RandomLevelData.RandomLevelList[0].length)
        {
            // The lookup uses the random id at StartNum. If the dictionary has no object for it,
            // the fixed-stage id at the same index is tried, so both lists are indexed by StartNum
            // here.
            GameObject libPrfab = LibsManager._instance.GetGameObjectInDic(AllRandomLibPrefabs[StartNum].ToString());
            if (libPrfab == null)
                libPrfab = LibsManager._instance.GetGameObjectInDic(InitData.levelData.bumpgostagelist[StartNum].library_id.ToString());

            // Only direct children are checked, and the total adds up across every segment placed,
            // since nothing here resets CurrentLVEnemyCount.
            for (int i = 0; i < libPrfab.transform.childCount; i++)
            {
                if (libPrfab.transform.GetChild(i).tag == "Enemy" || libPrfab.transform.GetChild(i).tag == "CubeBarrier" || libPrfab.transform.GetChild(i).tag == "Player" || libPrfab.transform.GetChild(i).tag == "SpecialGlass")
                {
                    CurrentLVEnemyCount++;
                }
            }
            // The component is added only when it is missing, so a segment that is reused never
            // gets a second LibContorl.
            if (libPrfab.transform.GetComponent<LibContorl>() == null)
            {
                libPrfab.AddComponent<LibContorl>();
            }
            // The loop has no break, so CurrentSurfaceIndex ends at the last matching entry. If no
            // entry matches, it keeps its previous value.
            for (int i = 0; i < InitData.RandomLevelData.RandomLevelList.Count; i++)
            {
                if (InitData.RandomLevelData.RandomLevelList[i].library_id == AllRandomLibPrefabs[StartNum])
                {
                    CurrentSurfaceIndex = i;
                }
            }
            // libHalfLength still holds the value set by the previous segment, because it is only
            // updated further down. Example: previous z 100, libHalfLength 20 and gap 5 give a new
            // z of 125.
            float random = AllRandomLibPrefabsDistance[StartNum];
            float libpos = lastLibPosZ + libHalfLength + random;
            libPrfab.transform.position = new Vector3(0, 0, libpos);

            CreateMoney(libPrfab);

            // A boss is only created on stages whose type is 4 and only outside the isRanWanZun
            // mode; the gold box and road joint steps always run.
            if (!isRanWanZun && InitData.stageData.StageList[LevelNum - 1].type == 4)
            {
                CreatInstanceRandomBossObj(libPrfab, StartNum);
            }
            CreatRandomGoldBox(libPrfab, StartNum);
            RoadRandomjoint(libPrfab, StartNum);
            lastLibPosZ = libPrfab.transform.position.z;


            // The spacing before the next segment depends on this segment's kind. ArenaForm uses
            // the Z size of its first child's mesh bounds, and FlyPLane uses FlyDistance read from
            // UIRewads.Instance.Libs[180]. Every other kind uses getLibLength, which returns the
            // full child span plus 3, not half of it.
            if (libPrfab.transform.GetComponent<PrefabLib>().prefabLibType == PrefabLibType.ArenaForm)
            {
                ArenaSize = libPrfab.transform.GetChild(0).GetComponent<MeshRenderer>().bounds.size.z;
                libHalfLength = ArenaSize;
            }
            else if (libPrfab.transform.GetComponent<PrefabLib>().prefabLibType == PrefabLibType.FlyPLane)
            {
                FlyPlaneSize = UIRewads.Instance.Libs[180].transform.GetChild(0).GetComponent<FallObsController>().FlyDistance;
                libHalfLength = FlyPlaneSize;
            }
            else
            {
                libHalfLength = getLibLength(libPrfab);
            }
            // Setting Transform.parent keeps the world position, so the Z assigned above stays the
            // same after reparenting.
            libPrfab.transform.parent = GameObject.Find("LibParents").transform;


            // lastLibLength is always twice whatever libHalfLength was just set to.
            lastLibLength = libHalfLength * 2;
            lastLibPosZ = libPrfab.transform.position.z;
            // inSceneLibs is a stack, so the segment placed most recently is on top.
            inSceneLibs.Push(libPrfab);
            // On the last segment, the End object goes 50 plus half of libHalfLength beyond it.
            // Example: z 300 and libHalfLength 40 put End at 370. A board scaled 50 times along Z
            // is also placed at the segment's Z plus its child span.
            if (StartNum == (InitData.RandomLevelData.RandomLevelList[0].length - 1))
            {
                GameObject end = GameObject.Instantiate(EndOBJ);
                end.transform.position = new Vector3(0, 0, libPrfab.transform.position.z + 50.0f + (libHalfLength / 2f));
                float length = getLibLength(libPrfab);
                GameObject board = GameObject.Instantiate(Bumo_road);
                board.transform.SetParent(AllRoad.transform);
                board.transform.position = new Vector3(0, 0, libPrfab.transform.position.z + length);
                board.transform.localScale = new Vector3(1, 1, 50);
            }

            // StartNum moves forward only after a segment has been fully placed, so the end check
            // above still sees the index of the segment just placed.
            StartNum++;

            if (StartNum < InitData.RandomLevelData.RandomLevelList[0].length)
            {
                // When the next id is in this set, placement recurses at once, so that segment
                // appears in the same call. The chain continues while the ids that follow are also
                // in the set. The recursion goes through dynamicRandomCreateLib, so the version
                // dispatch runs again.
                if (AllRandomLibPrefabs[StartNum] == 50 || AllRandomLibPrefabs[StartNum] == 49 || AllRandomLibPrefabs[StartNum] == 55 || AllRandomLibPrefabs[StartNum] == 56 || AllRandomLibPrefabs[StartNum] == 57 || AllRandomLibPrefabs[StartNum] == 59 || AllRandomLibPrefabs[StartNum] == 60 || AllRandomLibPrefabs[StartNum] == 108 || AllRandomLibPrefabs[StartNum] == 109 || AllRandomLibPrefabs[StartNum] == 110)
                {
                    dynamicRandomCreateLib();
                }
            }
        }
    }

    /// <summary>
    /// Outside isRanWanZun, the placement is dispatched by EndlessListVersion: versionDefault and
    /// version130Now use DynamicRandom130, version75New and version130New use
    /// DynamicRandom130ABTEST, and any other value places nothing. In isRanWanZun mode the same
    /// steps run inline, bounded by SaveFaceNum.
    /// </summary>
    public void dynamicRandomCreateLib()
    {
        if (!isRanWanZun)
        {
            switch (DataCtrl.Instance.EndlessListVersion)
            {
                case GameLoadEndlessListVersion.versionDefault:
                    DynamicRandom130();
                    break;
                case GameLoadEndlessListVersion.version75New:
                    DynamicRandom130ABTEST();
                    break;
                case GameLoadEndlessListVersion.version130New:
                    DynamicRandom130ABTEST();
                    break;
                case GameLoadEndlessListVersion.version130Now:
                    DynamicRandom130();
                    break;
                default:
                    break;
            }
        }
        else
        {
            // In this mode, DataCtrl.Instance.SaveFaceNum sets the segment count in place of the
            // RandomLevelList length.
            if (StartNum < DataCtrl.Instance.SaveFaceNum)
            {
                GameObject libPrfab = LibsManager._instance.GetGameObjectInDic(AllRandomLibPrefabs[StartNum].ToString());
                if (libPrfab == null)
                    libPrfab = LibsManager._instance.GetGameObjectInDic(InitData.levelData.bumpgostagelist[StartNum].library_id.ToString());

                for (int i = 0; i < libPrfab.transform.childCount; i++)
                {
                    if (libPrfab.transform.GetChild(i).tag == "Enemy" || libPrfab.transform.GetChild(i).tag == "CubeBarrier" || libPrfab.transform.GetChild(i).tag == "Player" || libPrfab.transform.GetChild(i).tag == "SpecialGlass")
                    {
                        CurrentLVEnemyCount++;
                    }
                }
                if (libPrfab.transform.GetComponent<LibContorl>() == null)
                {
                    libPrfab.AddComponent<LibContorl>();
                }
                for (int i = 0; i < InitData.RandomLevelData.RandomLevelList.Count; i++)
                {
                    if (InitData.RandomLevelData.RandomLevelList[i].library_id == AllRandomLibPrefabs[StartNum])
                    {
                        CurrentSurfaceIndex = i;
                    }
                }
                float random = AllRandomLibPrefabsDistance[StartNum];
                float libpos = lastLibPosZ + libHalfLength + random;
                libPrfab.transform.position = new Vector3(0, 0, libpos);

                CreateMoney(libPrfab);

                if (!isRanWanZun && InitData.stageData.StageList[LevelNum - 1].type == 4)
                {
                    CreatInstanceRandomBossObj(libPrfab, StartNum);
                }
                CreatRandomGoldBox(libPrfab, StartNum);
                RoadRandomjoint(libPrfab, StartNum);
                lastLibPosZ = libPrfab.transform.position.z;

                if (libPrfab.transform.GetComponent<PrefabLib>().prefabLibType == PrefabLibType.ArenaForm)
                {
                    ArenaSize = libPrfab.transform.GetChild(0).GetComponent<MeshRenderer>().bounds.size.z;
                    libHalfLength = ArenaSize;
                }
                else if (libPrfab.transform.GetComponent<PrefabLib>().prefabLibType == PrefabLibType.FlyPLane)
                {
                    FlyPlaneSize = UIRewads.Instance.Libs[180].transform.GetChild(0).GetComponent<FallObsController>().FlyDistance;
                    libHalfLength = FlyPlaneSize;
                }
                else
                {
                    libHalfLength = getLibLength(libPrfab);
                }
                libPrfab.transform.parent = GameObject.Find("LibParents").transform;

                lastLibLength = libHalfLength * 2;
                lastLibPosZ = libPrfab.transform.position.z;
                inSceneLibs.Push(libPrfab);
                // libHalfLength is a float, so dividing by the integer 2 is still float division
                // and gives the same offset as the 2f form.
                if (StartNum == (DataCtrl.Instance.SaveFaceNum - 1))
                {
                    GameObject end = GameObject.Instantiate(EndOBJ);
                    end.transform.position = new Vector3(0, 0, libPrfab.transform.position.z + 50 + (libHalfLength / 2));

                    float length = getLibLength(libPrfab);
                    GameObject board = GameObject.Instantiate(Bumo_road);
                    board.transform.SetParent(AllRoad.transform);
                    board.transform.position = new Vector3(0, 0, libPrfab.transform.position.z + length);
                    board.transform.localScale = new Vector3(1, 1, 50);
                }

                StartNum++;

                if (StartNum < DataCtrl.Instance.SaveFaceNum)
                {
                    // isRanWanZun is still set during the recursive call, so it comes back into
                    // this branch, bounded by SaveFaceNum.
                    if (AllRandomLibPrefabs[StartNum] == 50 || AllRandomLibPrefabs[StartNum] == 49 || AllRandomLibPrefabs[StartNum] == 55 || AllRandomLibPrefabs[StartNum] == 56 || AllRandomLibPrefabs[StartNum] == 57 || AllRandomLibPrefabs[StartNum] == 59 || AllRandomLibPrefabs[StartNum] == 60
                   || AllRandomLibPrefabs[StartNum] == 108 || AllRandomLibPrefabs[StartNum] == 109 || AllRandomLibPrefabs[StartNum] == 110)
                    {
                        dynamicRandomCreateLib();
                    }
                }
            }
        }
    }

    /// <summary>
    /// Adds one Bumo_road board at the origin and registers it in RoadList. Both material names are
    /// built from BoardMatID_One of the scene entry at combination_id minus 1 for the current
    /// stage, with the suffixes _road_1 and _road_2.
    /// </summary>
    public void InitNewBoard()
    {

        GameObject board = GameObject.Instantiate(Bumo_road);
        board.transform.SetParent(AllRoad.transform);
        board.transform.position = new Vector3(0, 0, 0);
        Material[] mats = new Material[2];
        mats[0] = Resources.Load<Material>("RoadMaterials/Scenario_" + GameDefaultDataManager.Instance.SceneEnvData[InitData.stageData.StageList[_instance.LevelNum - 1].combination_id - 1].BoardMatID_One + "_road_1");
        mats[1] = Resources.Load<Material>("RoadMaterials/Scenario_" + GameDefaultDataManager.Instance.SceneEnvData[InitData.stageData.StageList[_instance.LevelNum - 1].combination_id - 1].BoardMatID_One + "_road_2");
        // Assigning the materials array replaces every slot at once, in array order.
        board.transform.GetComponent<Renderer>().materials = mats;
        RoadList.Add(board);
    }

    /// <summary>
    /// Returns true for seven ids: 50, 49, 55, 56, 57, 59 and 60. It does not include the 108 to
    /// 110 used by the inline checks in the placement methods.
    /// </summary>
    public bool createNext(int index)
    {
        if (index == 50 || index == 49 || index == 55 || index == 56 || index == 57 || index == 59 || index == 60)
            return true;
        return false;
    }

    /// <summary>
    /// boardLengthOneDotTwo is boardLength plus half of it, which is 1.5 times the length. Example:
    /// a board 10 long gives half 5 and a recycle threshold of 15.
    /// </summary>
    private void InitBoard()
    {

        boardLength = OldBumo_road.GetComponent<MeshRenderer>().bounds.size.z;
        boardHalfLength = boardLength / 2;
        boardLengthOneDotTwo = boardLength + boardHalfLength;
        boards = new GameObject[StartInitBoardNums];

        // This origin board is stored neither in boards nor in RoadList, so dynamicChangeBoard
        // never moves it.
        GameObject board = GameObject.Instantiate(OldBumo_road);
        board.transform.SetParent(AllRoad.transform);
        board.transform.position = new Vector3(0, 0, 0);
        Material[] mats = new Material[2];
        mats[0] = Resources.Load<Material>("RoadMaterials/Scenario_" + GameDefaultDataManager.Instance.SceneEnvData[InitData.stageData.StageList[_instance.LevelNum - 1].combination_id - 1].BoardMatID_One + "_road_1");
        mats[1] = Resources.Load<Material>("RoadMaterials/Scenario_" + GameDefaultDataManager.Instance.SceneEnvData[InitData.stageData.StageList[_instance.LevelNum - 1].combination_id - 1].BoardMatID_One + "_road_2");
        board.transform.GetComponent<Renderer>().materials = mats;


        // The pooled boards start one length past the origin board. Example: length 10 with three
        // boards puts them at 10, 20 and 30. firstBoardIndex and lastBoardIndex then mark the
        // rearmost and frontmost board.
        for (int i = 0; i < StartInitBoardNums; i++)
        {
            boards[i] = GameObject.Instantiate(OldBumo_road);
            boards[i].transform.SetParent(AllRoad.transform);
            RoadList.Add(boards[i]);
            Material[] matsNew = new Material[2];
            matsNew[0] = Resources.Load<Material>("RoadMaterials/Scenario_" + GameDefaultDataManager.Instance.SceneEnvData[InitData.stageData.StageList[_instance.LevelNum - 1].combination_id - 1].BoardMatID_One + "_road_1");
            matsNew[1] = Resources.Load<Material>("RoadMaterials/Scenario_" + GameDefaultDataManager.Instance.SceneEnvData[InitData.stageData.StageList[_instance.LevelNum - 1].combination_id - 1].BoardMatID_One + "_road_2");
            boards[i].GetComponent<Renderer>().materials = matsNew;
            boards[i].transform.position = new Vector3(0, 0, boardLength + i * boardLength);
        }

        firstBoardIndex = 0;
        lastBoardIndex = StartInitBoardNums - 1;
    }

    private void InitLandScape()
    {
        // The scene entry is chosen by ReadLevelNum, which ChangeScene sets before it calls this
        // method.
        GameObject landScape = Resources.Load<GameObject>("Prefabs/AllPLayerPrefabs/AllGround/Scenario_" + GameDefaultDataManager.Instance.SceneEnvData[ReadLevelNum].ID);

        // The vision prefab is only added when visionID is positive, and it is parented to the
        // main camera so that it follows the view.
        if (GameDefaultDataManager.Instance.SceneEnvData[ReadLevelNum].visionID != -1 && GameDefaultDataManager.Instance.SceneEnvData[ReadLevelNum].visionID > 0)
        {
            GameObject.Instantiate(Resources.Load<GameObject>("Prefabs/AllPLayerPrefabs/AllVision/lv0" + GameDefaultDataManager.Instance.SceneEnvData[ReadLevelNum].visionID + "_sf_body"), Camera.main.transform);
        }

        // Length and width come from the loaded prefab's renderer bounds before any copies are
        // made.
        LandScapeLength = landScape.GetComponent<Renderer>().bounds.size.z;
        LandScapeHalfLength = LandScapeLength / 2;
        LandScapeWidth = landScape.GetComponent<Renderer>().bounds.size.x;
        landScapes = new GameObject[StartInitLandScapeNums];

        // Tile centres sit at half a length plus i lengths, so the first tile spans Z 0 to one
        // length. Example: length 200 puts the centres at 100, 300 and 500.
        for (int i = 0; i < StartInitLandScapeNums; i++)
        {
            landScapes[i] = GameObject.Instantiate(landScape);
            // For the first three tiles only, the computed Z is stored together with the prefab's
            // own X, Y and scale in NoUpLandScapes1 to 3. This happens before the height and scale
            // from the scene data overwrite them.
            if (i == 0)
            {
                NoUpLandScapes1 = new Vector3(landScapes[i].transform.position.x, landScapes[i].transform.position.y, LandScapeHalfLength + i * LandScapeLength);
                NoUpLandScapesScale1 = new Vector3(landScapes[i].transform.localScale.x, landScapes[i].transform.localScale.y, landScapes[i].transform.localScale.z);
            }
            else if (i == 1)
            {
                NoUpLandScapes2 = new Vector3(landScapes[i].transform.position.x, landScapes[i].transform.position.y, LandScapeHalfLength + i * LandScapeLength);
                NoUpLandScapesScale2 = new Vector3(landScapes[i].transform.localScale.x, landScapes[i].transform.localScale.y, landScapes[i].transform.localScale.z);
            }
            else if (i == 2)
            {
                NoUpLandScapes3 = new Vector3(landScapes[i].transform.position.x, landScapes[i].transform.position.y, LandScapeHalfLength + i * LandScapeLength);
                NoUpLandScapesScale3 = new Vector3(landScapes[i].transform.localScale.x, landScapes[i].transform.localScale.y, landScapes[i].transform.localScale.z);
            }
            landScapes[i].transform.position = new Vector3(landScapes[i].transform.position.x, GameDefaultDataManager.Instance.SceneEnvData[ReadLevelNum].hightNum, LandScapeHalfLength + i * LandScapeLength);
            landScapes[i].transform.localScale = GameDefaultDataManager.Instance.SceneEnvData[ReadLevelNum].SceneScale;
        }
        firstLandScapeIndex = 0;
        lastLandScapeIndex = StartInitLandScapeNums - 1;
    }

    /// <summary>
    /// A null array or an empty one is left as it is; only a non-empty array is destroyed and set
    /// to null. Destroy is deferred to the end of the frame.
    /// </summary>
    public void DesotryLandScape()
    {
        if (landScapes != null)
        {
            if (landScapes.Length > 0)
            {
                for (int i = 0; i < landScapes.Length; i++)
                {
                    GameObject.Destroy(landScapes[i]);
                }
                landScapes = null;
            }
        }
    }

    public void ChangeScene()
    {
        // combination_id is one-based, so the subtraction turns it into an index into
        // SceneEnvData.
        ReadLevelNum = InitData.stageData.StageList[_instance.LevelNum - 1].combination_id - 1;
        if (landScapes == null)
        {
            InitLandScape();
        }
        else
        {
            DesotryLandScape();
            InitLandScape();
        }
    }

    /// <summary>
    /// Moves the rearmost board to one length ahead of the frontmost one, making a ring. fIndex
    /// equals firstBoardIndex, and the index wraps to 0 after the last slot. Example: boards at 10,
    /// 20 and 30 with first 0 and last 2 move board 0 to 40, leaving first 1 and last 0. Later,
    /// board 2 moves and first wraps to 0.
    /// </summary>
    private void dynamicChangeBoard()
    {
        if (!lockChangeBoardPos)
        {
            // The lock is set and cleared inside the same synchronous call, so it only guards
            // against this method being entered again during that call.
            lockChangeBoardPos = true;
            Transform fBoardTransform = boards[firstBoardIndex].transform;
            Transform lBoardTransform = boards[lastBoardIndex].transform;
            int fIndex = boards.ToList().IndexOf(fBoardTransform.gameObject);
            int lIndex = boards.ToList().IndexOf(lBoardTransform.gameObject);
            int fPos = fIndex + 1 > boards.Length - 1 ? 0 : firstBoardIndex + 1;

            fBoardTransform.position = new Vector3(0, 0, lBoardTransform.position.z + boardLength);
            firstBoardIndex = fPos;
            lastBoardIndex = fIndex;
            lockChangeBoardPos = false;
        }
    }

    /// <summary>
    /// Works the same way as dynamicChangeBoard, but for landscape tiles. The moved tile keeps its
    /// current Y, so the height from the scene data is preserved.
    /// </summary>
    private void dynamicChangelandScape()
    {
        if (!lockChangeLandScapePos)
        {
            lockChangeLandScapePos = true;
            Transform fLandScapeTransform = landScapes[firstLandScapeIndex].transform;
            Transform lLandScapeTransform = landScapes[lastLandScapeIndex].transform;
            int fIndex = landScapes.ToList().IndexOf(fLandScapeTransform.gameObject);
            int lIndex = landScapes.ToList().IndexOf(lLandScapeTransform.gameObject);
            int fPos = fIndex + 1 > landScapes.Length - 1 ? 0 : firstLandScapeIndex + 1;

            fLandScapeTransform.position = new Vector3(0, landScapes[firstLandScapeIndex].transform.position.y, lLandScapeTransform.position.z + LandScapeLength);
            firstLandScapeIndex = fPos;
            lastLandScapeIndex = fIndex;
            lockChangeLandScapePos = false;
        }
    }

    public void dynamicCreateLib()
    {
        // Stages with stage_type 2 are handed to DynamicCreateLibMin, and none of the fixed-list
        // logic below runs for them.
        if (InitData.stageData.StageList[LevelNum - 1].stage_type == 2)
        {
            DynamicCreateLibMin();
            return;
        }

        if (StartNum < InitData.levelData.bumpgostagelist.Count)
        {
            GameObject libPrfab = LibsManager._instance.GetGameObjectInDic(InitData.levelData.bumpgostagelist[StartNum].library_id.ToString());
            if (libPrfab == null)
                libPrfab = LibsManager._instance.GetGameObjectInDic(InitData.levelData.bumpgostagelist[StartNum].library_id.ToString());

            for (int i = 0; i < libPrfab.transform.childCount; i++)
            {
                // Shadow receiving is turned off for Enemy, CubeBarrier and FlyCubeBarrier
                // children. Each such child must have a MeshRenderer, or GetComponent returns
                // null.
                if (libPrfab.transform.GetChild(i).tag == "Enemy" || libPrfab.transform.GetChild(i).tag == "CubeBarrier" || libPrfab.transform.GetChild(i).tag == "FlyCubeBarrier")
                {
                    libPrfab.transform.GetChild(i).GetComponent<MeshRenderer>().receiveShadows = false;
                }
                if (libPrfab.transform.GetChild(i).tag == "Enemy" || libPrfab.transform.GetChild(i).tag == "CubeBarrier" || libPrfab.transform.GetChild(i).tag == "Player" || libPrfab.transform.GetChild(i).tag == "SpecialGlass")
                {
                    CurrentLVEnemyCount++;
                }
            }
            if (libPrfab.transform.GetComponent<LibContorl>() == null)
            {
                libPrfab.AddComponent<LibContorl>();
            }

            // In fixed stages, the gap before each segment comes from that entry's distance field
            // instead of the random distance list.
            float random = InitData.levelData.bumpgostagelist[StartNum].distance;
            float libpos = lastLibPosZ + libHalfLength + random;
            libPrfab.transform.position = new Vector3(0, 0, libpos);

            CreateMoney(libPrfab);

            if (!isRanWanZun)
            {
                if (InitData.stageData.StageList[LevelNum - 1].type == 4)
                {
                    // Fixed stages use the non-random helpers CreatInstanceBossObj, CreatGoldBox
                    // and Roadjoint. The boss helper is called with the same StartNum index.
                    CreatInstanceBossObj(libPrfab, StartNum);
                }
            }
            CreatGoldBox(libPrfab, StartNum);
            Roadjoint(libPrfab, StartNum);
            lastLibPosZ = libPrfab.transform.position.z;


            if (libPrfab.transform.GetComponent<PrefabLib>().prefabLibType == PrefabLibType.ArenaForm)
            {
                ArenaSize = libPrfab.transform.GetChild(0).GetComponent<MeshRenderer>().bounds.size.z;
                libHalfLength = ArenaSize;
            }
            else if (libPrfab.transform.GetComponent<PrefabLib>().prefabLibType == PrefabLibType.FlyPLane)
            {
                FlyPlaneSize = UIRewads.Instance.Libs[180].transform.GetChild(0).GetComponent<FallObsController>().FlyDistance;
                libHalfLength = FlyPlaneSize;
            }
            else
            {
                libHalfLength = getLibLength(libPrfab);
            }
            libPrfab.transform.parent = GameObject.Find("LibParents").transform;


            lastLibLength = libHalfLength * 2;
            lastLibPosZ = libPrfab.transform.position.z;
            inSceneLibs.Push(libPrfab);
            if (StartNum == InitData.levelData.bumpgostagelist.Count - 1)
            {
                GameObject end = GameObject.Instantiate(EndOBJ);
                end.transform.position = new Vector3(0, 0, libPrfab.transform.position.z + 50.0f + (libHalfLength / 2f));
                float length = getLibLength(libPrfab);
                GameObject board = GameObject.Instantiate(Bumo_road);
                board.transform.SetParent(AllRoad.transform);
                board.transform.position = new Vector3(0, 0, libPrfab.transform.position.z + length);
                board.transform.localScale = new Vector3(1, 1, 50);
            }

            StartNum++;

            // The same chaining rule as the random path applies, with the ids read from
            // bumpgostagelist.
            if (StartNum < InitData.levelData.bumpgostagelist.Count)
            {
                if (InitData.levelData.bumpgostagelist[StartNum].library_id == 50 || InitData.levelData.bumpgostagelist[StartNum].library_id == 49 || InitData.levelData.bumpgostagelist[StartNum].library_id == 55 || InitData.levelData.bumpgostagelist[StartNum].library_id == 56 || InitData.levelData.bumpgostagelist[StartNum].library_id == 57 || InitData.levelData.bumpgostagelist[StartNum].library_id == 59 || InitData.levelData.bumpgostagelist[StartNum].library_id == 60
                   || InitData.levelData.bumpgostagelist[StartNum].library_id == 108 || InitData.levelData.bumpgostagelist[StartNum].library_id == 109 || InitData.levelData.bumpgostagelist[StartNum].library_id == 110)
                {
                    dynamicCreateLib();
                }
            }
        }
    }

    /// <summary>
    /// Chooses fixed or random placement for the next segment. versionDefault, version130New and
    /// version130Now use the fixed list up to level 133, and version75New does so up to level 75.
    /// Every multiple of 5 always uses the fixed list. Example: level 140 is fixed and 141 is
    /// random; under version75New, level 76 is random and 80 is fixed.
    /// </summary>
    public void CommonRebackLib(GameObject lib)
    {
        switch (DataCtrl.Instance.EndlessListVersion)
        {
            case GameLoadEndlessListVersion.versionDefault:
                if (LevelNum <= 133 || LevelNum % 5 == 0)
                {
                    dynamicCreateLib();
                }
                else
                {
                    dynamicRandomCreateLib();
                }
                break;
            case GameLoadEndlessListVersion.version75New:
                if (LevelNum <= 75 || LevelNum % 5 == 0)
                {
                    dynamicCreateLib();
                }
                else
                {
                    dynamicRandomCreateLib();
                }
                break;
            case GameLoadEndlessListVersion.version130New:
                if (LevelNum <= 133 || LevelNum % 5 == 0)
                {
                    dynamicCreateLib();
                }
                else
                {
                    dynamicRandomCreateLib();
                }
                break;
            case GameLoadEndlessListVersion.version130Now:
                if (LevelNum <= 133 || LevelNum % 5 == 0)
                {
                    dynamicCreateLib();
                }
                else
                {
                    dynamicRandomCreateLib();
                }
                break;
            default:
                break;
        }
    }

    public void initStageGroup()
    {
        // Creates an empty root object at the world origin and keeps a reference to it in
        // CommonLessStage.
        CommonLessStage = new GameObject("CommonLessStage");
        CommonLessStage.transform.position = Vector3.zero;
    }


    GameObject loadLocalPrfab(int ID)
    {
        // The as cast gives null when the path is missing or the asset is not a GameObject.
        return Resources.Load("CreatPrefab/Library/New Library/" + ID.ToString()) as GameObject;
    }

    /// <summary>
    /// Returns the Z span between the furthest and nearest direct children, plus 3. Because world
    /// positions are used, the result does not depend on where the segment itself sits. Example:
    /// children at Z 100, 112 and 130 give 130 minus 100 plus 3, which is 33.
    /// </summary>
    public float getLibLength(GameObject lib)
    {
        List<GameObject> values = new List<GameObject>();
        GameObject[] objChildren = null;
        Vector3 min = new Vector3();
        Vector3 max = new Vector3();

        for (int c = 0; c < lib.transform.childCount; c++)
        {
            values.Add(lib.transform.GetChild(c).gameObject);
            objChildren = values.ToArray();
        }

        // After sorting in descending Z order, the first element is the furthest child and the
        // last is the nearest.
        objChildren = objChildren.OrderByDescending(child => child.transform.position.z).ToArray();
        min.z = objChildren[objChildren.Length - 1].transform.position.z;
        max.z = objChildren[0].transform.position.z;

        return max.z - min.z + 3;
    }


    /// <summary>
    /// Time statistics resume when the component is enabled and pause when it is destroyed.
    /// </summary>
    private void OnEnable()
    {
        TTManager.Instance.TimeStatisticalResume();
    }

    private void OnDestroy()
    {
        TTManager.Instance.TimeStatisticalPause();
    }

    /// <summary>
    /// InitLib runs before the common UI is shown.
    /// </summary>
    public void Preinit()
    {
        InitLib();
        CommonUIManager.SetActive(true);
    }

    public void GameStart()
    {
        // The isGameStart flag makes repeated calls do nothing. SetGameStartState is public,
        // though, and calling it directly skips this guard.
        if (isGameStart)
            return;
        isGameStart = true;
        SetGameStartState();
    }
    public void EndLessStartState()
    {

    }
    /// <summary>
    /// isStartGame is what makes the per-level logic in Update begin to run, after BtnStartGame and
    /// before the level-start report.
    /// </summary>
    public void SetGameStartState()
    {
        BtnStartGame();
        isStartGame = true;
        TTManager.Instance.LevelStart(LevelNum);
    }
    private void Update()
    {

        // The End object is searched for by its clone name every frame. Progress is 1 minus the
        // remaining distance over the total: with distances 500 and 125 remaining, the fill is
        // 0.75.
        if (GameObject.Find("End(Clone)") != null)
        {
            Destination = GameObject.Find("End(Clone)");
            CurrentDistances = Vector3.Distance(CarPos.transform.position, Destination.transform.position);
            progress_bar.fillAmount = 1 - CurrentDistances / distances;
        }

        // ReadTime is tweened down to 0 during the countdown, so this fill shrinks over the five
        // seconds.
        Rotateimage.GetComponent<Image>().fillAmount = ReadTime;


        if (isStartGame)
        {

            switch (leveltype)
            {
                case LevelType.CommonLv:
                    if (GameObject.Find("PLayerNow(Clone)") != null)
                    {
                        player = GameObject.Find("PLayerNow(Clone)").transform;

                        if (InitData.stageData.StageList[LevelNum - 1].stage_type == 2)
                        {
                            // Boards only move in stage_type 2, and a board moves once the player
                            // is 1.5 board lengths past its centre.
                            if (boards[firstBoardIndex].transform.position.z + boardLengthOneDotTwo < player.transform.position.z)
                            {
                                dynamicChangeBoard();
                            }
                        }
                        if (CarMove._instance.isBossBired)
                        {
                            if (DataCtrl.Instance.BossTypeNum == CarMove._instance.PLBPLaneNum)
                            {
                                if (boards[firstBoardIndex].transform.position.z + boardLengthOneDotTwo < GameManager._instance.PLayerModle.transform.position.z)
                                {
                                    dynamicChangePLaneBossBoard();
                                }
                            }
                        }

                        // The centre plus half a length is the far edge of the rearmost tile, so a
                        // tile moves forward once the player has passed it completely.
                        if (landScapes[firstLandScapeIndex].transform.position.z + LandScapeHalfLength < player.transform.position.z)
                        {
                            dynamicChangelandScape();
                        }
                    }
                    if (!isGameOver && isCalculateDic)
                    {
                        if (GameObject.Find("End(Clone)") != null)
                        {
                            Destination = GameObject.Find("End(Clone)");
                            CurrentDistances = Vector3.Distance(CarPos.transform.position, Destination.transform.position);
                        }
                        else
                        {
                            // Without an End object, the remaining distance is estimated as the
                            // total minus the car's Z.
                            CurrentDistances = distances - CarPos.transform.position.z;
                        }
                        progress_bar.fillAmount = 1 - CurrentDistances / distances;
                    }
                    // isReadSeconds makes this start only once per game over. It plays the
                    // countdown sound, tweens ReadTime to 0 over 5 seconds and calls TimeReduce
                    // every second, starting after 1 second. The three level types start the
                    // countdown in the same way.
                    if (isGameOver && !isReadSeconds)
                    {
                        AudioCtrl.Instance.PlaySfx(AudioSFXType.COUNTDOWN);
                        DieReadSecond = DOTween.To(() => ReadTime, x => ReadTime = x, 0, 5);
                        InvokeRepeating("TimeReduce", 1.0f, 1.0f);
                        isReadSeconds = true;
                    }
                    break;
                case LevelType.Endless:
                    if (isGameOver && !isReadSeconds)
                    {
                        AudioCtrl.Instance.PlaySfx(AudioSFXType.COUNTDOWN);
                        DieReadSecond = DOTween.To(() => ReadTime, x => ReadTime = x, 0, 5);
                        InvokeRepeating("TimeReduce", 1.0f, 1.0f);
                        isReadSeconds = true;
                    }
                    break;
                case LevelType.SuperLevel:
                    if (isGameOver && !isReadSeconds)
                    {
                        AudioCtrl.Instance.PlaySfx(AudioSFXType.COUNTDOWN);
                        DieReadSecond = DOTween.To(() => ReadTime, x => ReadTime = x, 0, 5);
                        InvokeRepeating("TimeReduce", 1.0f, 1.0f);
                        isReadSeconds = true;
                    }
                    break;
                default:
                    break;
            }

        }

        // These checks run every frame whatever the level type. At 0, the tween and the repeating
        // call stop, and isShowFHtoGameOver makes sure FHtoGameOver runs only once.
        if (ReadSecondNum == 0)
        {
            DieReadSecond.Kill();
            CancelInvoke("TimeReduce");
            if (!isShowFHtoGameOver)
            {
                FHtoGameOver();
                isShowFHtoGameOver = true;
            }
        }
        // BtnNoThank is shown once the countdown reads 3.
        if (ReadSecondNum == 3)
        {
            BtnNoThank.gameObject.SetActive(true);
        }
    }


    /// <summary>
    /// The request event is logged before the rewarded ad is shown. BtnToLastLevel is passed as the
    /// first callback, and the two lambdas log the send and show events with the same level and
    /// labels.
    /// </summary>
    public void BtnOnclickLookMVPassLevel()
    {
        TTManager.Instance.TTEventAdRequest(LevelNum, "激励视频", "跳过场景", "普通模式", LevelNum);
        ADManager.Instance.ShowRewardAd(BtnToLastLevel, null,
           () =>
           {
               TTManager.Instance.TTEventAdSend(LevelNum, "激励视频", "跳过场景", "普通模式", LevelNum);
           }, null,
           () =>
           {
               TTManager.Instance.TTEventADShow(LevelNum, "激励视频", "跳过场景", "普通模式", LevelNum);
           }, null);
    }
}
