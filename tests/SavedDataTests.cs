/*
 * Checks the saved-data classes against PlayerPrefs: PlayerAccountDB's settings, counters, themes,
 * roles and colours, the two star tables and the date checks. CleanStart is the base of both test
 * classes; xUnit builds a new instance for each test, so its constructor resets the engine,
 * deletes all PlayerPrefs and clears the recorded analytics events and shown ads before every
 * test. That state lives in statics shared by every test, so the assembly attribute turns off
 * parallel runs, which would otherwise let one test's reset wipe another's state mid-run.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

// The game keeps its state in statics, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts from cleared PlayerPrefs, with no scene and the clock at 0.</summary>
public abstract class CleanStart
{
    protected CleanStart()
    {
        Engine.Reset();
        PlayerPrefs.DeleteAll();
        UmengAnalytics.Instence.Events.Clear();
        AdService.Shown.Clear();
    }
}

public class SavedDataTests : CleanStart
{
    [Fact]
    public void SettingsAreSavedAndSoundAndMusicAreBroadcastWithTheirFlag()
    {
        // Records each flag raised on UpdateUILanguageEvent; the listener is removed after the
        // three setters so the static event does not keep it for later tests.
        var heard = new List<OpenCloseSettign>();
        Action<OpenCloseSettign> listener = heard.Add;
        SendCommonEvent.Instance.UpdateUILanguageEvent += listener;
        // Cleared PlayerPrefs read as sound 1, music 1 and language 0.
        Assert.Equal((1, 1, 0), (PlayerAccountDB.SettingSound, PlayerAccountDB.SettingMusic, PlayerAccountDB.SettingLaunguage));
        PlayerAccountDB.SetSettingSound(0);
        PlayerAccountDB.SetSettingMusic(0);
        PlayerAccountDB.SetSettingLaunguage(1);
        SendCommonEvent.Instance.UpdateUILanguageEvent -= listener;

        Assert.Equal((0, 0, 1), (PlayerAccountDB.SettingSound, PlayerAccountDB.SettingMusic, PlayerAccountDB.SettingLaunguage));
        // The sound and music setters raise the event once each with their own flag; the language
        // setter raises none.
        Assert.Equal(new[] { OpenCloseSettign.Sound, OpenCloseSettign.Music }, heard);
    }

    [Fact]
    public void CountersAreSavedAndAddsBuildOnTheValueRead()
    {
        // Adds read the saved value and store the sum: coins 50 + 10 = 60, hints 3 by default + 2
        // - 1 = 4, deaths 0 + 2 = 2.
        PlayerPrefs.SetInt("CoinCount", 50);
        Assert.Equal(50, PlayerAccountDB.CoinCount);
        PlayerAccountDB.AddCoin(10);
        Assert.Equal(3, PlayerAccountDB.HintCount);
        PlayerAccountDB.AddHint(2);
        PlayerAccountDB.DownHint(1);
        Assert.Equal(0, PlayerAccountDB.PlayerDieCount);
        PlayerAccountDB.AddPlayerDieCount(2);
        Assert.Equal(0, PlayerAccountDB.FirstPlayerGame_1);
        PlayerAccountDB.AddFirstPlayerGame_1(1);
        PlayerAccountDB.SetFirstEnterGame(1);
        PlayerAccountDB.SetCanShowAlert(1);
        PlayerAccountDB.SetCanShowElement(1);
        PlayerAccountDB.SetCurrentTheme(2);
        PlayerAccountDB.SetHaveAds(1);
        PlayerAccountDB.SetIosAdState(1);
        PlayerAccountDB.SetOpenApp(1);

        Assert.Equal((60, 4, 2, 1), (PlayerAccountDB.CoinCount, PlayerAccountDB.HintCount, PlayerAccountDB.PlayerDieCount, PlayerAccountDB.FirstPlayerGame_1));
        Assert.Equal((1, 1, 1, 2), (PlayerAccountDB.FirstEnterGame, PlayerAccountDB.CanShowAlert, PlayerAccountDB.CanShowElement, PlayerAccountDB.CurrentTheme));
        Assert.Equal((1, 1, 1), (PlayerAccountDB.HaveAds, PlayerAccountDB.IosAdState, PlayerAccountDB.OpenApp));
    }

    [Fact]
    public void DownHintStopsAtZero()
    {
        Assert.Equal(3, PlayerAccountDB.HintCount);
        // 3 - 5 would be -2, but the count stops at 0.
        PlayerAccountDB.DownHint(5);
        Assert.Equal(0, PlayerAccountDB.HintCount);
    }

    [Fact]
    public void ThemesUnlockByMaxLevel()
    {
        // Only theme 0 is open at first; max level 10 opens themes 1 and 2, and theme 3 needs
        // level 20.
        Assert.Equal(new List<int> { 0 }, PlayerAccountDB.GetShopThemeUnlockList());
        PlayerAccountDB.SetCurrentMaxLevel(10);
        Assert.Equal(new List<int> { 0, 1, 2 }, PlayerAccountDB.GetShopThemeUnlockList());
        PlayerAccountDB.SetCurrentTheme(3);
        Assert.Equal(20, PlayerAccountDB.GetThemeInfo().UnlockLevel);
    }

    [Fact]
    public void TheFirstReadOfTheUnlockListBuysTheDefaultRoleAndPutsItInUse()
    {
        // The role in use reads 1 until the unlock list is first read; that read saves "0," as the
        // bought list and sets the role in use to 0, priced 0, so the order of these asserts
        // matters.
        Assert.Equal(1, PlayerAccountDB.CurrentUseRoleID);
        Assert.Equal(new List<int> { 0 }, PlayerAccountDB.GetShopRoleUnlockList());
        Assert.Equal("0,", PlayerPrefs.GetString("CurrentShopBuyRole"));
        Assert.Equal(0, PlayerAccountDB.CurrentUseRoleID);
        Assert.Equal(0, PlayerAccountDB.GetCurrentUseRoleInfo().Price);
    }

    [Fact]
    public void BoughtRolesAreKeptAndTheLowestPriceSkipsThem()
    {
        // The lowest price skips bought roles: 100 while role 1 is unbought and 200 after; buying
        // role 1 twice stores it once, and with roles 0 to 4 bought it returns 10000.
        Assert.Equal(100, PlayerAccountDB.GetRoleLowestPrice());
        PlayerAccountDB.BuyShopRole(1);
        PlayerAccountDB.BuyShopRole(1);
        Assert.Equal("0,1,", PlayerPrefs.GetString("CurrentShopBuyRole"));
        Assert.True(PlayerAccountDB.IsEverBought(1));
        Assert.False(PlayerAccountDB.IsEverBought(2));
        Assert.Equal(200, PlayerAccountDB.GetRoleLowestPrice());
        PlayerAccountDB.SaveCurrentUseRoleID(3);
        Assert.Equal(300, PlayerAccountDB.GetCurrentUseRoleInfo().Price);
        Assert.Equal(500, PlayerAccountDB.GetRoleInfo(4).Price);

        PlayerAccountDB.BuyShopRole(2);
        PlayerAccountDB.BuyShopRole(3);
        PlayerAccountDB.BuyShopRole(4);
        Assert.Equal(10000, PlayerAccountDB.GetRoleLowestPrice());
    }

    [Fact]
    public void UiColoursComeFromTheTable()
    {
        Assert.Equal(new Color(0.8f, 0.8f, 0.8f, 1f), PlayerAccountDB.GetButtonOnDownColor());
        Assert.Equal(new Color(0f, 0f, 0f, 0.6f), PlayerAccountDB.GetShopLockMaskColor());
    }

    [Fact]
    public void StarTablesSaveReadAndClear()
    {
        Dictionary<int, int> best = PlayerLevelTimeDB.Instance.GetDict();
        best[2] = 3;
        Assert.Equal(3, PlayerLevelTimeDB.Instance.SaveTime(best)[2]);
        Dictionary<int, int> current = PlayerLevelCurrentTimeDB.Instance.GetDict();
        // A cleared current-star table reads 100000 at level 28; SaveTime returns the saved
        // dictionary, and ClearAll makes the entries read 0.
        Assert.Equal(100000, current[28]);
        current[5] = 1;
        PlayerLevelCurrentTimeDB.Instance.SaveTime(current);
        Assert.Equal(1, PlayerLevelCurrentTimeDB.Instance.GetDict()[5]);

        PlayerLevelTimeDB.Instance.ClearAll();
        PlayerLevelCurrentTimeDB.Instance.ClearAll();
        Assert.Equal(0, PlayerLevelTimeDB.Instance.GetDict()[2]);
        Assert.Equal(0, PlayerLevelCurrentTimeDB.Instance.GetDict()[5]);
    }

    [Fact]
    public void AnUnreadableStarEntryReadsAsZero()
    {
        // Entries are comma-separated by level from 1 with a trailing comma; "3,x,2," reads level
        // 1 as 3, level 2 as 0 and level 3 as 2.
        PlayerPrefs.SetString(PlayerLevelTimeDB.levelTimeKey, "3,x,2,");
        PlayerPrefs.SetString(PlayerLevelCurrentTimeDB.levelTimeKey, "x,1,");
        Dictionary<int, int> best = PlayerLevelTimeDB.Instance.GetDict();
        Assert.Equal((3, 0, 2), (best[1], best[2], best[3]));
        Assert.Equal(0, PlayerLevelCurrentTimeDB.Instance.GetDict()[1]);
    }

    [Fact]
    public void OnlyTheFirstClickOfTheDayCounts()
    {
        // With no saved day this gives 1; saving today makes it 0, and a saved day of yesterday
        // gives 1 again.
        Assert.Equal(1, PlayerLevelTimeDB.Instance.GetCommentDate());
        PlayerLevelTimeDB.Instance.SaveConmentDate();
        Assert.Equal(0, PlayerLevelTimeDB.Instance.GetCommentDate());
        PlayerPrefs.SetString("Today", DateTime.Now.AddDays(-1).ToString());
        Assert.Equal(1, PlayerLevelTimeDB.Instance.GetCommentDate());
    }

    [Fact]
    public void TheAdEnergyCooldownCountsDownToZero()
    {
        Assert.Equal(0, PlayerLevelTimeDB.Instance.GetAddEnegy());
        PlayerLevelTimeDB.Instance.SaveUseEnegyDate();
        // Right after saving, the remaining cooldown is within 2 s of LookADDistTotalSeconds,
        // allowing for time spent in the test; a save an hour old reads 0.
        Assert.InRange(PlayerLevelTimeDB.Instance.GetAddEnegy(), AppConfig.LookADDistTotalSeconds - 2, AppConfig.LookADDistTotalSeconds);
        PlayerPrefs.SetString("CurrentTime", DateTime.Now.AddHours(-1).ToString());
        Assert.Equal(0, PlayerLevelTimeDB.Instance.GetAddEnegy());
    }
}
