/*
 * Singleton helper for the merge scene that holds the MergeBase object, two 12-slot per-position
 * lists, a level cap, and big-number formatting with K-to-S suffixes. Awake assigns Instance and
 * builds the lists, so other scripts reaching MergeUtils.Instance need this object awake first.
 */
using System.Collections.Generic;
using System.Numerics;
using UnityEngine;

public class MergeUtils : MonoBehaviour
{
    public static MergeUtils Instance;

    public GameObject mergeBaseObj;

    [HideInInspector]
    public List<int> timePassLists;
    [HideInInspector]
    public List<GameObject> mergeItemLists;

    private void Awake()
    {
        Instance = this;
        InitData();
    }

    public void InitData()
    {
        timePassLists = new List<int>();
        mergeItemLists = new List<GameObject>();
        // Both lists get 12 entries, zeros and nulls, so indexes 0 to 11 are valid for
        // ResetTimePass and other callers.
        for (int i = 0; i < 12; i ++)
        {
            timePassLists.Add(0);
            mergeItemLists.Add(null);
        }
    }

    public GameObject GetMergeBaseObj()
    {
        return mergeBaseObj;
    }

    /// <summary>
    /// 下一等级
    /// </summary>
    /// <returns></returns>
    public int GetNextLevel(int currLevel)
    {
        // At or above MergeLevelTotalCount the level is returned unchanged rather than stepping
        // past the top.
        if (currLevel >= DataCtrl.Instance.MergeLevelTotalCount)
        {
            return currLevel;
        }
        return (currLevel + 1);
    }

    /// <summary>
    /// 重置指定位置时间
    /// </summary>
    /// <param name="posIdx"></param>
    public void ResetTimePass(int posIdx)
    {
        timePassLists[posIdx] = 0;
    }

    /// <summary>
    /// 转换大数的表达
    /// </summary>
    /// <param name="bigInteger"></param>
    /// <returns></returns>
    public string ConvertBigIntToString(BigInteger bigInteger)
    {
        MergeUnit unitObj = GetUnit(bigInteger);
        // Numbers of up to three digits are returned as plain text.
        if (unitObj.pow == 0)
        {
            return bigInteger.ToString();
        }

        BigInteger rem;
        //整数部分
        BigInteger intpart = BigInteger.DivRem(bigInteger, BigInteger.Pow(10, unitObj.pow), out rem);
        BigInteger rem2;
        //小数部分
        BigInteger floatpart = BigInteger.DivRem(rem, BigInteger.Pow(10, (unitObj.pow-3>=0? unitObj.pow - 3:0)), out rem2);
        return intpart + "." + floatpart.ToString("D3") + unitObj.unit;
    }

    private MergeUnit GetUnit(BigInteger bigInteger)
    {
        MergeUnit unitObj = new MergeUnit();
        unitObj.pow = 0;
        unitObj.unit = "";

        // Unit is chosen by decimal digit count, each suffix covering three digits; above 27
        // digits S is kept and the integer part just grows longer.
        int len = bigInteger.ToString().Length;
        if (len > 3 && len <= 6)
        {
            unitObj.pow = 3;
            unitObj.unit = "K";
        }
        else if (len > 6 && len <= 9)
        {
            unitObj.pow = 6;
            unitObj.unit = "M";
        }
        else if (len > 9 && len <= 12)
        {
            unitObj.pow = 9;
            unitObj.unit = "B";
        }
        else if (len > 12 && len <= 15)
        {
            unitObj.pow = 12;
            unitObj.unit = "T";
        }
        else if (len > 15 && len <= 18)
        {
            unitObj.pow = 15;
            unitObj.unit = "P";
        }
        else if (len > 18 && len <= 21)
        {
            unitObj.pow = 18;
            unitObj.unit = "E";
        }
        else if (len > 21 && len <= 24)
        {
            unitObj.pow = 21;
            unitObj.unit = "Z";
        }
        else if (len > 24 && len <= 27)
        {
            unitObj.pow = 24;
            unitObj.unit = "Y";
        }
        else if (len > 27)
        {
            unitObj.pow = 27;
            unitObj.unit = "S";
        }
        return unitObj;
    }
}
