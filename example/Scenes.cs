// The game's scenes as the editor would save them: each builder makes a scene's objects, named,
// with their inspector values set. Art is blank placeholders named after what they show.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Builds the objects of each scene when the engine loads it. Register maps four scene names to
/// builder methods, and each builder uses Make, Add, Button, Box and Figure to create named
/// objects, fill in fields, attach click listeners and leave some panels inactive. The engine runs
/// a builder with Awake held back, so each behaviour wakes only after its whole scene exists and
/// its fields are set. Palette and Parts are shared with the printer: Palette's order names image
/// colours color_1 to color_5, and Parts fixes the order of the six images in every figure.
/// </summary>
public static class Scenes
{
    /// <summary>color_1 to color_5 of the game scene: red, yellow, white, blue, green.</summary>
    public static readonly Color[] Palette =
    {
        new Color(1f, 0f, 0f), new Color(1f, 1f, 0f), new Color(1f, 1f, 1f), new Color(0f, 0f, 1f), new Color(0f, 1f, 0f),
    };

    /// <summary>The figure's parts, the same in the three image lists.</summary>
    public static readonly string[] Parts = { "hair", "leftEye", "rightEye", "face", "body", "legs" };

    /// <summary>
    /// These names are the only ones SceneManager.LoadScene accepts, and any other name throws
    /// ArgumentException. If a name is registered twice, its last builder wins.
    /// </summary>
    public static void Register()
    {
        Engine.AddScene("Loading", Loading);
        Engine.AddScene("Level_01", Level01);
        Engine.AddScene("Level_SelectLevel", SelectLevel);
        Engine.AddScene("Level_Mode", Mode);
    }

    static void Loading()
    {
        // FPS is a root object of its own, because its parent is null; it is not a child of
        // LineGenerator.
        Make("LineGenerator").AddComponent<LineGenerator>().fpsText = Add<Text>("FPS", null);
        var voice = Make("Voice").AddComponent<VoiceContorller>();
        voice.m_AudioSource = voice.gameObject.AddComponent<AudioSource>();
        // Show lists played sounds by clip name, so these names are what appear on its sounds
        // line.
        voice.CanUseClip = new AudioClip { name = "CanUse" };
        voice.NotCanUseClip = new AudioClip { name = "NotCanUse" };
        voice.TongGuanClip = new AudioClip { name = "TongGuan" };
        voice.DiJiClip = new AudioClip { name = "DiJi" };
        voice.ColorClip = new AudioClip { name = "Color" };
    }

    static void Level01()
    {
        GameObject game = Make("Game");
        var cg = game.AddComponent<ControllerGame>();
        Transform t = game.transform;
        // Colour ids follow Palette's order, so id n is Palette[n - 1], the colour that Show
        // prints as color_n; for example, id 4 is blue.
        cg.color_1 = Palette[0];
        cg.color_2 = Palette[1];
        cg.color_3 = Palette[2];
        cg.color_4 = Palette[3];
        cg.color_5 = Palette[4];
        // These are indexes into Parts, and so into each figure list: 0 is hair, 1 leftEye, 2
        // rightEye and 3 face.
        cg.HatList = new List<int> { 0 };
        cg.LeftEyeList = new List<int> { 1 };
        cg.RightEyeList = new List<int> { 2 };
        cg.MapList = new List<int> { 3 };

        // Target, Figure and EndTarget are all built from Parts, so index i names the same part in
        // ExpAllImageLst, AllImageLst and OverExpAllImageLst.
        cg.ExpAllImageLst = Figure("Target", t);
        Transform player = Button("Player", t, cg.ClickPlayer).transform;
        cg.m_playerAnimator = player.gameObject.AddComponent<Animator>();
        cg.AllImageLst = Figure("Figure", player);
        string[] items = { "LeftGlasses", "RightGlasses", "Hat", "Mask" };
        // Slot i + 1 and the worn object for items[i] share index i in DaoJuShowTranList and
        // DaoJuShowList.
        for (int i = 0; i < 4; i++)
        {
            cg.DaoJuShowTranList.Add(Make("Slot" + (i + 1), player).transform);
            GameObject worn = Make(items[i] + "On", player);
            worn.AddComponent<Animator>();
            cg.DaoJuShowList.Add(worn);
        }

        GameObject colours = Make("Colors", t);
        cg.m_BoxAnimator = colours.AddComponent<Animator>();
        for (int i = 1; i <= 5; i++) Box("Color" + i, colours.transform, ElementEnum.Color, i);
        GameObject itemBoxes = Make("Items", t);
        // Item boxes get ids 1 to 4 and are named items[id - 1], so id 3 is Hat, which matches the
        // item ids of the level table. Colour boxes use ids 1 to 5 in the same way.
        for (int i = 1; i <= 4; i++) cg.ClickDaoJuList.Add(Box(items[i - 1], itemBoxes.transform, ElementEnum.DaoJu, i));

        cg.LevelText = Add<Text>("LevelText", t);
        cg.BestCountText = Add<Text>("BestCountText", t);
        cg.MoveCountText = Add<Text>("MoveCountText", t);
        Button("Bg", t, cg.ClickBg);
        Button("Prev", t, cg.ClickBca);
        Button("Next", t, cg.ClickFor);
        Button("Select", t, cg.ClickSelect);
        cg.OverPanelZheZhao = Make("Overlay", t);
        cg.m_BenTiObj = Make("BenTi", t);
        cg.m_MuBanObj = Make("MuBan", t);

        GameObject guide = Make("Guide", t);
        cg.m_ZhiYinAnimator = guide.AddComponent<Animator>();
        var first = guide.AddComponent<UI_FirstEnterGam>();
        // For each guide step, its image and its en and ch sprites sit at the same index in the
        // three lists.
        for (int i = 1; i <= 3; i++)
        {
            first.zhiyinImageList.Add(Add<Image>("GuideStep" + i, guide.transform));
            first.EnSpriteList.Add(Blank("guide_en_" + i));
            first.ChSpriteList.Add(Blank("guide_ch_" + i));
        }

        // The pause panel starts inactive, and while it is off the engine gives its behaviours no
        // Awake, Start or Update. The Pause button turns it on.
        GameObject pause = Make("PausePanel", t, false);
        pause.AddComponent<Animator>();
        var stop = pause.AddComponent<UI_Stop>();
        Button("Pause", t, () => pause.SetActive(true));
        Button("Continue", pause.transform, stop.Continue);
        Button("Restart", pause.transform, stop.ReStart);
        Button("SelectLevel", pause.transform, stop.ClickSelect);

        var over = Make("GameOver", t).AddComponent<UI_GameOver>();
        // GameOver itself is active, so UI_GameOver wakes when the scene loads and sets its static
        // instance, while the result panel stays hidden.
        GameObject result = over.m_OverPanel = Make("ResultPanel", over.transform, false);
        result.AddComponent<CanvasSetOrder>().order = 10;
        cg.OverExpAllImageLst = Figure("EndTarget", result.transform);
        // Stars are added from left to right, and Win_JieSuan turns on the first starCount of them
        // in this order.
        for (int i = 1; i <= 3; i++) over.StarList.Add(Add<Image>("Star" + i, result.transform, Blank("star")).gameObject);
        over.MoveCountText = Add<Text>("ResultMoves", result.transform);
        // ResultNext hides the panel itself before ClickFor; ResultRestart leaves that to
        // ReStartPlayAd, which hides the panel first.
        Button("ResultNext", result.transform, () => { result.SetActive(false); cg.ClickFor(); });
        Button("ResultRestart", result.transform, () => over.ReStartPlayAd(AdEnum.Restart));
        Button("ResultSelect", result.transform, cg.ClickSelect);

        Make("Quit", t).AddComponent<QuitGame>();

        // Prefabs is an inactive root, so nothing under it is activeInHierarchy: the engine skips
        // its behaviours and Show prints none of it.
        Transform prefabs = Make("Prefabs", null, false).transform;
        cg.m_QiePrefab = Add<Image>("QiePrefab", prefabs, Blank("transition")).gameObject;
        cg.QieChangObj = Make("QieChang", prefabs);
        var order = cg.QieChangObj.AddComponent<CanvasSetOrder>();
        order.isUI = false;
        order.order = 20;
        for (int i = 1; i <= 2; i++) Add<Renderer>("Effect" + i, cg.QieChangObj.transform);
    }

    static void SelectLevel()
    {
        var panel = Make("Panel").AddComponent<Panel_SelectLevel>();
        GameObject pages = Make("Pages", panel.transform);
        panel.m_Content = pages.transform;
        var row = pages.AddComponent<UI_ShiPei>();
        row.m_HorizontalLayoutGroup = pages.AddComponent<HorizontalLayoutGroup>();
        string[] spines = { "spine_picture", "spine_down", "spine_up", "spine_gone" };
        for (int p = 0; p < 3; p++)
        {
            GameObject page = Make("Page" + (p + 1), pages.transform);
            row.ClickIconList.Add(page.transform);
            var grid = page.AddComponent<UI_SelectGrid>();
            grid.m_GridLayoutGroup = page.AddComponent<GridLayoutGroup>();
            // Page p holds ids p*9+1 to p*9+9, capped at 25. Page 1 has levels 1 to 9, page 2 has
            // 10 to 18, and page 3 has only 19 to 25.
            for (int id = p * 9 + 1; id <= System.Math.Min(p * 9 + 9, 25); id++)
            {
                var button = Make("Level" + id, page.transform).AddComponent<UI_SelectSpine>();
                grid.ClickIconList.Add(button.transform);
                button.ButtonID = id;
                button.m_bo = panel;
                button.m_state = 1;
                // Each spine object has only a Transform and an Image, so Show prints the four of
                // them on the button's own line. SpineList[s] matches spines[s].
                for (int s = 0; s < 4; s++) button.SpineList.Add(Add<Image>(spines[s], button.transform, Blank(spines[s])).gameObject);
                button.ShowSpine(0);
            }
        }
    }

    static void Mode()
    {
        var mode = Make("Mode").AddComponent<UI_Mode>();
        mode.LevelText = Add<Text>("LevelText", mode.transform);
        mode.StarText = Add<Text>("StarText", mode.transform);
        for (int i = 1; i <= 2; i++)
        {
            mode.IceImageList.Add(Add<Image>("IceImage" + i, mode.transform));
            mode.EnList.Add(Blank("ice_en_" + i));
            mode.ChList.Add(Blank("ice_ch_" + i));
        }
        Button("IceMode", mode.transform, mode.ClickIceMode);
        Button("Return", mode.transform, mode.ClickReturn);
    }

    /// <summary>
    /// A null parent makes the object a root.
    /// </summary>
    static GameObject Make(string name, Transform parent = null, bool active = true)
    {
        var o = new GameObject(name);
        o.transform.SetParent(parent);
        o.SetActive(active);
        return o;
    }

    /// <summary>
    /// The sprite is applied only when T is Image. With no sprite, Show falls back to the image's
    /// colour.
    /// </summary>
    static T Add<T>(string name, Transform parent, Sprite sprite = null) where T : Component, new()
    {
        T component = Make(name, parent).AddComponent<T>();
        if (component is Image image) image.sprite = sprite;
        return component;
    }

    static Sprite Blank(string name) => new Sprite { name = name };

    static GameObject Button(string name, Transform parent, UnityAction onClick)
    {
        var button = Make(name, parent).AddComponent<Button>();
        button.onClick.AddListener(onClick);
        return button.gameObject;
    }

    static GameObject Box(string name, Transform parent, ElementEnum kind, int id)
    {
        var box = Make(name, parent).AddComponent<ColorBox>();
        box.ElementEnum = kind;
        box.colorId = id;
        box.gameObject.AddComponent<Button>().onClick.AddListener(box.ClickBtn);
        return box.gameObject;
    }

    /// <summary>
    /// Returns the six images in Parts order, each a child named after its part.
    /// </summary>
    static List<Image> Figure(string name, Transform parent)
    {
        Transform figure = Make(name, parent).transform;
        return Parts.Select(part => Add<Image>(part, figure)).ToList();
    }
}
