// Stand-in for the Unity engine's player loop: frames, Invoke timers, end-of-frame destroys and
// scene loads. The host registers a builder for each scene and runs the frames.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.EventSystems;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<Transform> roots = new List<Transform>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<Object> pendingDestroy = new List<Object>();
        static readonly List<(double due, long order, MonoBehaviour target, string method)> invokes = new List<(double, long, MonoBehaviour, string)>();
        static long invokeCount;
        static string pendingScene;
        internal static bool buildingAsset;

        /// <summary>The builder that makes each scene's objects, by scene name.</summary>
        public static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action>();

        /// <summary>The objects at the top of the hierarchy, in order.</summary>
        public static IEnumerable<Transform> Roots => roots.ToList();

        /// <summary>The scene loaded last, and how many loads there have been.</summary>
        public static string Scene { get; private set; }
        public static int SceneLoads { get; private set; }

        /// <summary>Builds objects outside every scene, as prefabs are: never found, run or unloaded.</summary>
        public static T Asset<T>(Func<T> build)
        {
            buildingAsset = true;
            try { return build(); }
            finally { buildingAsset = false; }
        }

        internal static IEnumerable<Transform> AllTransforms()
        {
            var all = new List<Transform>();
            void Walk(Transform t)
            {
                all.Add(t);
                foreach (var child in t.children) Walk(child);
            }
            foreach (var root in roots) Walk(root);
            return all;
        }

        internal static void Register(MonoBehaviour behaviour)
        {
            behaviours.Add(behaviour);
            Call(behaviour, "Awake", false);
            Call(behaviour, "OnEnable", false);
        }

        internal static void AddInvoke(MonoBehaviour target, string method, float delay) =>
            invokes.Add((Time.now + delay, invokeCount++, target, method));

        internal static void RequestScene(string name) => pendingScene = name;

        /// <summary>Runs a script call; an exception is printed and the frame goes on, as in Unity.</summary>
        public static void Guard(Action call, string what)
        {
            try { call(); }
            catch (Exception e)
            {
                if (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
                Console.WriteLine($"Exception in {what}: {e.GetType().Name}: {e.Message}");
            }
        }

        static void Call(MonoBehaviour target, string method, bool required)
        {
            MethodInfo found = null;
            for (var type = target.GetType(); found == null && type != null; type = type.BaseType)
                found = type.GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
            if (found != null) Guard(() => found.Invoke(target, null), target.GetType().Name + "." + method);
            else if (required) Console.WriteLine($"Trying to Invoke method: {target.GetType().Name}.{method} couldn't be called.");
        }

        /// <summary>
        /// One frame: Start for components not yet started, Update for every live component, the
        /// Invokes due by now, the end-of-frame destroys, then a pending scene load.
        /// </summary>
        public static void Frame(float step)
        {
            Time.frameCount++;
            Time.deltaTime = step;
            Time.now += step;
            var live = behaviours.ToList();
            foreach (var b in live.Where(b => !b.IsDead && !b.started))
            {
                b.started = true;
                Call(b, "Start", false);
            }
            foreach (var b in live.Where(b => !b.IsDead && b.started)) Call(b, "Update", false);
            while (true)
            {
                var due = invokes.Where(i => i.due <= Time.now + 1e-6).OrderBy(i => i.due).ThenBy(i => i.order).ToList();
                if (due.Count == 0) break;
                invokes.Remove(due[0]);
                if (!due[0].target.IsDead) Call(due[0].target, due[0].method, true);
            }
            while (pendingDestroy.Count > 0)
            {
                var obj = pendingDestroy[0];
                pendingDestroy.RemoveAt(0);
                if (obj is GameObject go) Kill(go);
                else if (obj is Component c && !(c is Transform))
                {
                    c.destroyed = true;
                    c.gameObject.components.Remove(c);
                }
            }
            if (pendingScene != null)
            {
                var scene = pendingScene;
                pendingScene = null;
                LoadScene(scene);
            }
            behaviours.RemoveAll(b => b.IsDead);
            invokes.RemoveAll(i => i.target.IsDead);
        }

        static void Kill(GameObject go)
        {
            if (go.destroyed) return;
            foreach (var b in go.GetComponentsInChildren<MonoBehaviour>().Where(behaviours.Contains)) Call(b, "OnDestroy", false);
            go.transform.Detach();
            void Mark(Transform t)
            {
                t.gameObject.destroyed = true;
                foreach (var c in t.gameObject.components) c.destroyed = true;
                foreach (var child in t.children) Mark(child);
            }
            Mark(go.transform);
        }

        /// <summary>Destroys every root not kept by DontDestroyOnLoad and builds the named scene.</summary>
        public static void LoadScene(string name)
        {
            foreach (var root in roots.Where(r => !r.persistent).ToList()) Kill(root.gameObject);
            Scene = name;
            SceneLoads++;
            if (Scenes.TryGetValue(name, out var build)) build();
            else Console.WriteLine($"Scene '{name}' couldn't be loaded because it has not been added to the build settings.");
        }

        /// <summary>
        /// Destroys every object, kept ones too, as a new start would, with no OnDestroy calls, and
        /// clears the clock, input and timers.
        /// </summary>
        public static void Reset()
        {
            behaviours.Clear();
            foreach (var root in roots.ToList()) Kill(root.gameObject);
            invokes.Clear();
            pendingDestroy.Clear();
            pendingScene = null;
            Scene = null;
            Time.now = 0;
            Time.frameCount = 0;
            Application.quitRequested = false;
            Input.mousePosition = Vector3.zero;
            Input.SetMouse(false, false);
            EventSystem.current.pointerObject = null;
        }
    }
}
