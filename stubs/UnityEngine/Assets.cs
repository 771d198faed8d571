// Stands in for the Unity engine's assets and built-in components; no rendering, physics or sound happens here.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine {
    public class Sprite : Object {
    }

    public class TextAsset : Object {
        public string text;
    }

    public class AudioClip : Object {
    }

    public class Material : Object {
        public Vector2 mainTextureOffset;

        public Material() {
        }

        public Material(Material source) {
            name = source.name;
            mainTextureOffset = source.mainTextureOffset;
        }
    }

    public static class Resources {
        /// <summary>Reads Resources/&lt;path&gt; beside the built files: .png as a Sprite, .csv or .txt as a TextAsset; missing gives null.</summary>
        public static Object Load(string path, Type systemTypeInstance) {
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path);
            string name = Path.GetFileName(path);
            if (systemTypeInstance == typeof(Sprite) && File.Exists(file + ".png")) {
                return new Sprite { name = name };
            }
            if (systemTypeInstance == typeof(TextAsset)) {
                foreach (string ext in new[] { ".csv", ".txt" }) {
                    if (File.Exists(file + ext)) return new TextAsset { name = name, text = File.ReadAllText(file + ext) };
                }
            }
            return null;
        }
    }

    public class MeshRenderer : Component {
        public Material sharedMaterial;
        private bool instanced;

        /// <summary>The first read makes this renderer's own copy of the shared material; setting it shares the given one again.</summary>
        public Material material {
            get {
                if (!instanced) {
                    sharedMaterial = new Material(sharedMaterial);
                    instanced = true;
                }
                return sharedMaterial;
            }
            set {
                sharedMaterial = value;
                instanced = false;
            }
        }
    }

    public class SpriteRenderer : Component {
        public Sprite sprite;
    }

    public class BoxCollider : Component {
        public bool enabled = true;
    }

    public class ParticleSystem : Behaviour {
        public float duration = 1;
        public float time;
        public bool isPlaying = true;

        public bool IsAlive() {
            return time < duration;
        }

        /// <summary>Advances the system by t, then leaves it paused, as the engine does.</summary>
        public void Simulate(float t, bool withChildren, bool restart) {
            if (restart) time = 0;
            time += t;
            isPlaying = false;
        }

        private void Update() {
            if (isPlaying) time += Time.deltaTime;
        }
    }

    public struct AnimatorStateInfo {
    }

    public class StateMachineBehaviour : Object {
        public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
        }

        public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
        }
    }

    public class Animator : Behaviour {
        /// <summary>The state machine's states and their behaviours: scene data.</summary>
        public Dictionary<string, StateMachineBehaviour[]> states = new Dictionary<string, StateMachineBehaviour[]>();
        private string current;

        public void Play(string stateName) {
            StateMachineBehaviour[] behaviours;
            if (current != null && states.TryGetValue(current, out behaviours)) {
                foreach (StateMachineBehaviour b in behaviours) b.OnStateExit(this, new AnimatorStateInfo(), 0);
            }
            current = stateName;
            if (states.TryGetValue(current, out behaviours)) {
                foreach (StateMachineBehaviour b in behaviours) b.OnStateEnter(this, new AnimatorStateInfo(), 0);
            }
        }
    }

    /// <summary>The phone's speaker: it only keeps what it was told.</summary>
    public class AudioSource : Behaviour {
        public AudioClip clip;
        public float pitch = 1;
        public bool loop;
        public bool isPlaying;

        public void Play() {
            isPlaying = true;
        }

        public void PlayOneShot(AudioClip clip) {
            isPlaying = true;
        }
    }
}
