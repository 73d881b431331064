// Stand-ins for Unity's Time, Input, PlayerPrefs, Debug, Application and yield instructions.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public static float timeScale = 1f;
        public static float time { get; private set; }
        public static float realtimeSinceStartup { get; private set; }
        /// <summary>
        /// Each frame lasts a fixed FrameStep (0.02 seconds, times timeScale) in this stub, unlike
        /// Unity, where deltaTime is the measured length of the last frame.
        /// </summary>
        public static float deltaTime { get { return Engine.FrameStep * timeScale; } }
        public static float unscaledDeltaTime { get { return Engine.FrameStep; } }
        internal static void Advance(float step) { time += step * timeScale; realtimeSinceStartup += step; }
        internal static void Reset() { time = 0; realtimeSinceStartup = 0; timeScale = 1; }
    }

    // The pointer as the host sets it: button 0 (also "Fire1"), its position, and the frame it
    // went down or up.
    public static class Input
    {
        static bool held, down, up;
        public static Vector3 mousePosition;
        /// <summary>
        /// Only button 0 can ever read as pressed in this stub, unlike Unity, which also reports
        /// the right and middle mouse buttons.
        /// </summary>
        public static bool GetMouseButton(int button) { return button == 0 && held; }
        public static bool GetMouseButtonDown(int button) { return button == 0 && down; }
        public static bool GetMouseButtonUp(int button) { return button == 0 && up; }
        public static bool GetButtonDown(string name) { return name == "Fire1" && down; }
        public static void Press() { held = true; down = true; }
        public static void Release() { held = false; up = true; }
        internal static void EndFrame() { down = false; up = false; }
        internal static void Reset() { held = down = up = false; mousePosition = new Vector3(); }
    }

    // Saved values in memory; loaded from and saved to the file that File names (none in tests).
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();
        static string file;

        public static string File
        {
            get { return file; }
            set
            {
                file = value;
                values.Clear();
                if (file == null || !System.IO.File.Exists(file)) return;
                foreach (string line in System.IO.File.ReadAllLines(file))
                {
                    string[] p = line.Split('\t');
                    if (p.Length < 3) continue;
                    string v = Unescape(string.Join("\t", p.Skip(2)));
                    values[p[1]] = p[0] == "i" ? int.Parse(v) : p[0] == "f" ? float.Parse(v, CultureInfo.InvariantCulture) : (object)v;
                }
            }
        }

        public static void SetInt(string key, int value) { values[key] = value; }
        public static int GetInt(string key) { return GetInt(key, 0); }
        public static int GetInt(string key, int defaultValue) { return values.TryGetValue(key, out object v) && v is int i ? i : defaultValue; }
        public static void SetFloat(string key, float value) { values[key] = value; }
        public static float GetFloat(string key) { return GetFloat(key, 0f); }
        public static float GetFloat(string key, float defaultValue) { return values.TryGetValue(key, out object v) && v is float f ? f : defaultValue; }
        public static void SetString(string key, string value) { values[key] = value; }
        public static string GetString(string key) { return GetString(key, ""); }
        public static string GetString(string key, string defaultValue) { return values.TryGetValue(key, out object v) && v is string s ? s : defaultValue; }
        public static void DeleteAll() { values.Clear(); }

        public static void Save()
        {
            if (file == null) return;
            System.IO.File.WriteAllLines(file, values.OrderBy(kv => kv.Key, StringComparer.Ordinal).Select(kv =>
                (kv.Value is int ? "i" : kv.Value is float ? "f" : "s") + "\t" + kv.Key + "\t" +
                Escape(Convert.ToString(kv.Value, CultureInfo.InvariantCulture))));
        }

        static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\n", "\\n"); }
        static string Unescape(string s) { return s.Replace("\\n", "\n").Replace("\\\\", "\\"); }
    }

    public static class Debug
    {
        public static bool Quiet;
        public static void Log(object message) { if (!Quiet) Engine.Log("[log] " + message); }
    }

    public enum RuntimePlatform { OSXPlayer = 0, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13 }

    public static class Application
    {
        /// <summary>
        /// The platform is always LinuxPlayer in this stub, whatever machine runs it, unlike Unity,
        /// which reports the platform it actually runs on.
        /// </summary>
        public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }
    }

    public class YieldInstruction { }
    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
    public abstract class CustomYieldInstruction { public abstract bool keepWaiting { get; } }
    public class WaitForSecondsRealtime : CustomYieldInstruction
    {
        readonly float until;
        public WaitForSecondsRealtime(float time) { until = Time.realtimeSinceStartup + time; }
        public override bool keepWaiting { get { return Time.realtimeSinceStartup < until - 1e-5f; } }
    }
    public class AsyncOperation : YieldInstruction { public bool isDone { get; internal set; } }
}
