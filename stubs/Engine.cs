// A stand-in for the Unity engine, not the engine: the host's frame loop, its clock and its input.
// Messages (Start, Update, OnTriggerEnter2D, OnTriggerExit2D) are the scripts' own methods, found
// by name as Unity finds them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal class Coroutine
        {
            public MonoBehaviour owner;
            public IEnumerator routine;
            public float due;
            public int afterFrame;
        }

        // Times are compared with this much slack, so that 30 frames make 0.5 s in floats.
        const float Slack = 1e-4f;

        internal static readonly List<GameObject> scene = new List<GameObject>();
        internal static readonly List<(Object obj, float due)> destroys = new List<(Object, float)>();
        internal static readonly List<(MonoBehaviour owner, string method, float due)> invokes = new List<(MonoBehaviour, string, float)>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static HashSet<(Collider2D, Collider2D)> contacts = new HashSet<(Collider2D, Collider2D)>();
        internal static int frame;

        /// <summary>Empties the scene, sets the time to 0 and clears the input.</summary>
        public static void Reset()
        {
            scene.Clear();
            destroys.Clear();
            invokes.Clear();
            coroutines.Clear();
            contacts.Clear();
            frame = 0;
            Input.Clear();
        }

        public static void Run(float seconds)
        {
            int frames = (int)Math.Round(seconds * 60);
            for (int i = 0; i < frames; i++) Step();
        }

        /// <summary>One frame: Start, trigger contacts, Update, due Invokes, coroutines and destroys.</summary>
        public static void Step()
        {
            foreach (MonoBehaviour script in Scripts())
            {
                if (script.started || !script.enabled) continue;
                script.started = true;
                Send(script, "Start");
            }
            Contacts();
            foreach (MonoBehaviour script in Scripts())
                if (script.enabled && script.gameObject.activeInHierarchy) Send(script, "Update");

            foreach (var invoke in invokes.Where(i => Due(i.due)).ToList())
            {
                invokes.Remove(invoke);
                if (invoke.owner.Alive) Send(invoke.owner, invoke.method);
            }
            foreach (Coroutine coroutine in coroutines.ToList())
            {
                if (!coroutine.owner.Alive) coroutines.Remove(coroutine);
                else if (frame > coroutine.afterFrame && Due(coroutine.due)) Resume(coroutine);
            }
            foreach (var destroy in destroys.Where(d => Due(d.due)).ToList())
            {
                destroys.Remove(destroy);
                DestroyNow(destroy.obj);
            }
            frame++;
            Input.ClearKeys();
        }

        static bool Due(float due) => due <= Time.time + Slack;

        static List<MonoBehaviour> Scripts() =>
            scene.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();

        static void Send(MonoBehaviour script, string message, params object[] args)
        {
            MethodInfo method = script.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            method?.Invoke(script, BindingFlags.DoNotWrapExceptions, null, args, null);
        }

        /// <summary>Runs a coroutine to its next yield and sets when it goes on.</summary>
        internal static void Resume(Coroutine coroutine)
        {
            coroutines.Remove(coroutine);
            if (!coroutine.routine.MoveNext()) return;
            coroutine.afterFrame = frame;
            coroutine.due = Time.time + (coroutine.routine.Current is WaitForSeconds wait ? wait.seconds : 0f);
            coroutines.Add(coroutine);
        }

        static void DestroyNow(Object obj)
        {
            if (obj is GameObject gameObject && !gameObject.destroyed)
            {
                foreach (GameObject child in scene.Where(g => ReferenceEquals(g.transform.parent, gameObject.transform)).ToList())
                    DestroyNow(child);
                scene.Remove(gameObject);
            }
            obj.destroyed = true;
        }

        /// <summary>
        /// Unity sends trigger messages only when a Rigidbody2D is involved. Here any two enabled
        /// colliders under different roots count, by their unrotated boxes alone.
        /// </summary>
        static void Contacts()
        {
            List<Collider2D> colliders = scene.Where(g => g.activeInHierarchy)
                .SelectMany(g => g.components.OfType<Collider2D>()).Where(c => c.enabled && c.Alive).ToList();
            var touching = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                    if (!ReferenceEquals(colliders[i].transform.root, colliders[j].transform.root) && colliders[i].Overlaps(colliders[j]))
                        touching.Add((colliders[i], colliders[j]));

            foreach (var pair in contacts.Where(p => !touching.Contains(p)).ToList())
                SendBoth(pair, "OnTriggerExit2D");
            var entered = touching.Where(p => !contacts.Contains(p)).ToList();
            contacts = touching;
            foreach (var pair in entered)
                SendBoth(pair, "OnTriggerEnter2D");
        }

        static void SendBoth((Collider2D a, Collider2D b) pair, string message)
        {
            SendAll(pair.a.gameObject, message, pair.b);
            SendAll(pair.b.gameObject, message, pair.a);
        }

        static void SendAll(GameObject gameObject, string message, Collider2D other)
        {
            if (!gameObject.Alive || !gameObject.activeInHierarchy) return;
            foreach (MonoBehaviour script in gameObject.components.OfType<MonoBehaviour>().ToList())
                Send(script, message, other);
        }
    }

    public static class Time
    {
        /// <summary>
        /// Always 1/60 s here, where Unity gives the measured length of the last frame.
        /// </summary>
        public static float deltaTime => 1f / 60f;
        public static float time => Engine.frame / 60f;
    }

    public static class Input
    {
        static readonly HashSet<string> down = new HashSet<string>();
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

        /// <summary>
        /// Returns the last value set, at once. Unity eases keyboard axes toward their target.
        /// </summary>
        public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out float value) ? value : 0f;
        public static bool GetKeyDown(string name) => down.Contains(name);
        public static bool GetKeyDown(KeyCode key) => down.Contains(key.ToString());

        /// <summary>For the host: the key is down during the next frame only.</summary>
        public static void Press(string name) { down.Add(name); }
        public static void Press(KeyCode key) { down.Add(key.ToString()); }
        public static void SetAxis(string axisName, float value) { axes[axisName] = value; }

        internal static void ClearKeys() { down.Clear(); }
        internal static void Clear() { down.Clear(); axes.Clear(); }
    }
}
