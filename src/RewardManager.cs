/*
 * Builds a level's track from a comma-separated text resource and lays its segments out along the
 * Z axis. RewardLevel picks a resource path from the stage-list version and parses each row after
 * the header into InitData.RewardData. It then adds estimated lengths and gaps into UIManager
 * counters and places segments, either copies of ValueObj set up from the row (number 0) or
 * objects fetched from LibsManager by number. Placement, Roadjoint (road pieces) and CreatGoldBox
 * share running state on UIManager (libHalfLength, lastLibPosZ, LastEnemy, LastEnemySize,
 * LengthSelf, StartNum), so segments must be handled in row order. Rows beyond StartNum are placed
 * by dynamicCreateLib, which recurses until the list ends and then adds the end object.
 */
using UnityEngine;

public class RewardManager : MonoBehaviour
{
    /// <summary>
    /// Static handle set in Awake; with more than one RewardManager in a scene, the one whose Awake
    /// runs last is kept.
    /// </summary>
    public static RewardManager _instance;

    /// <summary>
    /// Prefab copied for every row whose number is 0; child j of the copy takes the j-th
    /// '-'-separated entry of that row's hp and reward_gold fields.
    /// </summary>
    public GameObject ValueObj;

    public Material[] levelcolor1;

    public Material[] levelcolor2;

    public Material[] levelcolor3;

    public Material[] levelcolor4;

    public Material[] levelcolor5;

    public Material[] levelcolor6;

    void Awake()
    {
        // Set in Awake so that other scripts can reach this instance from their own Start.
        _instance = this;
    }

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Loads the current level's rows and builds the opening track; LevelNum is 1-based, so stage
    /// LevelNum is read from StageList[LevelNum - 1].
    /// </summary>
    public void RewardLevel() {
        // Fallback path, kept only when StageListVersion matches none of the cases below.
        string path = "LevelJson" + InitData.stageData.StageList[UIManager._instance.LevelNum - 1].level_id;
        switch (DataCtrl.Instance.StageListVersion)
        {
            // versionDefault and version3799 both read from the version2 folder.
            case GameLoadStageListVersion.versionDefault:
                path = "AB/StageList/version2/LevelJson" + InitData.stageData.StageList[UIManager._instance.LevelNum - 1].level_id;
                break;
            case GameLoadStageListVersion.version3770:
                path = "AB/StageList/version1/LevelJson" + InitData.stageData.StageList[UIManager._instance.LevelNum - 1].level_id;
                break;
            case GameLoadStageListVersion.version3799:
                path = "AB/StageList/version2/LevelJson" + InitData.stageData.StageList[UIManager._instance.LevelNum - 1].level_id;
                break;
            case GameLoadStageListVersion.version3911:
                path = "AB/StageList/version3/LevelJson" + InitData.stageData.StageList[UIManager._instance.LevelNum - 1].level_id;
                break;
        }
        // The cast gives null both when no resource exists at the path and when it is not a
        // TextAsset.
        TextAsset reward_file = Resources.Load(path) as TextAsset;

        // Returning here happens before RewardData is replaced, so data from a previous call stays
        // in InitData.
        if (!reward_file)
        {
            return;
        }
        // Splitting on both '\r' and '\n' with RemoveEmptyEntries handles CRLF and LF files alike
        // and drops blank lines.
        string[] reward_item_line = reward_file.text.Split(new char[2] { '\r', '\n' }, System.StringSplitOptions.RemoveEmptyEntries);
        InitData.RewardData = new RewardData();
        // Index 0 is the header row and is skipped; a header plus three data rows gives three
        // entries.
        for (int i = 1; i < reward_item_line.Length; i++)
        {

            // Expected columns: 0 id, 1 number, 2 distance, 3 hp, 4 reward_gold, 5 levelcolor, 6
            // to 9 color ranges. int.Parse throws on non-numeric text and a row with fewer than
            // ten cells throws on indexing, so one bad row aborts the whole load. hp, reward_gold
            // and the color columns stay strings and are split by '-' when a segment is built.
            string[] reward_item_line_cell = reward_item_line[i].Split(',');
            // rm is used without new, so RewardModle is a struct; every field must be assigned
            // before Add, and Add stores a copy.
            RewardModle rm;
            rm.id = int.Parse(reward_item_line_cell[0]);
            rm.number = int.Parse(reward_item_line_cell[1]);
            rm.distance = int.Parse(reward_item_line_cell[2]);
            rm.hp = reward_item_line_cell[3];
            rm.reward_gold = reward_item_line_cell[4];
            rm.levelcolor = int.Parse(reward_item_line_cell[5]);
            rm.colorone = reward_item_line_cell[6];
            rm.colortwo = reward_item_line_cell[7];
            rm.colorthree = reward_item_line_cell[8];
            rm.colorfour = reward_item_line_cell[9];

            InitData.RewardData.RewardList.Add(rm);

        }

        // Adds an estimated track length into CurrentLevelAllLibPrefabLength for at most num.Count
        // rows, stopping at the end of RewardList. Number 180 adds ArenaAndPlane(), 181 adds
        // FlyDistance from Libs[180]'s first child, 0 adds 3, and any other number n adds num[n -
        // 1]; for example, number 5 adds num[4]. The counter is added to, not reset, here.
        for (int i = 0 ; i < UIManager._instance.AllGameobject.transform.GetComponent<AllLibraryNum>().num.Count ; i++){

            if(i < InitData.RewardData.RewardList.Count){
                if(InitData.RewardData.RewardList[i].number == 180){
                    UIManager._instance.CurrentLevelAllLibPrefabLength += UIManager._instance.ArenaAndPlane();
                }else if(InitData.RewardData.RewardList[i].number == 181){
                    UIManager._instance.CurrentLevelAllLibPrefabLength += UIRewads.Instance.Libs[180].transform.GetChild(0).GetComponent<FallObsController>().FlyDistance;
                }else if(InitData.RewardData.RewardList[i].number == 0){
                    UIManager._instance.CurrentLevelAllLibPrefabLength += 3;
                }else{
                    UIManager._instance.CurrentLevelAllLibPrefabLength += UIManager._instance.AllGameobject.transform.GetComponent<AllLibraryNum>().num[InitData.RewardData.RewardList[i].number-1];
                }

            }else{
                break;
            }
        }

        // Sums every row's distance gap into LastOBJ_Dic, which is also added to without a reset
        // here.
        for(int i = 0 ; i < InitData.RewardData.RewardList.Count ; i++){

            UIManager._instance.LastOBJ_Dic += InitData.RewardData.RewardList[i].distance;
        }

        // When an "End(Clone)" object already exists, the distance is measured from the car to it.
        // Otherwise it is estimated as prefab length plus gaps plus 60; for example, 400 + 150 +
        // 60 = 610.
        if(GameObject.Find("End(Clone)") != null){
            UIManager._instance.Destination = GameObject.Find("End(Clone)");
            UIManager._instance.distances = Vector3.Distance(UIManager._instance.CarPos.transform.position, UIManager._instance.Destination.transform.position);
        }else{
            UIManager._instance.distances = UIManager._instance.CurrentLevelAllLibPrefabLength + UIManager._instance.LastOBJ_Dic + 60;
        }
        
        // Turns on the flags that UIManager reads for distance tracking and statistics.
        UIManager._instance.isCalculateDic = true;
        UIManager._instance.CanStatistics = true;
        // Z of the segment placed most recently in this method; it starts at 0, so the first
        // segment's position depends only on libHalfLength and its offset.
        float LastPosZ = 0;
        // With more rows than StartNum, the first StartNum rows are placed here and
        // dynamicCreateLib places the rest. Otherwise every row is placed in the loop below, which
        // then adds the end object itself.
        if (InitData.RewardData.RewardList.Count > UIManager._instance.StartNum)
        {
            for (int i = 0; i < UIManager._instance.StartNum; i++)
            {

                GameObject lib;
                // Number 0 rows get a fresh ValueObj copy set up from the row's text fields; other
                // numbers come from LibsManager.
                if (InitData.RewardData.RewardList[i].number == 0)
                {


                    lib = Instantiate(ValueObj);

                    // hp and reward_gold hold one entry per child. For example, hp "10-0-25" gives
                    // child 0 HP 10, disables child 1 and gives child 2 HP 25, so each must have
                    // at least childCount entries. Each color field is a "min-max" pair such as
                    // "1-5" and is shared by every active child.
                    string[] hpstr = InitData.RewardData.RewardList[i].hp.Split('-');
                    string[] reward_gold_str = InitData.RewardData.RewardList[i].reward_gold.Split('-');
                    string[] colorone_str = InitData.RewardData.RewardList[i].colorone.Split('-');
                    string[] colortwo_str = InitData.RewardData.RewardList[i].colortwo.Split('-');
                    string[] colorthree_str = InitData.RewardData.RewardList[i].colorthree.Split('-');
                    string[] colorfour_str = InitData.RewardData.RewardList[i].colorfour.Split('-');
                    for (int j = 0; j < lib.transform.childCount; j++)
                    {


                        // An HP of 0 disables the child instead of setting it up, and that child's
                        // reward_gold entry is not parsed. Children that stay active must carry a
                        // HaveHpEnemy component.
                        if (int.Parse(hpstr[j]) == 0)
                        {
                            lib.transform.GetChild(j).gameObject.SetActive(false);
                        }
                        else
                        {
                            lib.transform.GetChild(j).transform.GetComponent<HaveHpEnemy>().HP = int.Parse(hpstr[j]);
                            lib.transform.GetChild(j).transform.GetComponent<HaveHpEnemy>().reward_gold = int.Parse(reward_gold_str[j]);
                            lib.transform.GetChild(j).transform.GetComponent<HaveHpEnemy>().colorOneMin = int.Parse(colorone_str[0]);
                            lib.transform.GetChild(j).transform.GetComponent<HaveHpEnemy>().colorOneMax = int.Parse(colorone_str[1]);
                            lib.transform.GetChild(j).transform.GetComponent<HaveHpEnemy>().colorTwoMin = int.Parse(colortwo_str[0]);
                            lib.transform.GetChild(j).transform.GetComponent<HaveHpEnemy>().colorTwoMax = int.Parse(colortwo_str[1]);
                            lib.transform.GetChild(j).transform.GetComponent<HaveHpEnemy>().colorThreeMin = int.Parse(colorthree_str[0]);
                            lib.transform.GetChild(j).transform.GetComponent<HaveHpEnemy>().colorThreeMax = int.Parse(colorthree_str[1]);
                            lib.transform.GetChild(j).transform.GetComponent<HaveHpEnemy>().colorFourMin = int.Parse(colorfour_str[0]);
                            lib.transform.GetChild(j).transform.GetComponent<HaveHpEnemy>().colorFourMax = int.Parse(colorfour_str[1]);
                        }

                    }

                }
                else
                {

                    // Fetched from LibsManager with the row number as a string key; it is asked a
                    // second time when the first call returns null.
                    lib = LibsManager._instance.GetGameObjectInDic(InitData.RewardData.RewardList[i].number.ToString());

                    if (lib == null)
                    {
                        lib = LibsManager._instance.GetGameObjectInDic(InitData.RewardData.RewardList[i].number.ToString());
                    }
                }


                // Only direct children are checked. Enemy, CubeBarrier and FlyCubeBarrier children
                // stop receiving shadows and need a MeshRenderer. Enemy, CubeBarrier, Player and
                // SpecialGlass children each add one to CurrentLVEnemyCount, so an Enemy child is
                // both unshadowed and counted.
                for (int j = 0; j < lib.transform.childCount; j++)
                {
                    if (lib.transform.GetChild(j).tag == "Enemy" || lib.transform.GetChild(j).tag == "CubeBarrier" || lib.transform.GetChild(j).tag == "FlyCubeBarrier")
                    {
                        lib.transform.GetChild(j).GetComponent<MeshRenderer>().receiveShadows = false;
                    }
                    if (lib.transform.GetChild(j).tag == "Enemy" || lib.transform.GetChild(j).tag == "CubeBarrier" || lib.transform.GetChild(j).tag == "Player" || lib.transform.GetChild(j).tag == "SpecialGlass")
                    {
                        UIManager._instance.CurrentLVEnemyCount += 1;
                    }
                }

                // Pooled segments get a LibContorl if they lack one; ValueObj copies never get one
                // here.
                if (lib.transform.GetComponent<LibContorl>() == null && InitData.RewardData.RewardList[i].number != 0)
                {
                    lib.AddComponent<LibContorl>();
                }

                // Gap in front of this segment, taken from the row's distance column.
                float libOffset = i == 0 ? InitData.RewardData.RewardList[0].distance : InitData.RewardData.RewardList[i].distance;

                float posz = 0;

                // The first segment gets an extra lead of 100 for ArenaForm and 30 otherwise.
                // Later segments sit at LastPosZ + libHalfLength + distance, where libHalfLength
                // still holds the value set after the previous segment. For example, a previous
                // segment at z = 200 with libHalfLength 40 and a distance of 20 gives z = 260.
                if (i == 0)
                {
                    if (InitData.RewardData.RewardList[i].number != 0)
                    {
                        if (lib.transform.GetComponent<PrefabLib>().prefabLibType == PrefabLibType.ArenaForm)
                        {
                            posz = LastPosZ + UIManager._instance.libHalfLength + (libOffset + 100);
                        }
                        else
                        {
                            posz = LastPosZ + UIManager._instance.libHalfLength + (libOffset + 30);
                        }
                    }
                    else
                    {
                        posz = LastPosZ + UIManager._instance.libHalfLength + (libOffset + 30);
                    }
                }
                else
                {
                    posz = LastPosZ + UIManager._instance.libHalfLength + libOffset;
                }

                lib.transform.position = new Vector3(0, 0, posz);
                // Both calls read the segment's final Z, so they follow the position assignment.
                // Roadjoint also reads the LastEnemy set by the call for the previous row.
                CreatGoldBox(lib, i);
                Roadjoint(lib, i);
                LastPosZ = lib.transform.position.z;

                // Sets libHalfLength for spacing the next segment. ArenaForm uses the Z size of
                // the first child's renderer bounds, FlyPLane uses FlyDistance from Libs[180], and
                // everything else, including ValueObj copies, uses getLibLength.
                if (InitData.RewardData.RewardList[i].number != 0)
                {
                    if (lib.transform.GetComponent<PrefabLib>().prefabLibType == PrefabLibType.ArenaForm)
                    {
                        UIManager._instance.ArenaSize = lib.transform.GetChild(0).GetComponent<MeshRenderer>().bounds.size.z;
                        UIManager._instance.libHalfLength = UIManager._instance.ArenaSize;

                    }else if(lib.transform.GetComponent<PrefabLib>().prefabLibType == PrefabLibType.FlyPLane){

                        UIManager._instance.FlyPlaneSize = UIRewads.Instance.Libs[180].transform.GetChild(0).GetComponent<FallObsController>().FlyDistance;
                        UIManager._instance.libHalfLength = UIManager._instance.FlyPlaneSize;
                    }
                    else
                    {
                        UIManager._instance.libHalfLength = UIManager._instance.getLibLength(lib);
                    }
                }
                else
                {
                    UIManager._instance.libHalfLength = UIManager._instance.getLibLength(lib);
                }



                // Pooled segments are moved under the scene object named "LibParents"; ValueObj
                // copies stay at the root.
                if (InitData.RewardData.RewardList[i].number != 0)
                {
                    lib.transform.parent = GameObject.Find("LibParents").transform;
                }
                // lastLibPosZ is where dynamicCreateLib picks up placement; inSceneLibs keeps the
                // newest segment on top.
                UIManager._instance.lastLibLength = UIManager._instance.libHalfLength * 2;
                UIManager._instance.lastLibPosZ = LastPosZ;

                UIManager._instance.inSceneLibs.Push(lib);

            }

            // Logs StartNum to the console before the remaining rows are placed.
            print(UIManager._instance.StartNum);
            // Places every row from index StartNum onward, continuing from lastLibPosZ and
            // libHalfLength as left by the loop above.
            dynamicCreateLib();

        }
        else
        {
            // Every row fits within StartNum, so the steps above repeat for all rows and the end
            // pieces follow the last one.
            for (int i = 0; i < InitData.RewardData.RewardList.Count; i++)
            {

                GameObject lib;

                if (InitData.RewardData.RewardList[i].number == 0)
                {

                    lib = Instantiate(ValueObj);

                    string[] hpstr = InitData.RewardData.RewardList[i].hp.Split('-');
                    string[] reward_gold_str = InitData.RewardData.RewardList[i].reward_gold.Split('-');
                    string[] colorone_str = InitData.RewardData.RewardList[i].colorone.Split('-');
                    string[] colortwo_str = InitData.RewardData.RewardList[i].colortwo.Split('-');
                    string[] colorthree_str = InitData.RewardData.RewardList[i].colorthree.Split('-');
                    string[] colorfour_str = InitData.RewardData.RewardList[i].colorfour.Split('-');
                    for (int j = 0; j < lib.transform.childCount; j++)
                    {

                        if (int.Parse(hpstr[j]) == 0)
                        {
                            lib.transform.GetChild(j).gameObject.SetActive(false);
                        }
                        else
                        {
                            lib.transform.GetChild(j).transform.GetComponent<HaveHpEnemy>().HP = int.Parse(hpstr[j]);
                            lib.transform.GetChild(j).transform.GetComponent<HaveHpEnemy>().reward_gold = int.Parse(reward_gold_str[j]);
                            lib.transform.GetChild(j).transform.GetComponent<HaveHpEnemy>().colorOneMin = int.Parse(colorone_str[0]);
                            lib.transform.GetChild(j).transform.GetComponent<HaveHpEnemy>().colorOneMax = int.Parse(colorone_str[1]);
                            lib.transform.GetChild(j).transform.GetComponent<HaveHpEnemy>().colorTwoMin = int.Parse(colortwo_str[0]);
                            lib.transform.GetChild(j).transform.GetComponent<HaveHpEnemy>().colorTwoMax = int.Parse(colortwo_str[1]);
                            lib.transform.GetChild(j).transform.GetComponent<HaveHpEnemy>().colorThreeMin = int.Parse(colorthree_str[0]);
                            lib.transform.GetChild(j).transform.GetComponent<HaveHpEnemy>().colorThreeMax = int.Parse(colorthree_str[1]);
                            lib.transform.GetChild(j).transform.GetComponent<HaveHpEnemy>().colorFourMin = int.Parse(colorfour_str[0]);
                            lib.transform.GetChild(j).transform.GetComponent<HaveHpEnemy>().colorFourMax = int.Parse(colorfour_str[1]);
                        }

                    }

                }
                else
                {
                    lib = LibsManager._instance.GetGameObjectInDic(InitData.RewardData.RewardList[i].number.ToString());

                    if(lib == null)
                    {
                        lib = LibsManager._instance.GetGameObjectInDic(InitData.RewardData.RewardList[i].number.ToString());
                    }
                }

                // Temporary origin position; the real Z is assigned after the offset is worked out
                // below.
                lib.transform.position = new Vector3(0, 0, 0);

                for (int j = 0; j < lib.transform.childCount; j++)
                {
                    if (lib.transform.GetChild(j).tag == "Enemy" || lib.transform.GetChild(j).tag == "CubeBarrier" || lib.transform.GetChild(j).tag == "FlyCubeBarrier")
                    {
                        lib.transform.GetChild(j).GetComponent<MeshRenderer>().receiveShadows = false;
                    }
                    if (lib.transform.GetChild(j).tag == "Enemy" || lib.transform.GetChild(j).tag == "CubeBarrier" || lib.transform.GetChild(j).tag == "Player" || lib.transform.GetChild(j).tag == "SpecialGlass")
                    {
                        UIManager._instance.CurrentLVEnemyCount += 1;
                    }
                }
                if (lib.transform.GetComponent<LibContorl>() == null && InitData.RewardData.RewardList[i].number != 0)
                {
                    lib.AddComponent<LibContorl>();
                }

                float libOffset = i == 0 ? InitData.RewardData.RewardList[0].distance : InitData.RewardData.RewardList[i].distance;

                float posz = 0;

                if(i == 0){
                    if(InitData.RewardData.RewardList[i].number != 0){
                        if(lib.transform.GetComponent<PrefabLib>().prefabLibType == PrefabLibType.ArenaForm){
                            posz = LastPosZ + UIManager._instance.libHalfLength + (libOffset + 100);
                        }else{
                            posz = LastPosZ + UIManager._instance.libHalfLength + (libOffset + 30);
                        }
                    }else{
                        posz = LastPosZ + UIManager._instance.libHalfLength + (libOffset + 30);
                    }
                }else{
                    posz = LastPosZ + UIManager._instance.libHalfLength + libOffset;
                }
                

                lib.transform.position = new Vector3(0, 0, posz);

                CreatGoldBox(lib, i);
                Roadjoint(lib, i);
                LastPosZ = lib.transform.position.z;

                if (InitData.RewardData.RewardList[i].number != 0)
                {
                    if (lib.transform.GetComponent<PrefabLib>().prefabLibType == PrefabLibType.ArenaForm)
                    {
                        UIManager._instance.ArenaSize = lib.transform.GetChild(0).GetComponent<MeshRenderer>().bounds.size.z;
                        UIManager._instance.libHalfLength = UIManager._instance.ArenaSize;

                    }else if(lib.transform.GetComponent<PrefabLib>().prefabLibType == PrefabLibType.FlyPLane){

                        UIManager._instance.FlyPlaneSize = UIRewads.Instance.Libs[180].transform.GetChild(0).GetComponent<FallObsController>().FlyDistance;
                        UIManager._instance.libHalfLength = UIManager._instance.FlyPlaneSize;
                    }
                    else
                    {
                        UIManager._instance.libHalfLength = UIManager._instance.getLibLength(lib);
                    }
                }
                else
                {
                    UIManager._instance.libHalfLength = UIManager._instance.getLibLength(lib);
                }

                
                
                if (InitData.RewardData.RewardList[i].number != 0)
                {
                    lib.transform.parent = GameObject.Find("LibParents").transform;
                }
                UIManager._instance.lastLibLength = UIManager._instance.libHalfLength * 2;
                UIManager._instance.lastLibPosZ = LastPosZ;

                UIManager._instance.inSceneLibs.Push(lib);



                // After the last row, EndOBJ goes at lastZ + 70 + libHalfLength / 2, using the
                // last segment's libHalfLength. For example, z = 500 with libHalfLength 40 gives
                // 590. An extra road piece starts at lastZ + getLibLength and is stretched 50
                // times along Z.
                if (i == InitData.RewardData.RewardList.Count - 1)
                {


                    GameObject lastLib1 = Instantiate(UIManager._instance.EndOBJ);
                    lastLib1.transform.position = new Vector3(0, 0, lib.transform.position.z + 70 + UIManager._instance.libHalfLength / 2);

                    GameObject lastLib2 = Instantiate(UIManager._instance.Bumo_road);
                    lastLib2.transform.SetParent(UIManager._instance.AllRoad.transform);
                    float LengthSelf = UIManager._instance.getLibLength(lib);
                    lastLib2.transform.position = new Vector3(0, 0, lib.transform.position.z + LengthSelf);
                    lastLib2.transform.localScale = new Vector3(1, 1, 50);

                }
            }
        }
    }

    /// <summary>
    /// Places the segment for row StartNum after lastLibPosZ with no first-row lead, then advances
    /// StartNum and calls itself. One call therefore places every remaining row, with recursion
    /// depth equal to the rows left. Calling it with StartNum at or past the row count does
    /// nothing.
    /// </summary>
    public void dynamicCreateLib()
    {
        if (UIManager._instance.StartNum < InitData.RewardData.RewardList.Count)
        {
            GameObject lib;

            if (InitData.RewardData.RewardList[UIManager._instance.StartNum].number == 0)
            {

                // Same ValueObj setup as in RewardLevel: per-child HP and gold by index, and
                // shared "min-max" color ranges.
                lib = Instantiate(ValueObj);

                string[] hpstr = InitData.RewardData.RewardList[UIManager._instance.StartNum].hp.Split('-');
                string[] reward_gold_str = InitData.RewardData.RewardList[UIManager._instance.StartNum].reward_gold.Split('-');
                string[] colorone_str = InitData.RewardData.RewardList[UIManager._instance.StartNum].colorone.Split('-');
                string[] colortwo_str = InitData.RewardData.RewardList[UIManager._instance.StartNum].colortwo.Split('-');
                string[] colorthree_str = InitData.RewardData.RewardList[UIManager._instance.StartNum].colorthree.Split('-');
                string[] colorfour_str = InitData.RewardData.RewardList[UIManager._instance.StartNum].colorfour.Split('-');

                for (int i = 0; i < lib.transform.childCount; i++)
                {

                    if (int.Parse(hpstr[i]) == 0)
                    {
                        lib.transform.GetChild(i).gameObject.SetActive(false);
                    }
                    else
                    {
                        lib.transform.GetChild(i).transform.GetComponent<HaveHpEnemy>().HP = int.Parse(hpstr[i]);
                        lib.transform.GetChild(i).transform.GetComponent<HaveHpEnemy>().reward_gold = int.Parse(reward_gold_str[i]);
                        lib.transform.GetChild(i).transform.GetComponent<HaveHpEnemy>().colorOneMin = int.Parse(colorone_str[0]);
                        lib.transform.GetChild(i).transform.GetComponent<HaveHpEnemy>().colorOneMax = int.Parse(colorone_str[1]);
                        lib.transform.GetChild(i).transform.GetComponent<HaveHpEnemy>().colorTwoMin = int.Parse(colortwo_str[0]);
                        lib.transform.GetChild(i).transform.GetComponent<HaveHpEnemy>().colorTwoMax = int.Parse(colortwo_str[1]);
                        lib.transform.GetChild(i).transform.GetComponent<HaveHpEnemy>().colorThreeMin = int.Parse(colorthree_str[0]);
                        lib.transform.GetChild(i).transform.GetComponent<HaveHpEnemy>().colorThreeMax = int.Parse(colorthree_str[1]);
                        lib.transform.GetChild(i).transform.GetComponent<HaveHpEnemy>().colorFourMin = int.Parse(colorfour_str[0]);
                        lib.transform.GetChild(i).transform.GetComponent<HaveHpEnemy>().colorFourMax = int.Parse(colorfour_str[1]);
                    }

                }
            }
            else
            {
                // Same two-attempt fetch from LibsManager, keyed by the row number as text.
                lib = LibsManager._instance.GetGameObjectInDic(InitData.RewardData.RewardList[UIManager._instance.StartNum].number.ToString());

                if (lib == null)
                {
                    lib = LibsManager._instance.GetGameObjectInDic(InitData.RewardData.RewardList[UIManager._instance.StartNum].number.ToString());
                }
            }


            // Same per-child shadow and enemy-count pass as in RewardLevel.
            for (int i = 0; i < lib.transform.childCount; i++)
            {
                if (lib.transform.GetChild(i).tag == "Enemy" || lib.transform.GetChild(i).tag == "CubeBarrier" || lib.transform.GetChild(i).tag == "FlyCubeBarrier")
                {
                    lib.transform.GetChild(i).GetComponent<MeshRenderer>().receiveShadows = false;
                }
                if (lib.transform.GetChild(i).tag == "Enemy" || lib.transform.GetChild(i).tag == "CubeBarrier" || lib.transform.GetChild(i).tag == "Player" || lib.transform.GetChild(i).tag == "SpecialGlass")
                {
                    UIManager._instance.CurrentLVEnemyCount++;
                }
            }

            if (lib.transform.GetComponent<LibContorl>() == null && InitData.RewardData.RewardList[UIManager._instance.StartNum].number != 0)
            {
                lib.AddComponent<LibContorl>();
            }

            float libOffset = InitData.RewardData.RewardList[UIManager._instance.StartNum].distance;
            // For example, lastLibPosZ 260, libHalfLength 30 and a distance of 15 give z = 305.
            float posz = UIManager._instance.lastLibPosZ + UIManager._instance.libHalfLength + libOffset;
            lib.transform.position = new Vector3(0, 0, posz);

            // Both receive StartNum before it is incremented, so it serves as this row's index
            // into RewardList.
            CreatGoldBox(lib, UIManager._instance.StartNum);
            Roadjoint(lib, UIManager._instance.StartNum);
            UIManager._instance.lastLibPosZ = lib.transform.position.z;

            // Refreshes libHalfLength from this segment's type so the next recursive call can
            // space from it.
            if (InitData.RewardData.RewardList[UIManager._instance.StartNum].number != 0)
            {
                if (lib.transform.GetComponent<PrefabLib>().prefabLibType == PrefabLibType.ArenaForm)
                {
                    UIManager._instance.ArenaSize = lib.transform.GetChild(0).GetComponent<MeshRenderer>().bounds.size.z;
                    UIManager._instance.libHalfLength = UIManager._instance.ArenaSize;

                }else if(lib.transform.GetComponent<PrefabLib>().prefabLibType == PrefabLibType.FlyPLane){

                    UIManager._instance.FlyPlaneSize = UIRewads.Instance.Libs[180].transform.GetChild(0).GetComponent<FallObsController>().FlyDistance;
                    UIManager._instance.libHalfLength = UIManager._instance.FlyPlaneSize;
                }
                else
                {
                    UIManager._instance.libHalfLength = UIManager._instance.getLibLength(lib);
                }
            }
            else
            {
                UIManager._instance.libHalfLength = UIManager._instance.getLibLength(lib);
            }

            

            if (InitData.RewardData.RewardList[UIManager._instance.StartNum].number != 0)
            {
                lib.transform.parent = GameObject.Find("LibParents").transform;
            }
            UIManager._instance.lastLibLength = UIManager._instance.libHalfLength * 2;
            UIManager._instance.lastLibPosZ = lib.transform.position.z;
            UIManager._instance.inSceneLibs.Push(lib);

            // Last row reached: the end object goes at z + 50 + libHalfLength / 2 (RewardLevel
            // uses 70 here), plus a final road piece starting getLibLength past the segment and
            // stretched 50 times along Z.
            if (UIManager._instance.StartNum == InitData.RewardData.RewardList.Count - 1)
            {


                GameObject lastLib1 = Instantiate(UIManager._instance.EndOBJ);
                lastLib1.transform.position = new Vector3(0, 0, lib.transform.position.z + 50 + UIManager._instance.libHalfLength / 2);

                float LengthSelf = UIManager._instance.getLibLength(lib);
                GameObject lastLib2 = Instantiate(UIManager._instance.Bumo_road);
                lastLib2.transform.SetParent(UIManager._instance.AllRoad.transform);
                
                lastLib2.transform.position = new Vector3(0, 0, lib.transform.position.z + LengthSelf);
                lastLib2.transform.localScale = new Vector3(1, 1, 50);

                

            }

            // Advanced only after this row is fully placed; the check stops the recursion once
            // every row has been placed.
            UIManager._instance.StartNum++;
            if (UIManager._instance.StartNum < InitData.RewardData.RewardList.Count)
            {
                dynamicCreateLib();
            }
        }
    }

    //ui路面
    public void Roadjoint(GameObject lib, int nums)
    {

        // Measures the segment first. ArenaForm sets ArenaSize and FlyPLane sets FlyPlaneSize, and
        // for both of these LengthSelf keeps whatever value it had before. Every other pooled
        // segment and every ValueObj copy sets LengthSelf from getLibLength.
        if (InitData.RewardData.RewardList[nums].number != 0)
        {
            if ((lib.transform.GetComponent<PrefabLib>().prefabLibType == PrefabLibType.ArenaForm))
            {
                UIManager._instance.ArenaSize = lib.transform.GetChild(0).GetComponent<MeshRenderer>().bounds.size.z;
            }else if(lib.transform.GetComponent<PrefabLib>().prefabLibType == PrefabLibType.FlyPLane){

                UIManager._instance.FlyPlaneSize = UIRewads.Instance.Libs[180].transform.GetChild(0).GetComponent<FallObsController>().FlyDistance;
            }
            else
            {
                UIManager._instance.LengthSelf = UIManager._instance.getLibLength(lib);
            }
        }
        else
        {
            UIManager._instance.LengthSelf = UIManager._instance.getLibLength(lib);
        }

        // Each branch creates one road piece under AllRoad; its Z scale is the length to cover
        // divided by Bumo_roadSize. Later rows start the piece where the previous segment ends
        // (LastEnemy Z + LastEnemySize), so the previous call must have set both values.
        if (InitData.RewardData.RewardList[nums].number != 0)
        {
            // MoveRoad pieces cover only the gap, not the segment, with a lead of 30 on the first
            // row to match its placement offset.
            if(lib.transform.GetComponent<PrefabLib>().prefabLibType == PrefabLibType.MoveRoad){
                if (nums == 0)
                {
                    GameObject Bumo_road = Instantiate(UIManager._instance.Bumo_road);
                    Bumo_road.transform.SetParent(UIManager._instance.AllRoad.transform);
                    Bumo_road.transform.position = new Vector3(0, 0, 0);
                    Bumo_road.transform.localScale = new Vector3(1, 1, (InitData.RewardData.RewardList[nums].distance + 30) / UIManager._instance.Bumo_roadSize);


                }
                else
                {
                    GameObject Bumo_road = Instantiate(UIManager._instance.Bumo_road);
                    Bumo_road.transform.SetParent(UIManager._instance.AllRoad.transform);
                    Bumo_road.transform.position = new Vector3(0, 0, UIManager._instance.LastEnemy.transform.position.z + UIManager._instance.LastEnemySize);
                    Bumo_road.transform.localScale = new Vector3(1, 1, (InitData.RewardData.RewardList[nums].distance) / UIManager._instance.Bumo_roadSize);
                }
            }
            else if (lib.transform.GetComponent<PrefabLib>().prefabLibType == PrefabLibType.ArenaForm){
                // ArenaForm uses a lead of 100 on the first row, matching the extra 100 added when
                // the arena is placed.
                if (nums == 0){
                    GameObject Bumo_road = Instantiate(UIManager._instance.Bumo_road);
                    Bumo_road.transform.SetParent(UIManager._instance.AllRoad.transform);
                    Bumo_road.transform.position = new Vector3(0, 0, 0);
                    Bumo_road.transform.localScale = new Vector3(1, 1, (InitData.RewardData.RewardList[nums].distance + 100) / UIManager._instance.Bumo_roadSize);

                }else{

                   GameObject Bumo_road = Instantiate(UIManager._instance.Bumo_road);
                    Bumo_road.transform.SetParent(UIManager._instance.AllRoad.transform);
                    Bumo_road.transform.position = new Vector3(0, 0, UIManager._instance.LastEnemy.transform.position.z + UIManager._instance.LastEnemySize);
                    Bumo_road.transform.localScale = new Vector3(1, 1, (InitData.RewardData.RewardList[nums].distance) / UIManager._instance.Bumo_roadSize);
                }
            }else if(lib.transform.GetComponent<PrefabLib>().prefabLibType == PrefabLibType.FlyPLane){
                // FlyPLane pieces cover the gap plus FlyPlaneSize.
                if(nums == 0){
                    GameObject Bumo_road = Instantiate(UIManager._instance.Bumo_road);
                    Bumo_road.transform.SetParent(UIManager._instance.AllRoad.transform);
                    Bumo_road.transform.position = new Vector3(0, 0, 0);
                    Bumo_road.transform.localScale = new Vector3(1, 1, (InitData.RewardData.RewardList[nums].distance + UIManager._instance.FlyPlaneSize + 30) / UIManager._instance.Bumo_roadSize);
                }else{
                    GameObject Bumo_road = Instantiate(UIManager._instance.Bumo_road);
                    Bumo_road.transform.SetParent(UIManager._instance.AllRoad.transform);
                    Bumo_road.transform.position = new Vector3(0, 0, UIManager._instance.LastEnemy.transform.position.z + UIManager._instance.LastEnemySize);
                    Bumo_road.transform.localScale = new Vector3(1, 1, (InitData.RewardData.RewardList[nums].distance + UIManager._instance.FlyPlaneSize) / UIManager._instance.Bumo_roadSize);
                }
            }else{
                // Other pooled types cover the segment's own length plus the gap. For example,
                // LastEnemy at z 300 with size 40, LengthSelf 20 and a distance of 10 start at 340
                // with a length of 30.
                GameObject Bumo_road = Instantiate(UIManager._instance.Bumo_road);
                Bumo_road.transform.SetParent(UIManager._instance.AllRoad.transform);
                if (nums == 0)
                {
                    Bumo_road.transform.position = new Vector3(0, 0, 0);
                    Bumo_road.transform.localScale = new Vector3(1, 1, (UIManager._instance.LengthSelf + InitData.RewardData.RewardList[nums].distance + 30) / UIManager._instance.Bumo_roadSize);
                }
                else if (InitData.RewardData.RewardList[nums - 1].number != 0)
                {
                    // Behind a MoveRoad segment, the piece starts 3 earlier and is 3 longer, so
                    // its far end lands where it would without the shift.
                    if (UIManager._instance.LastEnemy.transform.GetComponent<PrefabLib>().prefabLibType == PrefabLibType.MoveRoad)
                    {
                        Bumo_road.transform.position = new Vector3(0, 0, UIManager._instance.LastEnemy.transform.position.z + UIManager._instance.LastEnemySize - 3);
                        Bumo_road.transform.localScale = new Vector3(1, 1, (UIManager._instance.LengthSelf + InitData.RewardData.RewardList[nums].distance + 3) / UIManager._instance.Bumo_roadSize);
                    }
                    else
                    {
                        Bumo_road.transform.position = new Vector3(0, 0, UIManager._instance.LastEnemy.transform.position.z + UIManager._instance.LastEnemySize);
                        Bumo_road.transform.localScale = new Vector3(1, 1, (UIManager._instance.LengthSelf + InitData.RewardData.RewardList[nums].distance) / UIManager._instance.Bumo_roadSize);
                    }
                }
                else
                {
                    Bumo_road.transform.position = new Vector3(0, 0, UIManager._instance.LastEnemy.transform.position.z + UIManager._instance.LastEnemySize);
                    Bumo_road.transform.localScale = new Vector3(1, 1, (UIManager._instance.LengthSelf + InitData.RewardData.RewardList[nums].distance) / UIManager._instance.Bumo_roadSize);
                }
            }
        }
        else
        {
            // ValueObj rows cover their own measured length plus the gap, with a lead of 30 on the
            // first row.
            GameObject Bumo_road = Instantiate(UIManager._instance.Bumo_road);
            Bumo_road.transform.SetParent(UIManager._instance.AllRoad.transform);
            if (nums == 0)
            {
                Bumo_road.transform.position = new Vector3(0, 0, 0);
                Bumo_road.transform.localScale = new Vector3(1, 1, (UIManager._instance.LengthSelf + InitData.RewardData.RewardList[nums].distance + 30) / UIManager._instance.Bumo_roadSize);
            }
            else
            {
                Bumo_road.transform.position = new Vector3(0, 0, UIManager._instance.LastEnemy.transform.position.z + UIManager._instance.LastEnemySize);
                Bumo_road.transform.localScale = new Vector3(1, 1, (UIManager._instance.LengthSelf + InitData.RewardData.RewardList[nums].distance) / UIManager._instance.Bumo_roadSize);
            }
        }

        // Records this segment and its length as the starting point for the next row's road piece;
        // rows must pass through here in order.
        if (InitData.RewardData.RewardList[nums].number != 0)
        {
            UIManager._instance.LastEnemy = lib;
            if ((lib.transform.GetComponent<PrefabLib>().prefabLibType == PrefabLibType.ArenaForm))
            {
                UIManager._instance.LastEnemySize = UIManager._instance.ArenaSize;
            }
            else if(lib.transform.GetComponent<PrefabLib>().prefabLibType == PrefabLibType.FlyPLane)
            {
                UIManager._instance.LastEnemySize = UIManager._instance.FlyPlaneSize;
            }
            else
            {
                UIManager._instance.LastEnemySize = UIManager._instance.LengthSelf;
            }
        }
        else
        {
            UIManager._instance.LastEnemy = lib;
            UIManager._instance.LastEnemySize = UIManager._instance.LengthSelf;
        }

    }

    //金币
    public void CreateMoney(GameObject lib)
    {
        // Integer Random.Range excludes its maximum, so lvNum is 0, 1 or 2 and X is a whole number
        // from -4 to 3. The coin group is placed at height 2, 15 units before the segment's Z. The
        // three branches differ only in the MoneyLV index.
        int lvNum = UnityEngine.Random.Range(0, 3);
        if (lvNum == 0)
        {
            GameObject Lvone = Instantiate(UIManager._instance.MoneyLV[lvNum]);
            Lvone.AddComponent<LibContorl>();
            Lvone.transform.position = new Vector3((float)UnityEngine.Random.Range(-4, 4), 2, lib.transform.position.z - 15);
        }
        if (lvNum == 1)
        {
            GameObject Lvone = Instantiate(UIManager._instance.MoneyLV[lvNum]);
            Lvone.AddComponent<LibContorl>();
            Lvone.transform.position = new Vector3((float)UnityEngine.Random.Range(-4, 4), 2, lib.transform.position.z - 15);
        }
        if (lvNum == 2)
        {
            GameObject Lvone = Instantiate(UIManager._instance.MoneyLV[lvNum]);
            Lvone.AddComponent<LibContorl>();
            Lvone.transform.position = new Vector3((float)UnityEngine.Random.Range(-4, 4), 2, lib.transform.position.z - 15);
        }
    }

    /// <summary>
    /// Places at most one gold box per level, guarded by isInstanceBox, which this method sets but
    /// never clears. StartNum is the row index of the segment just placed.
    /// </summary>
    public void CreatGoldBox(GameObject lib, int StartNum)
    {
        if (!UIManager._instance.isInstanceBox)
        {
            // Type 4 stages use a fixed row index of 20% of the row count, truncated; for example,
            // 12 rows give index 2.
            if (InitData.stageData.StageList[UIManager._instance.LevelNum - 1].type == 4)
            {
                // isRandom makes the index get chosen only once, on the first call, and it is
                // never cleared here.
                if (!UIManager._instance.isRandom)
                {

                    UIManager._instance.GoldNum = (int)(InitData.RewardData.RewardList.Count * 0.2f);
                    UIManager._instance.isRandom = true;
                }

                if (StartNum == UIManager._instance.GoldNum)
                {

                    GameObject goldNum = Instantiate(UIManager._instance.RoadSurface);
                    goldNum.GetComponent<GoldBox>().Num = 1;

                    goldNum.transform.position = new Vector3(0, 1, lib.transform.position.z + UIManager._instance.getLibLength(lib) + 25);

                    goldNum.transform.rotation = Quaternion.Euler(new Vector3(0, 180, 0));

                    UIManager._instance.isInstanceBox = true;
                }
            }
            else
            {

                if (!UIManager._instance.isRandom)
                {
                    // Integer Random.Range(1, 8) gives 1 to 7, so the index falls between 10% and
                    // 70% of the row count. For example, 12 rows at 0.5 give index 6. With very
                    // few rows it truncates to 0, the first segment.
                    float ran = UnityEngine.Random.Range(1, 8) * 0.1f;
                    UIManager._instance.GoldNum = (int)(InitData.RewardData.RewardList.Count * ran);
                    UIManager._instance.isRandom = true;
                }
                // The box goes 25 units past the segment's far end as measured by getLibLength and
                // is turned 180 degrees about Y. It is offset to x = 2 here and stays at x = 0 on
                // type 4 stages.
                if (StartNum == UIManager._instance.GoldNum)
                {

                    GameObject goldNum = Instantiate(UIManager._instance.RoadSurface);
                    goldNum.GetComponent<GoldBox>().Num = 1;

                    goldNum.transform.position = new Vector3(2, 1, lib.transform.position.z + UIManager._instance.getLibLength(lib) + 25);

                    goldNum.transform.rotation = Quaternion.Euler(new Vector3(0, 180, 0));

                    UIManager._instance.isInstanceBox = true;


                }
            }

        }
    }
}
