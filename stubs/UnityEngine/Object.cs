// Stand-in for the Unity engine: the object model (Object, GameObject, Component, Behaviour, MonoBehaviour).
// Plain managed objects; messages (Awake, OnEnable, Start, Update, ...) are found by reflection and called by FrameHost.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        static int s_NextId;
        int m_InstanceId = ++s_NextId;
        string m_Name = string.Empty;
        internal bool m_Destroyed;

        public virtual string name
        {
            get { return m_Name; }
            set { m_Name = value; }
        }

        public HideFlags hideFlags { get; set; }

        public int GetInstanceID() { return m_InstanceId; }

        public override string ToString() { return name + " (" + GetType().FullName + ")"; }

        /// <summary>Unity's "fake null": a destroyed object compares equal to null.</summary>
        static bool IsNull(Object o) { return (object)o == null || o.m_Destroyed; }

        public static bool operator ==(Object a, Object b)
        {
            bool an = IsNull(a), bn = IsNull(b);
            if (an || bn) return an && bn;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }

        public static implicit operator bool(Object o) { return !IsNull(o); }

        public override bool Equals(object other) { return ReferenceEquals(this, other) || (other == null && m_Destroyed); }

        public override int GetHashCode() { return m_InstanceId; }

        internal Object ShallowCopy()
        {
            return (Object)MemberwiseClone();
        }

        // ---- destroy ----

        public static void Destroy(Object obj) { Destroy(obj, 0f); }

        public static void Destroy(Object obj, float t)
        {
            if (IsNull(obj)) return;
            FrameHost.QueueDestroy(obj, t);
        }

        public static void DestroyImmediate(Object obj) { DestroyImmediate(obj, false); }

        /// <summary>
        /// allowDestroyingAssets is ignored in this stub, so an object marked as an asset is torn
        /// down like any scene object; Unity instead refuses to destroy an asset unless that flag
        /// is true and logs an error.
        /// </summary>
        public static void DestroyImmediate(Object obj, bool allowDestroyingAssets)
        {
            if (IsNull(obj)) return;
            if (obj is GameObject go) GameObject.DestroyTree(go);
            else if (obj is Component c) c.DestroyComponent();
            else obj.m_Destroyed = true;
        }

        /// <summary>
        /// This stub has an empty body and keeps no record of the target; Unity marks the root
        /// object so it is not destroyed when a new scene is loaded.
        /// </summary>
        public static void DontDestroyOnLoad(Object target) { }

        // ---- find ----

        public static Object FindObjectOfType(Type type)
        {
            return FindObjectsOfType(type).FirstOrDefault();
        }

        public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }

        public static Object[] FindObjectsOfType(Type type)
        {
            var result = new List<Object>();
            foreach (var go in GameObject.AllSceneObjects())
            {
                if (!go.activeInHierarchy) continue;
                if (type.IsInstanceOfType(go)) result.Add(go);
                foreach (var c in go.m_Components)
                {
                    if (type.IsInstanceOfType(c) && !c.m_Destroyed) result.Add(c);
                }
            }
            return result.ToArray();
        }

        public static T[] FindObjectsOfType<T>() where T : Object { return FindObjectsOfType(typeof(T)).Cast<T>().ToArray(); }

        // ---- instantiate ----

        public static Object Instantiate(Object original) { return Clone(original, null, false, false, default(Vector3), default(Quaternion)); }

        public static Object Instantiate(Object original, Transform parent) { return Clone(original, parent, false, false, default(Vector3), default(Quaternion)); }

        public static Object Instantiate(Object original, Transform parent, bool instantiateInWorldSpace)
        {
            return Clone(original, parent, instantiateInWorldSpace, false, default(Vector3), default(Quaternion));
        }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            return Clone(original, null, true, true, position, rotation);
        }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation, Transform parent)
        {
            return Clone(original, parent, true, true, position, rotation);
        }

        public static T Instantiate<T>(T original) where T : Object { return (T)Instantiate((Object)original); }

        public static T Instantiate<T>(T original, Transform parent) where T : Object { return (T)Instantiate((Object)original, parent); }

        public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object
        {
            return (T)Instantiate((Object)original, parent, worldPositionStays);
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            return (T)Instantiate((Object)original, position, rotation);
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object
        {
            return (T)Instantiate((Object)original, position, rotation, parent);
        }

        static Object Clone(Object original, Transform parent, bool worldStays, bool hasPose, Vector3 position, Quaternion rotation)
        {
            if (IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject srcGo = original as GameObject ?? (original as Component)?.gameObject;
            if (srcGo == null)
            {
                // The copy of an object that is neither a GameObject nor a Component is a
                // MemberwiseClone here, so its reference-type fields point at the same objects as
                // the original's; Unity's Instantiate copies the object's serialized data instead.
                Object copy = original.ShallowCopy();
                copy.m_InstanceId = ++s_NextId;
                copy.name = original.name + "(Clone)";
                return copy;
            }
            var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            GameObject root = ObjectCloner.CloneTree(srcGo, map);
            ObjectCloner.CopyComponentFields(map);
            root.name = srcGo.name + "(Clone)";
            Transform src = srcGo.transform, rt = root.transform;
            GameObject.s_Roots.Add(root);
            if (hasPose)
            {
                rt.m_LocalPosition = position;
                rt.m_LocalRotation = rotation;
                if (parent != null) rt.SetParentSilently(parent, true);
            }
            else if (parent == null || worldStays)
            {
                // a copy of a child object starts where the original is in the world
                rt.m_LocalPosition = src.position;
                rt.m_LocalRotation = src.rotation;
                if (parent != null) rt.SetParentSilently(parent, true);
            }
            else
            {
                rt.SetParentSilently(parent, false);
            }
            if (root.activeInHierarchy) GameObject.PropagateActivation(root, true);
            return original is GameObject ? root : map[original];
        }
    }

    public sealed class GameObject : Object
    {
        internal static readonly List<GameObject> s_Roots = new List<GameObject>();
        /// <summary>Set while a prefab template is being built: its objects are assets (no messages, not in the scene).</summary>
        internal static bool s_BuildingAsset;

        internal readonly List<Component> m_Components = new List<Component>();
        internal bool m_ActiveSelf = true;
        internal bool m_IsAsset;
        readonly Transform m_Transform;
        string m_Tag = "Untagged";

        public GameObject() : this("New Game Object") { }

        public GameObject(string name) : this(name, s_BuildingAsset, true) { }

        public GameObject(string name, params Type[] components) : this(name)
        {
            foreach (var t in components) AddComponent(t);
        }

        internal GameObject(string name, bool isAsset, bool register)
        {
            this.name = name;
            m_IsAsset = isAsset;
            m_Transform = new Transform();
            m_Transform.m_GameObject = this;
            m_Components.Add(m_Transform);
            if (register && !isAsset) s_Roots.Add(this);
        }

        public Transform transform { get { return m_Transform; } }
        public GameObject gameObject { get { return this; } }
        /// <summary>
        /// Any int is stored in this stub; Unity accepts only layers 0 to 31 and logs an error for
        /// other values.
        /// </summary>
        public int layer { get; set; }

        public string tag
        {
            get { return m_Tag; }
            // This stub accepts any string and turns null or empty into Untagged; Unity throws
            // when the tag is not one defined in the project's tag list.
            set { m_Tag = string.IsNullOrEmpty(value) ? "Untagged" : value; }
        }

        /// <summary>
        /// Only a plain string comparison here; Unity also reports an error when the tag passed in
        /// is not defined.
        /// </summary>
        public bool CompareTag(string tag) { return m_Tag == tag; }

        public bool activeSelf { get { return m_ActiveSelf; } }

        public bool activeInHierarchy
        {
            get
            {
                if (!m_ActiveSelf || m_IsAsset || m_Destroyed) return false;
                Transform p = m_Transform.m_Parent;
                return p == null || p.m_GameObject.activeInHierarchy;
            }
        }

        public void SetActive(bool value)
        {
            if (m_ActiveSelf == value || m_Destroyed) return;
            bool was = activeInHierarchy;
            m_ActiveSelf = value;
            bool now = activeInHierarchy;
            if (was != now) PropagateActivation(this, now);
        }

        /// <summary>Calls Awake/OnEnable (or OnDisable) down the part of the tree whose activeInHierarchy changed.</summary>
        internal static void PropagateActivation(GameObject go, bool nowActive, bool destroying = false)
        {
            foreach (var c in go.m_Components.ToArray())
            {
                if (c is MonoBehaviour mb && !mb.m_Destroyed)
                {
                    if (go.activeInHierarchy != nowActive && !destroying) return;
                    if (nowActive) mb.Activate();
                    else mb.Deactivate();
                }
            }
            foreach (var child in go.m_Transform.m_Children.ToArray())
            {
                if (child.m_GameObject.m_ActiveSelf && !child.m_GameObject.m_Destroyed) PropagateActivation(child.m_GameObject, nowActive, destroying);
            }
        }

        // ---- components ----

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(Type componentType)
        {
            if (componentType == typeof(Transform)) return m_Transform;
            foreach (RequireComponent req in componentType.GetCustomAttributes(typeof(RequireComponent), true))
            {
                foreach (var t in new[] { req.m_Type0, req.m_Type1, req.m_Type2 })
                {
                    if (t != null && GetComponent(t) == null) AddComponent(t);
                }
            }
            var c = (Component)Activator.CreateInstance(componentType, true);
            c.m_GameObject = this;
            m_Components.Add(c);
            if (c is MonoBehaviour mb && activeInHierarchy) mb.Activate();
            return c;
        }

        public Component GetComponent(Type type)
        {
            foreach (var c in m_Components)
            {
                if (type.IsInstanceOfType(c) && !c.m_Destroyed) return c;
            }
            return null;
        }

        public T GetComponent<T>()
        {
            foreach (var c in m_Components)
            {
                if (c is T t && !c.m_Destroyed) return t;
            }
            return default(T);
        }

        public Component GetComponent(string type)
        {
            return m_Components.FirstOrDefault(c => c.GetType().Name == type && !c.m_Destroyed);
        }

        public Component[] GetComponents(Type type) { return m_Components.Where(c => type.IsInstanceOfType(c) && !c.m_Destroyed).ToArray(); }

        public T[] GetComponents<T>() { return m_Components.Where(c => !c.m_Destroyed).OfType<T>().ToArray(); }

        public void GetComponents<T>(List<T> results)
        {
            results.Clear();
            results.AddRange(GetComponents<T>());
        }

        public T GetComponentInChildren<T>() { return GetComponentInChildren<T>(false); }

        public T GetComponentInChildren<T>(bool includeInactive) { return GetComponentsInChildren<T>(includeInactive).FirstOrDefault(); }

        public Component GetComponentInChildren(Type type) { return GetComponentInChildren(type, false); }

        public Component GetComponentInChildren(Type type, bool includeInactive)
        {
            return GetComponentsInChildren(type, includeInactive).FirstOrDefault();
        }

        public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            var result = new List<T>();
            CollectInChildren(this, includeInactive, c => { if (c is T t) result.Add(t); });
            return result.ToArray();
        }

        public void GetComponentsInChildren<T>(bool includeInactive, List<T> result)
        {
            result.Clear();
            result.AddRange(GetComponentsInChildren<T>(includeInactive));
        }

        public void GetComponentsInChildren<T>(List<T> result) { GetComponentsInChildren(false, result); }

        public Component[] GetComponentsInChildren(Type type, bool includeInactive = false)
        {
            var result = new List<Component>();
            CollectInChildren(this, includeInactive, c => { if (type.IsInstanceOfType(c)) result.Add(c); });
            return result.ToArray();
        }

        static void CollectInChildren(GameObject go, bool includeInactive, Action<Component> visit)
        {
            if (!includeInactive && !go.activeInHierarchy && !go.m_IsAsset) return;
            if (!includeInactive && go.m_IsAsset && !go.m_ActiveSelf) return;
            foreach (var c in go.m_Components.ToArray())
            {
                if (!c.m_Destroyed) visit(c);
            }
            foreach (var child in go.m_Transform.m_Children.ToArray()) CollectInChildren(child.m_GameObject, includeInactive, visit);
        }

        public T GetComponentInParent<T>() { return GetComponentsInParent<T>(false).FirstOrDefault(); }

        public Component GetComponentInParent(Type type)
        {
            for (Transform t = m_Transform; t != null; t = t.m_Parent)
            {
                if (!t.m_GameObject.activeInHierarchy && !m_IsAsset) continue;
                var c = t.m_GameObject.GetComponent(type);
                if (c != null) return c;
            }
            return null;
        }

        public T[] GetComponentsInParent<T>(bool includeInactive = false)
        {
            var result = new List<T>();
            for (Transform t = m_Transform; t != null; t = t.m_Parent)
            {
                if (!includeInactive && !t.m_GameObject.activeInHierarchy && !m_IsAsset) continue;
                result.AddRange(t.m_GameObject.GetComponents<T>());
            }
            return result.ToArray();
        }

        // ---- messages ----

        public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }

        public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }

        public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }

        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            bool received = false;
            foreach (var c in m_Components.ToArray())
            {
                if (c is MonoBehaviour mb && !mb.m_Destroyed) received |= MessageTable.Send(mb, methodName, value);
            }
            if (!received && options == SendMessageOptions.RequireReceiver)
            {
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
            }
        }

        public void BroadcastMessage(string methodName) { BroadcastMessage(methodName, null, SendMessageOptions.RequireReceiver); }

        public void BroadcastMessage(string methodName, object parameter) { BroadcastMessage(methodName, parameter, SendMessageOptions.RequireReceiver); }

        public void BroadcastMessage(string methodName, SendMessageOptions options) { BroadcastMessage(methodName, null, options); }

        public void BroadcastMessage(string methodName, object parameter, SendMessageOptions options)
        {
            bool received = false;
            CollectInChildren(this, false, c =>
            {
                if (c is MonoBehaviour mb && !mb.m_Destroyed) received |= MessageTable.Send(mb, methodName, parameter);
            });
            if (!received && options == SendMessageOptions.RequireReceiver)
            {
                Debug.LogError("BroadcastMessage " + methodName + " has no receiver!");
            }
        }

        public void SendMessageUpwards(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            bool received = false;
            for (Transform t = m_Transform; t != null; t = t.m_Parent)
            {
                foreach (var c in t.m_GameObject.m_Components.ToArray())
                {
                    if (c is MonoBehaviour mb && !mb.m_Destroyed) received |= MessageTable.Send(mb, methodName, value);
                }
            }
            if (!received && options == SendMessageOptions.RequireReceiver)
            {
                Debug.LogError("SendMessageUpwards " + methodName + " has no receiver!");
            }
        }

        // ---- scene queries ----

        internal static IEnumerable<GameObject> AllSceneObjects()
        {
            foreach (var root in s_Roots.ToArray())
            {
                foreach (var go in root.m_Transform.SelfAndDescendants()) yield return go.m_GameObject;
            }
        }

        /// <summary>Finds an active GameObject by name, or by path "a/b/c" ("/a/b" from a root).</summary>
        public static GameObject Find(string name)
        {
            if (string.IsNullOrEmpty(name)) return null;
            if (name.IndexOf('/') < 0)
            {
                return AllSceneObjects().FirstOrDefault(go => go.name == name && go.activeInHierarchy);
            }
            bool fromRoot = name.StartsWith("/");
            string path = name.TrimStart('/');
            int slash = path.IndexOf('/');
            string first = slash < 0 ? path : path.Substring(0, slash);
            string rest = slash < 0 ? null : path.Substring(slash + 1);
            IEnumerable<GameObject> starts = fromRoot ? s_Roots.ToArray() : AllSceneObjects();
            foreach (var go in starts)
            {
                if (go.name != first || !go.activeInHierarchy) continue;
                Transform t = rest == null ? go.m_Transform : go.m_Transform.Find(rest);
                if (t != null && t.m_GameObject.activeInHierarchy) return t.m_GameObject;
            }
            return null;
        }

        public static GameObject FindWithTag(string tag) { return FindGameObjectWithTag(tag); }

        public static GameObject FindGameObjectWithTag(string tag) { return FindGameObjectsWithTag(tag).FirstOrDefault(); }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            return AllSceneObjects().Where(go => go.m_Tag == tag && go.activeInHierarchy).ToArray();
        }

        public static GameObject CreatePrimitive(PrimitiveType type)
        {
            var go = new GameObject(type.ToString());
            go.AddComponent<MeshFilter>();
            go.AddComponent<MeshRenderer>().sharedMaterial = new Material(Shader.Find("Standard")) { name = "Default-Material" };
            // Unity gives a capsule and a cylinder a CapsuleCollider and a plane or quad a
            // MeshCollider; this stub gives a capsule a SphereCollider and the cylinder, plane and
            // quad each a BoxCollider of size (1, 0, 1).
            switch (type)
            {
                case PrimitiveType.Sphere: go.AddComponent<SphereCollider>(); break;
                case PrimitiveType.Capsule: go.AddComponent<SphereCollider>(); break;
                case PrimitiveType.Cube: go.AddComponent<BoxCollider>(); break;
                default: go.AddComponent<BoxCollider>().size = new Vector3(1f, 0f, 1f); break;
            }
            return go;
        }

        // ---- destruction ----

        internal static void DestroyTree(GameObject go)
        {
            if (go.m_Destroyed) return;
            if (go.activeInHierarchy) PropagateActivation(go, false, true);
            var all = go.m_Transform.SelfAndDescendants().ToList();
            foreach (var t in all)
            {
                foreach (var c in t.m_GameObject.m_Components.ToArray())
                {
                    if (c is MonoBehaviour mb && !mb.m_Destroyed)
                    {
                        mb.StopAllCoroutines();
                        if (mb.m_Awoken) MessageTable.Call(mb, MessageTable.Get(mb).OnDestroy);
                    }
                }
            }
            Transform p = go.m_Transform.m_Parent;
            if (p != null) p.m_Children.Remove(go.m_Transform);
            go.m_Transform.m_Parent = null;
            s_Roots.Remove(go);
            foreach (var t in all)
            {
                t.m_GameObject.m_Destroyed = true;
                foreach (var c in t.m_GameObject.m_Components) c.m_Destroyed = true;
            }
        }
    }

    public class Component : Object
    {
        internal GameObject m_GameObject;

        public GameObject gameObject { get { return m_GameObject; } }
        public Transform transform { get { return m_GameObject == null ? null : m_GameObject.transform; } }

        public override string name
        {
            get { return m_GameObject == null ? base.name : m_GameObject.name; }
            set { if (m_GameObject == null) base.name = value; else m_GameObject.name = value; }
        }

        public string tag
        {
            get { return m_GameObject.tag; }
            set { m_GameObject.tag = value; }
        }

        public bool CompareTag(string tag) { return m_GameObject.CompareTag(tag); }

        public Component GetComponent(Type type) { return m_GameObject.GetComponent(type); }
        public T GetComponent<T>() { return m_GameObject.GetComponent<T>(); }
        public Component GetComponent(string type) { return m_GameObject.GetComponent(type); }
        public Component[] GetComponents(Type type) { return m_GameObject.GetComponents(type); }
        public T[] GetComponents<T>() { return m_GameObject.GetComponents<T>(); }
        public void GetComponents<T>(List<T> results) { m_GameObject.GetComponents(results); }
        public T GetComponentInChildren<T>() { return m_GameObject.GetComponentInChildren<T>(); }
        public T GetComponentInChildren<T>(bool includeInactive) { return m_GameObject.GetComponentInChildren<T>(includeInactive); }
        public Component GetComponentInChildren(Type t) { return m_GameObject.GetComponentInChildren(t); }
        public T[] GetComponentsInChildren<T>() { return m_GameObject.GetComponentsInChildren<T>(); }
        public T[] GetComponentsInChildren<T>(bool includeInactive) { return m_GameObject.GetComponentsInChildren<T>(includeInactive); }
        public void GetComponentsInChildren<T>(bool includeInactive, List<T> result) { m_GameObject.GetComponentsInChildren(includeInactive, result); }
        public void GetComponentsInChildren<T>(List<T> result) { m_GameObject.GetComponentsInChildren(result); }
        public Component[] GetComponentsInChildren(Type t, bool includeInactive = false) { return m_GameObject.GetComponentsInChildren(t, includeInactive); }
        public T GetComponentInParent<T>() { return m_GameObject.GetComponentInParent<T>(); }
        public Component GetComponentInParent(Type t) { return m_GameObject.GetComponentInParent(t); }
        public T[] GetComponentsInParent<T>(bool includeInactive = false) { return m_GameObject.GetComponentsInParent<T>(includeInactive); }

        public void SendMessage(string methodName) { m_GameObject.SendMessage(methodName); }
        public void SendMessage(string methodName, object value) { m_GameObject.SendMessage(methodName, value); }
        public void SendMessage(string methodName, SendMessageOptions options) { m_GameObject.SendMessage(methodName, options); }
        public void SendMessage(string methodName, object value, SendMessageOptions options) { m_GameObject.SendMessage(methodName, value, options); }
        public void BroadcastMessage(string methodName) { m_GameObject.BroadcastMessage(methodName); }
        public void BroadcastMessage(string methodName, object parameter) { m_GameObject.BroadcastMessage(methodName, parameter); }
        public void BroadcastMessage(string methodName, SendMessageOptions options) { m_GameObject.BroadcastMessage(methodName, options); }
        public void BroadcastMessage(string methodName, object parameter, SendMessageOptions options) { m_GameObject.BroadcastMessage(methodName, parameter, options); }
        public void SendMessageUpwards(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            m_GameObject.SendMessageUpwards(methodName, value, options);
        }

        internal virtual void DestroyComponent()
        {
            if (this is Transform)
            {
                Debug.LogError("Can't destroy Transform component of '" + name + "'.");
                return;
            }
            if (this is MonoBehaviour mb)
            {
                mb.Deactivate();
                mb.StopAllCoroutines();
                if (mb.m_Awoken) MessageTable.Call(mb, MessageTable.Get(mb).OnDestroy);
            }
            m_GameObject?.m_Components.Remove(this);
            m_Destroyed = true;
        }
    }

    public class Behaviour : Component
    {
        internal bool m_Enabled = true;

        public bool enabled
        {
            get { return m_Enabled; }
            set
            {
                if (m_Enabled == value) return;
                m_Enabled = value;
                if (this is MonoBehaviour mb && mb.m_Awoken && !m_Destroyed && m_GameObject != null && m_GameObject.activeInHierarchy)
                {
                    if (value) mb.Activate();
                    else mb.Deactivate();
                }
            }
        }

        public bool isActiveAndEnabled
        {
            get { return m_Enabled && m_GameObject != null && m_GameObject.activeInHierarchy; }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool m_Awoken;
        internal bool m_Started;
        /// <summary>True between OnEnable and OnDisable.</summary>
        internal bool m_Live;
        internal List<Coroutine> m_Coroutines;
        internal MessageTable m_Table;

        internal void Activate()
        {
            if (!m_Awoken)
            {
                m_Awoken = true;
                FrameHost.Register(this);
                MessageTable.Call(this, MessageTable.Get(this).Awake);
            }
            if (enabled && !m_Live && !m_Destroyed && m_GameObject.activeInHierarchy)
            {
                m_Live = true;
                MessageTable.Call(this, MessageTable.Get(this).OnEnable);
            }
        }

        internal void Deactivate()
        {
            if (m_Live)
            {
                m_Live = false;
                MessageTable.Call(this, MessageTable.Get(this).OnDisable);
            }
            if (m_GameObject == null || !m_GameObject.activeInHierarchy || m_Destroyed) StopAllCoroutines();
        }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (routine == null) throw new NullReferenceException("routine is null");
            if (m_GameObject == null || !m_GameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
                return null;
            }
            var co = new Coroutine(this, routine);
            (m_Coroutines ?? (m_Coroutines = new List<Coroutine>())).Add(co);
            FrameHost.StartRoutine(co);
            return co;
        }

        public void StopCoroutine(IEnumerator routine)
        {
            if (m_Coroutines == null) return;
            foreach (var co in m_Coroutines.ToArray())
            {
                if (co.m_Root == routine) co.Stop();
            }
        }

        public void StopCoroutine(Coroutine routine)
        {
            if (routine != null && routine.m_Owner == this) routine.Stop();
        }

        public void StopAllCoroutines()
        {
            if (m_Coroutines == null) return;
            foreach (var co in m_Coroutines.ToArray()) co.Stop();
            m_Coroutines.Clear();
        }

        public static void print(object message) { Debug.Log(message); }
    }

    /// <summary>Per-type cache of the Unity messages a MonoBehaviour declares (any access level).</summary>
    internal sealed class MessageTable
    {
        static readonly Dictionary<Type, MessageTable> s_Tables = new Dictionary<Type, MessageTable>();
        static readonly Dictionary<(Type, string), MethodInfo[]> s_Named = new Dictionary<(Type, string), MethodInfo[]>();

        public MethodInfo Awake, OnEnable, Start, Update, LateUpdate, FixedUpdate, OnDisable, OnDestroy;
        public MethodInfo OnApplicationQuit;

        public static MessageTable Get(MonoBehaviour mb)
        {
            return mb.m_Table ?? (mb.m_Table = ForType(mb.GetType()));
        }

        static MessageTable ForType(Type t)
        {
            MessageTable table;
            if (!s_Tables.TryGetValue(t, out table))
            {
                table = new MessageTable
                {
                    Awake = Find(t, "Awake", 0),
                    OnEnable = Find(t, "OnEnable", 0),
                    Start = Find(t, "Start", 0),
                    Update = Find(t, "Update", 0),
                    LateUpdate = Find(t, "LateUpdate", 0),
                    FixedUpdate = Find(t, "FixedUpdate", 0),
                    OnDisable = Find(t, "OnDisable", 0),
                    OnDestroy = Find(t, "OnDestroy", 0),
                    OnApplicationQuit = Find(t, "OnApplicationQuit", 0),
                };
                s_Tables[t] = table;
            }
            return table;
        }

        public static MethodInfo Find(Type type, string name, int paramCount)
        {
            return FindAll(type, name).FirstOrDefault(m => m.GetParameters().Length == paramCount);
        }

        static MethodInfo[] FindAll(Type type, string name)
        {
            MethodInfo[] found;
            if (!s_Named.TryGetValue((type, name), out found))
            {
                var list = new List<MethodInfo>();
                for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                {
                    foreach (var m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (m.Name == name && !m.IsGenericMethodDefinition && m.GetParameters().Length <= 1
                            && !list.Any(x => x.GetParameters().Length == m.GetParameters().Length))
                        {
                            list.Add(m);
                        }
                    }
                }
                found = list.ToArray();
                s_Named[(type, name)] = found;
            }
            return found;
        }

        /// <summary>Calls a message; exceptions are logged as Unity does. An IEnumerator result runs as a coroutine.</summary>
        public static void Call(MonoBehaviour mb, MethodInfo m, object[] args = null)
        {
            if (m == null) return;
            object result = Invoke(mb, m, args);
            if (result is IEnumerator routine && mb.m_GameObject != null && mb.m_GameObject.activeInHierarchy) mb.StartCoroutine(routine);
        }

        public static object Invoke(object target, MethodInfo m, object[] args)
        {
            try
            {
                return m.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException ?? e);
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
            return null;
        }

        /// <summary>SendMessage to one behaviour: a method with no parameter, or one taking the value.</summary>
        public static bool Send(MonoBehaviour mb, string methodName, object value)
        {
            var methods = FindAll(mb.GetType(), methodName);
            if (methods.Length == 0) return false;
            foreach (var m in methods)
            {
                var ps = m.GetParameters();
                if (ps.Length == 1 && (value == null ? !ps[0].ParameterType.IsValueType : ps[0].ParameterType.IsInstanceOfType(value)))
                {
                    Call(mb, m, new[] { value });
                    return true;
                }
            }
            foreach (var m in methods)
            {
                if (m.GetParameters().Length == 0)
                {
                    Call(mb, m);
                    return true;
                }
            }
            return false;
        }
    }

    /// <summary>Instantiate: copies a GameObject tree with its components and re-points references inside the copy.</summary>
    internal static class ObjectCloner
    {
        static readonly Dictionary<Type, FieldInfo[]> s_Fields = new Dictionary<Type, FieldInfo[]>();
        static readonly MethodInfo s_MemberwiseClone = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);

        public static GameObject CloneTree(GameObject src, Dictionary<Object, Object> map)
        {
            var go = new GameObject(src.name, false, false);
            go.m_ActiveSelf = src.m_ActiveSelf;
            go.tag = src.tag;
            go.layer = src.layer;
            map[src] = go;
            Transform st = src.transform, dt = go.transform;
            map[st] = dt;
            dt.m_LocalPosition = st.m_LocalPosition;
            dt.m_LocalRotation = st.m_LocalRotation;
            dt.m_LocalScale = st.m_LocalScale;
            foreach (var c in src.m_Components)
            {
                if (c is Transform || c.m_Destroyed) continue;
                var copy = (Component)Activator.CreateInstance(c.GetType(), true);
                copy.m_GameObject = go;
                go.m_Components.Add(copy);
                map[c] = copy;
            }
            foreach (var child in st.m_Children)
            {
                if (child.m_GameObject.m_Destroyed) continue;
                var cc = CloneTree(child.m_GameObject, map);
                cc.transform.m_Parent = dt;
                dt.m_Children.Add(cc.transform);
            }
            return go;
        }

        public static void CopyComponentFields(Dictionary<Object, Object> map)
        {
            foreach (var pair in map.ToArray())
            {
                if (pair.Key is Component && !(pair.Key is Transform)) CopyFields(pair.Key, pair.Value, map);
                if (pair.Key is Behaviour b) ((Behaviour)pair.Value).m_Enabled = b.m_Enabled;
            }
        }

        static FieldInfo[] Fields(Type type)
        {
            FieldInfo[] fields;
            if (!s_Fields.TryGetValue(type, out fields))
            {
                var list = new List<FieldInfo>();
                for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
                {
                    foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (!f.IsInitOnly && !f.IsNotSerialized && !typeof(Delegate).IsAssignableFrom(f.FieldType)) list.Add(f);
                    }
                }
                fields = list.ToArray();
                s_Fields[type] = fields;
            }
            return fields;
        }

        /// <summary>
        /// Value types and strings are copied whatever their access (stand-in components keep their state in plain fields);
        /// references to engine objects are re-pointed into the copy; serialized fields (public or [SerializeField]) also copy
        /// outside references, arrays and lists (new containers) and [Serializable] classes (shallow copies). The rest keeps the
        /// value the constructor gave it.
        /// </summary>
        static void CopyFields(object src, object dst, Dictionary<Object, Object> map)
        {
            foreach (var f in Fields(src.GetType()))
            {
                object v = f.GetValue(src);
                Type ft = f.FieldType;
                if (ft.IsValueType || ft == typeof(string))
                {
                    f.SetValue(dst, v);
                    continue;
                }
                bool serialized = f.IsPublic || f.IsDefined(typeof(SerializeField), true);
                if (v is Object o)
                {
                    Object mapped;
                    if (map.TryGetValue(o, out mapped)) f.SetValue(dst, mapped);
                    else if (serialized) f.SetValue(dst, o);
                    continue;
                }
                if (!serialized) continue;
                if (v == null)
                {
                    f.SetValue(dst, null);
                }
                else if (v is Array arr)
                {
                    var copy = (Array)arr.Clone();
                    for (int i = 0; i < copy.Length; i++)
                    {
                        if (copy.GetValue(i) is Object e && map.TryGetValue(e, out var m)) copy.SetValue(m, i);
                    }
                    f.SetValue(dst, copy);
                }
                else if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>))
                {
                    var src2 = (IList)v;
                    var copy = (IList)Activator.CreateInstance(ft);
                    foreach (var e in src2) copy.Add(e is Object eo && map.TryGetValue(eo, out var m) ? m : e);
                    f.SetValue(dst, copy);
                }
                else if (ft.IsClass && ft.IsDefined(typeof(SerializableAttribute), false) && !(ft.Namespace ?? string.Empty).StartsWith("System"))
                {
                    f.SetValue(dst, s_MemberwiseClone.Invoke(v, null));
                }
            }
        }
    }
}
