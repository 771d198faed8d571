// Stands in for the Unity engine's player loop: frames, time, coroutines and scene loading, driven by a host.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
    public static class Host {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly HashSet<GameObject> kept = new HashSet<GameObject>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        private static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        internal static AsyncOperation loading;
        internal static int frameCount;

        /// <summary>Raised by Reset, for stand-ins that keep state of their own.</summary>
        public static event Action reset;

        public static void AddScene(string name, Action build) {
            scenes[name] = build;
        }

        internal static bool HasScene(string name) {
            return scenes.ContainsKey(name);
        }

        internal static IEnumerable<Behaviour> Behaviours() {
            return objects.ToArray().SelectMany(go => go.components.ToArray()).OfType<Behaviour>();
        }

        /// <summary>One frame: Start of new behaviours, Update of the active ones, then the coroutines that are due.</summary>
        public static void Frame(float seconds = 1 / 60f) {
            frameCount++;
            Time.unscaledDeltaTime = seconds;
            Time.deltaTime = seconds * Time.timeScale;
            Time.time += Time.deltaTime;
            AsyncOperation op = loading;
            if (op != null) {
                op.progress = 1;
                op.isDone = true;
            }
            foreach (Behaviour b in Behaviours()) {
                if (!b.started && b.isActiveAndEnabled) {
                    b.started = true;
                    b.Call("Start");
                }
            }
            foreach (Behaviour b in Behaviours()) {
                if (b.started && b.isActiveAndEnabled) b.Call("Update");
            }
            foreach (Coroutine routine in coroutines.ToArray()) {
                if (coroutines.Contains(routine) && routine.Due) routine.Step();
            }
            if (op != null) {
                loading = null;
                foreach (GameObject go in objects.ToArray()) {
                    if (go.transform.parent == null && !kept.Contains(go)) Object.Destroy(go);
                }
                scenes[op.sceneName]();
            }
        }

        public static void Run(float seconds, float frame = 1 / 60f) {
            for (float t = 0; t < seconds; t += frame) {
                Frame(frame);
            }
        }

        /// <summary>Drops every object, scene and pref, for a fresh start.</summary>
        public static void Reset() {
            objects.Clear();
            kept.Clear();
            coroutines.Clear();
            scenes.Clear();
            loading = null;
            PlayerPrefs.DeleteAll();
            Time.timeScale = 1;
            Time.time = 0;
            if (reset != null) reset();
        }
    }

    internal class Coroutine {
        internal readonly MonoBehaviour owner;
        internal readonly string name;
        private readonly IEnumerator routine;
        private object waitFor;
        private int frame;

        internal Coroutine(MonoBehaviour owner, string name, IEnumerator routine) {
            this.owner = owner;
            this.name = name;
            this.routine = routine;
        }

        internal bool Due {
            get {
                YieldInstruction wait = waitFor as YieldInstruction;
                return Host.frameCount > frame && (wait == null || wait.done);
            }
        }

        internal void Step() {
            frame = Host.frameCount;
            if (routine.MoveNext()) {
                waitFor = routine.Current;
            } else {
                Host.coroutines.Remove(this);
            }
        }
    }

    public class YieldInstruction {
        internal virtual bool done { get { return true; } }
    }

    public class WaitForSeconds : YieldInstruction {
        private readonly float until;

        public WaitForSeconds(float seconds) {
            until = Time.time + seconds;
        }

        internal override bool done { get { return Time.time >= until - 0.0001f; } }
    }

    public static class Time {
        public static float deltaTime;
        public static float unscaledDeltaTime;
        public static float timeScale = 1;
        public static float time;
    }

    public class AsyncOperation : YieldInstruction {
        internal string sceneName;
        public float progress;
        public bool isDone;

        internal override bool done { get { return isDone; } }
    }
}

namespace UnityEngine.SceneManagement {
    public static class SceneManager {
        public static AsyncOperation LoadSceneAsync(string sceneName) {
            if (!Host.HasScene(sceneName)) {
                Debug.LogError("Scene '" + sceneName + "' couldn't be loaded because it has not been added to the build settings");
                return null;
            }
            Host.loading = new AsyncOperation { sceneName = sceneName };
            return Host.loading;
        }
    }
}

namespace UnityEngine.UI {
    internal class Namespace {
    }
}
