/*
 * Json-mapped wrapper holding the reward table as a list of RewardModle rows.
 */
using Newtonsoft.Json;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;
using Sirenix.OdinInspector;

// json转对象
[System.Serializable]
public class RewardData
{
	public List<RewardModle> RewardList = new List<RewardModle>();
}
