/*
 * Stage prefab part that measures its z depth from Chileds. Once the player comes within 200
 * units, it swaps its own renderer for its children's renderers. When the warned boss appears, it
 * slides away to NowManPos. The player is found by name, and the search is retried each frame
 * until it succeeds.
 */
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using UnityEngine;

public class PrefabLib : MonoBehaviour
{
	public static PrefabLib _instance;

	public PrefabLibType prefabLibType;

	public float SelfLenth;

	private GameObject[] Cells;

	public GameObject PLayer;

	public float WithPLayerDic;

	public Material metialNormal;

	public MeshRenderer[] childMeshRenderArray;

	public List<GameObject> Chileds = new List<GameObject>();

	public Transform[] AllChilds;

	public Vector3[] AllChildsOriginPos;

	public Quaternion[] AllChildsOriginRotate;

	public Vector3[] AllChildsOriginScale;

	public bool notRecycle;

	public Vector3 NowManPos;

	public bool isFit;

	private Vector3 leftDownPos;

	private Vector3 RightUpPos;

	private void Awake()
	{
		_instance = this;
		ShowNum();
	}

	private void Start()
	{
		if (GameObject.Find("PLayerNow(Clone)") != null)
		{
			PLayer = GameObject.Find("PLayerNow(Clone)");
		}
		if (base.transform.GetComponent<Renderer>() != null)
		{
			// Whenever this object has a Renderer, its material is replaced by the Nomalcube
			// resource.
			metialNormal = Resources.Load("Materials/NewUseMaterial/Nomalcube") as Material;
			base.transform.GetComponent<Renderer>().material = metialNormal;
		}
	}

	private void Update()
	{
		if (DataCtrl.Instance.BossTypeNum == CarMove._instance.YuJingBossNum && CarMove._instance.isBossBired)
		{
			// A new 5-second tween starts on each frame the condition holds, and the object is
			// deactivated when one completes.
			base.transform.DOMove(NowManPos, 5f).OnComplete(delegate
			{
				base.gameObject.SetActive(value: false);
			});
		}
		if (PLayer != null)
		{
			WithPLayerDic = Vector3.Distance(base.transform.position, PLayer.transform.position);
			// isFit makes the renderer swap happen only once, while the distance is still updated
			// every frame.
			if (!(WithPLayerDic < 200f) || isFit)
			{
				return;
			}
			if (base.transform.GetComponent<MeshRenderer>() != null)
			{
				base.transform.GetComponent<MeshRenderer>().enabled = false;
			}
			for (int i = 0; i < childMeshRenderArray.Length; i++)
			{
				childMeshRenderArray[i].GetComponent<MeshRenderer>().enabled = true;
			}
			isFit = true;
		}
		else
		{
			PLayer = GameObject.Find("PLayerNow(Clone)");
		}
	}

	public float ShowNum()
	{
		if (Chileds == null || Chileds.Count == 0)
		{
			return 0f;
		}
		Cells = Chileds.ToArray();
		// Depth is the z spread of child positions: children at z 2, 8 and 14 give 12. An empty or
		// null list returns 0 without changing SelfLenth.
		Cells = (from cell in Cells
			orderby cell.transform.position.x descending
			select cell).ToArray();
		leftDownPos.x = Cells[Cells.Length - 1].transform.position.x;
		RightUpPos.x = Cells[0].transform.position.x;
		Cells = (from cell in Cells
			orderby cell.transform.position.z descending
			select cell).ToArray();
		leftDownPos.z = Cells[Cells.Length - 1].transform.position.z;
		RightUpPos.z = Cells[0].transform.position.z;
		return SelfLenth = RightUpPos.z - leftDownPos.z;
	}
}
