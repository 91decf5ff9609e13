/*
 * Json-mapped wrapper holding the skill value table as a list of SkillValueModle rows.
 */
using Newtonsoft.Json;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;
using Sirenix.OdinInspector;


// json转对象
[System.Serializable]
public class SkillValueData
{
	public List<SkillValueModle> SkillValueList = new List<SkillValueModle>();
}
