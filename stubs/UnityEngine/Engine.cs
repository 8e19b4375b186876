// A plain stand-in for the Unity engine, written from the scripts' calls: not Unity.
// The frame loop, the clock, input and the rest of the engine's services that the scripts call.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    // The engine's part: the host builds a scene, then runs it a frame at a time.
    public static class Engine
    {
        public record Pending(MonoBehaviour behaviour, string method, float due);

        public static readonly List<GameObject> scene = new List<GameObject>();
        public static readonly List<Pending> invokes = new List<Pending>();
        static int frames;

        public static void Reset()
        {
            scene.Clear();
            invokes.Clear();
            Input.keys.Clear();
            frames = 0;
            Time.time = 0;
            Application.isPlaying = true;
        }

        // One fixed step: Start, FixedUpdate, the bodies' moves, Update, the Invokes that are due, then LateUpdate.
        public static void Frame()
        {
            var objects = scene.ToList();
            var behaviours = objects.SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
            foreach (var behaviour in behaviours.Where(b => !b.started))
            {
                behaviour.started = true;
                Call(behaviour, "Start");
            }
            behaviours.ForEach(b => Call(b, "FixedUpdate"));
            foreach (var body in objects.Select(o => o.GetComponent<Rigidbody2D>()).Where(b => b != null))
            {
                body.transform.position += body.velocity * Time.fixedDeltaTime;
            }
            behaviours.ForEach(b => Call(b, "Update"));
            // One made while these run waits for the next frame; one cancelled meanwhile never runs.
            foreach (var pending in invokes.Where(p => p.due <= Time.time).OrderBy(p => p.due).ToList())
            {
                if (invokes.Remove(pending))
                {
                    Call(pending.behaviour, pending.method);
                }
            }
            behaviours.ForEach(b => Call(b, "LateUpdate"));
            scene.RemoveAll(o => o.destroyed);
            Input.keys.Clear();
            frames++;
            Time.time = frames * Time.fixedDeltaTime;
        }

        // The scripts' own methods are private, so they are found by name, as Unity finds them.
        internal static void Call(MonoBehaviour behaviour, string method)
        {
            if (!behaviour.gameObject.destroyed)
            {
                behaviour.GetType()
                    .GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes)
                    ?.Invoke(behaviour, BindingFlags.DoNotWrapExceptions, null, null, null);
            }
        }
    }

    public static class Time
    {
        public static float time { get; internal set; }
        /// <summary>
        /// Fixed at 0.02 with no setter; Unity's fixedDeltaTime defaults to 0.02 but can be set.
        /// </summary>
        public static float fixedDeltaTime => 0.02f;
    }

    public enum KeyCode
    {
        Escape,
        R,
        Mouse0
    }

    public static class Input
    {
        internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();

        // The host's part: the key, or the mouse button's release, counts for the next frame only.
        public static void Press(KeyCode key)
        {
            keys.Add(key);
        }

        public static bool GetKeyDown(KeyCode key) => keys.Contains(key);

        public static bool GetMouseButtonUp(int button) => keys.Contains(KeyCode.Mouse0 + button);
    }

    public static class Application
    {
        public static bool isPlaying { get; internal set; } = true;

        public static void Quit()
        {
            // Here Quit only clears isPlaying, which ends the host's loop; Unity's Quit closes the
            // player, is ignored in the editor, and its isPlaying is read-only.
            isPlaying = false;
        }
    }

    // Ints kept in a plain text file in the working directory, a "key=value" line each.
    public static class PlayerPrefs
    {
        const string file = "PlayerPrefs.txt";
        static readonly Dictionary<string, int> values = File.Exists(file)
            ? File.ReadLines(file).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1]))
            : new Dictionary<string, int>();

        public static int GetInt(string key) => values.GetValueOrDefault(key);

        public static void SetInt(string key, int value)
        {
            values[key] = value;
        }

        public static void Save()
        {
            File.WriteAllLines(file, values.Select(p => p.Key + "=" + p.Value));
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }

        // There is no renderer: nothing is drawn.
        public static void DrawRay(Vector3 start, Vector3 dir, Color color)
        {
        }
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();

        // From min up to max - 1.
        public static int Range(int min, int max) => random.Next(min, max);
    }
}
