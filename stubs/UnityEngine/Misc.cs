// Stand-in for the Unity engine (UnityEngine): clock, input, logging, assets, 2D physics, sprites,
// sound and animation components, with only what the scripts call. No sound or drawing is done.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        internal static double now;
        public static float deltaTime { get; internal set; }
        public static int frameCount { get; internal set; }
    }

    public static class Random
    {
        static readonly System.Random generator = new System.Random();

        /// <summary>An int from min up to, not including, max.</summary>
        public static int Range(int min, int max) => max <= min ? min : generator.Next(min, max);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
    }

    public static class Input
    {
        static bool held, down;

        public static Vector3 mousePosition { get; set; }

        /// <summary>Set by the host: held while the button is down, down in the press frame only.</summary>
        public static void SetMouse(bool isHeld, bool pressedThisFrame)
        {
            held = isHeld;
            down = pressedThisFrame;
        }

        public static bool GetMouseButtonDown(int button) => button == 0 && down;
        public static bool GetMouseButton(int button) => button == 0 && held;
    }

    public static class Application
    {
        /// <summary>The folder of csv/card.csv and the save files; the program's own folder unless set.</summary>
        public static string dataPath { get; set; } = AppContext.BaseDirectory.TrimEnd('/', '\\');

        public static bool quitRequested { get; internal set; }

        public static void Quit() => quitRequested = true;
    }

    public class Sprite : Object
    {
    }

    public static class Resources
    {
        /// <summary>Assets the host provides, by path; sprites are blank placeholders.</summary>
        public static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();

        public static T Load<T>(string path) where T : Object
        {
            if (typeof(T) == typeof(Sprite)) return (T)(Object)new Sprite { name = path.Substring(path.LastIndexOf('/') + 1) };
            return assets.TryGetValue(path, out var asset) ? asset as T : null;
        }
    }

    public class WaitForSeconds
    {
        public WaitForSeconds(float seconds) { }
    }

    public class Camera : Component
    {
        public static Camera main { get; } = new Camera();

        // Screen and world share coordinates here.
        public Vector3 ScreenToWorldPoint(Vector3 position) => position;
    }

    public class Collider2D : Component
    {
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
        public Vector2 point;
        public Transform transform => collider?.transform;
    }

    public static class Physics2D
    {
        /// <summary>Hits the first object whose box collider, scaled by its world scale, holds the point.</summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction)
        {
            foreach (var t in Engine.AllTransforms())
            {
                var box = t.gameObject.GetComponent<BoxCollider2D>();
                if (box == null) continue;
                Vector3 half = Vector3.Scale(t.lossyScale, new Vector3(box.size.x, box.size.y)) * 0.5f;
                var p = t.position;
                if (Math.Abs(origin.x - p.x) <= Math.Abs(half.x) && Math.Abs(origin.y - p.y) <= Math.Abs(half.y))
                    return new RaycastHit2D { collider = box, point = origin };
            }
            return new RaycastHit2D();
        }
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
        public int sortingOrder;
        public Color color = Color.white;
    }

    public class AudioSource : Component
    {
        public bool isPlaying;

        /// <summary>Marks the source playing; there is no sound device.</summary>
        public void Play() => isPlaying = true;
    }

    public class Animator : Component
    {
        public float speed = 1;
    }
}
