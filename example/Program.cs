// The start: plays the engine's part. It registers the scenes, loads the loading scene, runs the
// frames and reads typed commands from standard input, one a line (README), and saves PlayerPrefs
// at the end of input or when the game quits.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    public static void Main()
    {
        Begin();
        string line;
        while (!Engine.quit && (line = Console.ReadLine()) != null)
        {
            try
            {
                Execute(line);
            }
            catch (Exception e)
            {
                Console.WriteLine("error: " + e.Message);
            }
        }
        PlayerPrefs.Save();
    }

    /// <summary>Registers the scenes, loads the loading scene and runs until the game scene has started.</summary>
    public static void Begin()
    {
        Scenes.Register();
        SceneManager.LoadScene("Loading");
        Engine.Run(0.1);
    }

    /// <summary>Carries out one typed command; all but wait, key, screen and show then run one
    /// frame, and one more when a scene was loaded in it, so that the new scene has started.</summary>
    public static void Execute(string line)
    {
        string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        switch (w.FirstOrDefault())
        {
            case null:
                return;
            case "click":
                Find<Button>(w[1]).onClick.Invoke();
                break;
            case "down":
                Find<UI_SelectSpine>(w[1]).Btn_OnDown();
                break;
            case "up":
                Find<UI_SelectSpine>(w[1]).Btn_OnUp();
                break;
            case "drag":
                Drag(Find<Transform>(w[1]), float.Parse(w[2], CultureInfo.InvariantCulture));
                break;
            case "key" when w[1] == "escape":
                Engine.Press(KeyCode.Escape);
                return;
            case "wait":
                Engine.Run(double.Parse(w[1], CultureInfo.InvariantCulture));
                return;
            case "scene":
                SceneManager.LoadScene(w[1]);
                break;
            case "screen":
                Screen.SetResolution(int.Parse(w[1]), int.Parse(w[2]), true);
                return;
            case "show":
                Show();
                return;
            default:
                Console.WriteLine("unknown command: " + line);
                return;
        }
        if (Engine.Step()) Engine.Step();
    }

    static T Find<T>(string name)
    {
        GameObject o = GameObject.Find(name) ?? throw new ArgumentException(name + " is not on screen");
        T component = o.GetComponent<T>();
        return component != null ? component : throw new ArgumentException(name + " has no " + typeof(T).Name);
    }

    // As the event system does, the drag goes to the first drag handler from the object up.
    static void Drag(Transform t, float dx)
    {
        while (t != null && t.GetComponent<IBeginDragHandler>() == null) t = t.parent;
        if (t == null) throw new ArgumentException("nothing there takes a drag");
        var data = new PointerEventData { delta = new Vector2(dx, 0) };
        t.GetComponent<IBeginDragHandler>().OnBeginDrag(data);
        t.GetComponent<IDragHandler>().OnDrag(data);
        t.GetComponent<IEndDragHandler>().OnEndDrag(data);
    }

    /// <summary>Prints what the screen shows: a line an object that shows something, the buttons,
    /// and the sounds played since the last show.</summary>
    static void Show()
    {
        Console.WriteLine($"-- {Engine.activeScene} at {Engine.time.ToString("0.0", CultureInfo.InvariantCulture)} s --");
        var buttons = new List<string>();
        foreach (GameObject root in Engine.Objects.Where(o => o.transform.parent == null).ToList())
        {
            Print(root.transform, buttons);
        }
        Console.WriteLine("buttons: " + string.Join(" ", buttons));
        var sounds = new List<string>();
        foreach (AudioSource source in Engine.Objects.Select(o => o.GetComponent<AudioSource>()).Where(s => s != null))
        {
            sounds.AddRange(source.played.Select(c => c.name));
            source.played.Clear();
        }
        Console.WriteLine("sounds: " + string.Join(" ", sounds));
    }

    static void Print(Transform t, List<string> buttons)
    {
        GameObject o = t.gameObject;
        if (!o.activeInHierarchy) return;
        if (o.GetComponent<Button>() != null) buttons.Add(o.name);
        var shown = new List<string>();
        if (o.name.Contains("Panel") || o.name == "Overlay") shown.Add("(on)");
        if (o.GetComponent<Text>() is Text text) shown.Add("\"" + text.text + "\"");
        if (o.GetComponent<Image>() is Image image) shown.Add(Describe(image));
        if (o.GetComponent<Animator>()?.state is string state) shown.Add("[" + state + "]");
        if (o.GetComponent<Canvas>() is Canvas canvas) shown.Add("order " + canvas.sortingOrder);
        if (o.GetComponent<Renderer>() is Renderer renderer) shown.Add("order " + renderer.sortingOrder);
        if (o.GetComponent<GridLayoutGroup>() is GridLayoutGroup grid) shown.Add($"spacing {grid.spacing.x},{grid.spacing.y} padding.left {grid.padding.left}");
        if (o.GetComponent<HorizontalLayoutGroup>() is HorizontalLayoutGroup line) shown.Add($"spacing {line.spacing} padding.left {line.padding.left} x {t.localPosition.x}");
        var children = Enumerable.Range(0, t.childCount).Select(t.GetChild).ToList();
        // A row of plain images (a figure, a level button's pictures) shows on its parent's line.
        bool row = children.Count > 1 && children.All(c => c.childCount == 0 && c.GetComponents<Component>().Length == 2 && c.GetComponent<Image>() != null);
        if (row) shown.AddRange(children.Where(c => c.gameObject.activeInHierarchy).Select(c => Describe(c.GetComponent<Image>())));
        if (shown.Count > 0) Console.WriteLine(o.name + ": " + string.Join(" ", shown));
        if (!row) children.ForEach(c => Print(c, buttons));
    }

    static string Describe(Image image)
    {
        if (image.sprite != null) return image.sprite.name;
        int i = Array.IndexOf(Scenes.Palette, image.color);
        return i >= 0 ? "color_" + (i + 1) : image.color.ToString();
    }
}
