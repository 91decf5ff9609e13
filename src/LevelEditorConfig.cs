/*
 * Turns a comma-separated level text into a grid of five-number cells used to place library
 * objects. ReadTxt drops the header line and the first column, stores the raw cell strings in
 * EditorLevelData, and then calls ConvertToGameData. That method parses each cell into LevelData
 * as ID, scale, count, material and special type, and fills -1 where a cell cannot be used. Cells
 * are parsed by locating the markers -, #, ! and *, and splitStringToList collects the text after
 * each marker.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Sirenix.OdinInspector;
using System;


[CreateAssetMenu]
public class LevelEditorConfig : SerializedScriptableObject
{
    /// <summary>
    /// Row and column counts are set only by ReadTxt, and ConvertToGameData sizes LevelData from
    /// them, so ReadTxt must run first.
    /// </summary>
    private int H;//行
    private int V;//列

    public TextAsset txt;

    [HeaderAttribute("格式: (2) - (1) # (0.5) ! (0) * (-1)  >>>> 1.库ID  2.层数  3.缩放  4.特殊障碍类型(刚体、血量) 5. 材质类型")]
    [HideInInspector]
    public string[,] EditorLevelData;
    [HideInInspector]
    public List<float>[,] LevelData; //库索引、层数、大小

    public float[] meshSize;
    private void readTxt()
    {

    }

    [Button]
    public List<float>[,] ReadTxt()
    {
        // Empty entries are removed, so blank lines and the \r\n pair never create rows.
        string[] txtLines = txt.text.Split(new char[] { '\r', '\n' }, System.StringSplitOptions.RemoveEmptyEntries);

        //设置关卡长度
        int columnCount = 11;
        // The first line is treated as a header and skipped, so H is one less than the line count.
        // Each data line needs at least twelve comma fields, because field 0 is skipped and fields
        // 1 to 11 are read; with fewer, line[c] throws.
        EditorLevelData = new string[txtLines.Length - 1, columnCount];
        H = txtLines.Length - 1;
        V = columnCount;
        for (int i = 1; i < txtLines.Length; i++)
        {
            string[] line = txtLines[i].Split(new char[] { ',' });
            for (int c = 1; c <= columnCount; c++)
            {
                EditorLevelData[i - 1, c - 1] = line[c];
            }
        }

        return ConvertToGameData();
    }

    #region 用于ui编辑器界面自动适应列数 废弃
    public void InitLevelDataSize()
    {
    }
    #endregion
    public List<float>[,] ConvertToGameData()
    {
        //这里得到了关卡的时候 得到数据
        LevelData = null;
        // A fresh grid is built on each call, so nothing from an earlier text remains.
        LevelData = new List<float>[H, V];

        int col = EditorLevelData.GetLength(1);
        int row = EditorLevelData.GetLength(0);

        if (EditorLevelData.Length > 0 && EditorLevelData.GetLength(0) > 0)
        {
            for (int i = 0; i < row; i++)
            {
                string str = "row" + i;
                for (int j = 0; j < col; j++)
                {
                    str += "  ";
                    var value = EditorLevelData[i, j];
                    // Null, empty, default-marked or non-numeric cells get five -1 values, so
                    // every cell holds a list afterwards.
                    if (value != null && value != "" && isDefaultString(value) == false)
                    {
                        string eachElement = EditorLevelData[i, j];

                        if (isFormatString(eachElement))
                        {
                            List<float> configObjInfo = GetConfigLibIndexAndCount(eachElement);
                            LevelData[i, j] = configObjInfo;
                        }
                        else
                        {
                            this.LevelData[i, j] = new List<float> {-1, -1, -1, -1, -1 };
                        }
                    }
                    else
                    {
                        this.LevelData[i, j] = new List<float> { -1, -1, -1, -1, -1 };
                    }

                    LevelData[i, j].ForEach(x =>
                    {
                        str += ", " + x;
                    });
                }
            }
        }

        // Length is H times V; for example, 20 data rows give 220.
        Debug.Log("初始化成功 "+ LevelData.Length);

        return LevelData;
    }

    /// <summary>
    /// Returns true only when both checks pass: a value of length one to four contains that many
    /// distinct markers, and the value contains a digit.
    /// </summary>
    public bool isDefaultString(string v)
    {
        bool flag = false;
        string[] characters = { "-", "#", "!", "*" };

        if (v.Length == 4 && v.Contains("-") && v.Contains("#") && v.Contains("!") && v.Contains("*"))
        {
            flag = true;
        }
        if (v.Length == 1)
        {
            foreach (var item in characters)
            {
                if (v.Contains(item))
                    flag = true;
            }
        }
        if (v.Length == 2)
        {
            if (v.Contains("-") && v.Contains("#") || v.Contains("-") && v.Contains("!") || v.Contains("-") && v.Contains("*") || v.Contains("#") && v.Contains("!") || v.Contains("#") && v.Contains("*") || v.Contains("!") && v.Contains("*"))
            {
                flag = true;
            }
        }
        if (v.Length == 3)
        {
            if (v.Contains("-") && v.Contains("#") && v.Contains("!") || v.Contains("-") && v.Contains("#") && v.Contains("*") || v.Contains("-") && v.Contains("!") && v.Contains("*") || v.Contains("#") && v.Contains("!") && v.Contains("*"))
            {
                flag = true;
            }
        }

        bool isDefault = false;
        var nums = new string[] { "1", "2", "3", "4", "5", "6", "7", "8", "9", "0", };
        foreach (var item in nums)
        {
            if (v.Contains(item))
                isDefault = true;
        }

        return flag && isDefault;
    }

    /// <summary>
    /// Decides whether the text before the first marker holds a digit. For example, "12#3" gives
    /// the prefix "12" and returns true; "#3" gives an empty prefix, which is replaced by "A", and
    /// returns false.
    /// </summary>
    private bool isFormatString(string content)
    {
        string[] identiStrings = { "-", "#", "!", "*" };
        string shuzi = "1234567890";
        string firstIdentify = GetFirstChar(identiStrings, content);

        string firstIden;
        if (firstIdentify != "")
        {
            firstIden = content.Substring(0, content.IndexOf(firstIdentify, StringComparison.OrdinalIgnoreCase));
            for (int i = 0; i < firstIden.Length; i++)
            {
                if (!shuzi.Contains(firstIden.Substring(i, 1)))
                {
                    firstIden.Replace(firstIden.Substring(i, 1), "");
                }
            }
        }
        else
        {
            firstIden = content;
            for (int i = 0; i < firstIden.Length; i++)
            {
                if (!shuzi.Contains(firstIden.Substring(i, 1)))
                {
                    firstIden.Replace(firstIden.Substring(i, 1), "");
                }
            }
        }

        if (firstIden == "")
            firstIden = "A";

        bool flag = false;
        foreach (var item in firstIden)
        {
            flag = shuzi.Contains(item.ToString());
            if (flag)
                break;
        }

        return flag;
    }
    public List<bool> GetStringCantainIdenNums(string v)
    {
        string[] identiStrings = { "-", "#", "!", "*" };
        List<bool> flags = new List<bool> { };
        for (int i = 0; i < identiStrings.Length; i++)
        {
            if (v.Contains(identiStrings[i]))
                flags.Add(true);
            else
                flags.Add(false);
        }
        return flags;
    }
    /// <summary>
    /// Builds [ID, scale, count, material, special]. For example, "5-2#3" gives ID 5, scale 2 after
    /// -, count 3 after #, -1 for the missing !, and 1 for the missing *, so the result is [5, 2,
    /// 3, -1, 1]. Any part that is not a number makes float.Parse throw.
    /// </summary>
    private List<float> GetConfigLibIndexAndCount(string libIndex)
    {
        //返回lib的ID 以及 数量
        List<float> temp = new List<float>();
        string num = "-1";
        string count = "1";
        string boss = "-1";
        string scale = "-1";
        string mat = "-1";

        string[] identifying = { "-", "#", "!", "*" };
        string[] splitResult = new string[] { "", "", "", "" };
        splitResult = splitStringToList(libIndex, identifying, splitResult, 0, 1);

        int firstIndex = libIndex.Length;

        if (GetFirstChar(identifying, libIndex) != "")
        {
            // The ID ends at the marker found first in the order -, #, !, *, which is not always
            // the earliest marker in the text.
            firstIndex = libIndex.IndexOf(GetFirstChar(identifying, libIndex), StringComparison.OrdinalIgnoreCase);
        }

        // When a cell has no marker but contains b, the number before b is offset by 40; "3b"
        // gives ID 43.
        if (firstIndex == libIndex.Length && libIndex.Contains("b"))
        {
            firstIndex = libIndex.IndexOf("b");
            num = libIndex.Substring(0, firstIndex);
            num = (int.Parse(num) + 40).ToString();//参照Lib_config字典 boss从40开始
        }
        else
        {
            num = libIndex.Substring(0, firstIndex);
        }

        // 格式： 序号，层数，缩放（放大倍数），高度-1（摆在地上）高度0桌子上，刚体：，材质
        // 类型 0,1,2,3,4
        //             障碍物，障碍物，森林，子弹，装饰物
        // 1个华丽的障碍物，2个华丽的障碍物，3个华丽的障碍物，4个花店障碍物，
        // 5个建筑障碍物，6个建筑障碍物，7个建筑障碍物，8个建筑障碍物
        scale = splitResult[0] == "" ? "1" : splitResult[0];
        count = splitResult[1] == "" ? "1" : splitResult[1];
        mat = splitResult[2] == "" ? "-1" : splitResult[2];
        boss = splitResult[3] == "" ? "1" : splitResult[3];

        temp.Add(float.Parse(num));
        temp.Add(float.Parse(scale));
        temp.Add(float.Parse(count));
        temp.Add(float.Parse(mat));
        temp.Add(float.Parse(boss));

        return temp;
    }
    /// <summary>
    /// Returns the first marker in iden's order that content contains, or an empty string if there
    /// is none; for "3#2-1" the result is - even though # comes earlier.
    /// </summary>
    private string GetFirstChar(string[] iden, string content)
    {
        string firstChar = "";//找到content里面的第一个标识符字符串
        foreach (var identi in iden)
        {
            if (content.Contains(identi))
            {
                firstChar = identi;
                break;
            }
        }
        return firstChar;
    }
    /// <summary>
    /// Fills result[k] with the text after marker k. That text runs up to the next following marker
    /// that is present, or to the end when no following marker is present, and is an empty string
    /// when marker k is absent. Each call advances startCharIndex or secondIndex, and the recursion
    /// stops once startCharIndex passes the last marker.
    /// </summary>
    private string[] splitStringToList(string content, string[] identifs, string[] result, int startCharIndex, int secondIndex)
    {
        if (startCharIndex < identifs.Length)
        {
            string first = identifs[startCharIndex];
            // Once no following marker is left, ? is used as the second marker, which selects the
            // read-to-end branch.
            string second = secondIndex < identifs.Length ? identifs[secondIndex] : "?";

            if (content.Contains(first) && content.Contains(second))
            {
                string sub = getSubString(content, first, second);
                result[startCharIndex] = sub;
                startCharIndex++;
                secondIndex++;
            }
            else if (second == "?" && content.Contains(first))
            {
                string sub = (getLastSubString(content, first));
                result[startCharIndex] = sub;
                startCharIndex++;
            }

            if (!content.Contains(first))
            {
                result[startCharIndex] = "";
                startCharIndex++;
                secondIndex++;
            }
            else if (second != "?" && !content.Contains(second))
            {
                result[secondIndex] = "";
                secondIndex++;
            }

            splitStringToList(content, identifs, result, startCharIndex, secondIndex);
        }

        return result;
    }
    /// <summary>
    /// Returns the text between the first occurrences of first and second; second must occur after
    /// first so the length is not negative.
    /// </summary>
    private string getSubString(string content, string first, string second)
    {
        int secondindex = content.IndexOf(second, StringComparison.OrdinalIgnoreCase);
        int firstindex = content.IndexOf(first, StringComparison.OrdinalIgnoreCase) + 1;

        int substringMaxLenght = secondindex - firstindex;
        string result = content.Substring(firstindex, substringMaxLenght);
        return result;
    }
    /// <summary>
    /// Returns everything after the first occurrence of first; for example, "*" in "5*1" gives "1".
    /// </summary>
    private string getLastSubString(string content, string first)
    {
        int firstindex = content.IndexOf(first, StringComparison.OrdinalIgnoreCase) + 1;

        int substringMaxLenght = content.Length - firstindex;
        string result = content.Substring(firstindex, substringMaxLenght);
        return result;
    }

}

/// <summary>
/// Fixed positions 0 to 4 within each five-value cell list, held as static fields.
/// </summary>
public static class LevelConfigType
{
    public static int LibID = 0;
    public static int LibHeight = 1;
    public static int LibScale = 2;
    public static int LibObsType = 3;
    public static int LibMatType = 4;
}
