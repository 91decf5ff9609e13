/*
 * Wraps a PLayerModle list, which starts empty rather than null.
 */
using System.Collections.Generic;
using UnityEngine;

public class PLayerModleData
{
	public List<PLayerModle> PLayerModleList = new List<PLayerModle>();
}
