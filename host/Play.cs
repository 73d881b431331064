// The player's input and the screen, as the host's commands and the tests use them.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class Play
{
    // Starts the game afresh at a scene (none: an empty world), every builder registered.
    public static void Start(string scene)
    {
        Engine.Reset();
        Scenes.Register();
        if (scene == null) return;
        Engine.LoadScene(scene);
        Engine.Frame();
    }

    // Runs one command line; false when the game ends.
    public static bool Command(string line)
    {
        string[] words = line.Split(new[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
        string rest = words.Length > 1 ? words[1].Trim() : "";
        switch (words[0])
        {
            case "show": Console.Write(Show()); break;
            case "click": Click(rest); break;
            case "tap": Tap(rest.Length == 0 ? null : rest); break;
            case "drag": { string[] p = rest.Split(' '); Drag(p[0], p[1]); break; }
            case "type": { string[] p = rest.Split(new[] { ' ' }, 2); Type(p[0], p.Length > 1 ? p[1] : ""); break; }
            case "wait": Wait(float.Parse(rest, CultureInfo.InvariantCulture)); break;
            case "quit": PlayerPrefs.Save(); return false;
            default: throw new ArgumentException("unknown command '" + words[0] + "'");
        }
        return true;
    }

    // Runs the game for that long, and one frame more when it loaded a scene, so that the new
    // scene has started.
    public static void Wait(float seconds)
    {
        int loads = Engine.Loads;
        Engine.Run(seconds);
        if (Engine.Loads != loads) Engine.Frame();
    }

    // The active object with that name, or that parent/child path's end; NAME#n is the n-th
    // child of that name under the first one's parent, as the screen numbers them.
    public static GameObject Find(string name)
    {
        int hash = name.LastIndexOf('#'), nth;
        if (hash < 0 || !int.TryParse(name.Substring(hash + 1), out nth)) { hash = name.Length; nth = 1; }
        string[] path = name.Substring(0, hash).Split('/');
        var found = Engine.Roots().SelectMany(r => r.GetComponentsInChildren<Transform>()).Select(t => t.gameObject)
            .Where(o => Matches(o.transform, path)).ToList();
        if (nth > 1 && found.Count > 0)
        {
            Transform parent = found[0].transform.parent;
            found = found.Where(o => o.transform.parent == parent).Skip(nth - 1).Take(1).ToList();
        }
        if (found.Count == 0) throw new ArgumentException("no active object '" + name + "'");
        return found.FirstOrDefault(o => o.GetComponent<Button>() != null) ?? found[0];
    }

    static bool Matches(Transform t, string[] path)
    {
        for (int i = path.Length - 1; i >= 0; i--, t = t.parent)
            if (t == null || t.name != path[i]) return false;
        return true;
    }

    public static void Click(string name)
    {
        var button = Find(name).GetComponent<Button>();
        if (button == null) throw new ArgumentException("'" + name + "' has no button");
        // A press lands on a graphic: a button whose graphics are all hidden takes none, as in Unity.
        var graphics = button.GetComponentsInChildren<Graphic>();
        if (button.interactable && button.enabled && (graphics.Length == 0 || graphics.Any(g => g.enabled))) button.onClick.Invoke();
        Step();
    }

    // A touch: pressed for one frame over the world object named (a sphere) or over nothing.
    public static void Tap(string name)
    {
        Engine.Hovered = name == null ? null : Find(name);
        Input.Press();
        Engine.Frame();
        Input.Release();
        Step();
        Engine.Hovered = null;
    }

    public static void Drag(string name, string target)
    {
        GameObject from = Find(name), to = Find(target);
        Input.mousePosition = from.transform.position;
        Input.Press();
        from.GetComponent<EventTrigger>()?.pointerDown.Invoke();
        Engine.Frame();
        Input.mousePosition = to.transform.position;
        if (to) to.GetComponent<EventTrigger>()?.pointerEnter.Invoke();
        Engine.Frame();
        Input.Release();
        if (from) from.GetComponent<EventTrigger>()?.pointerUp.Invoke();
        if (to) to.GetComponent<EventTrigger>()?.drop.Invoke();
        Step();
    }

    public static void Type(string name, string text)
    {
        var field = Find(name).GetComponent<InputField>();
        if (field == null) throw new ArgumentException("'" + name + "' has no input field");
        field.text = text;
        Engine.Frame();
    }

    // One frame, and one more when it loaded a scene.
    static void Step() { Wait(Engine.FrameStep); }

    // The screen: the scene's name, then each active object with a text, a sprite or a button,
    // indented by its depth; a world sprite with its position; a name its siblings repeat with
    // its number among them (NAME#2 ...).
    public static string Show()
    {
        var sb = new StringBuilder("== " + Engine.SceneName + " ==\n");
        Show(Engine.Roots().Where(r => r.activeInHierarchy).Select(r => r.transform), 0, sb);
        return sb.ToString();
    }

    static void Show(IEnumerable<Transform> siblings, int depth, StringBuilder sb)
    {
        var seen = new Dictionary<string, int>();
        foreach (Transform t in siblings) Show(t, seen[t.name] = seen.TryGetValue(t.name, out int n) ? n + 1 : 1, depth, sb);
    }

    static void Show(Transform t, int nth, int depth, StringBuilder sb)
    {
        var go = t.gameObject;
        var parts = new List<string>();
        var text = go.GetComponent<Text>();
        if (text != null && text.enabled) parts.Add("\"" + text.text.Replace("\n", "\\n") + "\"");
        var field = go.GetComponent<InputField>();
        if (field != null) parts.Add("[input \"" + field.text + "\"]");
        var image = go.GetComponent<Image>();
        if (image != null && image.enabled && image.sprite != null)
            parts.Add("[" + image.sprite.name + (image.fillAmount < 1 ? " " + image.fillAmount.ToString("0.00", CultureInfo.InvariantCulture) : "") + Tint(image.color) + "]");
        var sprite = go.GetComponent<SpriteRenderer>();
        if (sprite != null && sprite.enabled && sprite.sprite != null)
            parts.Add(string.Format(CultureInfo.InvariantCulture, "[{0}{1}] at {2:0.0;-0.0;0.0},{3:0.0;-0.0;0.0}", sprite.sprite.name, Tint(sprite.color), t.position.x, t.position.y));
        var button = go.GetComponent<Button>();
        if (button != null) parts.Add(button.interactable ? "(button)" : "(button, off)");
        if (parts.Count > 0) sb.Append(new string(' ', depth * 2)).Append(go.name).Append(nth > 1 ? "#" + nth : "").Append(' ').Append(string.Join(" ", parts)).Append('\n');
        Show(t.Cast<Transform>().Where(child => child.gameObject.activeSelf), depth + 1, sb);
    }

    static string Tint(Color c)
    {
        if (c.r >= 1 && c.g >= 1 && c.b >= 1 && c.a >= 1) return "";
        return c.a <= 0 ? " hidden" : string.Format(CultureInfo.InvariantCulture, " tint {0:0.##},{1:0.##},{2:0.##},{3:0.##}", c.r, c.g, c.b, c.a);
    }
}
