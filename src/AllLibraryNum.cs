/*
 * Collects the z depth of each prefab in AllObj into num through an inspector button, and exposes
 * the component through a static instance set in Awake.
 */
using System.Collections.Generic;
using Sirenix.OdinInspector;
using UnityEngine;

public class AllLibraryNum : MonoBehaviour
{
	public static AllLibraryNum _instance;

	public GameObject[] AllObj;

	public List<float> num = new List<float>();

	public List<GameObject> objChild = new List<GameObject>();

	private void Awake()
	{
		_instance = this;
	}

	private void Start()
	{
	}

	[Button]
	public void CreateBoardCell()
	{
		for (int i = 0; i < AllObj.Length; i++)
		{
			AllObj[i].transform.GetComponent<PrefabLib>().ShowNum();
		}
		for (int j = 0; j < AllObj.Length; j++)
		{
			// num is only ever appended to, so each press adds AllObj.Length more values.
			num.Add(AllObj[j].transform.GetComponent<PrefabLib>().SelfLenth);
		}
	}
}
