// Stand-in for the Unity engine (Time, Application, PlayerPrefs, Input, Random, Debug, GUI, Screen).
// It renders nothing and plays no sound.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace UnityEngine;

public static class Time
{
    internal static double now;
    public static float deltaTime { get; internal set; } = 1f / 60f;
    public static float time => (float)now;
    public static float timeScale { get; set; } = 1f;
}

public class AsyncOperation : YieldInstruction
{
    internal int level, frames;
    internal AsyncOperation(int level) { this.level = level; }
    public float progress { get; internal set; }
    public bool isDone { get; internal set; }
}

// Scene switches happen at the end of the frame.
public static class Application
{
    public static string loadedLevelName => Host.levelName;
    public static int loadedLevel => Host.level;
    public static void LoadLevel(string name) { int i = Host.SceneIndex(name); if (i >= 0) Host.pending = i; }
    public static void LoadLevel(int index)
    {
        if (index >= 0 && index < Host.sceneNames.Count) Host.pending = index;
        else Console.Out.WriteLine("Level '" + index + "' couldn't be loaded because it has not been added to the build settings.");
    }
    public static AsyncOperation LoadLevelAsync(string levelName)
    {
        int i = Host.SceneIndex(levelName);
        return i < 0 ? null : Host.loading = new AsyncOperation(i);
    }
    /// <summary>
    /// This only prints the address, where Unity opens it.
    /// </summary>
    public static void OpenURL(string url) => Console.Out.WriteLine("OpenURL: " + url);
    /// <summary>
    /// This prints and sets Host.Quit instead of closing the application as Unity does.
    /// </summary>
    public static void Quit() { Console.Out.WriteLine("Application.Quit"); Host.Quit = true; }
}

// In memory for the run, with Unity's defaults (0, "").
public static class PlayerPrefs
{
    static readonly SortedDictionary<string, object> prefs = new SortedDictionary<string, object>(StringComparer.Ordinal);
    // Stand-in only: the saved keys and values (int or string), sorted by key.
    public static IReadOnlyDictionary<string, object> All { get; } = new ReadOnlyDictionary<string, object>(prefs);
    public static int GetInt(string key) => GetInt(key, 0);
    public static int GetInt(string key, int defaultValue) => prefs.TryGetValue(key, out var v) && v is int i ? i : defaultValue;
    public static void SetInt(string key, int value) => prefs[key] = value;
    public static string GetString(string key) => GetString(key, "");
    public static string GetString(string key, string defaultValue) => prefs.TryGetValue(key, out var v) && v is string s ? s : defaultValue;
    public static void SetString(string key, string value) => prefs[key] = value;
    public static void DeleteAll() => prefs.Clear();
}

public enum KeyCode
{
    None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
    A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
    UpArrow = 273, DownArrow, RightArrow, LeftArrow
}

// The key and button state that the host sets.
public static class Input
{
    static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
    static readonly HashSet<int> buttons = new HashSet<int>();
    // Keys that went down since the last frame ended.
    static readonly HashSet<KeyCode> pressed = new HashSet<KeyCode>();
    public static bool GetKey(KeyCode key) => keys.Contains(key);
    public static bool GetKeyDown(KeyCode key) => pressed.Contains(key);
    public static bool GetMouseButton(int button) => buttons.Contains(button);
    public static void SetKey(KeyCode key, bool down) { if (!down) keys.Remove(key); else if (keys.Add(key)) pressed.Add(key); }
    public static void SetMouseButton(int button, bool down) { if (down) buttons.Add(button); else buttons.Remove(button); }
    internal static void EndFrame() => pressed.Clear();
    internal static void Clear() { keys.Clear(); buttons.Clear(); pressed.Clear(); }
}

public static class Random
{
    static System.Random rng = new System.Random();
    public static void InitState(int seed) => rng = new System.Random(seed);
    // The top is left out.
    public static int Range(int min, int max) => max <= min ? min : rng.Next(min, max);
    // The top is taken in.
    public static float Range(float min, float max) => min + (float)(rng.Next() / (double)(int.MaxValue - 1)) * (max - min);
}

public static class Debug
{
    public static void Log(object message) => Console.Out.WriteLine(message == null ? "Null" : message.ToString());
}

public static class GUI
{
    public static Color backgroundColor { get; set; } = Color.white;
    // Draws nothing: records the box in Host.Boxes.
    public static void Box(Rect position, Texture image) => Host.Boxes.Add(position);
}

public class GUIStyle { }
public class Texture : Object { }
/// <summary>
/// The width and height are ignored here; Unity's constructor makes a texture of that size.
/// </summary>
public class Texture2D : Texture { public Texture2D(int width, int height) { } }

public static class Screen
{
    /// <summary>
    /// The size is fixed at 1280 by 720 here, where Unity reports the real screen or window size.
    /// </summary>
    public static int width => 1280;
    public static int height => 720;
}
