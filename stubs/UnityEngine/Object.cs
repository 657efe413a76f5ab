// Stand-in for the Unity engine: Object, GameObject, Component, Behaviour, MonoBehaviour and Transform.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    public class Object
    {
        internal bool destroyed;
        string objectName = "";

        public virtual string name { get => objectName; set => objectName = value; }

        /// <summary>A destroyed object compares equal to null, as in Unity.</summary>
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = ReferenceEquals(a, null) || a.destroyed;
            bool bNull = ReferenceEquals(b, null) || b.destroyed;
            if (aNull || bNull) return aNull && bNull;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) => !(a == b);

        public static implicit operator bool(Object o) => !(o == null);

        public override bool Equals(object o) => o is Object other ? this == other : o == null && destroyed;

        public override int GetHashCode() => base.GetHashCode();

        /// <summary>Takes effect at the end of the frame.</summary>
        public static void Destroy(Object obj)
        {
            if (obj != null) Engine.destroyQueue.Add(obj);
        }

        public static void DontDestroyOnLoad(Object obj)
        {
            GameObject go = obj as GameObject ?? (obj as Component)?.gameObject;
            // A child is not refused here: its root is kept instead, whereas Unity only warns and
            // keeps nothing when the object is not a root.
            go.transform.root.gameObject.keepOnLoad = true;
        }

        /// <summary>Clones a GameObject with its children and components (fields copied) at a position.</summary>
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            var map = new Dictionary<object, object>();
            // Only a GameObject can be cloned here. A component passed in fails this cast, whereas
            // Unity copies the component's whole object and returns the copied component.
            GameObject clone = Clone((GameObject)(Object)original, null, map);
            clone.name = original.name + "(Clone)";
            foreach (var c in map.Values.OfType<Component>())
            {
                for (Type t = c.GetType(); t != typeof(Component); t = t.BaseType)
                    foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        var v = f.GetValue(c);
                        if (v != null && map.TryGetValue(v, out var mapped)) f.SetValue(c, mapped);
                    }
            }
            // The rotation argument is ignored, whereas Unity gives the clone that rotation.
            clone.transform.position = position;
            if (!Engine.loading) Engine.WakeTree(clone);
            return (T)(Object)clone;
        }

        static GameObject Clone(GameObject original, Transform parent, Dictionary<object, object> map)
        {
            var go = new GameObject(original.name) { tag = original.tag };
            go.activeSelfFlag = original.activeSelfFlag;
            map[original] = go;
            map[original.transform] = go.transform;
            go.transform.localScale = original.transform.localScale;
            go.transform.localEulerAngles = original.transform.localEulerAngles;
            if (parent != null) go.transform.SetParent(parent, false);
            go.transform.localPosition = original.transform.localPosition;
            foreach (var c in original.components.Where(c => !(c is Transform)))
            {
                // This is a shallow copy. The clone keeps every field, private ones included, and
                // shares each list and array with the original, whereas Unity copies only
                // serialized fields and gives the clone its own collections.
                var copy = (Component)c.MemberwiseClone();
                copy.gameObject = go;
                copy.ResetEngineState();
                go.components.Add(copy);
                if (copy is MonoBehaviour mb) Engine.behaviours.Add(mb);
                map[c] = copy;
            }
            foreach (var child in original.transform.children.ToList())
                Clone(child.gameObject, go.transform, map);
            return go;
        }
    }

    public sealed class GameObject : Object
    {
        public string tag = "Untagged";
        internal bool activeSelfFlag = true;
        internal bool keepOnLoad;
        internal bool isPrefab;
        internal bool woken;
        internal readonly List<Component> components = new List<Component>();

        public Transform transform { get; private set; }

        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            transform = components.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform();
            transform.gameObject = this;
            this.components.Add(transform);
            Engine.objects.Add(this);
            foreach (var t in components.Where(t => t != typeof(RectTransform)))
                AddComponent(t);
        }

        public bool activeSelf => activeSelfFlag;

        /// <summary>False under a prefab root, which stays out of the scene.</summary>
        public bool activeInHierarchy => !destroyed && activeSelfFlag &&
            (transform.parent == null ? !isPrefab : transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (value == activeSelfFlag) return;
            var tree = transform.Tree().Select(t => t.gameObject).ToList();
            var before = tree.Where(g => g.activeInHierarchy).ToHashSet();
            activeSelfFlag = value;
            if (Engine.loading) return;
            foreach (var g in tree)
            {
                if (g.activeInHierarchy && !before.Contains(g)) Engine.Wake(g);
                else if (!g.activeInHierarchy && before.Contains(g)) Engine.Sleep(g);
            }
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type);
            c.gameObject = this;
            FillSerializedFields(c);
            components.Add(c);
            if (c is MonoBehaviour mb)
            {
                Engine.behaviours.Add(mb);
                if (!Engine.loading && activeInHierarchy) Engine.Awaken(mb);
            }
            return c;
        }

        /// <summary>Unity's serialiser leaves public and [SerializeField] lists, arrays and strings non-null.</summary>
        static void FillSerializedFields(Component c)
        {
            for (Type t = c.GetType(); t.Assembly != typeof(Object).Assembly; t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (!(f.IsPublic || f.IsDefined(typeof(SerializeField))) || f.GetValue(c) != null) continue;
                    if (f.FieldType == typeof(string)) f.SetValue(c, "");
                    else if (f.FieldType.IsArray) f.SetValue(c, Array.CreateInstance(f.FieldType.GetElementType(), 0));
                    else if (f.FieldType.IsGenericType && f.FieldType.GetGenericTypeDefinition() == typeof(List<>))
                        f.SetValue(c, Activator.CreateInstance(f.FieldType));
                }
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T[] GetComponents<T>() => components.OfType<T>().ToArray();

        /// <summary>Self first, then children depth first; active objects only.</summary>
        public T[] GetComponentsInChildren<T>() =>
            transform.Tree().Where(t => t.gameObject.activeInHierarchy).SelectMany(t => t.gameObject.components.OfType<T>()).ToArray();

        public T GetComponentInChildren<T>() => GetComponentsInChildren<T>().FirstOrDefault();

        public T GetComponentInParent<T>()
        {
            for (Transform t = transform; t != null; t = t.parent)
            {
                var c = t.gameObject.GetComponent<T>();
                if (c != null) return c;
            }
            return default;
        }

        /// <summary>
        /// Compares the whole name, whereas Unity reads a name containing '/' as a path down the
        /// hierarchy.
        /// </summary>
        public static GameObject Find(string name) => Engine.Live().FirstOrDefault(g => g.name == name && g.activeInHierarchy);

        /// <summary>
        /// A tag that is not defined gives null here and an empty array below, unlike Unity, which
        /// throws.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag) => FindGameObjectsWithTag(tag).FirstOrDefault();

        public static GameObject[] FindGameObjectsWithTag(string tag) =>
            Engine.Live().Where(g => g.tag == tag && g.activeInHierarchy).ToArray();

        /// <summary>Calls the named method on every script of this object that has it.</summary>
        public void SendMessage(string methodName, object value = null)
        {
            foreach (var mb in components.OfType<MonoBehaviour>().ToList())
                if (!mb.destroyed) Engine.Call(mb, methodName, value);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag { get => gameObject.tag; set => gameObject.tag = value; }
        public override string name { get => gameObject.name; set => gameObject.name = value; }

        internal virtual void ResetEngineState() { destroyed = false; }

        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T[] GetComponentsInChildren<T>() => gameObject.GetComponentsInChildren<T>();
        public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();
        public T GetComponentInParent<T>() => gameObject.GetComponentInParent<T>();
    }

    public class Behaviour : Component
    {
        bool enabledFlag = true;

        public bool enabled
        {
            get => enabledFlag;
            set
            {
                if (value == enabledFlag) return;
                enabledFlag = value;
                if (this is MonoBehaviour mb && mb.awoken && gameObject.activeInHierarchy)
                    Engine.Call(mb, value ? "OnEnable" : "OnDisable");
            }
        }

        public bool isActiveAndEnabled => enabled && gameObject.activeInHierarchy;
    }

    public class Coroutine
    {
        internal MonoBehaviour owner;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal object waitingOn;
        internal float resumeTime;
        internal int yieldFrame;
        internal bool done;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;
        internal List<Coroutine> coroutines = new List<Coroutine>();

        internal override void ResetEngineState()
        {
            base.ResetEngineState();
            awoken = started = false;
            coroutines = new List<Coroutine>();
        }

        /// <summary>Runs to the first yield now; the rest runs from the frame loop.</summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var co = new Coroutine { owner = this };
            co.stack.Push(routine);
            // Only a destroyed owner is refused here; Unity also refuses, with an error, to start
            // a coroutine on an inactive object.
            if (destroyed) { co.done = true; return co; }
            coroutines.Add(co);
            Engine.Advance(co);
            return co;
        }

        public void StopAllCoroutines()
        {
            foreach (var co in coroutines) co.done = true;
            coroutines.Clear();
        }

        public static void print(object message) => Debug.Log(message);
    }

    public class Transform : Component
    {
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;
        internal Vector3 localEulerAngles;

        public Transform parent { get => parentTransform; set => SetParent(value); }

        public Transform root => parentTransform == null ? this : parentTransform.root;

        public int childCount => children.Count;

        public Transform GetChild(int index) => children[index];

        public void SetParent(Transform newParent, bool worldPositionStays = true)
        {
            Vector3 world = position;
            parentTransform?.children.Remove(this);
            parentTransform = newParent;
            newParent?.children.Add(this);
            // Only the world position is kept, whereas Unity also keeps world rotation and scale.
            if (worldPositionStays) position = world;
        }

        public Vector3 position
        {
            // Adds the local offsets up the parent chain and leaves out parent rotation and scale,
            // which Unity applies.
            get => parentTransform == null ? localPosition : parentTransform.position + localPosition;
            set => localPosition = parentTransform == null ? value : value - parentTransform.position;
        }

        /// <summary>A world point in this object's own space (positions here are offsets, as they are kept).</summary>
        public Vector3 InverseTransformPoint(Vector3 point) => point - position;

        /// <summary>Rotation in degrees, each angle kept within 0 to 360.</summary>
        public Vector3 eulerAngles
        {
            // Gives the local angles, whereas Unity's eulerAngles is the world rotation, with the
            // parents' rotations included.
            get => localEulerAngles;
            set => localEulerAngles = new Vector3(Wrap(value.x), Wrap(value.y), Wrap(value.z));
        }

        static float Wrap(float a) => ((a % 360) + 360) % 360;

        internal Vector3 lossyScale
        {
            get
            {
                Vector3 s = localScale;
                for (Transform t = parentTransform; t != null; t = t.parentTransform)
                    s = new Vector3(s.x * t.localScale.x, s.y * t.localScale.y, s.z * t.localScale.z);
                return s;
            }
        }

        /// <summary>Moves in the object's own space: the offset turns with its rotation about z.</summary>
        public void Translate(Vector3 translation)
        {
            position += Rotate(translation, new Vector3(0, 0, 1), localEulerAngles.z);
        }

        public void RotateAround(Vector3 point, Vector3 axis, float angle)
        {
            position = point + Rotate(position - point, axis.normalized, angle);
            eulerAngles = localEulerAngles + axis.normalized * angle;
        }

        static Vector3 Rotate(Vector3 v, Vector3 k, float degrees)
        {
            double a = degrees * Math.PI / 180;
            float cos = (float)Math.Cos(a), sin = (float)Math.Sin(a);
            var cross = new Vector3(k.y * v.z - k.z * v.y, k.z * v.x - k.x * v.z, k.x * v.y - k.y * v.x);
            float dot = k.x * v.x + k.y * v.y + k.z * v.z;
            return v * cos + cross * sin + k * (dot * (1 - cos));
        }

        /// <summary>This transform and all below it, depth first.</summary>
        internal IEnumerable<Transform> Tree()
        {
            yield return this;
            foreach (var child in children.ToList())
                foreach (var t in child.Tree()) yield return t;
        }
    }

    public class RectTransform : Transform
    {
        public Rect rect;
    }
}
