/*
 * Json-mapped weighted reward rows with type and parm fields, and the SupreBoxData wrapper listing
 * them.
 */
using Newtonsoft.Json;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;
using Sirenix.OdinInspector;


// json转对象
[System.Serializable]
public class SuperBoxModle
{
	public int reward_id;
	public int type;
	public int parm;
	public int weight;
}
[System.Serializable]
public class SupreBoxData
{
	public List<SuperBoxModle> BoxRewardList = new List<SuperBoxModle>();
}
