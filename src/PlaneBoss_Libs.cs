/*
 * Containers that each wrap one list of boss model records, one class per boss kind; only
 * PLaneBossLibsData carries the Serializable attribute.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Rendering;

[System.Serializable]
/// <summary>
/// 整个数据存放
/// </summary>
public class PLaneBossLibsData
{
    public List<PlaneBossLibsModle> PLaneBossLibsList = new List<PlaneBossLibsModle>();
}/// <summary>
/// 整个数据存放
/// </summary>
public class PLaneBossData
{
    /// <summary>
    /// Each list is created with the instance, so a new container holds an empty list, not null.
    /// </summary>
    public List<PLaneBossModle> PLaneBossList = new List<PLaneBossModle>();

}/// <summary>
/// 整个数据存放
/// </summary>
public class TuZiBossData
{
    public List<TuZiBossModle> TuZiBossList = new List<TuZiBossModle>();

}/// <summary>
/// 整个数据存放
/// </summary>
public class TuZiSuperBossData
{
    public List<TuZiSuperBossModle> TuZiSuperBossList = new List<TuZiSuperBossModle>();

}
public class YuJingBossData
{
    public List<YuJingBossModle> YuJingBossList = new List<YuJingBossModle>();

}
