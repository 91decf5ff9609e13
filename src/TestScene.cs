/*
 * In test mode, Start spawns a player rig from Resources. It loads the PLayerNow prefab at (0, 0,
 * 2), turns on a nested child, attaches the body_1 model, tags the root and its first child, and
 * enables that child's BoxCollider. If CarModleRotate is present, it disables that component and
 * turns the rig 90 degrees about X. In formal mode, Start does nothing.
 */
using UnityEngine;

/// <summary>
/// pre and noramltype take the value of formal, so all three compare equal and only test differs.
/// </summary>
public enum Testtype {
    test,
    formal,
    // CarMove.cs and Car.cs name the formal (real game) mode pre and noramltype
    pre = formal,
    noramltype = formal
}
public class TestScene : MonoBehaviour
{
    public static TestScene _instance;
    public Testtype testtype;
    void Awake()
    {
        _instance = this;    
    }

    // Start is called before the first frame update
    void Start()
    {
        if (testtype == Testtype.test)
        {
            GameObject tep = GameObject.Instantiate(Resources.Load("Prefabs/AllPLayerPrefabs/PLayerNow") as GameObject);
            tep.transform.position = new Vector3(0, 0, 2);

            tep.transform.GetChild(0).GetChild(1).GetChild(0).gameObject.SetActive(true);

            GameObject players = GameObject.Instantiate<GameObject>(Resources.Load<GameObject>("Prefabs/AllPLayerPrefabs/AllMan/body_1"));
            players.transform.SetParent(tep.transform.GetChild(0).GetChild(0).transform);
            players.transform.localPosition = new Vector3(0, 0, -1.54f);
            tep.tag = "PlayerReal";
            tep.transform.GetChild(0).tag = "PlayerChild";

            tep.transform.GetChild(0).GetComponent<BoxCollider>().enabled=true;


            if (tep.transform.GetComponent<CarModleRotate>())
            {
                tep.transform.GetComponent<CarModleRotate>().enabled = false;
                tep.transform.rotation = Quaternion.Euler(90, 0, 0);

            }

        }

    }

    // Update is called once per frame
    void Update()
    {
        
    }

}
