// Stand-in for the Unity engine (not Unity's code): colliders, renderers, bodies, camera, sound,
// the UI's Text and Image, and PlayerPrefs kept in a plain key=value file.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine {
    public class Collider : Behaviour { }

    public class BoxCollider : Collider {
        public Vector3 center;
        public Vector3 size = new Vector3(1, 1, 1);

        /// <summary>Axis-aligned boxes at position + center; rotation is ignored.</summary>
        internal bool Overlaps(BoxCollider o) {
            var d = transform.position + center - (o.transform.position + o.center);
            return Math.Abs(d.x) < (size.x + o.size.x) / 2 && Math.Abs(d.y) < (size.y + o.size.y) / 2 && Math.Abs(d.z) < (size.z + o.size.z) / 2;
        }
    }

    public class MeshRenderer : Behaviour { }

    /// <summary>The engine moves a body by its velocity each frame; there is no gravity.</summary>
    public class Rigidbody : Component {
        public Vector3 velocity;

        public void AddExplosionForce(float force, Vector3 position, float radius) {
            var away = transform.position - position;
            var direction = away.magnitude < 1e-3f ? Vector3.up : away.normalized;
            velocity += direction * force * Math.Max(0, 1 - away.magnitude / radius);
        }
    }

    public enum RenderingPath { Forward, DeferredLighting }

    public class Camera : Behaviour {
        public RenderingPath renderingPath;
    }

    public class AudioClip : Object {
        public AudioClip(string name) { this.name = name; }
    }

    public static class AudioListener {
        public static float volume = 1;
    }

    /// <summary>The speaker: a sound is printed while the listener's volume is above 0.</summary>
    public class AudioSource : Behaviour {
        public void PlayOneShot(AudioClip clip, float volumeScale) {
            if (AudioListener.volume > 0) {
                Console.WriteLine("sound: " + clip.name);
            }
        }
    }

    public static class PlayerPrefs {
        static readonly Dictionary<string, string> values = new Dictionary<string, string>();
        static string file;

        /// <summary>The host names the file; the values saved there by an earlier run are read back.</summary>
        public static void Load(string path) {
            file = path;
            values.Clear();
            if (File.Exists(path)) {
                foreach (var line in File.ReadAllLines(path)) {
                    var i = line.IndexOf('=');
                    if (i > 0) {
                        values[line.Substring(0, i)] = line.Substring(i + 1);
                    }
                }
            }
        }

        public static int GetInt(string key, int defaultValue) {
            return values.TryGetValue(key, out var v) && int.TryParse(v, out var i) ? i : defaultValue;
        }
        public static string GetString(string key, string defaultValue) {
            return values.TryGetValue(key, out var v) ? v : defaultValue;
        }
        public static void SetInt(string key, int value) { SetString(key, value.ToString()); }
        public static void SetString(string key, string value) {
            values[key] = value;
            if (file != null) {
                File.WriteAllLines(file, values.Select(p => p.Key + "=" + p.Value));
            }
        }
    }
}

namespace UnityEngine.UI {
    public class Text : Behaviour {
        public string text = "";
        public Color color = Color.white;
    }

    public class Image : Behaviour {
        float fill = 1;
        /// <summary>Clamped to 0..1.</summary>
        public float fillAmount {
            get { return fill; }
            set { fill = Math.Min(1, Math.Max(0, value)); }
        }
    }
}
