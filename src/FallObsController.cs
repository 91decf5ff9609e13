/*
 * Flies this object along a randomly chosen zigzag through waypoints. While it flies, it activates
 * pooled obstacle copies at fallPoint one after another, leaving them along the route. Init picks
 * the path and a random low prefab, sizes the pool from the path length and prefab depth, and
 * parents the pool to a separate node so the dropped obstacles stay where they fall. Update starts
 * Fly when the player comes within showDistance. After the flight the object moves up and away and
 * deactivates; a later Fly rebuilds the pool and the path.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using Sirenix.OdinInspector;

public class FallObsController : MonoBehaviour
{
    public enum FlyPath
    {
        PathOne,
        PathTwo
    }
    private GameObject[] Pool;

    [SerializeField]
    public float FlyTime;
    public int FlyDistance;

    public FlyPath Path;
    private List<Vector3> PathPos;
    private float PathLength;
    private GameObject PoolNode;
    public Transform fallPoint;
    private float createIntervalTime;
    private int createObsCount;
    private Vector3 fallModeSize;
    private int createdCount;

    public int showDistance = 150;
    private Transform player;
    private bool isShow;

    private float boardHalfWidth = 6;

    void Awake()
    {
        DOTween.Init();
    }
    private void InitFlyPath() {
        // Integer Random.Range excludes 2, so each of the two paths is chosen with equal odds.
        Path = (FlyPath)Random.Range(0, 2);
        switch (Path)
        {
            case FlyPath.PathOne:
                PathOne();
                break;
            case FlyPath.PathTwo:
                PathTwo();
                break;
        }
    }
    private void PathOne()
    {
        // FlyDistance / 5 is integer division done before conversion to float, so 103 gives 20.
        float distance = FlyDistance / 5;
        Debug.Log("剪切 距离 " + distance);
        PathPos = new List<Vector3>();
        PathPos.Add(new Vector3(transform.position.x, transform.position.y, transform.position.z));
        // Waypoint x values are the absolute board edges at plus or minus boardHalfWidth, not
        // offsets from this object's x.
        PathPos.Add(new Vector3(boardHalfWidth, transform.position.y, transform.position.z + distance));
        PathPos.Add(new Vector3(-boardHalfWidth, transform.position.y, transform.position.z + distance * 2));
        PathPos.Add(new Vector3(boardHalfWidth, transform.position.y, transform.position.z + distance * 3));
        PathPos.Add(new Vector3(-boardHalfWidth, transform.position.y, transform.position.z + distance * 4));
        PathPos.Add(new Vector3(0, transform.position.y, transform.position.z + FlyDistance));

        // PathLength sums the straight segments between waypoints and is what Init uses to size
        // the pool for the curved path.
        PathLength = 0;
        for (int i = 0; i < PathPos.Count - 1; i++)
        {
            PathLength += Vector3.Distance(PathPos[i], PathPos[i + 1]);
        }
        Debug.Log("路径长度 " + PathLength);
    }

    private void PathTwo()
    {

        float distance = FlyDistance / 4;
        PathPos = new List<Vector3>();


        // Alternates sideways moves at constant z with forward moves at constant x; with
        // FlyDistance 100 and start x 0, the segments total 6+25+12+25+6+25+6+25 = 130.
        PathPos.Add(new Vector3(transform.position.x, transform.position.y, transform.position.z));
        PathPos.Add(new Vector3(boardHalfWidth, transform.position.y, transform.position.z));
        PathPos.Add(new Vector3(boardHalfWidth, transform.position.y, transform.position.z + distance));
        PathPos.Add(new Vector3(-boardHalfWidth, transform.position.y, transform.position.z + distance));
        PathPos.Add(new Vector3(-boardHalfWidth, transform.position.y, transform.position.z + distance * 2));
        PathPos.Add(new Vector3(0 , transform.position.y, transform.position.z + distance * 2));
        PathPos.Add(new Vector3(0, transform.position.y, transform.position.z + distance * 3));
        PathPos.Add(new Vector3(boardHalfWidth, transform.position.y, transform.position.z + distance * 3));
        PathPos.Add(new Vector3(boardHalfWidth, transform.position.y, transform.position.z + FlyDistance));


        PathLength = 0;
        for (int i = 0; i < PathPos.Count - 1; i++)
        {
            PathLength += Vector3.Distance(PathPos[i], PathPos[i + 1]);
        }
        Debug.Log("路径长度 " + PathLength);
    }




    /// <summary>
    /// Activates the next pooled obstacle under fallPoint, lowered by half its height, and
    /// schedules itself again after createIntervalTime until createdCount reaches createObsCount.
    /// </summary>
    void Create()
    {
        if (createdCount < createObsCount)
        {
            StartCoroutine(CreateObs());
            Pool[createdCount].transform.position = fallPoint.position - new Vector3(0, fallModeSize.y / 2, 0);
            Pool[createdCount].SetActive(true);
            createdCount += 1;
        }
    }

    IEnumerator CreateObs()
    {

        yield return new WaitForSeconds(createIntervalTime);
        Create();
    }

    [Button]
    public void Fly()
    {
        // After a completed flight the old obstacles are destroyed, and a new path, prefab and
        // pool are built.
        if (!isFirstShow)
        {
            Destroy(PoolNode);
            Init();
        }

        isShow = true;

        transform.DOPath(PathPos.ToArray(), FlyTime, PathType.CatmullRom, PathMode.Full3D)
            .SetEase(Ease.Linear)
            .OnStart(() => {
                // Starts the self-scheduling spawn chain when the path tween begins.
                Create();
            }).OnComplete(()=> {
                // Stops any pending spawn coroutine from placing more obstacles once the path is
                // done.
                createdCount = createObsCount;
                // The two-argument Vector3 sets local z to 0; the move takes 1 s before the object
                // deactivates and resets to local (0, 5, 0).
                transform.DOLocalMove(new Vector3(transform.localPosition.x + 45, 100), 1f).OnComplete(()=> {
                    gameObject.SetActive(false);
                    transform.localPosition = new Vector3(0, 5, 0);
                    isShow = false;
                    isFirstShow = false;
                });
            });
    }

    void Start()
    {

        Init();


    }
    void Init()
    {
        InitFlyPath();
        GameObject initPrefab = UIRewads.Instance.SmallPlanLibs.LowPrefabs[Random.Range(0, UIRewads.Instance.SmallPlanLibs.LowPrefabs.Length)];
        
        fallModeSize = initPrefab.GetComponent<MeshRenderer>().bounds.size;
        
        // Obstacles are spaced one prefab depth plus 0.1 along the path: PathLength 130 and depth
        // 1.2 give 100 obstacles, and a FlyTime of 5 then spawns one every 0.05 s. A path shorter
        // than one prefab gives 0, and nothing spawns.
        int PathObsCount = (int)(PathLength / (fallModeSize.z + 0.1f));
        createObsCount = PathObsCount;
        createIntervalTime = FlyTime / PathObsCount;

        Pool = new GameObject[PathObsCount];

        // Obstacles go under this separate node rather than this object, so they stay put as it
        // flies, and destroying the node removes them all.
        PoolNode = new GameObject();
        
        // The material comes from the folder of the current level's CubeMatID.
        Material mat = Resources.Load("Materials/Lv" + GameDefaultDataManager.Instance.SceneEnvData[UIManager._instance.ReadLevelNum].CubeMatID + "/" + 1) as Material;
        
        for (int i = 0; i < PathObsCount; i++)
        {
            GameObject go = Instantiate(initPrefab);
            go.transform.GetComponent<Renderer>().material = mat;

            Pool[i] = go;
            go.transform.parent = PoolNode.transform;
            go.SetActive(false);
        }
        // The waypoints were taken from the position before this raise by the obstacle height.
        transform.position += new Vector3(0, fallModeSize.y, 0);

        createdCount = 0;
        
        if (GameObject.FindWithTag("PlayerReal"))
        {
            player = GameObject.FindWithTag("PlayerReal").transform;
        }
    }

    void Update()
    {
        if (!isShow && player != null)
        {

            // isShow stays true for the whole flight, so this starts Fly only once per appearance.
            if (Vector3.Distance(player.transform.position, transform.position) < showDistance)
            {
                Fly();
            }
        }
    }
    bool isFirstShow = true;
    /// <summary>
    /// Destroys the pool node so the dropped obstacles go along with this object.
    /// </summary>
    void OnDestroy()
    {
        Destroy(PoolNode);
    }
}
