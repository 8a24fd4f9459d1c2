// Stand-in for the Unity engine (no registry serves it): game objects, components, behaviours and
// coroutines, in the plainest form that lets the game's scripts run. It draws nothing.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        public string name;

        // As in Unity, a destroyed object compares equal to null.
        public static bool operator ==(Object a, Object b) => ReferenceEquals(alive(a), alive(b));
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object other) => other is Object o ? this == o : other == null && destroyed;
        public override int GetHashCode() => base.GetHashCode();
        static Object alive(Object o) => o is null || o.destroyed ? null : o;

        // An object already destroyed is left as it is.
        public static void Destroy(Object obj)
        {
            // This stub destroys at once, and the object equals null from that point on; Unity
            // defers the actual destruction until after the current Update loop.
            if (obj == null) return;
            if (obj is GameObject go) go.destroy();
            else if (obj is Component c) c.destroy();
        }

        public static void DontDestroyOnLoad(Object target)
        {
            // This stub casts the target to GameObject, so passing a component throws here; Unity
            // accepts a component and keeps its game object.
            foreach (Transform t in ((GameObject)target).GetComponentsInChildren<Transform>(true)) t.gameObject.sceneName = "DontDestroyOnLoad";
        }

        public static T[] FindObjectsOfType<T>() where T : Object =>
            GameObject.all.Where(g => g.activeInHierarchy).SelectMany(g => g.components.Cast<Object>().Prepend(g)).OfType<T>().ToArray();

        // Copies the object, its children and its components' fields; references inside the copied tree
        // point at the copies. The host keeps prefabs as inactive objects: the copy is made active.
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            // This stub only clones a GameObject original: a component original gives null here,
            // and the next line fails. Unity accepts a component, clones its whole game object and
            // returns the copy's matching component.
            GameObject source = original as GameObject;
            var copies = new Dictionary<Object, Object>();
            GameObject copy = cloneTree(source, null, copies, position - source.transform.position);
            foreach (var pair in copies)
                if (pair.Key is Component c && !(c is Transform)) copyFields(c, (Component)pair.Value, copies);
            copy.transform.position = position;
            copy.transform.localRotation = rotation;
            copy.SetActive(true);
            foreach (MonoBehaviour b in copy.GetComponentsInChildren<MonoBehaviour>()) Engine.call(b, "Awake");
            return copy as T;
        }

        static GameObject cloneTree(GameObject source, Transform parent, Dictionary<Object, Object> copies, Vector3 offset)
        {
            var copy = new GameObject(source.name) { tag = source.tag };
            copy.SetActive(source.activeSelf);
            copy.transform.parent = parent;
            copy.transform.position = source.transform.position + offset;
            copy.transform.localScale = source.transform.localScale;
            copy.transform.localRotation = source.transform.localRotation;
            copies[source] = copy;
            copies[source.transform] = copy.transform;
            foreach (Component c in source.components.Skip(1)) copies[c] = copy.attach(c.GetType());
            foreach (Transform child in source.transform.children) cloneTree(child.gameObject, copy.transform, copies, offset);
            return copy;
        }

        static void copyFields(Component from, Component to, Dictionary<Object, Object> copies)
        {
            for (Type t = from.GetType(); t != typeof(Component); t = t.BaseType)
                foreach (var field in t.GetFields(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public |
                                                  System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly))
                    field.SetValue(to, copyValue(field.GetValue(from), copies));
        }

        static object copyValue(object value, Dictionary<Object, Object> copies)
        {
            if (value is Object o && copies.TryGetValue(o, out Object copy)) return copy;
            if (value is Material m) return new Material(m);
            if (value is Array array)
            {
                Array result = (Array)array.Clone();
                for (int i = 0; i < array.Length; i++) result.SetValue(copyValue(array.GetValue(i), copies), i);
                return result;
            }
            return value;
        }
    }

    public sealed class GameObject : Object
    {
        internal static List<GameObject> all = new List<GameObject>();
        internal List<Component> components = new List<Component>();
        internal string sceneName;
        bool active = true;

        public string tag = "Untagged";
        public Transform transform => (Transform)components[0];

        public GameObject() : this("New Game Object") { }

        public GameObject(string name)
        {
            this.name = name;
            sceneName = SceneManager.loading ?? SceneManager.active;
            all.Add(this);
            AddComponent<Transform>();
        }

        public bool activeSelf => active;
        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        /// <summary>
        /// This stub only sets the flag, so no behaviour gets OnEnable or OnDisable; Unity sends
        /// those calls when the active state changes.
        /// </summary>
        public void SetActive(bool value) => active = value;

        // Awake runs at once, as for an object already in a scene.
        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type componentType)
        {
            Component c = attach(componentType);
            // This stub only calls Awake on a new behaviour; Unity also calls OnEnable when the
            // behaviour is enabled and its object is active.
            if (c is MonoBehaviour) Engine.call(c, "Awake");
            return c;
        }

        // A new component of the type on this object, its behaviour registered with the frame loop; no Awake yet.
        internal Component attach(Type componentType)
        {
            var c = (Component)Activator.CreateInstance(componentType, true);
            c.gameObject = this;
            components.Add(c);
            if (c is MonoBehaviour b) Engine.behaviours.Add(b);
            return c;
        }

        public T GetComponent<T>() where T : class => components.OfType<T>().FirstOrDefault();

        public T GetComponentInParent<T>() where T : class
        {
            for (Transform t = transform; t != null; t = t.parent)
                if (t.gameObject.GetComponent<T>() is T found) return found;
            return null;
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false) where T : class
        {
            var found = new List<T>();
            if (includeInactive || activeInHierarchy)
            {
                found.AddRange(components.OfType<T>());
                foreach (Transform child in transform.children) found.AddRange(child.gameObject.GetComponentsInChildren<T>(includeInactive));
            }
            return found.ToArray();
        }

        public static GameObject[] FindGameObjectsWithTag(string tag) => all.Where(g => g.activeInHierarchy && g.tag == tag).ToArray();
        public static GameObject FindGameObjectWithTag(string tag) => FindGameObjectsWithTag(tag).FirstOrDefault();

        public void SendMessage(string methodName)
        {
            foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToArray()) Engine.call(b, methodName);
        }

        internal void destroy()
        {
            transform.parent = null;
            foreach (Transform child in transform.children.ToArray()) child.gameObject.destroy();
            foreach (Component c in components.ToArray()) c.destroy();
            all.Remove(this);
            destroyed = true;
        }
    }

    public class Component : Object
    {
        internal bool started;
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;

        public T GetComponent<T>() where T : class => gameObject.GetComponent<T>();
        public T GetComponentInParent<T>() where T : class => gameObject.GetComponentInParent<T>();
        public T[] GetComponentsInChildren<T>() where T : class => gameObject.GetComponentsInChildren<T>();

        // Destroying a behaviour sends it OnDisable. Lists are left before the flag is set: destroyed objects equal null.
        internal void destroy()
        {
            if (this is MonoBehaviour) Engine.call(this, "OnDisable");
            if (!(this is Transform)) gameObject.components.Remove(this);
            destroyed = true;
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine) => Engine.startCoroutine(this, routine);
        public void StopCoroutine(Coroutine routine) => routine.done = true;
        public static void print(object message) => Debug.Log(message);
    }

    // Keeps its own position, scale and rotation: moving a parent does not move its children.
    public class Transform : Component
    {
        public Vector3 position;
        public Vector3 localScale = new Vector3(1, 1, 1);
        public Quaternion localRotation = Quaternion.identity;
        internal List<Transform> children = new List<Transform>();
        Transform _parent;

        public Vector3 localEulerAngles
        {
            get => localRotation.eulerAngles;
            set => localRotation = Quaternion.Euler(value);
        }

        public Transform parent
        {
            get => _parent;
            set
            {
                _parent?.children.Remove(this);
                _parent = value;
                value?.children.Add(this);
            }
        }

        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];
    }

    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal float resumeAt;
        internal int frame;
        internal bool done;
    }
}
