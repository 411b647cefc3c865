/*
 * Plays the whole game through Program's text commands (click, wait, key, scene, down, up, drag,
 * screen) and checks scene objects, texts, palette colours, sounds, saved stars, analytics and
 * ads. StartGame writes the level and the guide flag to PlayerAccountDB before Program.Begin, so
 * the game starts from them. Play runs commands in order, and the waits let delayed effects such
 * as painting, the result panel and scene changes happen. Colours, OnScreen and StarsShown turn
 * scene state into plain values to compare.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The game as the start joins it: its scenes, its loop and its typed commands.</summary>
public class GameTests : CleanStart
{
    static ControllerGame Game => ControllerGame.Instence;

    /// <summary>
    /// Clip names from VoiceContorller's AudioSource, oldest first; that AudioSource records every
    /// PlayOneShot, so Last() is the newest sound and an unchanged list means nothing played.
    /// </summary>
    static List<string> Sounds => VoiceContorller.Instence.m_AudioSource.played.Select(c => c.name).ToList();

    static void Play(params string[] commands) => Array.ForEach(commands, Program.Execute);

    /// <summary>Starts the program at the level, past the first-play guide unless asked for.</summary>
    static void StartGame(int level, bool firstPlay = false)
    {
        // Only the engine is reset, not PlayerPrefs, so values a test saves before calling (star
        // count, language, max level, ads) are what the game reads at start.
        Engine.Reset();
        PlayerAccountDB.SetCurrentLevel(level);
        // Saving FirstEnterGame as 1 skips the guide; leaving it unset starts the guide at
        // zhiying0, as the guide test shows.
        if (!firstPlay) PlayerAccountDB.SetFirstEnterGame(1);
        Program.Begin();
    }

    /// <summary>
    /// Each image becomes its 1-based place in Scenes.Palette, matched through Color.Equals, so a
    /// colour outside the palette shows as 0; six parts in the third palette colour give
    /// "3,3,3,3,3,3".
    /// </summary>
    static string Colours(List<Image> images) => string.Join(",", images.Select(i => Array.IndexOf(Scenes.Palette, i.color) + 1));

    /// <summary>
    /// GameObject.Find returns only objects active in the hierarchy, so hidden or removed names are
    /// dropped; kept names stay in argument order.
    /// </summary>
    static string[] OnScreen(params string[] names) => names.Where(n => GameObject.Find(n) != null).ToArray();

    static int StarsShown => OnScreen("Star1", "Star2", "Star3").Length;

    /// <summary>Wins level 2 (three stars in 4 moves) after some wasted colour picks.</summary>
    static void WinLevel2(int wastedMoves)
    {
        // Each wasted move is a Color1 pick plus a wait, adding one to the four moves of the win
        // (Color2, LeftGlasses, Color5, Player), so 2 wasted picks finish in 6 moves.
        for (int i = 0; i < wastedMoves; i++) Play("click Color1", "wait 1");
        Play("click Color2", "wait 1", "click LeftGlasses", "click Color5", "wait 1", "click Player", "wait 3");
    }

    [Fact]
    public void StartingALevelShowsItsTargetItemsAndCounts()
    {
        StartGame(7);
        // Level 7 targets 2,5,5,2,5,5 while every part starts in colour 3; the best count shows 6
        // and the move count 0.
        Assert.Equal("2,5,5,2,5,5", Colours(Game.ExpAllImageLst));
        Assert.Equal("3,3,3,3,3,3", Colours(Game.AllImageLst));
        Assert.Equal(new[] { "Hat", "Mask" }, OnScreen("LeftGlasses", "RightGlasses", "Hat", "Mask"));
        Assert.Equal(("7", "6", "0"), (Game.LevelText.text, Game.BestCountText.text, Game.MoveCountText.text));
        Assert.NotNull(GameObject.Find("QiePrefab(Clone)"));
        Play("wait 1");
        Assert.Null(GameObject.Find("QiePrefab(Clone)"));
    }

    [Fact]
    public void PickingAColourPaintsTheFigureHalfASecondLater()
    {
        StartGame(2);
        // Unchanged 0.4 s after the pick and painted by 0.6 s, so the paint lands between the two;
        // the pick counts as one move.
        Play("click Color5", "wait 0.4");
        Assert.Equal("3,3,3,3,3,3", Colours(Game.AllImageLst));
        Play("wait 0.2");
        Assert.Equal("5,5,5,5,5,5", Colours(Game.AllImageLst));
        Assert.Equal("1", Game.MoveCountText.text);
    }

    [Fact]
    public void TheHatGoesOnAndRefusesEveryLaterItemWithTheRefusalSound()
    {
        StartGame(11);
        Play("click Hat");
        Assert.Equal(Game.DaoJuShowTranList[0], GameObject.Find("HatOn").transform.parent);
        Assert.Empty(OnScreen("Hat"));
        Assert.Equal("CanUse", Sounds.Last());
        // With the hat on, the left glasses are refused: DaoJuUseList keeps only the hat, haveLeft
        // stays false, NotCanUse plays and the move count stays 1.
        Play("click LeftGlasses");
        Assert.Equal(new List<int> { 3 }, Game.DaoJuUseList);
        Assert.False(Game.haveLeft);
        Assert.Equal("NotCanUse", Sounds.Last());
        Assert.Equal("1", Game.MoveCountText.text);
    }

    [Fact]
    public void WornItemsKeepTheirPartsAndComeOffLastOnFirstOff()
    {
        StartGame(13);
        // With the mask and right glasses worn, Color2 paints the outer four parts while the two
        // middle parts keep colour 3.
        Play("click Mask", "click RightGlasses", "click Color2", "wait 1");
        Assert.Equal("2,2,3,3,2,2", Colours(Game.AllImageLst));
        // Player takes off only the item put on last: the right glasses return to the shelf, the
        // mask stays on, and DaoJuUseList keeps 4.
        Play("click Player", "wait 1");
        Assert.Equal(new List<int> { 4 }, Game.DaoJuUseList);
        Assert.Equal((false, true), (Game.HaveRight, Game.haveMap));
        Assert.Equal(new[] { "RightGlasses", "MaskOn" }, OnScreen("RightGlasses", "RightGlassesOn", "Mask", "MaskOn"));
    }

    [Fact]
    public void AWinSavesTheStarsAndLevelAndShowsTheResultWithAnAd()
    {
        // Star count 6 is saved before the start, so a three-star win makes it 9; HaveAds 1 makes
        // the win show the Over ad.
        PlayerPrefs.SetInt("StarCount", 6);
        PlayerAccountDB.SetHaveAds(1);
        StartGame(2);
        WinLevel2(0);
        Assert.Equal(2, PlayerAccountDB.CurrentMaxLevel);
        Assert.Equal(3, PlayerLevelTimeDB.Instance.GetDict()[2]);
        Assert.Equal(3, PlayerLevelCurrentTimeDB.Instance.GetDict()[2]);
        Assert.Equal(9, PlayerAccountDB.StarCount);
        Assert.Equal(new[] { "start Level_2", "event Level_2", "finish Level_2" }, UmengAnalytics.Instence.Events);
        Assert.Equal(3, StarsShown);
        Assert.Equal("4", GameObject.Find("ResultMoves").GetComponent<Text>().text);
        Assert.Equal(new[] { "Over" }, AdService.Shown);
        Assert.Equal("TongGuan", Sounds.Last());

        Play("click ResultNext");
        Assert.Equal("3", Game.LevelText.text);
        Assert.Empty(OnScreen("ResultPanel"));
    }

    [Fact]
    public void BestStarsOnlyRiseAndTheTotalGrowsByTheDifference()
    {
        StartGame(2);
        // Plays with 5, 4, 0 and 2 wasted picks take 9, 8, 4 and 6 moves and earn 0, 1, 3 and 2
        // stars. The best stays 3 once reached, and the total, starting from 0, follows the best,
        // so the fourth play adds nothing.
        int[] wasted = { 5, 4, 0, 2 }, stars = { 0, 1, 3, 2 }, best = { 0, 1, 3, 3 };
        for (int i = 0; i < wasted.Length; i++)
        {
            WinLevel2(wasted[i]);
            Assert.Equal(stars[i], StarsShown);
            Assert.Equal(stars[i], PlayerLevelCurrentTimeDB.Instance.GetDict()[2]);
            Assert.Equal((best[i], best[i]), (PlayerLevelTimeDB.Instance.GetDict()[2], PlayerAccountDB.StarCount));
            Play("click ResultRestart");
        }
        // HaveAds was never saved here, so none of the four wins shows an ad.
        Assert.Empty(AdService.Shown);
    }

    [Fact]
    public void NextAndPreviousStayWithinTheLevelsAndAreSaved()
    {
        StartGame(1);
        // Prev on level 1 and Next on level 25 leave the level unchanged; Prev from 25 saves 24 as
        // CurrentLevel and loads its target.
        Play("click Prev");
        Assert.Equal("1", Game.LevelText.text);
        StartGame(25);
        Play("click Next");
        Assert.Equal("25", Game.LevelText.text);
        Play("click Prev");
        Assert.Equal(("24", 24), (Game.LevelText.text, PlayerAccountDB.CurrentLevel));
        Assert.Equal("5,4,3,2,1,1", Colours(Game.ExpAllImageLst));
    }

    [Fact]
    public void SelectGoesToTheLevelSelect()
    {
        StartGame(1);
        Play("click Select");
        Assert.Equal("Level_SelectLevel", Engine.activeScene);
    }

    [Fact]
    public void TheGuideLeadsTheFirstPlayAndEndsForGoodOnceWon()
    {
        StartGame(1, firstPlay: true);
        Assert.Equal("zhiying0", Game.m_ZhiYinAnimator.state);
        Play("click Color4", "wait 1");
        Assert.Equal("zhiying1", Game.m_ZhiYinAnimator.state);
        Play("click Hat", "wait 1", "click Color2", "wait 1", "click Player");
        Assert.Equal("zhiying3", Game.m_ZhiYinAnimator.state);
        Assert.Equal(new[] { "DiJi", "TongGuan" }, Sounds.TakeLast(2));
        // In this guided win the result panel is still hidden 3 s after the winning click and
        // appears by 4 s; WinLevel2's 3 s wait is enough for a normal win.
        Play("wait 3");
        Assert.Empty(OnScreen("ResultPanel"));
        Play("wait 1");
        Assert.Equal(3, StarsShown);
        Assert.Equal(1, PlayerAccountDB.FirstEnterGame);

        // The second start keeps PlayerPrefs, where the win saved FirstEnterGame as 1, so the
        // guide animator is never played and its state stays null.
        Engine.Reset();
        Program.Begin();
        Assert.Null(Game.m_ZhiYinAnimator.state);
    }

    [Fact]
    public void ThePausePanelContinuesRestartsTheLevelAndGoesToLevelSelect()
    {
        StartGame(2);
        Play("click Color2", "wait 1", "click Pause", "click Continue");
        Assert.Equal("StopPanel", GameObject.Find("PausePanel").GetComponent<Animator>().state);
        Play("click Restart");
        Assert.Equal(("0", "3,3,3,3,3,3"), (Game.MoveCountText.text, Colours(Game.AllImageLst)));
        Assert.NotNull(GameObject.Find("QieChang(Clone)"));
        Play("click SelectLevel");
        Assert.Equal("Level_SelectLevel", Engine.activeScene);
    }

    [Fact]
    public void TwoEscapesWithinASecondQuitAndOneDoesNot()
    {
        StartGame(1);
        // Escapes at 0 s and 1.1 s are 1.1 s apart and do not quit; the third, at 1.6 s, is 0.5 s
        // after the second and quits.
        Play("key escape", "wait 1.1", "key escape");
        Assert.False(Engine.quit);
        Play("wait 0.5", "key escape");
        Assert.True(Engine.quit);
    }

    [Theory]
    [InlineData(0, "guide_en_1", "ice_en_1")]
    [InlineData(1, "guide_ch_1", "ice_ch_1")]
    public void PicturesFollowTheSavedLanguage(int language, string guide, string mode)
    {
        PlayerAccountDB.SetSettingLaunguage(language);
        StartGame(1);
        Assert.Equal(guide, GameObject.Find("GuideStep1").GetComponent<Image>().sprite.name);
        Play("scene Level_Mode");
        Assert.Equal(mode, GameObject.Find("IceImage1").GetComponent<Image>().sprite.name);
    }

    [Fact]
    public void CanvasSetOrderSetsTheSortingOrders()
    {
        StartGame(1);
        Play("click Pause", "click Restart");
        // Every renderer under the QieChang clone has sorting order 20; the result panel's Canvas
        // has override sorting with order 10 after the panel is shown and the engine steps once.
        Assert.All(GameObject.Find("QieChang(Clone)").GetComponentsInChildren<Renderer>(), r => Assert.Equal(20, r.sortingOrder));
        UI_GameOver.Insternce.m_OverPanel.SetActive(true);
        Engine.Step();
        Canvas canvas = GameObject.Find("ResultPanel").GetComponent<Canvas>();
        Assert.Equal((true, 10), (canvas.overrideSorting, canvas.sortingOrder));
    }

    [Fact]
    public void TheGameRunsAtThirtyFrames()
    {
        StartGame(1);
        Assert.Equal(30, Application.targetFrameRate);
    }

    [Fact]
    public void SoundsPlayOnlyWhileTheSoundSettingIsOn()
    {
        StartGame(2);
        Play("click Color1");
        Assert.Equal(new[] { "Color" }, Sounds);
        PlayerAccountDB.SetSettingSound(0);
        Play("click Color2", "click LeftGlasses", "click Player");
        Assert.Equal(new[] { "Color" }, Sounds);
    }

    [Fact]
    public void TheModeScreenShowsProgressAndLeadsOn()
    {
        PlayerAccountDB.SetCurrentMaxLevel(4);
        PlayerPrefs.SetInt("StarCount", 9);
        StartGame(1);
        Play("scene Level_Mode");
        // Progress shows the max level over 25 and the saved stars over 75, which is 25 levels at
        // 3 stars each.
        Assert.Equal("4 / 25", GameObject.Find("LevelText").GetComponent<Text>().text);
        Assert.Equal("9 / 75", GameObject.Find("StarText").GetComponent<Text>().text);
        // Return changes the scene after a delay: the scene is still Level_Mode at 0.1 s and is
        // Level_01 by 0.3 s.
        Play("click Return", "wait 0.1");
        Assert.Equal("Level_Mode", Engine.activeScene);
        Play("wait 0.2");
        Assert.Equal("Level_01", Engine.activeScene);
        Play("scene Level_Mode", "click IceMode");
        Assert.Equal("Level_SelectLevel", Engine.activeScene);
    }

    /// <summary>
    /// Single throws unless exactly one of the button's spines is active, so this also checks that
    /// only one shows.
    /// </summary>
    static string Spine(string button) => GameObject.Find(button).GetComponent<UI_SelectSpine>().SpineList.Single(s => s.activeSelf).name;

    [Fact]
    public void LockedLevelButtonsAnimateOnPressAndRelease()
    {
        PlayerAccountDB.SetCurrentMaxLevel(3);
        StartGame(1);
        // With max level 3, open level 3 keeps spine_picture through press and release; locked
        // level 4 shows spine_down while held and spine_up after release.
        Play("scene Level_SelectLevel", "down Level3", "up Level3", "down Level4");
        Assert.Equal(("spine_picture", "spine_down"), (Spine("Level3"), Spine("Level4")));
        Play("up Level4");
        Assert.Equal("spine_up", Spine("Level4"));
    }

    [Fact]
    public void ADragThatBeginsOnALevelButtonScrollsThePages()
    {
        StartGame(1);
        // A -300 drag from Level2 turns to page 1 with the content at x -1080; a -50 drag keeps
        // the page, and +300 from page 2 returns to page 1 at that x.
        Play("scene Level_SelectLevel", "drag Level2 -300");
        var panel = GameObject.Find("Panel").GetComponent<Panel_SelectLevel>();
        Assert.Equal((1, -1080f), (panel.CurrentPage, panel.m_Content.localPosition.x));
        Play("drag Panel -50");
        Assert.Equal(1, panel.CurrentPage);
        Play("drag Level10 -300", "drag Panel -300");
        Assert.Equal(2, panel.CurrentPage);
        Play("drag Level19 300");
        Assert.Equal((1, -1080f), (panel.CurrentPage, panel.m_Content.localPosition.x));
    }

    [Theory]
    [InlineData(1080, 1920, 60f, 0, 50f, -250)]
    [InlineData(1536, 2048, 110f, -40, 90f, -310)]
    public void LevelSelectSpacingFollowsTheScreenRatio(int width, int height, float gridSpacing, int gridLeft, float rowSpacing, int rowLeft)
    {
        StartGame(1);
        // The screen size is set before the scene loads; 1080 x 1920 (ratio 0.5625) and 1536 x
        // 2048 (0.75) give the two rows of spacing and left padding in the data.
        Play($"screen {width} {height}", "scene Level_SelectLevel");
        var grid = GameObject.Find("Page3").GetComponent<GridLayoutGroup>();
        var row = GameObject.Find("Pages").GetComponent<HorizontalLayoutGroup>();
        Assert.Equal((gridSpacing, gridLeft), (grid.spacing.x, grid.padding.left));
        Assert.Equal((rowSpacing, rowLeft), (row.spacing, row.padding.left));
    }
}
