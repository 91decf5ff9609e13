/*
 * Builds a level layout in the scene from a JSON resource through an inspector button. Each stage
 * entry whose level_id equals LevelNum has its library prefab instantiated, measured by the z
 * spread of its children, and stacked along z after the previous one. zpoint and LastBackValue
 * carry the previous position and depth between entries. Road segments then cover the total
 * length, and an end object goes past it, all under one Stage root.
 */
using System.Collections.Generic;
using System.Linq;
using LitJson;
using Sirenix.OdinInspector;
using UnityEngine;

public class ObstacleCellBoardGen : MonoBehaviour
{
	private List<GameObject> OBJs = new List<GameObject>();

	private float ObjDic;

	private int Nums = 1;

	private GameObject LandPar;

	private Vector3 leftDownPos;

	private Vector3 RightUpPos;

	private GameObject[] Cells;

	public float zpoint;

	public Material OBJmatil;

	public GameObject StartPos;

	private float BackValue;

	private float LastBackValue;

	public GameObject EndOBJ;

	public GameObject Bumo_road;

	public float AllDic;

	public GameObject Endtransform;

	public float RoadValue = 258f;

	[Space]
	[Header("读取数据的关卡")]
	public int LevelNum;

	[Button]
	public void CreateBoardCell()
	{
		zpoint = 0f;
		TextAsset textAsset = Resources.Load("LevelJson" + LevelNum) as TextAsset;
		// A missing resource stops the build before InitData.levelData is replaced.
		if (!textAsset)
		{
			return;
		}
		InitData.levelData = JsonMapper.ToObject<LevelData>(textAsset.text);
		GameObject obj = new GameObject("Stage" + LevelNum);
		for (int i = 0; i < InitData.levelData.bumpgostagelist.Count; i++)
		{
			OBJs = new List<GameObject>();
			if (InitData.levelData.bumpgostagelist[i].level_id != LevelNum)
			{
				continue;
			}
			float num = 0f;
			GameObject original = Resources.Load("CreatPrefab/Library/New Library/" + InitData.levelData.bumpgostagelist[i].library_id) as GameObject;
			GameObject gameObject = Object.Instantiate(original);
			gameObject.name = original.name;
			for (int j = 0; j < gameObject.transform.childCount; j++)
			{
				OBJs.Add(gameObject.transform.GetChild(j).gameObject);
				Cells = OBJs.ToArray();
			}
			// Sorting by x and then by z gives the extents of the child positions; num is the z
			// depth from the lowest child to the highest.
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
			num = RightUpPos.z - leftDownPos.z;
			BackValue = num;
			// Area 1 stacks only on the previous z plus distance. Other areas also add the
			// previous depth and half of this depth, so previous depth 20 at z 100, depth 10 and
			// distance 15 give z 140. Nums stays 1.
			if (InitData.levelData.bumpgostagelist[i].area_id == 1)
			{
				// Enemy-tagged stages move to StartPos x at ground height; others keep the
				// prefab's own x and y.
				if (gameObject.transform.GetChild(0).transform.tag == "Enemy")
				{
					gameObject.transform.position = new Vector3(StartPos.transform.position.x, 0f, zpoint + InitData.levelData.bumpgostagelist[i].distance * (float)Nums);
				}
				else
				{
					gameObject.transform.position = new Vector3(gameObject.transform.position.x, gameObject.transform.position.y, zpoint + InitData.levelData.bumpgostagelist[i].distance * (float)Nums);
				}
			}
			else if (gameObject.transform.GetChild(0).transform.tag == "Enemy")
			{
				gameObject.transform.position = new Vector3(StartPos.transform.position.x, 0f, zpoint + InitData.levelData.bumpgostagelist[i].distance * (float)Nums + LastBackValue + BackValue / 2f);
			}
			else
			{
				gameObject.transform.position = new Vector3(gameObject.transform.position.x, gameObject.transform.position.y, zpoint + InitData.levelData.bumpgostagelist[i].distance * (float)Nums + LastBackValue + BackValue / 2f);
			}
			zpoint = gameObject.transform.position.z;
			LastBackValue = BackValue;
			BackValue = 0f;
			gameObject.transform.parent = obj.transform;
		}
		for (int k = 0; k < obj.transform.childCount; k++)
		{
			// The total length is the last stage's z plus its depth; the loop only repeats this
			// same assignment.
			AllDic = obj.transform.GetChild(obj.transform.childCount - 1).transform.position.z + LastBackValue;
		}
		float num2 = AllDic / RoadValue;
		// The segment count is AllDic over RoadValue rounded up, and segments are placed 258 apart
		// starting at 258: AllDic 600 gives 3 segments at 258, 516 and 774.
		for (int l = 0; (float)l < num2; l++)
		{
			GameObject obj2 = Object.Instantiate(Bumo_road);
			obj2.transform.position = new Vector3(0f, 0f, 258 * (l + 1));
			obj2.transform.SetParent(obj.transform);
		}
		GameObject obj3 = Object.Instantiate(EndOBJ);
		obj3.transform.position = new Vector3(0f, 0f, AllDic + 30f);
		obj3.transform.SetParent(obj.transform);
		zpoint = 0f;
	}
}
