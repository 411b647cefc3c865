/*
 * Reads four tab-separated text tables from Resources/Config into memory once, when the shared
 * Instance is built. Levels and themes go into dictionaries keyed by their first column, shop
 * roles into a list in file order, and two named colours into m_GameUIDataTable. Later lookups
 * read only this memory. Every table has to load and every number cell has to parse, otherwise the
 * constructor throws.
 */
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

/// <summary> 读取配置表 Resources/Config 下的文本表 每行一条 列用 tab 分开 </summary>
public class LoadGameConfigDB
{
    public static LoadGameConfigDB Instance = new LoadGameConfigDB();

    public GameUIDataTable m_GameUIDataTable = new GameUIDataTable();

    Dictionary<int, GameLevelDataTableInfo> m_LevelDic = new Dictionary<int, GameLevelDataTableInfo>();
    Dictionary<int, ThemeInfo> m_ThemeDic = new Dictionary<int, ThemeInfo>();
    List<ShopBuyRoleInfo> m_ShopRoleList = new List<ShopBuyRoleInfo>();

    public LoadGameConfigDB()
    {
        // id  颜色  道具  三星 二星 一星
        foreach (string[] row in ReadTable("LevelTable"))
        {
            GameLevelDataTableInfo info = new GameLevelDataTableInfo();
            // A cell such as 1,3,5 becomes [1, 3, 5]. An empty cell fails in int.Parse.
            info.colorIdList = ReadIdList(row[1]);
            info.HaveProIdpList = ReadIdList(row[2]);
            info.ThreeStarCount = int.Parse(row[3]);
            info.TwoStarCount = int.Parse(row[4]);
            info.OneStarCount = int.Parse(row[5]);
            // If an id is repeated, the last row with that id is kept.
            m_LevelDic[int.Parse(row[0])] = info;
        }
        // id  解锁关卡
        foreach (string[] row in ReadTable("ThemeTable"))
        {
            ThemeInfo theme = new ThemeInfo();
            theme.UnlockLevel = int.Parse(row[1]);
            m_ThemeDic[int.Parse(row[0])] = theme;
        }
        // id  价格
        foreach (string[] row in ReadTable("ShopRoleTable"))
        {
            ShopBuyRoleInfo role = new ShopBuyRoleInfo();
            role.ID = int.Parse(row[0]);
            role.Price = int.Parse(row[1]);
            m_ShopRoleList.Add(role);
        }
        // 名字  颜色 r,g,b,a
        foreach (string[] row in ReadTable("GameUITable"))
        {
            string[] c = row[1].Split(',');
            // The components are parsed in the invariant culture, so 0.5,0.5,0.5,1 means the same
            // grey, fully opaque, in any locale.
            Color color = new Color(ReadFloat(c[0]), ReadFloat(c[1]), ReadFloat(c[2]), ReadFloat(c[3]));
            // Rows with any other name are skipped.
            if (row[0] == "ButtonOnDown")
            {
                m_GameUIDataTable.ButtonOnDown = color;
            }
            else if (row[0] == "ShopLockMaskColor")
            {
                m_GameUIDataTable.ShopLockMaskColor = color;
            }
        }
    }

    public GameLevelDataTableInfo LoadLevel(int id)
    {
        // An id that is not in the table throws KeyNotFoundException.
        return m_LevelDic[id];
    }

    public ThemeInfo GetThemeInfo(int id)
    {
        return m_ThemeDic[id];
    }

    /// <summary> 按表里的顺序 价格从低到高 </summary>
    public List<ShopBuyRoleInfo> GetShopRoleAll()
    {
        return m_ShopRoleList;
    }

    public ShopBuyRoleInfo GetShopBuyRoleInfo(int id)
    {
        // Returns the first role with this id, or null if there is none.
        return m_ShopRoleList.Find(role => role.ID == id);
    }

    // 跳过空行和 # 开头的说明行
    static List<string[]> ReadTable(string name)
    {
        List<string[]> rows = new List<string[]>();
        foreach (string line in Resources.Load<TextAsset>("Config/" + name).text.Split('\n'))
        {
            // Trim also removes the \r left by CRLF line ends before the row is checked and split.
            string row = line.Trim();
            if (row.Length > 0 && !row.StartsWith("#"))
            {
                rows.Add(row.Split('\t'));
            }
        }
        return rows;
    }

    static List<int> ReadIdList(string cell)
    {
        List<int> ids = new List<int>();
        foreach (string id in cell.Split(','))
        {
            ids.Add(int.Parse(id));
        }
        return ids;
    }

    static float ReadFloat(string s)
    {
        return float.Parse(s, CultureInfo.InvariantCulture);
    }
}
