/*
 * Keeps a per-level table for levels 1 to 40 in the same comma-terminated format as
 * PlayerLevelCurrentTimeDB, under its own key and with every default 0. It also adds two timestamp
 * checks stored as text. The Today stamp tells whether the current calendar day differs from the
 * last saved one. The CurrentTime stamp drives a countdown of AppConfig.LookADDistTotalSeconds
 * measured from when it was saved. Each check reads back what its Save method wrote, and when
 * nothing was saved it takes its no-stamp path.
 */
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using System;
public class PlayerLevelTimeDB
{
    public static PlayerLevelTimeDB Instance = new PlayerLevelTimeDB();
    /// <summary>
    /// 当前关卡打开的秒速
    /// </summary>
    public const string levelTimeKey = "LevelTimeDataTable";
    public Dictionary<int,int> SaveTime(Dictionary<int,int> currentDict)
    {
        // Keys are dropped and only values are stored, in enumeration order; GetDict restores them
        // to keys 1, 2, 3 by position.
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
                int count = 10000;
                // The 10000 does not survive: TryParse sets count to 0 whenever parsing fails,
                // including for the empty piece after the trailing comma.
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
    /// <summary>
    /// 获取空字典
    /// </summary>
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
        currentTimeDict.Add(28, 0);
        currentTimeDict.Add(29, 0);
        currentTimeDict.Add(30, 0);
        currentTimeDict.Add(31, 0);
        currentTimeDict.Add(32, 0);
        currentTimeDict.Add(33, 0);
        currentTimeDict.Add(34, 0);
        currentTimeDict.Add(35, 0);
        currentTimeDict.Add(36, 0);
        currentTimeDict.Add(37, 0);
        currentTimeDict.Add(38, 0);
        currentTimeDict.Add(39, 0);
        currentTimeDict.Add(40, 0);
        return currentTimeDict;
    }
    /// <summary>
    /// 保存记录日期
    /// </summary>
    public void SaveConmentDate()
    {
        DateTime time = DateTime.Now;
        // Saved in the current culture's default format, which DateTime.Parse in GetCommentDate
        // reads back in the same culture.
        PlayerPrefs.SetString("Today", time.ToString());
    }
    /// <summary>
    /// 通过日期比较，并获取是否为当天首次点击
    /// </summary>
    /// <returns>当日首次 【1】，非首次 【0】</returns>
    public int GetCommentDate()
    {
        string date = PlayerPrefs.GetString("Today",null);
        if (string.IsNullOrEmpty(date))
        {
            return 1;
        }
        // DateTime.Parse throws a FormatException if the stored text cannot be read in the current
        // culture.
        DateTime clickTime = DateTime.Parse(date);
        Debug.Log(clickTime.Date);
        DateTime timeNow = DateTime.Now;
        // Compares calendar fields, not elapsed time: saved at 23:59 and checked at 00:01 the next
        // day, it returns 1.
        if (clickTime.Year != timeNow.Year || clickTime.Month != timeNow.Month || clickTime.Day != timeNow.Day)
        {
            return 1;
        }
        return 0;
    }
    /// <summary>
    /// 保存玩家进入能量界面的首次时间
    /// </summary>
    public void SaveUseEnegyDate()
    {
        DateTime timeNow = DateTime.Now;
        PlayerPrefs.SetString("CurrentTime", timeNow.ToString());
    }
    /// <summary>
    /// 如果过时，返回0，当有剩余时间时，则返回剩余的时间
    /// </summary>
    public int GetAddEnegy()
    {
        // Starts at the full cooldown, but every path below overwrites it.
        int hasSeconds = AppConfig.LookADDistTotalSeconds;
        string timeStr = PlayerPrefs.GetString("CurrentTime");
        if (string.IsNullOrEmpty(timeStr))
        {
            // No saved start time means no cooldown, so 0 is returned.
            hasSeconds = 0;
        }
        else
        {
            DateTime useTime = DateTime.Parse(timeStr);
            //加上冷却时间秒数
            DateTime useTimeAdd = useTime.AddSeconds(AppConfig.LookADDistTotalSeconds);

            DateTime timeNow = DateTime.Now;
            TimeSpan timeSpan = useTimeAdd - timeNow;

            // Remaining time is start plus cooldown minus now; with a 300 second cooldown started
            // 100.6 seconds ago that is 199.4, and the cast truncates it to 199. Past the deadline
            // the value goes negative and is clamped to 0.
            hasSeconds = (int)timeSpan.TotalSeconds;
            if (hasSeconds < 0)
            {
                hasSeconds = 0;
            }
        }
        return hasSeconds;
    }
    /// <summary>
    /// 清除所有数据
    /// </summary>
    public void ClearAll()
    {
        // Clears only the level table; the Today and CurrentTime stamps stay saved.
        PlayerPrefs.SetString(levelTimeKey,string.Empty);
    }
}
