/*
 * Json-mapped phase rows with a count, high and low intervals, a prop distance, five prop values
 * and a none value, plus the SupreScData wrapper listing them.
 */
using Newtonsoft.Json;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;
using Sirenix.OdinInspector;


// json转对象
[System.Serializable]
public class SuperScModle
{
	public int phase_id;
	public int number;
	public int interval_high;
	public int interval_low;
	public int prop_distance;
	public double prop_1;
	public double prop_2;
	public double prop_3;
	public double prop_4;
	public double prop_5;
	public double prop_none;
}
[System.Serializable]
public class SupreScData
{
	public List<SuperScModle> SuperPropList = new List<SuperScModle>();
}
