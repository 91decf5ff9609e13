/*
 * Inspector tool that walks a list of library roots and either prepares or hides their
 * Enemy-tagged children. Both methods appear as Odin Inspector buttons. They visit only the direct
 * children of each root, not deeper descendants.
 */
using Sirenix.OdinInspector;
using UnityEngine;

public class LibsEditor : MonoBehaviour {
    [Header("所有的库")]
    public GameObject[] AllLib;
    [Header("所有库默认材质")]
    public Material DefaulMateril;
    [Header("定义刚体灰色材质")]
    public Material RigibodyMaterial;
    [Header("定义刚体带血材质材质")]
    public Material RigibodyHaveHPMaterial;
    [Header("定义带血材质材质")]
    public Material HaveHPMaterial;
    [Header("定义带血爆炸特效")]
    public GameObject HaveHpEffect;
    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
    [Button]
    public void EditorBuild()
    {
        for (int j=0;j< AllLib.Length;j++)
        {
            for (int i = 0; i < AllLib[j].transform.childCount; i++)
            {
                if (AllLib[j].transform.GetChild(i).tag== "Enemy")
                {
                    AllLib[j].transform.GetChild(i).GetComponent<MeshRenderer>().enabled = true;
                    AllLib[j].transform.GetChild(i).GetComponent<Renderer>().material = DefaulMateril;
                    AllLib[j].transform.GetChild(i).GetComponent<SpecialPrefabLib>().RigibodyMaterial = RigibodyMaterial;
                    AllLib[j].transform.GetChild(i).GetComponent<SpecialPrefabLib>().RigibodyHavehpMaterial = RigibodyHaveHPMaterial;
                    AllLib[j].transform.GetChild(i).GetComponent<SpecialPrefabLib>().HaveHPMaterial = HaveHPMaterial;
                    AllLib[j].transform.GetChild(i).GetComponent<SpecialPrefabLib>().HaveHpEffect = HaveHpEffect;
                    AllLib[j].transform.GetChild(i).GetComponent<SpecialPrefabLib>().DefaulMateril = DefaulMateril;

                }
            }
        }
    }
    [Button]
    public void CloseLibMaterial()
    {
        for (int j = 0; j < AllLib.Length; j++)
        {
            for (int i = 0; i < AllLib[j].transform.childCount; i++)
            {
                if (AllLib[j].transform.GetChild(i).tag == "Enemy")
                {
                    AllLib[j].transform.GetChild(i).GetComponent<MeshRenderer>().enabled = false;
                }
            }
        }
    }
}
