// Stand-in for the Unity engine: Object, GameObject, Component, Behaviour and MonoBehaviour,
// with Unity's life cycle (Awake, OnEnable, Start, OnDisable, OnDestroy), destroy at the end
// of the frame, `== null` for destroyed objects and Instantiate cloning a tree.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        private static int s_nextInstanceID = 1;
        private readonly int m_instanceID = s_nextInstanceID++;
        internal bool m_destroyed;
        private string m_name = "";

        public virtual string name
        {
            get { return m_name; }
            set { m_name = value; }
        }

        public int GetInstanceID() { return m_instanceID; }

        private static bool isNull(Object o) { return ReferenceEquals(o, null) || o.m_destroyed; }

        public static bool operator ==(Object a, Object b)
        {
            bool an = isNull(a), bn = isNull(b);
            if (an || bn) return an && bn;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return !isNull(o); }
        public override bool Equals(object other) { return other is Object o ? this == o : (other == null && isNull(this)); }
        public override int GetHashCode() { return m_instanceID; }
        public override string ToString() { return m_name + " (" + GetType().Name + ")"; }

        public static void Destroy(Object obj) { Destroy(obj, 0f); }
        public static void Destroy(Object obj, float t)
        {
            if (isNull(obj)) return;
            Engine.queueDestroy(obj, Time.time + t);
        }

        public static void DestroyImmediate(Object obj)
        {
            if (isNull(obj)) return;
            if (obj is GameObject go) go.destroyNow();
            else if (obj is Component c) c.destroyNow();
            else obj.m_destroyed = true;
        }

        public static T Instantiate<T>(T original) where T : Object { return (T)Instantiate((Object)original, null); }
        public static T Instantiate<T>(T original, Transform parent) where T : Object { return (T)Instantiate((Object)original, parent); }
        /// <summary>
        /// The worldPositionStays argument is ignored in this stub, so both values take the same
        /// path as the two-argument overload, unlike Unity, which keeps the world position when it
        /// is true and the local values when it is false.
        /// </summary>
        public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object { return (T)Instantiate((Object)original, parent); }
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            // Awake and OnEnable of the clone already run inside this call, before position and
            // rotation are set on the next lines, unlike Unity, where the clone already has the
            // given position and rotation during Awake.
            T clone = Instantiate(original);
            Transform t = clone is GameObject g ? g.transform : (clone as Component).transform;
            t.position = position;
            t.rotation = rotation;
            return clone;
        }
        public static Object Instantiate(Object original) { return Instantiate(original, (Transform)null); }
        public static Object Instantiate(Object original, Transform parent)
        {
            if (isNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
            if (original is GameObject go) return go.cloneTree(parent);
            if (original is Component c)
            {
                GameObject clone = c.gameObject.cloneTree(parent);
                int index = c.gameObject.m_components.IndexOf(c);
                return clone.m_components[index];
            }
            // Only GameObjects and Components can be cloned in this stub; any other Object throws
            // here, unlike Unity, which also instantiates other Objects such as materials and
            // ScriptableObjects.
            throw new ArgumentException("cannot instantiate " + original.GetType().Name);
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            List<T> res = new List<T>();
            foreach (GameObject root in Engine.roots())
            {
                foreach (GameObject go in root.subtree())
                {
                    if (!go.activeInHierarchy) continue;
                    if (go is T t) res.Add(t);
                    foreach (Component c in go.m_components)
                    {
                        if (c is T tc) res.Add(tc);
                    }
                }
            }
            return res.ToArray();
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> m_components = new List<Component>();
        internal Transform m_transform;
        internal bool m_activeSelf = true;
        internal bool m_isPrefabRoot;

        /// <summary>
        /// Any integer is stored in this stub, unlike Unity, which accepts only layers 0 to 31 and
        /// reports an error for others.
        /// </summary>
        public int layer { get; set; }
        public string tag { get; set; } = "Untagged";

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, new Type[0]) { }
        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            bool rect = Array.IndexOf(components, typeof(RectTransform)) >= 0;
            m_transform = rect ? new RectTransform() : new Transform();
            m_transform.m_gameObject = this;
            m_components.Add(m_transform);
            Engine.addRoot(this);
            foreach (Type t in components)
            {
                if (t != typeof(RectTransform) && t != typeof(Transform)) AddComponent(t);
            }
        }

        public GameObject gameObject { get { return this; } }
        public Transform transform { get { return m_transform; } }
        public bool activeSelf { get { return m_activeSelf; } }

        public bool activeInHierarchy
        {
            get
            {
                for (Transform t = m_transform; t != null; t = t.m_parent)
                {
                    if (!t.m_gameObject.m_activeSelf) return false;
                }
                return true;
            }
        }

        /// <summary>prefab objects (and their children) get no calls until instantiated</summary>
        internal bool isPrefab
        {
            get
            {
                Transform t = m_transform;
                while (t.m_parent != null) t = t.m_parent;
                return t.m_gameObject.m_isPrefabRoot;
            }
        }

        internal bool isLive { get { return !m_destroyed && !isPrefab && activeInHierarchy; } }

        /// <summary>
        /// A tag that is not defined only compares unequal in this stub, unlike Unity, which
        /// reports an error for an undefined tag.
        /// </summary>
        public bool CompareTag(string t) { return tag == t; }

        public void SetActive(bool value)
        {
            if (m_activeSelf == value) return;
            List<KeyValuePair<GameObject, bool>> before = Engine.liveStates(this);
            m_activeSelf = value;
            Engine.applyLiveChanges(before);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        /// <summary>
        /// RequireComponent and DisallowMultipleComponent are not checked in this stub, unlike
        /// Unity, which adds required components first and refuses a second copy of a disallowed
        /// one.
        /// </summary>
        public Component AddComponent(Type type)
        {
            if (type == typeof(RectTransform))
            {
                if (m_transform is RectTransform) return m_transform;
                RectTransform rt = new RectTransform();
                rt.m_gameObject = this;
                rt.takePlaceOf(m_transform);
                m_components[0] = rt;
                m_transform = rt;
                return rt;
            }
            Component c = (Component)Activator.CreateInstance(type, true);
            c.m_gameObject = this;
            m_components.Add(c);
            if (c is MonoBehaviour mb)
            {
                Engine.register(mb);
                if (isLive) mb.awakeAndEnable();
            }
            return c;
        }

        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
        public Component GetComponent(Type type)
        {
            foreach (Component c in m_components)
            {
                if (!c.m_destroyed && type.IsInstanceOfType(c)) return c;
            }
            return null;
        }
        public T[] GetComponents<T>()
        {
            List<T> res = new List<T>();
            foreach (Component c in m_components)
            {
                if (!c.m_destroyed && c is T t) res.Add(t);
            }
            return res.ToArray();
        }

        public T GetComponentInChildren<T>() { return GetComponentInChildren<T>(false); }
        public T GetComponentInChildren<T>(bool includeInactive)
        {
            T[] all = GetComponentsInChildren<T>(includeInactive);
            return all.Length > 0 ? all[0] : default(T);
        }
        public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }
        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            List<T> res = new List<T>();
            foreach (GameObject go in subtree())
            {
                if (!includeInactive && !go.activeInHierarchy) continue;
                res.AddRange(go.GetComponents<T>());
            }
            return res.ToArray();
        }

        /// <summary>this object and all its children, depth first</summary>
        internal IEnumerable<GameObject> subtree()
        {
            yield return this;
            foreach (Transform child in m_transform.m_children.ToArray())
            {
                foreach (GameObject go in child.m_gameObject.subtree()) yield return go;
            }
        }

        internal void destroyNow()
        {
            if (m_destroyed) return;
            List<GameObject> all = new List<GameObject>(subtree());
            foreach (GameObject go in all)
            {
                if (!go.isLive) continue;
                foreach (Component c in go.m_components.ToArray())
                {
                    if (c is Behaviour b && b.m_enabled) (c as MonoBehaviour)?.disableCall();
                }
            }
            foreach (GameObject go in all)
            {
                foreach (Component c in go.m_components.ToArray())
                {
                    if (c is MonoBehaviour mb) mb.destroyCall();
                    c.m_destroyed = true;
                }
                go.m_destroyed = true;
            }
            m_transform.detach();
            Engine.removeRoot(this);
        }

        internal GameObject cloneTree(Transform parent)
        {
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject clone = cloneShape(map);
            foreach (KeyValuePair<Object, Object> kv in map)
            {
                if (kv.Key is Component src && !(src is Transform)) Engine.copyFields(src, kv.Value, map);
            }
            clone.name = name + "(Clone)";
            if (parent != null) clone.m_transform.setParentRaw(parent, false);
            Engine.removeRoot(clone);
            if (parent == null) Engine.addRoot(clone);
            foreach (GameObject go in clone.subtree())
            {
                if (!go.isLive) continue;
                foreach (Component c in go.m_components.ToArray())
                {
                    if (c is MonoBehaviour mb) mb.awakeAndEnable();
                }
            }
            return clone;
        }

        private GameObject cloneShape(Dictionary<Object, Object> map)
        {
            GameObject clone = new GameObject(name);
            Engine.removeRoot(clone);
            clone.m_activeSelf = m_activeSelf;
            clone.layer = layer;
            clone.tag = tag;
            map[this] = clone;
            if (m_transform is RectTransform) clone.AddComponent(typeof(RectTransform));
            clone.m_transform.copyFrom(m_transform);
            map[m_transform] = clone.m_transform;
            foreach (Component c in m_components)
            {
                if (c is Transform || c.m_destroyed) continue;
                Component cc = (Component)Activator.CreateInstance(c.GetType(), true);
                cc.m_gameObject = clone;
                clone.m_components.Add(cc);
                if (cc is MonoBehaviour mb) Engine.register(mb);
                map[c] = cc;
            }
            foreach (Transform child in m_transform.m_children)
            {
                GameObject cc = child.m_gameObject.cloneShape(map);
                cc.m_transform.m_parent = clone.m_transform;
                clone.m_transform.m_children.Add(cc.m_transform);
            }
            return clone;
        }
    }

    public class Component : Object
    {
        internal GameObject m_gameObject;

        public GameObject gameObject { get { return m_gameObject; } }
        public Transform transform { get { return m_gameObject.m_transform; } }
        public override string name { get { return m_gameObject.name; } set { m_gameObject.name = value; } }
        public string tag { get { return m_gameObject.tag; } set { m_gameObject.tag = value; } }
        public bool CompareTag(string t) { return m_gameObject.tag == t; }

        public T GetComponent<T>() { return m_gameObject.GetComponent<T>(); }
        public Component GetComponent(Type type) { return m_gameObject.GetComponent(type); }
        public T[] GetComponents<T>() { return m_gameObject.GetComponents<T>(); }
        public T GetComponentInChildren<T>() { return m_gameObject.GetComponentInChildren<T>(); }
        public T GetComponentInChildren<T>(bool includeInactive) { return m_gameObject.GetComponentInChildren<T>(includeInactive); }
        public T[] GetComponentsInChildren<T>() { return m_gameObject.GetComponentsInChildren<T>(); }
        public T[] GetComponentsInChildren<T>(bool includeInactive) { return m_gameObject.GetComponentsInChildren<T>(includeInactive); }

        internal virtual void destroyNow()
        {
            if (m_destroyed) return;
            if (this is Transform)
            {
                m_gameObject.destroyNow();
                return;
            }
            if (this is MonoBehaviour mb)
            {
                if (mb.m_enabled && m_gameObject.isLive) mb.disableCall();
                mb.destroyCall();
            }
            m_destroyed = true;
            m_gameObject.m_components.Remove(this);
        }
    }

    public class Behaviour : Component
    {
        internal bool m_enabled = true;

        public bool enabled
        {
            get { return m_enabled; }
            set
            {
                if (m_enabled == value) return;
                m_enabled = value;
                MonoBehaviour mb = this as MonoBehaviour;
                if (mb == null || m_destroyed || !m_gameObject.isLive) return;
                if (value) mb.awakeAndEnable();
                else mb.disableCall();
            }
        }

        public bool isActiveAndEnabled { get { return m_enabled && !m_destroyed && m_gameObject.activeInHierarchy; } }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool m_awoken;
        internal bool m_started;
        internal bool m_onEnableCalled;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (routine == null) throw new NullReferenceException("routine is null");
            if (m_destroyed || !m_gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
                return null;
            }
            return Engine.startCoroutine(this, routine);
        }

        public void StopCoroutine(Coroutine routine) { if (routine != null) routine.stop(); }
        public void StopCoroutine(IEnumerator routine) { Engine.stopCoroutines(this, routine); }
        public void StopAllCoroutines() { Engine.stopCoroutines(this, null); }

        internal void awakeAndEnable()
        {
            if (!m_awoken)
            {
                m_awoken = true;
                Engine.callMessage(this, "Awake");
            }
            if (m_enabled && !m_onEnableCalled && !m_destroyed && m_gameObject.isLive)
            {
                m_onEnableCalled = true;
                Engine.callMessage(this, "OnEnable");
            }
        }

        internal void disableCall()
        {
            if (!m_onEnableCalled) return;
            m_onEnableCalled = false;
            Engine.stopCoroutines(this, null);
            Engine.callMessage(this, "OnDisable");
        }

        internal void destroyCall()
        {
            Engine.stopCoroutines(this, null);
            if (m_awoken) Engine.callMessage(this, "OnDestroy");
            Engine.unregister(this);
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }
    /// <summary>
    /// The menu name is accepted and dropped in this stub, unlike Unity, whose attribute keeps it
    /// in its componentMenu property.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ExecuteInEditMode : Attribute { }
}
