using UnityEngine;
using Sirenix.OdinInspector;

public class LiaoJiTest : MonoBehaviour {

    public GameObject[] AllMan;

    public GameObject destroyeff;

    public GameObject Light;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    [Button]
    public void AddParent()
    {
        for (int i = 0; i < AllMan.Length; i++)
        {
        }
    }
}
