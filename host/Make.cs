// What the scene builders share: objects, UI pieces and blank assets made in code, as a Unity
// scene and its assets would hold them.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public static class Make
{
    static readonly Dictionary<string, Sprite> sprites = new Dictionary<string, Sprite>();
    static readonly Dictionary<string, AudioClip> clips = new Dictionary<string, AudioClip>();

    public static GameObject Obj(string name, GameObject parent = null, bool active = true, string tag = null)
    {
        var go = new GameObject(name);
        if (parent != null) go.transform.SetParent(parent.transform, false);
        if (tag != null) go.tag = tag;
        if (!active) go.SetActive(false);
        return go;
    }

    public static T Add<T>(string name, GameObject parent = null, bool active = true) where T : Component
    {
        return Obj(name, parent, active).AddComponent<T>();
    }

    public static Text Text(string name, GameObject parent, string text = "", bool active = true)
    {
        var t = Add<Text>(name, parent, active);
        t.text = text;
        return t;
    }

    public static Image Image(string name, GameObject parent, string sprite = null, bool active = true)
    {
        var image = Add<Image>(name, parent, active);
        image.sprite = sprite == null ? null : Sprite(sprite);
        return image;
    }

    public static Button Button(string name, GameObject parent, UnityAction onClick = null, string sprite = null, bool active = true)
    {
        var image = Image(name, parent, sprite, active);
        var button = image.gameObject.AddComponent<Button>();
        if (onClick != null) button.onClick.AddListener(onClick);
        return button;
    }

    public static Sprite Sprite(string name)
    {
        if (!sprites.TryGetValue(name, out Sprite s)) sprites[name] = s = new Sprite(name);
        return s;
    }

    public static Sprite[] Sprites(params string[] names) { return Array.ConvertAll(names, Sprite); }

    public static AudioClip Clip(string name)
    {
        if (!clips.TryGetValue(name, out AudioClip c)) clips[name] = c = new AudioClip(name);
        return c;
    }

    // An audio source that waits to be played, with a blank clip of that name.
    public static AudioSource Sound(string name, GameObject parent)
    {
        var source = Add<AudioSource>(name, parent);
        source.clip = Clip(name);
        source.playOnAwake = false;
        return source;
    }

    // A button sound: such an audio source with the game's PlaySound on it.
    public static PlaySound ButtonSound(string name, GameObject parent)
    {
        var sound = Sound(name, parent).gameObject.AddComponent<PlaySound>();
        sound.clipToPlay = Clip(name);
        return sound;
    }

    // A text file of src/Resources (copied beside the host), as a TextAsset.
    public static TextAsset TextFile(string name)
    {
        string path = Path.Combine(AppContext.BaseDirectory, "Resources", name + ".txt");
        return new TextAsset(File.ReadAllText(path)) { name = name };
    }

    // A text file in each language, in the order CurrentLanguage indexes them (English, Spanish,
    // Japanese, Portuguese), as many as the game's array takes.
    public static TextAsset[] TextFiles(string name, int languages = 4)
    {
        string[] suffixes = { "_en", "_es", "_ja", "_pt" };
        var files = new TextAsset[languages];
        for (int i = 0; i < languages; i++) files[i] = TextFile(name + suffixes[i]);
        return files;
    }

    // A text in the four languages, shown in the saved one.
    public static ApplicateChangeLanguage Localized(GameObject parent, string name, params string[] texts)
    {
        var text = Text(name, parent, texts[0]);
        var localized = text.gameObject.AddComponent<ApplicateChangeLanguage>();
        localized.textToChange = text;
        localized.allTexts = texts;
        return localized;
    }

    public static LoadingControl Loader(string name, GameObject parent, string scene)
    {
        var loader = Add<LoadingControl>(name, parent);
        loader.sceneToLoad = scene;
        loader.loadingCanvas = Obj("LoadingCanvas", loader.gameObject, false);
        Text("LoadingText", loader.loadingCanvas, "Loading...");
        return loader;
    }
}
