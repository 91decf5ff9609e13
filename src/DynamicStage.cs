/*
 * Builds a stage out of one or two randomly picked lib prefabs. Awake measures them, stretches the
 * stage along z to their combined length and lays instances end to end as hidden children. It also
 * strips Rigidbodies from their mesh parts and sizes the effect to match. When the player, found
 * once by the PlayerReal tag in Start, comes within showDistance of a point half a stage length
 * behind the stage's pivot, Show activates the libs. It then slides the stage to y 0 over 2.8 s
 * and only afterwards gives the stripped parts new Rigidbodies; Show acts at most once.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using System.Linq;
using Sirenix.OdinInspector;

public class DynamicStage : MonoBehaviour
{
    public Material alphaMat;
    private float LibsLength;

    [DisableInPlayMode]
    private List<GameObject> libs;
    private List<Transform> libChilds = new List<Transform>();

    /// <summary>
    /// Holds 1-based lib IDs that may not be picked; lookups use Contains, so a repeated entry has
    /// no effect.
    /// </summary>
    private int[] banLibsID = { 21,40, 49, 50, 51, 52,53,54,55,56,57,58,59,60,68, 73, 78, 79, 105, 106, 108, 109, 110, 111, 112, 113, 114, 115, 116, 117, 118, 119, 120, 121, 122, 123, 124, 125, 126, 127, 128, 129, 130, 131, 132, 133, 134, 135, 136, 137, 138, 139, 140, 141, 142, 143, 147, 149 ,168,169,162,163 ,170 ,171,172,173,163,160, 155,153,152,151,179,177,176,178,175,180,181,182,183,184,185 };

    private int RandomLibCountMax = 4;
    private int RandomLibCountMin = 1;


    public float showDistance;

    public ParticleSystem effect;
    private List<int> LibPrefabsID;
    private MeshRenderer libMeshRe;
    private MeshRenderer libShadowMeshRe;

    private bool isShow;

    private List<Transform> destoryRigiBodyChild = new List<Transform>();

    void InitCreateLibData()
    {
        LibPrefabsID = new List<int>();

        // Converts each array index to a 1-based ID for the ban check and stores the ID, not the
        // index.
        for (int i = 0; i < UIRewads.Instance.Libs.Length; i++)
        {
            //物体ID不在ban列表里
            if (!banLibsID.Contains(i + 1))
            {
                LibPrefabsID.Add(i + 1);//当前关卡可创建物体
            }

        }

    }
    void Awake()
    {

        DOTween.Init();

        if (libs != null)
        {
            foreach (GameObject lib in libs)
            {
                Destroy(lib);
            }
        }

        libs = new List<GameObject>();

        InitCreateLibData();

        // Integer Random.Range excludes the upper bound, so one or two libs are picked, and the
        // same prefab may be picked twice.
        int randomLibCount = Random.Range(1, 3);
        List<int> indexs = new List<int>();
        for (int i = 0; i < randomLibCount; i++)
        {
            // Subtracting 1 turns the stored ID back into an index into Libs; at least one
            // unbanned lib must exist or this index is out of range.
            indexs.Add(LibPrefabsID[Random.Range(0, LibPrefabsID.Count)] - 1);
        }

        GameObject[] items = new GameObject[indexs.Count];
        for (int i = 0; i < indexs.Count; i++)
        {
            items[i] = UIRewads.Instance.Libs[indexs[i]];
        }
        foreach (GameObject go in items)
        {

            LibsLength += getLibLength(go);
        }


        float stageLength = transform.GetComponent<MeshRenderer>().bounds.size.z;
        // bounds.size.z already includes the current scale, so multiplying the z scale by this
        // ratio makes the stage span the libs exactly: libs totalling 60 on a stage 30 long double
        // the z scale.
        float zoom = LibsLength / stageLength;

        transform.localScale = new Vector3(transform.localScale.x, transform.localScale.y, transform.localScale.z * zoom);

        float lastPos = 0;


        // Fixed Resources path; the material goes on direct children tagged Enemy, and each of
        // them must have a Renderer and a Rigidbody.
        Material mat = Resources.Load("Materials/Lv" + 6 + "/" + 1) as Material;

        foreach (GameObject obj in items)
        {
            GameObject go = Instantiate(obj);
            if (go.GetComponent<PrefabLib>() && go.GetComponent<MeshRenderer>())
            {
                go.GetComponent<MeshRenderer>().sharedMaterial = alphaMat;
            }
            
            for (int j = 0; j < go.transform.childCount; j++)
            {
                if (go.transform.GetChild(j).transform.tag == "Enemy")
                {
                    go.transform.GetChild(j).transform.GetComponent<Renderer>().material = mat;
                    go.transform.GetChild(j).transform.GetComponent<Rigidbody>().collisionDetectionMode = CollisionDetectionMode.Discrete;
                }
            }

            float libLength = getLibLength(go);
            // Libs are placed from world z 0 onward, each starting where the previous one's
            // measured length ends: lengths 20 and 15 put them at z 0 and z 20.
            go.transform.position = new Vector3(0, transform.position.y, lastPos);
            go.SetActive(false);
            // Setting the parent keeps the world position just set, and from here on the lib moves
            // with the stage.
            go.transform.parent = transform;
            libs.Add(go);

            List<Transform> childTrans = DepthSearchChild(go);

            foreach (Transform tran in childTrans)
            {
                // Rigidbodies are removed so the parts stay put while the stage moves; Show later
                // adds a new default Rigidbody to each recorded transform.
                if (tran.GetComponent<Rigidbody>())
                {
                    Destroy(tran.GetComponent<Rigidbody>());
                    destoryRigiBodyChild.Add(tran);
                }
            }

            libChilds.AddRange(childTrans);
            lastPos += libLength;
        }
        Vector3 EffectSize = effect.transform.GetChild(0).GetComponent<MeshRenderer>().bounds.size;



        // Scale is derived from world bounds: an effect child 10 units wide gets x scale 2 to span
        // 20 units, and z is stretched relative to the libs' total length.
        float zoomZ = LibsLength / (EffectSize.z + 5);

        float zoomX = 20;
        float zoomY = 0.025f;
        effect.transform.localScale = new Vector3(zoomX/ EffectSize.x, zoomY, zoomZ);

        // Puts the effect at x and y 0, half its child's z length ahead of world z 0.
        effect.transform.transform.position = new Vector3(0, 0, effect.transform.GetChild(0).GetComponent<MeshRenderer>().bounds.size.z / 2);

    }
    List<Transform> DepthSearchChild(GameObject lib) {
        List<Transform> childs = new List<Transform>();
        getAllChild(lib.transform, childs);
        return childs;
    }

    /// <summary>
    /// Recursive depth-first walk that collects every descendant with a MeshRenderer, excluding the
    /// root, while still descending through nodes that have none.
    /// </summary>
    void getAllChild(Transform child,List<Transform> childs)
    {
        if (child.transform.childCount > 0)
        {
            foreach (Transform tran in child.transform)
            {
                if (tran.GetComponent<MeshRenderer>())
                {
                    childs.Add(tran);
                }
                getAllChild(tran, childs);
            }
        }
    }

    /// <summary>
    /// Length is the z span between the direct children's pivots plus 3, not their renderer bounds:
    /// children at z 2, 5 and 10 give 11. The lib needs at least one child, and a single child
    /// gives 3.
    /// </summary>
    float getLibLength(GameObject lib)
    {
        List<GameObject> childs = new List<GameObject>();
        GameObject[] childObjs = null;
        for (int i = 0;i < lib.transform.childCount; i++)
        {
            childs.Add(lib.transform.GetChild(i).gameObject);

            childObjs = childs.ToArray();
        }
      
        childObjs = childObjs.OrderByDescending(child => child.transform.position.z).ToArray();

        Vector3 minPos = new Vector3();
        minPos.z = childObjs[childObjs.Length - 1].transform.position.z;
        Vector3 maxPos = new Vector3();
        maxPos.z = childObjs[0].transform.position.z;
        return maxPos.z - minPos.z + 3;
    }

    [Button]
    public void Show()
    {
        
        if (isShow) {
            return;
        }
        isShow = true;
        foreach (GameObject lib in libs)
        {
            lib.SetActive(true);
        }



        // Rigidbodies come back only when the linear 2.8 s drop to y 0 completes, so physics
        // starts once the stage has landed.
        transform.DOMoveY(0, 2.8f).OnComplete(()=> {
            foreach (Transform tran in destoryRigiBodyChild) {
                tran.gameObject.AddComponent<Rigidbody>();
            }

        }).SetEase(Ease.Linear);
    }
    void Start()
    {
        if (GameObject.FindWithTag("PlayerReal"))
        {
            player = GameObject.FindWithTag("PlayerReal").transform;
        }

        // Start runs after Awake, so this is the stage length after the z stretch.
        Length = GetComponent<MeshRenderer>().bounds.size.z;
        checkPos = transform.position - new Vector3(0, 0, Length / 2f);
    }
    private Transform player;
    public float Length;
    Vector3 checkPos;
    void Update()
    {


        // If no PlayerReal object existed at Start, the stage never shows by itself; the inspector
        // button can still call Show.
        if (!isShow && player != null)
        {
            if (Vector3.Distance(player.transform.position, checkPos) < showDistance)
            {
                Show();
            }


        }
    }
    void OnDestroy() 
    {
    }
}
