// Stand-in for the game engine (UnityEngine): objects, game objects, components, behaviours, instantiation and the serializer's field rules.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public class Object
    {
        static int nextId;
        readonly int id = ++nextId;
        string objName = "";
        internal bool destroyed;

        public virtual string name { get { return objName; } set { objName = value; } }
        /// <summary>
        /// Only the short type name follows the name here, where the engine prints the
        /// namespace-qualified type, such as UnityEngine.GameObject.
        /// </summary>
        public override string ToString() { return name + " (" + GetType().Name + ")"; }
        public override bool Equals(object o) { return ReferenceEquals(this, o); }
        public override int GetHashCode() { return id; }

        static bool Dead(Object o) { return (object)o == null || o.destroyed; }
        public static bool operator ==(Object a, Object b) { return Dead(a) || Dead(b) ? Dead(a) && Dead(b) : ReferenceEquals(a, b); }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return !Dead(o); }

        public static T Instantiate<T>(T original) where T : Object { return (T)Clone(original, null, null); }
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object { return (T)Clone(original, position, rotation); }

        public static void Destroy(Object obj) { Destroy(obj, 0f); }
        public static void Destroy(Object obj, float t) { if (obj) StandIn.destroys.Add((obj, Time.time + t)); }
        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            // Here the root of the object's hierarchy is kept, even when the target is a child;
            // the engine applies this only to root objects and logs a warning for a child instead.
            if (go) go.transform.root.gameObject.keep = true;
        }
        public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }
        public static Object FindObjectOfType(Type type)
        {
            foreach (GameObject go in StandIn.objects.ToArray())
                if (go.live)
                {
                    if (type.IsInstanceOfType(go)) return go;
                    foreach (Component c in go.components) if (type.IsInstanceOfType(c)) return c;
                }
            return null;
        }

        // Copies a GameObject tree as the engine does; references into the tree point at the copies.
        static Object Clone(Object original, Vector3? position, Quaternion? rotation)
        {
            var map = new Dictionary<object, object>();
            GameObject src = original as GameObject ?? ((Component)original).gameObject;
            GameObject root = CopyTree(src, map);
            root.name = src.name + "(Clone)";
            Transform t = root.transform;
            foreach (var pair in map)
                if (pair.Key is Component c && !(c is Transform)) Serializer.Copy(c, pair.Value, map, 0);
            t.localPosition = position ?? src.transform.position;
            t.localRotation = rotation ?? src.transform.rotation;
            StandIn.Refresh(StandIn.Snapshot(root, false));
            return original is GameObject ? root : (Object)map[original];
        }

        static GameObject CopyTree(GameObject src, Dictionary<object, object> map)
        {
            var go = new GameObject(src.name);
            go.tag = src.tag;
            go.layer = src.layer;
            go.self = src.self;
            map[src] = go;
            map[src.transform] = go.transform;
            go.transform.localPosition = src.transform.localPosition;
            go.transform.localRotation = src.transform.localRotation;
            go.transform.localScale = src.transform.localScale;
            foreach (Component c in src.components)
            {
                if (c is Transform) continue;
                var copy = (Component)Serializer.Create(c.GetType());
                if (c is Behaviour b) ((Behaviour)copy).on = b.on;
                go.Attach(copy);
                map[c] = copy;
            }
            foreach (Transform child in src.transform.children.ToArray())
            {
                GameObject cc = CopyTree(child.gameObject, map);
                cc.transform.parentT = go.transform;
                go.transform.children.Add(cc.transform);
            }
            return go;
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool self = true, keep, prefabMark;
        /// <summary>
        /// Any string is accepted here, while the engine throws when a tag that is not defined in
        /// its tag list is assigned.
        /// </summary>
        public string tag = "Untagged";
        /// <summary>
        /// Any int is kept here, while the engine accepts only layers 0 to 31; a larger value would
        /// index past the 32 by 32 table that Physics looks up by layer.
        /// </summary>
        public int layer;
        public Transform transform { get; private set; }

        public GameObject() : this("New Game Object") { }
        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform();
            Attach(transform);
            StandIn.objects.Add(this);
        }

        public bool activeSelf { get { return self; } }
        public bool activeInHierarchy { get { return self && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
        internal bool inPrefab { get { return prefabMark || (transform.parent != null && transform.parent.gameObject.inPrefab); } }
        internal bool live { get { return !destroyed && activeInHierarchy && !inPrefab; } }

        public void SetActive(bool value)
        {
            if (value == self) return;
            var before = StandIn.Snapshot(this, true);
            self = value;
            StandIn.Refresh(before);
        }

        internal void Attach(Component c)
        {
            c.gameObject = this;
            components.Add(c);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(Type type)
        {
            var c = (Component)Serializer.Create(type);
            Serializer.Fill(c, 0);
            Attach(c);
            if (c is MonoBehaviour mb) StandIn.Wake(mb);
            return c;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components) if (c is T t) return t;
            return default(T);
        }
        public T[] GetComponents<T>()
        {
            var list = new List<T>();
            foreach (Component c in components) if (c is T t) list.Add(t);
            return list.ToArray();
        }
        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            T[] all = GetComponentsInChildren<T>(includeInactive);
            return all.Length > 0 ? all[0] : default(T);
        }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            var list = new List<T>();
            Collect(list, includeInactive);
            return list.ToArray();
        }
        void Collect<T>(List<T> list, bool includeInactive)
        {
            if (!includeInactive && !activeInHierarchy) return;
            foreach (Component c in components) if (c is T t) list.Add(t);
            foreach (Transform child in transform.children) child.gameObject.Collect(list, includeInactive);
        }
        public T GetComponentInParent<T>(bool includeInactive = false)
        {
            for (Transform t = transform; t != null; t = t.parent)
            {
                if (!includeInactive && !t.gameObject.activeInHierarchy) continue;
                T c = t.gameObject.GetComponent<T>();
                if (c != null) return c;
            }
            return default(T);
        }

        /// <summary>
        /// A tag that is not defined just gives false here, unlike the engine, which reports an
        /// error for it.
        /// </summary>
        public bool CompareTag(string tag) { return this.tag == tag; }

        public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            bool received = false;
            if (activeInHierarchy)
                foreach (Component c in components.ToArray())
                    if (c is MonoBehaviour && !c.destroyed) received |= StandIn.Send(c, methodName, value, value != null);
            if (!received && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            var list = new List<GameObject>();
            foreach (GameObject go in StandIn.objects) if (go.live && go.tag == tag) list.Add(go);
            return list.ToArray();
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
        public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }

        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
        public T[] GetComponents<T>() { return gameObject.GetComponents<T>(); }
        public T GetComponentInChildren<T>(bool includeInactive = false) { return gameObject.GetComponentInChildren<T>(includeInactive); }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return gameObject.GetComponentsInChildren<T>(includeInactive); }
        public T GetComponentInParent<T>(bool includeInactive = false) { return gameObject.GetComponentInParent<T>(includeInactive); }
        public bool CompareTag(string tag) { return gameObject.tag == tag; }
        public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) { gameObject.SendMessage(methodName, value, options); }
    }

    public class Behaviour : Component
    {
        internal bool on = true;
        public bool enabled
        {
            get { return on; }
            set
            {
                if (on == value) return;
                on = value;
                if (this is MonoBehaviour mb)
                {
                    if (value) StandIn.Wake(mb);
                    else if (mb.onEnabled) { mb.onEnabled = false; StandIn.Send(mb, "OnDisable"); }
                }
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, onEnabled, started;

        public void Invoke(string methodName, float time) { StandIn.invokes.Add(new StandIn.Inv { mb = this, name = methodName, at = Time.time + time, rate = -1 }); }
        public void InvokeRepeating(string methodName, float time, float repeatRate) { StandIn.invokes.Add(new StandIn.Inv { mb = this, name = methodName, at = Time.time + time, rate = repeatRate }); }
        public void CancelInvoke() { StandIn.invokes.RemoveAll(i => i.mb == (object)this); }
        public void CancelInvoke(string methodName) { StandIn.invokes.RemoveAll(i => i.mb == (object)this && i.name == methodName); }
        public bool IsInvoking(string methodName) { return StandIn.invokes.Exists(i => i.mb == (object)this && i.name == methodName); }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (!gameObject.live)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
                return null;
            }
            return StandIn.StartCoroutine(this, routine);
        }
        public void StopCoroutine(Coroutine routine) { if (routine != null) StandIn.Stop(routine); }
        public void StopCoroutine(IEnumerator routine)
        {
            foreach (Coroutine c in StandIn.coroutines.ToArray()) if (c.routine == routine) StandIn.Stop(c);
        }
    }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject { return (T)CreateInstance(typeof(T)); }
        public static ScriptableObject CreateInstance(Type type)
        {
            var so = (ScriptableObject)Serializer.Create(type);
            Serializer.Fill(so, 0);
            StandIn.Send(so, "Awake");
            StandIn.Send(so, "OnEnable");
            return so;
        }
    }

    // The engine serializer's rules: which fields it keeps, how AddComponent fills them, how Instantiate copies them.
    static class Serializer
    {
        static readonly Assembly engine = typeof(Object).Assembly;

        internal static object Create(Type t)
        {
            return t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
                ? Activator.CreateInstance(t, true) : RuntimeHelpers.GetUninitializedObject(t);
        }

        // Fields declared by stand-ins are all kept on copies; the game's keep public and [SerializeField] ones, as AddComponent fills them.
        static IEnumerable<FieldInfo> Fields(Type t, bool copy)
        {
            for (; t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(Object) && t != typeof(object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if ((copy && t.Assembly == engine) || (!f.IsInitOnly && !f.IsNotSerialized && (f.IsPublic || f.IsDefined(typeof(SerializeField)))))
                        yield return f;
        }

        static bool IsList(Type t) { return t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>); }
        static bool IsSerialClass(Type t)
        {
            return t.IsClass && !t.IsAbstract && t.IsDefined(typeof(SerializableAttribute), false) && !typeof(Object).IsAssignableFrom(t)
                && !typeof(Delegate).IsAssignableFrom(t) && !t.IsArray && t.Namespace?.StartsWith("System") != true;
        }

        internal static void Fill(object o, int depth)
        {
            if (depth > 7) return;
            foreach (FieldInfo f in Fields(o.GetType(), false))
            {
                if (f.GetValue(o) != null) continue;
                Type t = f.FieldType;
                object v = null;
                if (t == typeof(string)) v = "";
                else if (t.IsArray && t.GetArrayRank() == 1) v = Array.CreateInstance(t.GetElementType(), 0);
                else if (IsList(t)) v = Activator.CreateInstance(t);
                else if (IsSerialClass(t)) { v = Create(t); Fill(v, depth + 1); }
                if (v != null) f.SetValue(o, v);
            }
        }

        internal static void Copy(object src, object dst, Dictionary<object, object> map, int depth)
        {
            foreach (FieldInfo f in Fields(src.GetType(), true))
            {
                Type t = f.FieldType;
                if (f.DeclaringType.Assembly == engine || t.IsValueType || t == typeof(string) || typeof(Object).IsAssignableFrom(t) || t.IsArray || IsList(t) || IsSerialClass(t))
                    f.SetValue(dst, Value(f.GetValue(src), map, depth));
            }
        }

        // A lambda is how the host's part writes a persistent call with an argument: what it captured from the tree points at the copies.
        static object Captured(object v, Dictionary<object, object> map, int depth)
        {
            if (v == null || !v.GetType().IsDefined(typeof(CompilerGeneratedAttribute), false)) return Value(v, map, depth);
            object copy = RuntimeHelpers.GetUninitializedObject(v.GetType());
            foreach (FieldInfo f in v.GetType().GetFields())
                f.SetValue(copy, Captured(f.GetValue(v), map, depth));
            return copy;
        }

        static object Value(object v, Dictionary<object, object> map, int depth)
        {
            if (v == null || v is string || v.GetType().IsValueType) return v;
            if (v is Object o) return map.TryGetValue(o, out object m) ? m : o;
            if (v is Array a)
            {
                Array r = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) r.SetValue(Value(a.GetValue(i), map, depth), i);
                return r;
            }
            if (v is Delegate d)
            {
                Delegate r = null;
                foreach (Delegate x in d.GetInvocationList())
                {
                    object t = Captured(x.Target, map, depth);
                    r = Delegate.Combine(r, t != x.Target ? Delegate.CreateDelegate(x.GetType(), t, x.Method) : x);
                }
                return r;
            }
            Type type = v.GetType();
            if (IsList(type) || v is IDictionary)
            {
                object r = Activator.CreateInstance(type);
                if (v is IDictionary dict) foreach (DictionaryEntry e in dict) ((IDictionary)r)[e.Key] = Value(e.Value, map, depth);
                else foreach (object e in (IList)v) ((IList)r).Add(Value(e, map, depth));
                return r;
            }
            if (IsSerialClass(type) && depth < 7)
            {
                object r = Create(type);
                Copy(v, r, map, depth + 1);
                return r;
            }
            return v;
        }
    }
}
