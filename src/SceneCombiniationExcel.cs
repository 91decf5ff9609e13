/*
 * Json-mapped rows of the scene combination table, each pairing a combination id and colour
 * combination with background and fog strings.
 */
using Newtonsoft.Json;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;
using Sirenix.OdinInspector;


// json转对象
[System.Serializable]
public class SceneCombiniationModle
{
	public int combination_id;
	public int color_combiniation;
	public string background;
	public string fog;
}
[System.Serializable]
public class SceneCombiniationData
{
	public List<SceneCombiniationModle> SceneCombiniationList = new List<SceneCombiniationModle>();
}
