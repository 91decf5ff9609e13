/*
 * Keeps pooled segment objects in lists keyed by name. When no inactive copy is free, it loads a
 * new one from Resources under CreatPrefab/Library/NewLibrary and parents it under LibParent. For
 * a name not yet known, GetGameObjectInDic creates the copy, registers it deactivated through Init
 * and returns null, so the next request for that name reactivates the copy and returns it.
 */
using System.Collections.Generic;
using UnityEngine;

public class LibsManager : MonoBehaviour
{
    /// <summary>
    /// Set only by the first instance to run Awake; later instances leave it and m_dic unchanged.
    /// </summary>
    public static LibsManager _instance;
    public Dictionary<string, List<GameObject>> m_dic;

    [Header("生成库的父物体")]
    public GameObject LibParent;

    void Awake()
    {
        if (_instance == null)
        {
            _instance = this;
            m_dic = new Dictionary<string, List<GameObject>>();
        }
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
    /// Dictionary.Add throws if the key is already registered, so Init must only be called for new
    /// names.
    /// </summary>
    public void Init(string _name, GameObject go)
    {
        List<GameObject> m_list = new List<GameObject>();
        m_list.Add(go);
        m_dic.Add(_name, m_list);
        go.SetActive(false);
        return;
    }

    public GameObject GetGameObjectInDic(string _name)
    {
        string s = "CreatPrefab/Library/NewLibrary/" + _name;
        if (m_dic.ContainsKey(_name))
        {
            if (m_dic[_name].Count > 0)
            {
                for (int i = 0; i < m_dic[_name].Count; i++)
                {
                    // Destroyed entries compare equal to null under Unity's overloaded ==, so they
                    // are skipped instead of being reactivated.
                    if (m_dic[_name][i] != null && !m_dic[_name][i].activeSelf) //取出未激活的对象并激活
                    {
                        m_dic[_name][i].SetActive(true);
                        return m_dic[_name][i];
                    }
                }
            }
            GameObject a = Instantiate(Resources.Load(s)) as GameObject;
            a.transform.SetParent(LibParent.transform);
            m_dic[_name].Add(a);
            return a;
        }
        GameObject b = Instantiate(Resources.Load(s)) as GameObject;
        b.transform.SetParent(LibParent.transform);
        Init(_name, b);
        return null;
    }

    public void Delete(string key, GameObject lib)
    {
        if (m_dic.ContainsKey(key) && m_dic[key].Count > 0)
        {
            for (int i = 0; i < m_dic[key].Count; i++)
            {
                if (m_dic[key][i].gameObject == lib)
                {
                    Destroy(m_dic[key][i].gameObject);
                }
            }
            if (m_dic[key].Count == 0)
            {
                m_dic.Remove(key);
            }
        }
    }

    public void DeleteKey(string key)
    {
        if (m_dic.ContainsKey(key) && m_dic[key].Count > 0 && m_dic[key].Count == 0)
        {
            m_dic.Remove(key);
        }
    }

}
