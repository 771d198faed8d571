// Stands in for the Unity engine's value types and static services: vectors, math, random, log, prefs, application.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace UnityEngine {
    public struct Vector2 {
        public float x, y;

        public Vector2(float x, float y) {
            this.x = x;
            this.y = y;
        }

        public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }
        public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
        public override string ToString() { return string.Format(CultureInfo.InvariantCulture, "({0:F2}, {1:F2})", x, y); }
    }

    public struct Vector3 {
        public float x, y, z;

        public Vector3(float x, float y, float z) {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public float magnitude { get { return (float)Math.Sqrt(x * x + y * y + z * z); } }

        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
        public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }

        public static Vector3 Lerp(Vector3 a, Vector3 b, float t) {
            return a + (b - a) * Mathf.Clamp01(t);
        }

        public override string ToString() { return string.Format(CultureInfo.InvariantCulture, "({0:F2}, {1:F2}, {2:F2})", x, y, z); }
    }

    public static class Mathf {
        public static float Clamp(float value, float min, float max) { return value < min ? min : value > max ? max : value; }
        public static float Clamp01(float value) { return Clamp(value, 0, 1); }
        public static float Abs(float f) { return Math.Abs(f); }
    }

    public static class Random {
        private static readonly System.Random random = new System.Random();

        /// <summary>max excluded.</summary>
        public static int Range(int min, int max) { return random.Next(min, max); }
        /// <summary>
        /// Here max is never returned; Unity's float Range includes max.
        /// </summary>
        public static float Range(float min, float max) { return min + (float)random.NextDouble() * (max - min); }
    }

    public static class Debug {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogError(object message) { Console.Error.WriteLine(message); }
    }

    public class HideInInspector : Attribute {
    }

    /// <summary>The phone's storage, kept in memory.</summary>
    public static class PlayerPrefs {
        private static readonly Dictionary<string, object> prefs = new Dictionary<string, object>();

        public static bool HasKey(string key) { return prefs.ContainsKey(key); }
        public static int GetInt(string key, int defaultValue = 0) { object v; return prefs.TryGetValue(key, out v) && v is int ? (int)v : defaultValue; }
        public static void SetInt(string key, int value) { prefs[key] = value; }
        public static string GetString(string key, string defaultValue = "") { object v; return prefs.TryGetValue(key, out v) && v is string ? (string)v : defaultValue; }
        public static void SetString(string key, string value) { prefs[key] = value; }
        public static void DeleteAll() { prefs.Clear(); }
    }

    public enum SystemLanguage {
        Arabic, ChineseSimplified, ChineseTraditional, English, French, German, Japanese, Korean, Portuguese, Russian, Spanish, Turkish, Vietnamese, Unknown
    }

    public static class Application {
        private static readonly Dictionary<string, SystemLanguage> languages = new Dictionary<string, SystemLanguage> {
            { "ar", SystemLanguage.Arabic }, { "zh", SystemLanguage.ChineseSimplified }, { "zh-Hant", SystemLanguage.ChineseTraditional },
            { "zh-TW", SystemLanguage.ChineseTraditional }, { "zh-HK", SystemLanguage.ChineseTraditional }, { "en", SystemLanguage.English },
            { "fr", SystemLanguage.French }, { "de", SystemLanguage.German }, { "ja", SystemLanguage.Japanese }, { "ko", SystemLanguage.Korean },
            { "pt", SystemLanguage.Portuguese }, { "ru", SystemLanguage.Russian }, { "es", SystemLanguage.Spanish },
            { "tr", SystemLanguage.Turkish }, { "vi", SystemLanguage.Vietnamese },
        };

        /// <summary>The machine's UI language, by its culture name: ko gives Korean.</summary>
        public static SystemLanguage systemLanguage {
            get {
                string culture = CultureInfo.CurrentUICulture.Name;
                SystemLanguage language;
                if (languages.TryGetValue(culture, out language) || languages.TryGetValue(culture.Split('-')[0], out language)) {
                    return language;
                }
                return SystemLanguage.Unknown;
            }
        }

        /// <summary>
        /// Always false here; in Unity it is true while the splash screen shows.
        /// </summary>
        public static bool isShowingSplashScreen { get { return false; } }
    }

    public struct Keyframe {
        public float time, value;

        public Keyframe(float time, float value) {
            this.time = time;
            this.value = value;
        }
    }

    public class AnimationCurve {
        public Keyframe[] keys;

        public AnimationCurve(params Keyframe[] keys) {
            this.keys = keys;
        }

        public static AnimationCurve Linear(float timeStart, float valueStart, float timeEnd, float valueEnd) {
            return new AnimationCurve(new Keyframe(timeStart, valueStart), new Keyframe(timeEnd, valueEnd));
        }

        /// <summary>Linear between keys, clamped at the ends.</summary>
        public float Evaluate(float time) {
            // Unity interpolates by key tangents. This matches Unity only for curves with linear
            // tangents, such as those from Linear.
            if (time <= keys[0].time) return keys[0].value;
            for (int i = 1; i < keys.Length; i++) {
                if (time <= keys[i].time) {
                    Keyframe a = keys[i - 1], b = keys[i];
                    return a.value + (b.value - a.value) * (time - a.time) / (b.time - a.time);
                }
            }
            return keys[keys.Length - 1].value;
        }
    }
}
