// A stand-in for the Unity engine and TextMeshPro, not the engine: the components, the saved
// preferences and the small types that the game's scripts use.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public class AudioClip : Object
    {
        public AudioClip(string name) { this.name = name; }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool isPlaying;

        /// <summary>
        /// Only sets the flag, which stays true. Unity plays the clip and clears isPlaying when it
        /// ends.
        /// </summary>
        public void Play() { isPlaying = true; }
    }

    public class SpriteRenderer : Component
    {
        public Color color = new Color(1, 1, 1, 1);
    }

    /// <summary>A trigger collider; two touch when their boxes in the world overlap.</summary>
    public abstract class Collider2D : Behaviour
    {
        internal abstract Vector2 Size { get; }

        internal bool Overlaps(Collider2D other)
        {
            Vector3 a = transform.position, b = other.transform.position;
            Vector2 reachA = Reach(), reachB = other.Reach();
            return Math.Abs(a.x - b.x) < reachA.x + reachB.x && Math.Abs(a.y - b.y) < reachA.y + reachB.y;
        }

        Vector2 Reach()
        {
            Vector3 scale = transform.lossyScale;
            return new Vector2(Size.x * Math.Abs(scale.x) / 2, Size.y * Math.Abs(scale.y) / 2);
        }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
        internal override Vector2 Size => size;
    }

    /// <summary>Touches as the square around its circle.</summary>
    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;
        /// <summary>
        /// Unity tests the circle itself; here the bounding square counts, so corners touch that
        /// would not in Unity.
        /// </summary>
        internal override Vector2 Size => new Vector2(2 * radius, 2 * radius);
    }

    /// <summary>Whole numbers kept in PlayerPrefs.txt (key=value lines) beside the program.</summary>
    public static class PlayerPrefs
    {
        static readonly string file = Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt");
        static Dictionary<string, int> values;

        static Dictionary<string, int> Values()
        {
            if (values == null)
            {
                values = new Dictionary<string, int>();
                if (File.Exists(file))
                    foreach (string line in File.ReadAllLines(file))
                    {
                        int at = line.IndexOf('=');
                        if (at > 0 && int.TryParse(line.Substring(at + 1), out int value)) values[line.Substring(0, at)] = value;
                    }
            }
            return values;
        }

        public static int GetInt(string key, int defaultValue = 0) => Values().TryGetValue(key, out int value) ? value : defaultValue;
        public static void SetInt(string key, int value) { Values()[key] = value; }
        public static void Save() { File.WriteAllLines(file, Values().Select(p => p.Key + "=" + p.Value)); }
        public static void DeleteAll() { values = new Dictionary<string, int>(); }
    }

    /// <summary>
    /// Only four keys exist here, where Unity's KeyCode names every key and button.
    /// </summary>
    public enum KeyCode { Joystick1Button0, Joystick1Button1, Joystick1Button2, Joystick1Button3 }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }
}

namespace UnityEngine.UI { }

namespace TMPro
{
    public class TextMeshProUGUI : UnityEngine.MonoBehaviour
    {
        public string text;
    }
}
