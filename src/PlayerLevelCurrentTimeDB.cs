/*
 * Persists one integer per level, for levels 1 to 40, as a single comma-terminated string under
 * levelTimeKey. SaveTime serialises the given values and returns a fresh read through GetDict.
 * GetDict lays the saved values over a default table of 0 for levels 1–27 and 100000 for levels
 * 28–40. ClearAll empties the string, so the next read returns those defaults.
 */
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public class PlayerLevelCurrentTimeDB
{
    public static PlayerLevelCurrentTimeDB Instance = new PlayerLevelCurrentTimeDB();

    public const string levelTimeKey = "LevelCurrentCountDataTable";

    public Dictionary<int, int> SaveTime(Dictionary<int, int> currentDict)
    {
        // Only values are written, in the dictionary's enumeration order; on reading, the k-th
        // value goes back to key k+1, so the keys must run 1, 2, 3 and so on in that order.
        string saveTxt = GetTxtByList(currentDict);
        PlayerPrefs.SetString(levelTimeKey,saveTxt);
        return GetDict();
    }
    /// <summary>
    /// 将列表转化为字符串
    /// </summary>
    public string GetTxtByList(Dictionary<int,int> dict)
    {
        StringBuilder sb = new StringBuilder();
        if(dict.Count > 0)
        {
            foreach (KeyValuePair<int, int> keyValue in dict)
            {
                sb.Append(keyValue.Value);
                sb.Append(",");
            }
        }
        return sb.ToString();
    }
    /// <summary>
    /// 获取字典
    /// </summary>
    public Dictionary<int, int> GetDict()
    {
        //先取一个默认空的字段
        Dictionary<int, int> emptyDict = GetEmptyDict();
        string callBackTxt = PlayerPrefs.GetString(levelTimeKey);
        if (string.IsNullOrEmpty(callBackTxt))
        {            
            return emptyDict;
        }
        List<int> resultList = new List<int>();
        //再去获取字符串的时间
        string[] strArray = callBackTxt.Split(',');
        if (strArray.Length > 0)
        {
            for (int i = 0; i < strArray.Length; i++)
            {
                string s = strArray[i];
                int count = 0;
                // A piece that fails to parse, including the empty one after the trailing comma,
                // becomes 0.
                int.TryParse(s, out count);
                resultList.Add(count);
            }
        }
        //去除末尾逗号分割的空白时效
        for (int k = 0; k < resultList.Count-1; k++)
        {
            int timeCount = resultList[k];
            if (k < 40)
            {
                emptyDict[k+1] = timeCount;
            }
        }
        return emptyDict;
    }
    Dictionary<int, int> GetEmptyDict()
    {
        Dictionary<int, int> currentTimeDict = new Dictionary<int, int>();
        currentTimeDict.Add(1, 0);
        currentTimeDict.Add(2, 0);
        currentTimeDict.Add(3, 0);
        currentTimeDict.Add(4, 0);
        currentTimeDict.Add(5, 0);
        currentTimeDict.Add(6, 0);
        currentTimeDict.Add(7, 0);
        currentTimeDict.Add(8, 0);
        currentTimeDict.Add(9, 0);
        currentTimeDict.Add(10, 0);
        currentTimeDict.Add(11, 0);
        currentTimeDict.Add(12, 0);
        currentTimeDict.Add(13, 0);
        currentTimeDict.Add(14, 0);
        currentTimeDict.Add(15, 0);
        currentTimeDict.Add(16, 0);
        currentTimeDict.Add(17, 0);
        currentTimeDict.Add(18, 0);
        currentTimeDict.Add(19, 0);
        currentTimeDict.Add(20, 0);
        currentTimeDict.Add(21, 0);
        currentTimeDict.Add(22, 0);
        currentTimeDict.Add(23, 0);
        currentTimeDict.Add(24, 0);
        currentTimeDict.Add(25, 0);
        currentTimeDict.Add(26, 0);
        currentTimeDict.Add(27, 0);
        // Levels 28 to 40 default to 100000 instead of 0 when nothing is saved for them.
        currentTimeDict.Add(28, 100000);
        currentTimeDict.Add(29, 100000);
        currentTimeDict.Add(30, 100000);
        currentTimeDict.Add(31, 100000);
        currentTimeDict.Add(32, 100000);
        currentTimeDict.Add(33, 100000);
        currentTimeDict.Add(34, 100000);
        currentTimeDict.Add(35, 100000);
        currentTimeDict.Add(36, 100000);
        currentTimeDict.Add(37, 100000);
        currentTimeDict.Add(38, 100000);
        currentTimeDict.Add(39, 100000);
        currentTimeDict.Add(40, 100000);
        return currentTimeDict;
    }
    public void ClearAll()
    {
        PlayerPrefs.SetString(levelTimeKey,string.Empty);
    }
}
