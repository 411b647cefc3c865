/*
 * Static access layer over PlayerPrefs for the player's settings, progress, currency and shop
 * roles. Each getter reads its key with a default and copies the result into a static field, and
 * each setter writes the field and the key together. The Add methods other than AddStarCount add
 * onto the static field, so they build on the saved value only after the matching getter has run
 * in the same session. Purchased role ids live in one string key as a comma-terminated list, and
 * theme and role details are looked up in LoadGameConfigDB.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine.UI;
public class PlayerAccountDB
{
    /// <summary>
    /// Initial value only; the SettingSound getter replaces it with the saved value, which defaults
    /// to 1 (on) when the key is absent.
    /// </summary>
    static int m_SettingSound = 0;
    /// <summary>
    /// sound setting Key is 1,off is 0
    /// </summary>
    public static int SettingSound
    {
        get
        {
            m_SettingSound = PlayerPrefs.GetInt("SettingSound",1);
            return m_SettingSound;
        }
    }
    public static void SetSettingSound(int v)
    {
        m_SettingSound = v;
        PlayerPrefs.SetInt("SettingSound",v);
        // Raised after the value is saved, so listeners that read SettingSound already see the new
        // value.
        SendCommonEvent.Instance.Send_UpdateUILanguageEvent(OpenCloseSettign.Sound);
    }
    static int m_SettingMusic = 0;
    /// <summary>
    /// Music setting, key is 1 , off is 0
    /// </summary>
    public static int SettingMusic
    {
        get
        {
            m_SettingMusic = PlayerPrefs.GetInt("SettingMusic",1);
            return m_SettingMusic;
        }
    }
    public static void SetSettingMusic(int v)
    {
        m_SettingMusic = v;
        PlayerPrefs.SetInt("SettingMusic",v);
        // Same event with OpenCloseSettign.Music, again sent after PlayerPrefs already holds the
        // new value.
        SendCommonEvent.Instance.Send_UpdateUILanguageEvent(OpenCloseSettign.Music);
    }
    static int m_SettingLaunguage = 0;
    /// <summary>
    /// Language setting, 0 is Chinese, 1 is English, 2 is French,3 is Italian,4 is Spanish,5 is Indonesian 6 is Thai
    /// </summary>
    public static int SettingLaunguage
    {
        get
        {
            // Defaults to 0 when nothing is saved; unlike sound and music, changing it sends no
            // event.
            m_SettingLaunguage = PlayerPrefs.GetInt("SettingLaunguage",0);
            return m_SettingLaunguage;
        }
    }
    public static void SetSettingLaunguage(int v)
    {
        m_SettingLaunguage = v;
        PlayerPrefs.SetInt("SettingLaunguage",v);
    }
    /// <summary>
    /// Never written to PlayerPrefs: it lives only in this static field, so it starts at 0 each
    /// time the program runs.
    /// </summary>
    static int m_OpenApp = 0;
    /// <summary>
    /// 0 is First Open,1 is 2
    /// </summary>
    public static int OpenApp
    {
        get
        {
            return m_OpenApp;
        }
    }
    public static void SetOpenApp(int v)
    {
        m_OpenApp = v;
    }
    static int m_CanShowAlert = 0;
    public static int CanShowAlert
    {
        get
        {
            m_CanShowAlert = PlayerPrefs.GetInt("CanShowAlert",0);
            return m_CanShowAlert;
        }
    }
    public static void SetCanShowAlert(int v)
    {
        m_CanShowAlert = v;
        PlayerPrefs.SetInt("CanShowAlert", v);
    }
    /// <summary>
    /// Uses AppConfig.DefaultGiftThemeID both as the initial value and as the missing-key default,
    /// so an unsaved theme reads as the default gift theme.
    /// </summary>
    static int m_CurrentTheme = AppConfig.DefaultGiftThemeID;
    public static int CurrentTheme
    {
        get
        {
            m_CurrentTheme = PlayerPrefs.GetInt("CurrentTheme", AppConfig.DefaultGiftThemeID);
            return m_CurrentTheme;
        }
    }
    public static void SetCurrentTheme(int v)
    {
        m_CurrentTheme = v;
        PlayerPrefs.SetInt("CurrentTheme", v);
    }
    static int m_CanShowElement = 0;
    public static int CanShowElement
    {
        get
        {
            m_CanShowElement = PlayerPrefs.GetInt("CanShowElement", 0);
            return m_CanShowElement;
        }
    }
    public static void SetCanShowElement(int v)
    {
        m_CanShowElement = v;
        PlayerPrefs.SetInt("CanShowElement", v);
    }
    static int m_PlayerDieCount = 0;
    /// <summary>
    /// Current player die count,is not get the gift ,the number plus one
    /// </summary>
    public static int PlayerDieCount
    {
        get
        {
            m_PlayerDieCount = PlayerPrefs.GetInt("PlayerDieCount", 0);
            return m_PlayerDieCount;
        }
    }
    public static void AddPlayerDieCount(int v)
    {
        // Adds to the cached field rather than to the saved value: with 5 saved but PlayerDieCount
        // not yet read this session, the field is 0 and AddPlayerDieCount(1) saves 1.
        m_PlayerDieCount += v;
        PlayerPrefs.SetInt("PlayerDieCount", m_PlayerDieCount);
    }
    static int m_CurrentMaxLevel = 0;
    public static int CurrentMaxLevel
    {
        get
        {
            m_CurrentMaxLevel = PlayerPrefs.GetInt("CurrentMaxLevel", 0);
            return m_CurrentMaxLevel;
        }
    }
    public static void SetCurrentMaxLevel(int v)
    {
        m_CurrentMaxLevel = v;
        PlayerPrefs.SetInt("CurrentMaxLevel", v);
    }
    /// <summary>
    /// The getter's default is 1, not this 2, and every read overwrites the field, so a fresh
    /// install reports level 1.
    /// </summary>
    static int m_CurrentLevel = 2;
    public static int CurrentLevel
    {
        get
        {
            m_CurrentLevel = PlayerPrefs.GetInt("CurrentLevel", 1);
            return m_CurrentLevel;
        }
    }
    public static void SetCurrentLevel(int v)
    {
        m_CurrentLevel = v;
        PlayerPrefs.SetInt("CurrentLevel", v);
    }
    static int m_FirstEnterGame = 0;
    /// <summary>
    /// first is 0 ,other is 1
    /// </summary>
    public static int FirstEnterGame
    {
        get
        {
            m_FirstEnterGame = PlayerPrefs.GetInt("FirstEnterGame",0);
            return m_FirstEnterGame;
        }
    }
    public static void SetFirstEnterGame(int v)
    {
        m_FirstEnterGame = v;
        PlayerPrefs.SetInt("FirstEnterGame",m_FirstEnterGame);
    }
    static int m_FirstPlayerGame_1 = 0;
    /// <summary>
    ///  first Player Game's Level
    /// </summary>
    public static int FirstPlayerGame_1
    {
        get
        {
            // Stored under the key FirstPlayerGame, without the _1 suffix.
            m_FirstPlayerGame_1 = PlayerPrefs.GetInt("FirstPlayerGame",0);
            return m_FirstPlayerGame_1;
        }
    }
    public static void AddFirstPlayerGame_1(int v)
    {
        // Same caching rule as AddPlayerDieCount: read FirstPlayerGame_1 first so the sum starts
        // from the saved value.
        m_FirstPlayerGame_1 += v;
        PlayerPrefs.SetInt("FirstPlayerGame",m_FirstPlayerGame_1);
    }
    static int m_CoinCount = 0;
    /// <summary>
    /// The number of coins in the game
    /// </summary>
    public static int CoinCount
    {
        get
        {
            m_CoinCount = PlayerPrefs.GetInt("CoinCount",0);
            return m_CoinCount;
        }
    }
    public static void AddCoin(int v)
    {
        // Builds on m_CoinCount, which equals the saved total only after CoinCount has been read;
        // a negative v subtracts with no lower bound.
        m_CoinCount += v;
        PlayerPrefs.SetInt("CoinCount",m_CoinCount);
    }
    static int m_StarCount = 0;
    /// <summary>
    /// Star count enter the game each time is 0
    /// </summary>
    public static int StarCount
    {
        get
        {
            m_StarCount = PlayerPrefs.GetInt("StarCount",0);
            return m_StarCount;
        }
    }
    /// <summary>
    /// The total builds on the saved value, read through StarCount.
    /// </summary>
    public static void AddStarCount(int v)
    {
        m_StarCount = StarCount + v;
        PlayerPrefs.SetInt("StarCount",m_StarCount);
    }


    static int m_HaveAds = 0;

    /// <summary>
    /// Have an advertising {key is 1 ,shutdown is 0}
    /// </summary>
    public static int HaveAds
    {
        get
        {
            m_HaveAds = PlayerPrefs.GetInt("HaveAds",0);
            return m_HaveAds;
        }
    }
    public static void SetHaveAds(int v)
    {
        m_HaveAds = v;
        PlayerPrefs.SetInt("HaveAds",m_HaveAds);
    }
    static int m_IosAdState = 1;
    /// <summary>
    /// The iOS state of the AD
    /// </summary>
    public static int IosAdState
    {
        get
        {
            // The missing-key default is 0, so the initializer 1 is replaced on the first read.
            m_IosAdState = PlayerPrefs.GetInt("IosAdState",0);
            return m_IosAdState;
        }
    }
    public static void SetIosAdState(int v)
    {
        m_IosAdState = v;
        PlayerPrefs.SetInt("IosAdState",m_IosAdState);
    }

    static int m_HintCount = 3;
    public static int HintCount
    {
        get
        {
            // Defaults to 3 hints when nothing is saved, matching the field's initial value.
            m_HintCount = PlayerPrefs.GetInt("HintCount", 3);
            return m_HintCount;
        }
    }
    public static void AddHint(int v)
    {
        // Starts from the cached field like the other Add methods; since the field begins at 3, a
        // saved count of 7 that was not read this session plus 1 would save 4.
        m_HintCount += v;
        PlayerPrefs.SetInt("HintCount", m_HintCount);
    }
    public static void DownHint(int v)
    {
        m_HintCount -= v;
        // Clamps at zero: with 1 hint left, DownHint(3) gives -2, which is saved as 0.
        if (m_HintCount < 0)
        {
            m_HintCount = 0;
        }
        PlayerPrefs.SetInt("HintCount", m_HintCount);
    }
    public static ThemeInfo GetThemeInfo()
    {
        return LoadGameConfigDB.Instance.GetThemeInfo(CurrentTheme);
    }
    public static ThemeInfo GetThemeInfoByID(int id)
    {
        return LoadGameConfigDB.Instance.GetThemeInfo(id);
    }
    /// <summary>
    /// Get an UI color configuration
    /// </summary>
    public static GameUIDataTable GetUIConfig()
    {
        return LoadGameConfigDB.Instance.m_GameUIDataTable;
    }
    /// <summary>
    /// On the button of the Down color
    /// </summary>
    public static Color GetButtonOnDownColor()
    {
        return LoadGameConfigDB.Instance.m_GameUIDataTable.ButtonOnDown;
    }
    /// <summary>
    /// Get shop lock mask color
    /// </summary>
    public static Color GetShopLockMaskColor()
    {
        return LoadGameConfigDB.Instance.m_GameUIDataTable.ShopLockMaskColor;
    }
    /// <summary>
    /// Get gift theme unlock information
    /// </summary>
    public static List<int> GetShopThemeUnlockList()
    {
        // The default theme always comes first, then themes 1, 2 and 3 in that order for each
        // whose UnlockLevel CurrentMaxLevel meets or exceeds; with CurrentMaxLevel 10 and unlock
        // levels 5, 10 and 20, the result is the default plus 1 and 2.
        List<int> themeID = new List<int>();
        themeID.Add(AppConfig.DefaultGiftThemeID);
        ThemeInfo theme_1 = PlayerAccountDB.GetThemeInfoByID(1);
        ThemeInfo theme_2 = PlayerAccountDB.GetThemeInfoByID(2);
        ThemeInfo theme_3 = PlayerAccountDB.GetThemeInfoByID(3);
        if(PlayerAccountDB.CurrentMaxLevel >= theme_1.UnlockLevel)
        {
            themeID.Add(1);
        }
        if (PlayerAccountDB.CurrentMaxLevel >= theme_2.UnlockLevel)
        {
            themeID.Add(2);
        }
        if (PlayerAccountDB.CurrentMaxLevel >= theme_3.UnlockLevel)
        {
            themeID.Add(3);
        }
        return themeID;
    }
    /// <summary>
    /// 获取角色中最低的那个角色
    /// </summary>
    public static int GetRoleLowestPrice()
    {
        // Returned when every role is already bought.
        int minPrice = 10000;
        List<ShopBuyRoleInfo> shopRoleList = GetRoleList_DidNotBuy();
        if(shopRoleList.Count > 0)
        {
            // Takes the price of the first unbought role in the order GetShopRoleAll returns them;
            // the list is neither sorted nor scanned for a smaller price.
            minPrice = shopRoleList[0].Price;
        }
        return minPrice;
    }
    static List<ShopBuyRoleInfo> GetRoleList_DidNotBuy()
    {
        List<ShopBuyRoleInfo> resultList = new List<ShopBuyRoleInfo>();
        // Calling this may write to PlayerPrefs, since GetShopRoleUnlockList saves the default
        // role when it is the only one owned.
        List<int> buyList = GetShopRoleUnlockList();
        List<ShopBuyRoleInfo> shopList = LoadGameConfigDB.Instance.GetShopRoleAll();
        for (int i = 0; i < shopList.Count; i++)
        {
            //已经购买的就不算了
            ShopBuyRoleInfo info = shopList[i];
            if (buyList.Contains(info.ID))
                continue;
            resultList.Add(info);
        }       
        return resultList;
    }
    /// <summary>
    /// 获取当前购买到的角色
    /// </summary>
    public static List<int> GetShopRoleUnlockList()
    {
        // The getter parses PlayerPrefs into a new list on each access, so adding to it here
        // changes nothing stored until BuyShopRole saves.
        List<int> roleId = CurrentShopBuyRole;
        if (!roleId.Contains(AppConfig.DefaultGiftRoleID))
        {
            roleId.Add(AppConfig.DefaultGiftRoleID);
        }
        int roleID = AppConfig.DefaultGiftRoleID;
        // CurrentShopBuyRole already guarantees the default id, so a count of 1 means nothing else
        // is owned; in that case the default is saved as bought and set as the role in use, on
        // every such call.
        if (roleId.Count == 1)//如果只有化妆的,直接add一次缺省角色
        {
            BuyShopRole(roleID);
            SaveCurrentUseRoleID(roleID);
        }
        return roleId;
    }
    /// <summary>
    /// 获取玩家当前购买到的角色
    /// </summary>
    public static List<int> CurrentShopBuyRole
    {
        get
        {
            List<int> yesList = new List<int>();
            // The missing-key default is the default role id followed by a comma, the same
            // comma-terminated form that BuyShopRole writes.
            string yesBuyString = PlayerPrefs.GetString("CurrentShopBuyRole", AppConfig.DefaultGiftRoleID+",");
            // Text with no comma is not split at all, which leaves only the default role added
            // below.
            if (yesBuyString.Contains(","))
            {
                string[] strArray = yesBuyString.Split(',');
                if(strArray.Length > 0)
                {
                    for (int i = 0; i < strArray.Length; i++)
                    {
                        string id = strArray[i];
                        // Skips the empty entry after the trailing comma; text that fails to parse
                        // becomes id 0, and repeated ids are kept once, so "1,3,3," yields [1, 3].
                        if (!string.IsNullOrEmpty(id))
                        {
                            int count = 0;
                            int.TryParse(id, out count);
                            if (!yesList.Contains(count))
                            {
                                yesList.Add(count);
                            }
                        }
                    }
                }                
            }
            if (!yesList.Contains(AppConfig.DefaultGiftRoleID))
            {
                yesList.Add(AppConfig.DefaultGiftRoleID);
            }
            return yesList;
        }
    }
    /// <summary>
    /// 增加一个角色id
    /// </summary>
    public static void BuyShopRole(int roleID)
    {
        List<int> yesList = CurrentShopBuyRole;
        if (!yesList.Contains(roleID))
        {
            yesList.Add(roleID);
        }
        // Rewrites the whole list with a comma after every id, e.g. [1, 3, 5] becomes "1,3,5,",
        // the form the CurrentShopBuyRole getter parses.
        StringBuilder sb = new StringBuilder();
        for (int i = 0; i < yesList.Count; i++)
        {
            sb.Append(yesList[i]);
            sb.Append(",");
        }      
        PlayerPrefs.SetString("CurrentShopBuyRole", sb.ToString());
    }
    /// <summary>
    /// 获取是否购买过(如果商店角色是0,则任务是缺省状态)
    /// </summary>
    public static bool IsEverBought(int roleID)
    {
        bool buyResult = false;
        if (CurrentShopBuyRole.Contains(roleID))
        {
            buyResult = true;
        }
        return buyResult;
    }
    /// <summary>
    /// 获取当前正在使用的角色
    /// </summary>
    public static int CurrentUseRoleID
    {
        get
        {
            // Defaults to 1 when never saved, a fixed value independent of
            // AppConfig.DefaultGiftRoleID.
            int currentUseRole = PlayerPrefs.GetInt("CurrentUseRoleID", 1);
            return currentUseRole;
        }
    }
    /// <summary>
    /// 保存当前使用的角色
    /// </summary>
    public static void SaveCurrentUseRoleID(int id)
    {
        PlayerPrefs.SetInt("CurrentUseRoleID", id);
    }
    /// <summary>
    /// 获取当前正在使用的角色信息
    /// </summary>
    public static ShopBuyRoleInfo GetCurrentUseRoleInfo()
    {
        // Falls back to a newly constructed ShopBuyRoleInfo when LoadGameConfigDB has no instance,
        // so callers get an object rather than a lookup result.
        ShopBuyRoleInfo info = new ShopBuyRoleInfo();
        if (LoadGameConfigDB.Instance != null)
        {
            info = LoadGameConfigDB.Instance.GetShopBuyRoleInfo(CurrentUseRoleID);
        }
        return info;
    }
    /// <summary>
    /// 根据id,获取角色信息
    /// </summary>
    public static ShopBuyRoleInfo GetRoleInfo(int id)
    {
        ShopBuyRoleInfo info = new ShopBuyRoleInfo();
        if (LoadGameConfigDB.Instance != null)
        {
            info = LoadGameConfigDB.Instance.GetShopBuyRoleInfo(id);
        }
        return info;
    }
}
