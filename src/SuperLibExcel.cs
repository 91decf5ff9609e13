/*
 * Json-mapped rows linking an endlessid to a libraryid with a weight, and the SupreLibData wrapper
 * listing them.
 */
using Newtonsoft.Json;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;
using Sirenix.OdinInspector;


// json转对象
[System.Serializable]
public class SuperLibModle
{
	public int endlessid;
	public int libraryid;
	public int weight;
}
[System.Serializable]
public class SupreLibData
{
	public List<SuperLibModle> SuperLibraryList = new List<SuperLibModle>();
}
