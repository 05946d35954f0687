// Stand-in for the Unity engine (UnityEngine): objects, components and the hierarchy, with only the
// members that the game's scripts and the host call. Written for running the scripts outside Unity;
// nothing is drawn.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;

namespace UnityEngine
{
    public class Object
    {
        string objectName;
        internal bool destroyed;

        public virtual string name { get => objectName; set => objectName = value; }

        internal virtual bool IsDead => destroyed;

        static bool Dead(Object o) => ReferenceEquals(o, null) || o.IsDead;

        // As in Unity, a destroyed object compares equal to null and tests false.
        public static bool operator ==(Object a, Object b) => Dead(a) || Dead(b) ? Dead(a) && Dead(b) : ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !Dead(o);
        public override bool Equals(object other) => other is Object o ? this == o : other == null && Dead(this);
        public override int GetHashCode() => System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);
        /// <summary>
        /// Only the name is returned here; Unity adds the type in parentheses.
        /// </summary>
        public override string ToString() => name;

        /// <summary>Takes effect at the end of the frame; until then the object is still found.</summary>
        public static void Destroy(Object obj)
        {
            if (obj) Engine.pendingDestroy.Add(obj);
        }

        public static void DontDestroyOnLoad(Object target)
        {
            var go = target as GameObject ?? (target as Component)?.gameObject;
            if (go) go.transform.root.persistent = true;
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            foreach (var t in Engine.AllTransforms())
            {
                var found = t.gameObject.GetComponent<T>();
                if (found) return found;
            }
            return null;
        }

        /// <summary>
        /// Clones the whole tree: each component a new instance with the original's field values,
        /// its collections its own, and references into the cloned tree pointing at the clones.
        /// </summary>
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            var source = original as GameObject ?? ((Component)(Object)original).gameObject;
            var map = new Dictionary<Object, Object>();
            var clone = CloneTree(source, map);
            foreach (var copy in map.Values.OfType<Component>()) Remap(copy, map);
            // The rotation argument is not used. The clone has no rotation, while Unity applies
            // the one given.
            clone.transform.localPosition = position;
            foreach (var t in clone.transform.GetComponentsInChildren<Transform>())
                foreach (var behaviour in t.gameObject.components.OfType<MonoBehaviour>().ToList()) Engine.Register(behaviour);
            return original is GameObject ? (T)(Object)clone : (T)map[original];
        }

        static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map)
        {
            // Only the name, tag, local position, local scale and size of each transform are
            // carried to the clone; Unity copies rotation and every other setting too.
            var copy = new GameObject(source.name, source.transform is RectTransform ? new[] { typeof(RectTransform) } : Type.EmptyTypes) { tag = source.tag };
            map[source] = copy;
            map[source.transform] = copy.transform;
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.localScale = source.transform.localScale;
            if (source.transform is RectTransform rect) ((RectTransform)copy.transform).sizeDelta = rect.sizeDelta;
            foreach (var c in source.components.Where(c => !(c is Transform)))
            {
                var cc = c.Clone();
                cc.owner = copy;
                copy.components.Add(cc);
                map[c] = cc;
            }
            foreach (var child in source.transform.children)
                CloneTree(child.gameObject, map).transform.SetParent(copy.transform, false);
            return copy;
        }

        static void Remap(Component copy, Dictionary<Object, Object> map)
        {
            if (copy is Transform) return;
            for (var type = copy.GetType(); type != typeof(MonoBehaviour) && type != typeof(Component); type = type.BaseType)
                foreach (var field in type.GetFields(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly))
                    field.SetValue(copy, RemapValue(field.GetValue(copy), map));
        }

        static object RemapValue(object value, Dictionary<Object, Object> map)
        {
            switch (value)
            {
                case Object o:
                    return map.TryGetValue(o, out var clone) ? clone : o;
                case UnityEvent e:
                    return e.Clone(map);
                case Array a:
                    var array = (Array)a.Clone();
                    for (int i = 0; i < array.Length; i++) array.SetValue(RemapValue(array.GetValue(i), map), i);
                    return array;
                case IList list:
                    var copy = (IList)Activator.CreateInstance(list.GetType());
                    foreach (var item in list) copy.Add(RemapValue(item, map));
                    return copy;
                default:
                    return value;
            }
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal readonly bool asset;

        public string tag { get; set; } = "Untagged";
        public Transform transform { get; }

        public GameObject() : this("New Game Object") { }

        /// <summary>Naming RectTransform among the components makes a UI object.</summary>
        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            asset = Engine.buildingAsset;
            transform = components.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform();
            transform.owner = this;
            this.components.Add(transform);
            if (!asset) Engine.roots.Add(transform);
            foreach (var type in components.Where(t => !typeof(Transform).IsAssignableFrom(t))) AddComponent(type);
        }

        public T GetComponent<T>()
        {
            foreach (var c in components)
                if (!c.IsDead && c is T found) return found;
            return default;
        }

        public T[] GetComponents<T>() => components.Where(c => !c.IsDead).OfType<T>().ToArray();

        public T[] GetComponentsInChildren<T>() => transform.GetComponentsInChildren<T>();

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type);
            c.owner = this;
            components.Add(c);
            if (c is MonoBehaviour behaviour && !asset) Engine.Register(behaviour);
            return c;
        }

        /// <summary>
        /// "A/B/C" walks from a root named A down through children; a bare name finds the first
        /// object of that name anywhere, roots in order, depth first.
        /// </summary>
        public static GameObject Find(string name)
        {
            int slash = name.IndexOf('/');
            if (slash < 0) return Engine.AllTransforms().FirstOrDefault(t => t.name == name)?.gameObject;
            foreach (var root in Engine.roots.Where(r => r.name == name.Substring(0, slash)).ToList())
            {
                var found = root.Find(name.Substring(slash + 1));
                if (found != null) return found.gameObject;
            }
            return null;
        }

        public static GameObject[] FindGameObjectsWithTag(string tag) =>
            Engine.AllTransforms().Where(t => t.gameObject.tag == tag).Select(t => t.gameObject).ToArray();
    }

    public class Component : Object
    {
        internal GameObject owner;

        public GameObject gameObject => owner;
        public Transform transform => owner.transform;
        public override string name { get => owner.name; set => owner.name = value; }
        internal override bool IsDead => destroyed || (!ReferenceEquals(owner, null) && owner.destroyed);

        public T GetComponent<T>() => owner.GetComponent<T>();

        /// <summary>This object's and its descendants' components, itself first, depth first.</summary>
        public T[] GetComponentsInChildren<T>()
        {
            var found = new List<T>();
            void Walk(Transform t)
            {
                found.AddRange(t.gameObject.components.Where(c => !c.IsDead).OfType<T>());
                foreach (var child in t.children.ToList()) Walk(child);
            }
            Walk(transform);
            return found.ToArray();
        }

        internal virtual Component Clone()
        {
            var copy = (Component)MemberwiseClone();
            copy.destroyed = false;
            return copy;
        }
    }

    public class Transform : Component
    {
        internal Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        internal bool persistent;

        public Vector3 localPosition { get; set; }
        public Vector3 localScale { get; set; } = Vector3.one;
        public Transform parent => parentTransform;
        public Transform root => parentTransform == null ? this : parentTransform.root;
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];

        public Vector3 lossyScale => parentTransform == null ? localScale : Vector3.Scale(parentTransform.lossyScale, localScale);

        /// <summary>World position: the parent's world position plus its world scale times the local position.</summary>
        public Vector3 position
        {
            get => parentTransform == null ? localPosition : parentTransform.position + Vector3.Scale(parentTransform.lossyScale, localPosition);
            set => localPosition = parentTransform == null ? value : Divide(value - parentTransform.position, parentTransform.lossyScale);
        }

        static Vector3 Divide(Vector3 a, Vector3 b) =>
            new Vector3(b.x == 0 ? 0 : a.x / b.x, b.y == 0 ? 0 : a.y / b.y, b.z == 0 ? 0 : a.z / b.z);

        public void SetParent(Transform newParent) => SetParent(newParent, true);

        public void SetParent(Transform newParent, bool worldPositionStays)
        {
            var worldPosition = position;
            var worldScale = lossyScale;
            Detach();
            parentTransform = newParent;
            if (newParent == null) Engine.roots.Add(this);
            else newParent.children.Add(this);
            if (!worldPositionStays) return;
            position = worldPosition;
            localScale = newParent == null ? worldScale : Divide(worldScale, newParent.lossyScale);
        }

        internal void Detach()
        {
            if (parentTransform != null) parentTransform.children.Remove(this);
            else Engine.roots.Remove(this);
            parentTransform = null;
        }

        public void SetSiblingIndex(int index)
        {
            var siblings = parentTransform?.children ?? Engine.roots;
            siblings.Remove(this);
            siblings.Insert(Math.Clamp(index, 0, siblings.Count), this);
        }

        public Transform Find(string path)
        {
            Transform t = this;
            foreach (var part in path.Split('/'))
                if ((t = t.children.FirstOrDefault(c => c.name == part)) == null) return null;
            return t;
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta { get; set; }
    }

    public class MonoBehaviour : Component
    {
        internal bool started;

        /// <summary>Calls the named method after the delay, unless this object is destroyed first.</summary>
        public void Invoke(string methodName, float time) => Engine.AddInvoke(this, methodName, time);

        public static void print(object message) => Debug.Log(message);

        internal override Component Clone()
        {
            var copy = (MonoBehaviour)base.Clone();
            copy.started = false;
            return copy;
        }
    }
}
