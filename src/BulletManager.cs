/*
 * Keeps a name-keyed pool of effect objects loaded from Resources/Prefabs. GetGameObjectInDic is
 * the single entry point. For a known name it reactivates the first inactive object or grows the
 * pool; for an unknown name it creates one instance, stores it inactive through Init and returns
 * null. Start warms the pool two seconds in by requesting each configured name once, and callers
 * return objects to the pool by deactivating them.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BulletManager : MonoBehaviour
{
    /// <summary>
    /// Set only by the first BulletManager to wake; later ones leave it unchanged.
    /// </summary>
    public static BulletManager _Instance;
    public string g_ButtleName;
    /// <summary>
    /// Each of these strings is both the pool key and the prefab name under Resources/Prefabs.
    /// </summary>
    public string Boom_Eff;
    public string GetProp_Eff; //拾取物品的特效
    public string BlickBoom; //白光消失特效
    public string PickUpMoney; //拾取金币
    public string Disappear_B; //方块消失碎了的特效
    public string Boom_E;
    public string weightlessness;//失重
    public string BlueBarrier;   //蓝色障碍物
    public string PickUpBlue;//拾取蓝色物金币
    public string Telekinesis_03;
    public string Telekinesis_02;
    public string Telekinesis_01;
    public string Gold_boom_3;
    public string CubeHp;//CubeHp 血量的
    public string Boom_YinMIE;
    public string LittleMoneyPile;//LittleMoneyPile特殊石头破碎金币
    public string LittleMoneyPile1;//LittleMoneyPile1特殊石头破碎金币
    public string LittleMoneyPile2;//LittleMoneyPile2特殊石头破碎金币
    public string sbd;//金币袋子破坏碎碎
    public GameObject effect;
    public string zhuixing1;     //追星破碎
    public string zhuixing2;     
    public string Psyesis;     
    public string Goldbrick;
    public string ValueLvEff1;
    public string ValueLvEff2;
    public string BoomObj;
    public string PutEff;
    public string BossJumpBoll;
    public string RedPeckegEff;
    public string Gold_boom_2;
    /// <summary>
    /// Maps a prefab name to every object created for it, active or not.
    /// </summary>
    public Dictionary<string, List<GameObject>> m_dic;
    void Awake()
    {
        // Only the first instance fills in the names and creates the dictionary; a second instance
        // keeps its fields unset.
        if (_Instance == null)
        {

            g_ButtleName = "Green";
            Boom_Eff = "Boom_E";
            Boom_E = "Boom_D";
            GetProp_Eff = "PickUp";
            BlickBoom = "BlickBoom";
            PickUpMoney = "PickUpMoney";
            Disappear_B = "Disappear_B";
            weightlessness = "weightlessness";
            BlueBarrier = "BlueBarrier";
            PickUpBlue = "PickUpBlue";
            Telekinesis_02 = "Telekinesis_02";
            Telekinesis_03 = "Telekinesis_03";
            Telekinesis_01 = "Telekinesis_01";
            Gold_boom_3 = "Gold_boom_3";
            CubeHp = "CubeHp";
            LittleMoneyPile = "LittleMoneyPile";
            LittleMoneyPile1 = "LittleMoneyPile1";
            LittleMoneyPile2 = "LittleMoneyPile2";
            sbd = "sbd";
            Boom_YinMIE = "Boom_YinMIE";
            zhuixing1 = "zhuixing1";
            zhuixing2 = "zhuixing2";
            Psyesis = "Psyesis";
            Goldbrick = "Goldbrick";
            ValueLvEff1 = "ValueLvEff1";
            ValueLvEff2 = "ValueLvEff2";
            BoomObj = "BoomObj";
            PutEff = "PutEff";
            BossJumpBoll = "BossJumpBoll";
            Gold_boom_2 = "Gold_boom_2";
            _Instance = this;
            m_dic = new Dictionary<string, List<GameObject>>();
        }
    }

private void Start()
    {
       StartCoroutine( InstanceObj());
    }

    IEnumerator InstanceObj()
    {
        // Nothing is created for the first two seconds, so requests for these names during that
        // time take the unknown-name path and return null.
        yield return new WaitForSeconds(2);
        //实例化子弹爆炸特效
        GetGameObjectInDic(Boom_Eff);
        //实例化拾取物品的爆炸特效
        GetGameObjectInDic(GetProp_Eff);
        //实例化白光消失
        GetGameObjectInDic(BlickBoom);
        //实例化拾取金币飞入Boll
        GetGameObjectInDic(PickUpMoney);
        //实例化方块破碎
        GetGameObjectInDic(Disappear_B);
        GetGameObjectInDic(Boom_E);
        GetGameObjectInDic(weightlessness);
        GetGameObjectInDic(BlueBarrier);
        GetGameObjectInDic(PickUpBlue);
        GetGameObjectInDic(Telekinesis_02);
        GetGameObjectInDic(Telekinesis_01);
        GetGameObjectInDic(Telekinesis_03);
        GetGameObjectInDic(Gold_boom_3);
        GetGameObjectInDic(CubeHp);
        //实例化金币爆炸特效
        GetGameObjectInDic(LittleMoneyPile);
        GetGameObjectInDic(LittleMoneyPile1);
        GetGameObjectInDic(LittleMoneyPile2);
        GetGameObjectInDic(sbd);
        GetGameObjectInDic(Boom_YinMIE);
        GetGameObjectInDic(zhuixing1);
        GetGameObjectInDic(zhuixing2);
        GetGameObjectInDic(Psyesis);
        GetGameObjectInDic(Goldbrick);
        GetGameObjectInDic(ValueLvEff1);
        GetGameObjectInDic(ValueLvEff2);
        GetGameObjectInDic(BoomObj);
        GetGameObjectInDic(PutEff);
        GetGameObjectInDic(BossJumpBoll);
        GetGameObjectInDic(Gold_boom_2);
    }

    /// <summary>
    /// Dictionary.Add throws if the name is already present, so Init must only be called for a name
    /// not yet in m_dic.
    /// </summary>
    public void Init(string _name, GameObject go)
    {
        List<GameObject> _list = new List<GameObject>();
        _list.Add(go);
        m_dic.Add(_name, _list);
        // The object starts inactive so the next request finds and reuses it.
        go.SetActive(false);
    }

    private void Update()
    {
       
    }

    /// <summary>
    /// 根据名字获取,,,给BulletManager中的实例化使用
    /// </summary>
    public GameObject GetGameObjectInDic(string _name)
    {
        string path = "Prefabs/" + _name;
        if (m_dic.ContainsKey(_name))
        {
            // The scan returns the first inactive object, activated. Objects become free again
            // when any code deactivates them.
            for (int i = 0; i < m_dic[_name].Count; i++)
            {
                if (m_dic[_name][i].activeSelf == false)
                {
                    m_dic[_name][i].SetActive(true);
                    return m_dic[_name][i];
                }
            }
            GameObject go;
            // When every object is in use the pool grows by one. In the test scene the new object
            // always comes from Prefabs/Green12 and is not parented under effect.
            if (TestScene._instance.testtype != Testtype.test)
            {
                go = Instantiate(Resources.Load(path)) as GameObject;
                go.transform.SetParent(effect.transform);
                if (go.name != "CubeHp(Clone)")
                {
                    go.transform.SetParent(effect.transform);
                }
            }
            else
            {
                go = Instantiate(Resources.Load("Prefabs/Green12")) as GameObject;
            }
            // The new object is returned in whatever active state its prefab has and stays in the
            // pool from then on.
            m_dic[_name].Add(go);
            return go;
        }
        else
        {
            // Example: the first request for "PutEff" loads Prefabs/PutEff, stores it inactive and
            // returns null; a second request then returns that same object activated.
            var go = Instantiate(Resources.Load(path)) as GameObject;

            go.transform.SetParent(effect.transform);
            if (go.name != "CubeHp(Clone)")
            {
                go.transform.SetParent(effect.transform);
            }
            Init(_name, go);
            return null;
        }
    }
    /// <summary>
    /// Removing the CubeHp list only drops the references and does not destroy the objects. The
    /// next CubeHp request starts a fresh list and returns null.
    /// </summary>
    public void DeleteCubeHp()
    {
        if (m_dic.ContainsKey("CubeHp")&& m_dic["CubeHp"].Count>0)
        {
            m_dic.Remove("CubeHp");
        }
    }
}
