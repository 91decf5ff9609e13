/*
 * Json-mapped wrapper holding the stage table as a list of StageModle rows.
 */
using Newtonsoft.Json;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;
using Sirenix.OdinInspector;


// json转对象
[System.Serializable]
public class StageData
{
	public List<StageModle> StageList = new List<StageModle>();
}
