// Stand-in for the Unity engine: objects, GameObjects, components, transforms, behaviours and
// Instantiate's cloning. A destroyed object compares equal to null, as in Unity.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public class Object
    {
        string objectName = "";
        internal bool destroyed;

        public virtual string name { get => objectName; set => objectName = value; }

        static bool Dead(Object o) => ReferenceEquals(o, null) || o.destroyed;
        public static bool operator ==(Object a, Object b) => Dead(a) ? Dead(b) : !Dead(b) && ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !Dead(o);
        public override bool Equals(object other) => other is Object o ? this == o : other == null && destroyed;
        public override int GetHashCode() => RuntimeHelpers.GetHashCode(this);

        /// <summary>Destroyed at the end of the frame.</summary>
        public static void Destroy(Object obj) { if (obj) Engine.doomed.Add(obj); }
        public static void DestroyImmediate(Object obj) => Engine.Kill(obj);

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            if (go == null) return;
            if (go.transform.parent != null) Debug.LogWarning("DontDestroyOnLoad only works for root GameObjects or components on root GameObjects.");
            else go.kept = true;
        }

        public static T Instantiate<T>(T original, Transform parent) where T : Object => Engine.Clone(original, parent, null, Quaternion.identity);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object => Engine.Clone(original, null, position, rotation);

        /// <summary>Active objects of the loaded scenes (DontDestroyOnLoad ones included), no assets.</summary>
        public static T FindObjectOfType<T>() where T : Object => Engine.Live().OfType<T>().FirstOrDefault();
        public static T[] FindObjectsOfType<T>() where T : Object => Engine.Live().OfType<T>().ToArray();
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> comps = new List<Component>();
        internal bool active = true, asset, kept;
        public string tag = "Untagged";
        public int layer;

        /// <summary>
        /// Only this named constructor exists here; Unity's GameObject also has a parameterless
        /// one, which names the object "New Game Object".
        /// </summary>
        public GameObject(string name)
        {
            this.name = name;
            asset = Engine.prefabBuilds > 0;
            if (!asset) Engine.objs.Add(this);
            Attach(transform = new Transform());
        }

        public Transform transform { get; private set; }
        public bool activeSelf => active;
        public bool activeInHierarchy => active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        public bool CompareTag(string tag) => this.tag == tag;

        public void SetActive(bool value)
        {
            if (active == value) return;
            active = value;
            Engine.Sync(this);
        }

        void Attach(Component c)
        {
            c.gameObject = this;
            comps.Add(c);
            if (!asset) Engine.comps.Add(c);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        /// <summary>At run time Awake and OnEnable run at once; inside a scene or prefab build, after it.</summary>
        public Component AddComponent(Type type)
        {
            if (type == typeof(RectTransform) && !(transform is RectTransform)) UseRectTransform();
            if (typeof(Transform).IsAssignableFrom(type)) return transform;
            Component c = (Component)Activator.CreateInstance(type, true);
            Attach(c);
            if (c is MonoBehaviour b) Engine.Sync(b);
            return c;
        }

        /// <summary>A RectTransform takes the Transform's place, as in Unity.</summary>
        void UseRectTransform()
        {
            Transform old = transform;
            RectTransform r = new RectTransform { localPosition = old.localPosition, localRotation = old.localRotation, localScale = old.localScale };
            r.gameObject = this;
            comps[0] = transform = r;
            if (!asset) { old.destroyed = true; Engine.comps.Add(r); }
            if ((r.parentT = old.parentT) != null) r.parentT.children[r.parentT.children.IndexOf(old)] = r;
            foreach (Transform child in old.children) { child.parentT = r; r.children.Add(child); }
        }

        public T GetComponent<T>() => comps.OfType<T>().FirstOrDefault();
        public T[] GetComponents<T>() => comps.OfType<T>().ToArray();
        public T GetComponentInChildren<T>(bool includeInactive = false) => GetComponentsInChildren<T>(includeInactive).FirstOrDefault();

        /// <summary>Depth first from this object; without includeInactive, only active objects' components.</summary>
        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            List<T> found = new List<T>();
            Collect(transform, found, includeInactive);
            return found.ToArray();
        }

        static void Collect<T>(Transform t, List<T> found, bool includeInactive)
        {
            if (!includeInactive && !t.gameObject.activeInHierarchy) return;
            found.AddRange(t.gameObject.comps.OfType<T>());
            foreach (Transform child in t.children.ToArray()) Collect(child, found, includeInactive);
        }

        /// <summary>Calls the methods of that name (any access) of its scripts, with value when they take one.</summary>
        public void SendMessage(string methodName, object value = null)
        {
            bool received = false;
            foreach (MonoBehaviour b in comps.OfType<MonoBehaviour>().ToArray())
            {
                MethodInfo m = Engine.FindMethod(b.GetType(), methodName, 1) ?? Engine.FindMethod(b.GetType(), methodName, 0);
                if (m == null) continue;
                received = true;
                Engine.Call(b, m, m.GetParameters().Length == 1 ? new[] { value } : null);
            }
            if (!received) Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }

        /// <summary>An active object of that name.</summary>
        public static GameObject Find(string name) => Engine.objs.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
        /// <summary>
        /// A tag that no object carries gives null here whether or not it is defined, whereas Unity
        /// throws a UnityException for a tag that is not defined in its tag manager.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag) => Engine.objs.FirstOrDefault(g => g.tag == tag && g.activeInHierarchy);
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public bool CompareTag(string tag) => gameObject.CompareTag(tag);
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T[] GetComponents<T>() => gameObject.GetComponents<T>();
        public T GetComponentInChildren<T>(bool includeInactive = false) => gameObject.GetComponentInChildren<T>(includeInactive);
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => gameObject.GetComponentsInChildren<T>(includeInactive);

        /// <summary>The first on this object or a parent, among active objects.</summary>
        public T GetComponentInParent<T>()
        {
            for (Transform t = transform; t != null; t = t.parent)
            {
                T c = t.gameObject.activeInHierarchy ? t.gameObject.GetComponent<T>() : default;
                if (c != null) return c;
            }
            return default;
        }
    }

    /// <summary>Local position, rotation and scale under the parent; scale does not reach the children.</summary>
    public class Transform : Component
    {
        internal Transform parentT;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        public Transform parent { get => parentT; set => SetParent(value); }
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];
        /// <summary>
        /// Only direct children whose name equals n are searched, so a path such as "a/b" finds
        /// nothing here, whereas Unity's Transform.Find follows such paths down the hierarchy.
        /// </summary>
        public Transform Find(string n) => children.FirstOrDefault(c => c.name == n);
        public void SetParent(Transform p) => SetParent(p, true);

        public void SetParent(Transform p, bool worldPositionStays)
        {
            Vector3 pos = position;
            Quaternion rot = rotation;
            parentT?.children.Remove(this);
            parentT = p;
            p?.children.Add(this);
            if (worldPositionStays) { position = pos; rotation = rot; }
            Engine.Sync(gameObject);
        }

        public Vector3 position
        {
            get => parentT == null ? localPosition : parentT.position + parentT.rotation * localPosition;
            set => localPosition = parentT == null ? value : Quaternion.Inverse(parentT.rotation) * (value - parentT.position);
        }

        public Quaternion rotation
        {
            get => parentT == null ? localRotation : parentT.rotation * localRotation;
            set => localRotation = parentT == null ? value : Quaternion.Inverse(parentT.rotation) * value;
        }

        public Vector3 up => rotation * Vector3.up;
        public Vector3 forward => rotation * Vector3.forward;

        public void RotateAround(Vector3 point, Vector3 axis, float angle)
        {
            Quaternion q = Quaternion.AngleAxis(angle, axis);
            position = point + q * (position - point);
            rotation = q * rotation;
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 offsetMin, offsetMax;
    }

    public class Behaviour : Component
    {
        internal bool on = true;

        public bool enabled
        {
            get => on;
            set { if (on == value) return; on = value; if (this is MonoBehaviour b) Engine.Sync(b); }
        }
    }

    /// <summary>Awake, OnEnable, Start, Update, OnDisable and OnDestroy of any access are called by the engine.</summary>
    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, live, started;

        public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);
        public void StopAllCoroutines() => Engine.StopCoroutines(this);
        public void Invoke(string methodName, float time) => Engine.AddInvoke(this, methodName, time, 0);
        public void InvokeRepeating(string methodName, float time, float repeatRate) => Engine.AddInvoke(this, methodName, time, repeatRate);
        public void CancelInvoke() => Engine.CancelInvokes(this, null);
        public void CancelInvoke(string methodName) => Engine.CancelInvokes(this, methodName);
        public static void print(object message) => Debug.Log(message);
    }

    public class ScriptableObject : Object
    {
        /// <summary>
        /// No Awake or OnEnable runs on the new instance here, whereas Unity calls a
        /// ScriptableObject's Awake and OnEnable when CreateInstance makes it.
        /// </summary>
        public static T CreateInstance<T>() where T : ScriptableObject => (T)Activator.CreateInstance(typeof(T), true);
    }

    internal static partial class Engine
    {
        internal static IEnumerable<Object> Live()
        {
            foreach (GameObject g in objs.ToArray())
            {
                if (!g.activeInHierarchy) continue;
                yield return g;
                foreach (Component c in g.comps.ToArray()) yield return c;
            }
        }

        /// <summary>OnDisable and OnDestroy, then the object (with its children) counts as null.</summary>
        internal static void Kill(Object o)
        {
            // A Transform is passed over silently here, whereas Unity refuses to destroy a
            // Transform and logs an error.
            if (!o || o is Transform) return;
            if (o is MonoBehaviour mb) Down(mb);
            if (o is Component c) { c.destroyed = true; c.gameObject.comps.Remove(c); return; }
            if (o is GameObject g)
            {
                foreach (MonoBehaviour b in g.GetComponentsInChildren<MonoBehaviour>(true)) Down(b);
                g.transform.parentT?.children.Remove(g.transform);
                Mark(g);
            }
            else o.destroyed = true;
        }

        static void Down(MonoBehaviour b)
        {
            StopCoroutines(b);
            if (b.live) { b.live = false; Hook(b, OnDisable); }
            if (b.awoken && !b.destroyed) Hook(b, OnDestroy);
        }

        static void Mark(GameObject g)
        {
            g.destroyed = true;
            foreach (Component c in g.comps) c.destroyed = true;
            foreach (Transform child in g.transform.children) Mark(child.gameObject);
        }

        /// <summary>Clones the original's hierarchy; Awake and OnEnable follow once the whole clone is wired.</summary>
        internal static T Clone<T>(T original, Transform parent, Vector3? position, Quaternion rotation) where T : Object
        {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject source = original as GameObject ?? (original as Component)?.gameObject;
            // Only GameObjects and components can be cloned here; Unity's Instantiate also copies
            // other objects, such as a ScriptableObject.
            if (source == null) throw new ArgumentException("The stand-in instantiates GameObjects and components only.");
            Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            building++;
            try
            {
                GameObject root = CloneTree(source, map);
                root.name = source.name + "(Clone)";
                if (parent != null) root.transform.SetParent(parent, false);
                if (position.HasValue) { root.transform.position = position.Value; root.transform.rotation = rotation; }
                foreach (KeyValuePair<object, object> pair in map.ToArray())
                {
                    if (pair.Key is Component c) CopyFields(c, pair.Value, map);
                    if (pair.Key is Behaviour b) ((Behaviour)pair.Value).on = b.on;
                }
                return (T)map[original];
            }
            finally { EndBuild(); }
        }

        static GameObject CloneTree(GameObject s, Dictionary<object, object> map)
        {
            GameObject g = new GameObject(s.name) { tag = s.tag, layer = s.layer, active = s.active };
            if (s.transform is RectTransform) g.AddComponent<RectTransform>();
            g.transform.localPosition = s.transform.localPosition;
            g.transform.localRotation = s.transform.localRotation;
            g.transform.localScale = s.transform.localScale;
            map[s] = g;
            foreach (Component c in s.comps) map[c] = c is Transform ? g.transform : g.AddComponent(c.GetType());
            foreach (Transform child in s.transform.children.ToArray()) CloneTree(child.gameObject, map).transform.SetParent(g.transform, false);
            return g;
        }

        static void CopyFields(object from, object to, Dictionary<object, object> map)
        {
            foreach (FieldInfo f in Fields(from.GetType())) f.SetValue(to, CopyValue(f.GetValue(from), map));
        }

        /// <summary>References into the cloned hierarchy point at the clones; serializable plain data is copied deep.</summary>
        static object CopyValue(object v, Dictionary<object, object> map)
        {
            switch (v)
            {
                case null: return null;
                case Object o: return map.TryGetValue(o, out object clone) ? clone : o;
                case Array a:
                    Array copy = (Array)a.Clone();
                    for (int i = 0; i < a.Length; i++) copy.SetValue(CopyValue(a.GetValue(i), map), i);
                    return copy;
                case IList list:
                    IList newList = (IList)Activator.CreateInstance(v.GetType());
                    foreach (object item in list) newList.Add(CopyValue(item, map));
                    return newList;
                case string _:
                case Delegate _:
                case ValueType _: return v;
            }
            object n = New(v.GetType());
            CopyFields(v, n, map);
            return n;
        }

        static readonly Dictionary<Type, FieldInfo[]> fieldCache = new Dictionary<Type, FieldInfo[]>();

        /// <summary>
        /// The fields Unity serializes: public or [SerializeField] (every field of the engine's own
        /// types), not static, readonly or [NonSerialized], of a serializable type; base classes too.
        /// </summary>
        internal static FieldInfo[] Fields(Type type)
        {
            if (fieldCache.TryGetValue(type, out FieldInfo[] cached)) return cached;
            List<FieldInfo> list = new List<FieldInfo>();
            for (Type t = type; t != null && t != typeof(object) && t != typeof(Object) && t != typeof(Component)
                && t != typeof(Transform) && t != typeof(Behaviour) && t != typeof(MonoBehaviour) && t != typeof(ScriptableObject); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (!f.IsDefined(typeof(NonSerializedAttribute), false) && !f.IsInitOnly
                        && (f.IsPublic || Builtin(t) || f.IsDefined(typeof(SerializeField), true)) && Storable(f.FieldType, Builtin(t)))
                        list.Add(f);
                }
            }
            return fieldCache[type] = list.ToArray();
        }

        static bool Builtin(Type t) => t.Namespace != null && t.Namespace.StartsWith("UnityEngine");

        static bool Storable(Type t, bool builtin)
        {
            if (t.IsArray) return Storable(t.GetElementType(), builtin);
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Storable(t.GetGenericArguments()[0], builtin);
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
            if (typeof(Delegate).IsAssignableFrom(t)) return builtin;
            return t.IsDefined(typeof(SerializableAttribute), false) && (Builtin(t) || !t.IsGenericType && !(t.Namespace ?? "").StartsWith("System"));
        }

        /// <summary>A new instance; without a parameterless constructor it is left uninitialized, as Unity does.</summary>
        internal static object New(Type t)
        {
            if (t.IsValueType || t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null)
                return Activator.CreateInstance(t, true);
            return RuntimeHelpers.GetUninitializedObject(t);
        }
    }
}
