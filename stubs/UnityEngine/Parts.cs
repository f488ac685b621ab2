// Stand-in for the Unity engine: time, input, camera, physics bodies, sound, animation and the
// host's registries. Nothing is drawn or heard: a sound prints one line when it plays or stops.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public static float time { get { return Engine.frameCount * Engine.FrameTime; } }
        public static float deltaTime { get { return Engine.FrameTime; } }
    }

    public static class Random
    {
        internal static System.Random rng = new System.Random(1);
        public static int Range(int min, int max) { return rng.Next(min, max); }
    }

    public static class Screen
    {
        public static int width { get { return 1280; } }
        public static int height { get { return 720; } }
    }

    /// <summary>The left button only. The host presses and releases it between frames.</summary>
    public static class Input
    {
        public static Vector3 mousePosition;
        static bool held;
        static int downFrame = -1, upFrame = -1;

        public static bool GetMouseButton(int button) { return held; }
        public static bool GetMouseButtonDown(int button) { return downFrame == Engine.frameCount; }
        public static bool GetMouseButtonUp(int button) { return upFrame == Engine.frameCount; }

        /// <summary>Host: the change shows in the next frame.</summary>
        public static void SetButton(bool down)
        {
            held = down;
            if (down) downFrame = Engine.frameCount + 1;
            else upFrame = Engine.frameCount + 1;
        }

        internal static void Reset() { held = false; downFrame = upFrame = -1; mousePosition = new Vector3(0, 0, 0); }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
    }

    public static class Resources
    {
        static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();

        public static Object Load(string path) { return assets.TryGetValue(path, out var o) ? o : null; }

        /// <summary>Host: makes the object an asset, outside the scene; it gets no messages.</summary>
        public static void Register(string path, GameObject asset)
        {
            asset.asset = true;
            assets[path] = asset;
        }
    }

    public static class Application
    {
        public static int loadedLevel { get { return Engine.loadedLevel; } }
        /// <summary>Done at the end of the frame.</summary>
        public static void LoadLevel(int index) { Engine.pendingLevel = index; }
    }

    public sealed class Camera : Behaviour
    {
        static Camera cached;
        public float orthographicSize = 5;

        public static Camera main
        {
            get
            {
                if (cached == null || !Engine.Live(cached.go) || cached.tag != "MainCamera")
                    cached = Engine.objects.Where(o => o.tag == "MainCamera" && Engine.Live(o))
                        .Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null);
                return cached;
            }
        }

        public Vector3 ScreenToWorldPoint(Vector3 pixel)
        {
            float halfHeight = orthographicSize, halfWidth = orthographicSize * Screen.width / Screen.height;
            Vector3 c = transform.position;
            return new Vector3(c.x + (2 * pixel.x / Screen.width - 1) * halfWidth, c.y + (2 * pixel.y / Screen.height - 1) * halfHeight, c.z);
        }
    }

    public sealed class SpriteRenderer : Component
    {
        public Color color = Color.white;
    }

    public sealed class Rigidbody2D : Component
    {
        public Vector2 velocity;
    }

    /// <summary>Axis aligned, x and y only, scaled by the transform. Every collider is a trigger.</summary>
    public abstract class Collider2D : Behaviour
    {
        internal abstract Vector2 HalfSize { get; }
        internal abstract bool Round { get; }

        internal bool Overlaps(Collider2D other)
        {
            if (other.Round && !Round) return other.Overlaps(this);
            Vector3 p = transform.position, q = other.transform.position;
            float dx = Math.Abs(p.x - q.x), dy = Math.Abs(p.y - q.y);
            Vector2 h = HalfSize, k = other.HalfSize;
            if (!Round) return dx < h.x + k.x && dy < h.y + k.y;
            if (other.Round) return dx * dx + dy * dy < (h.x + k.x) * (h.x + k.x);
            // A circle and a box: the box's nearest point to the circle's centre.
            float nx = Math.Max(dx - k.x, 0), ny = Math.Max(dy - k.y, 0);
            return nx * nx + ny * ny < h.x * h.x;
        }
    }

    public sealed class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;
        internal override bool Round { get { return true; } }

        internal override Vector2 HalfSize
        {
            get
            {
                Vector3 s = transform.lossyScale;
                float r = radius * Math.Max(Math.Abs(s.x), Math.Abs(s.y));
                return new Vector2(r, r);
            }
        }
    }

    public sealed class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
        internal override bool Round { get { return false; } }

        internal override Vector2 HalfSize
        {
            get { Vector3 s = transform.lossyScale; return new Vector2(size.x * Math.Abs(s.x) / 2, size.y * Math.Abs(s.y) / 2); }
        }
    }

    public sealed class AudioSource : Behaviour
    {
        public float volume = 1;
        public bool playOnAwake;

        public void Play() { Console.WriteLine("sound: " + gameObject.name + " plays"); }
        public void Stop() { Console.WriteLine("sound: " + gameObject.name + " stops"); }
        internal override void OnAwake() { if (playOnAwake) Play(); }
    }

    public struct AnimatorStateInfo { }

    public class StateMachineBehaviour : Object
    {
        public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
    }

    /// <summary>Records the state played; behaviours attached to a state hear when it is entered.</summary>
    public sealed class Animator : Behaviour
    {
        public string state, startState;
        Dictionary<string, List<StateMachineBehaviour>> behaviours = new Dictionary<string, List<StateMachineBehaviour>>();

        /// <summary>Host: attaches a behaviour to a state.</summary>
        public void AddBehaviour(string stateName, StateMachineBehaviour behaviour)
        {
            if (!behaviours.ContainsKey(stateName)) behaviours[stateName] = new List<StateMachineBehaviour>();
            behaviours[stateName].Add(behaviour);
        }

        public void Play(string stateName)
        {
            state = stateName;
            if (behaviours.TryGetValue(stateName, out var list))
                foreach (var b in list) b.OnStateEnter(this, new AnimatorStateInfo(), 0);
        }
    }
}
