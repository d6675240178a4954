// Stand-in for the Unity engine (UnityEngine.Object, GameObject, Component, Behaviour, MonoBehaviour): a plain scene graph, no rendering.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public enum HideFlags { None = 0, HideAndDontSave = 61, DontSave = 52 }

    public class Object
    {
        private static int nextId;
        private readonly int instanceId = ++nextId;
        private string objectName;
        internal bool destroyed;

        public virtual string name { get { return objectName; } set { objectName = value; } }
        public HideFlags hideFlags { get; set; }

        public int GetInstanceID() { return instanceId; }
        public override int GetHashCode() { return instanceId; }
        public override bool Equals(object other) { return ReferenceEquals(this, other) || (other == null && destroyed); }
        public override string ToString() { return name + " (" + GetType().FullName + ")"; }

        private static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }
        public static bool operator ==(Object a, Object b)
        {
            bool an = IsNull(a), bn = IsNull(b);
            if (an || bn) return an && bn;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return !IsNull(o); }

        protected virtual Object CloneAsset() { return (Object)MemberwiseClone(); }

        public static T Instantiate<T>(T original) where T : Object { return (T)Instantiate((Object)original, null, false); }
        public static T Instantiate<T>(T original, Transform parent) where T : Object { return (T)Instantiate((Object)original, parent, false); }
        public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object { return (T)Instantiate((Object)original, parent, worldPositionStays); }
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            T clone = (T)Instantiate((Object)original, null, false);
            Transform t = TransformOf(clone);
            if (t != null) { t.position = position; t.rotation = rotation; }
            return clone;
        }
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object
        {
            T clone = (T)Instantiate((Object)original, parent, false);
            Transform t = TransformOf(clone);
            if (t != null) { t.position = position; t.rotation = rotation; }
            return clone;
        }
        public static Object Instantiate(Object original) { return Instantiate(original, null, false); }
        public static Object Instantiate(Object original, Transform parent) { return Instantiate(original, parent, false); }

        public static Object Instantiate(Object original, Transform parent, bool worldPositionStays)
        {
            if (IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject go = original as GameObject;
            Component comp = original as Component;
            if (go == null && comp != null) go = comp.gameObject;
            if (go == null)
            {
                Object copy = original.CloneAsset();
                copy.name = original.name + "(Clone)";
                return copy;
            }
            GameObject clone = SceneGraph.Clone(go, parent, worldPositionStays);
            if (comp == null) return clone;
            int index = go.components.IndexOf(comp);
            return clone.components[index];
        }

        private static Transform TransformOf(Object o)
        {
            if (o is GameObject) return ((GameObject)o).transform;
            if (o is Component) return ((Component)o).transform;
            return null;
        }

        public static void Destroy(Object obj) { Destroy(obj, 0f); }
        public static void Destroy(Object obj, float t)
        {
            if (IsNull(obj)) return;
            PlayerLoop.ScheduleDestroy(obj, t);
        }
        public static void DestroyImmediate(Object obj) { SceneGraph.DestroyNow(obj); }
        public static void DestroyObject(Object obj) { Destroy(obj); }

        public static void DontDestroyOnLoad(Object target)
        {
            Transform t = TransformOf(target);
            // Any object in a hierarchy marks its root here. Unity acts only on root objects, or
            // components on them, and for any other object it logs a warning and leaves it as it
            // was.
            if (t != null) t.root.gameObject.dontDestroy = true;
        }

        public static T FindObjectOfType<T>() where T : Object { return FindObjectsOfType<T>().FirstOrDefault(); }
        public static T[] FindObjectsOfType<T>() where T : Object
        {
            return SceneGraph.AllObjects().Where(g => g.activeInHierarchy)
                .SelectMany(g => g.components.OfType<T>()).ToArray();
        }
        public static Object FindObjectOfType(Type type)
        {
            return SceneGraph.AllObjects().Where(g => g.activeInHierarchy)
                .SelectMany(g => g.components).FirstOrDefault(c => type.IsInstanceOfType(c));
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true;
        internal bool dontDestroy;
        /// <summary>Asset objects (prefabs) live outside the scene: no life cycle runs on them.</summary>
        internal bool isAsset;
        /// <summary>A blank object stands for a part of a scene or prefab that the project does not hold.</summary>
        internal bool blank;
        /// <summary>Transform.Find on it gives a blank child for a name it lacks.</summary>
        internal bool inventsChildren;
        internal Scene ownerScene;
        private Transform transformComponent;

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, false) { }
        public GameObject(string name, params Type[] components) : this(name, false)
        {
            foreach (Type t in components) AddComponent(t);
        }
        internal GameObject(string name, bool asRectTransform, bool asset = false)
        {
            this.name = name;
            isAsset = asset || SceneGraph.buildingAsset;
            ownerScene = SceneManager.GetActiveScene();
            transformComponent = (Transform)SceneGraph.Construct(asRectTransform ? typeof(RectTransform) : typeof(Transform), this);
            components.Add(transformComponent);
            if (!isAsset) SceneGraph.roots.Add(this);
        }

        public Transform transform { get { return transformComponent; } }
        internal void ReplaceTransform(Transform t) { components[components.IndexOf(transformComponent)] = t; transformComponent = t; }
        public GameObject gameObject { get { return this; } }
        public string tag { get; set; } = "Untagged";
        public int layer { get; set; }
        public bool activeSelf { get { return active; } }
        public bool activeInHierarchy
        {
            get { return active && !destroyed && (transform.parent == null ? !isAsset : transform.parent.gameObject.activeInHierarchy); }
        }
        public bool isStatic { get; set; }
        public Scene scene { get { return transform.root.gameObject.ownerScene; } }

        public bool CompareTag(string t) { return tag == t; }

        public void SetActive(bool value)
        {
            if (active == value) return;
            List<GameObject> subtree = SceneGraph.Subtree(this);
            Dictionary<GameObject, bool> before = subtree.ToDictionary(g => g, g => g.activeInHierarchy);
            active = value;
            foreach (GameObject g in subtree)
            {
                bool now = g.activeInHierarchy;
                if (now == before[g]) continue;
                if (now) SceneGraph.Activate(g); else SceneGraph.Deactivate(g);
            }
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(Type type)
        {
            foreach (RequireComponent req in type.GetCustomAttributes(typeof(RequireComponent), true))
                foreach (Type r in new[] { req.m_Type0, req.m_Type1, req.m_Type2 })
                    if (r != null && GetComponent(r) == null && !r.IsAbstract) AddComponent(r);
            // Asking for a plain Transform returns the one already present in this stub, where
            // Unity logs an error and gives null.
            if (typeof(Transform).IsAssignableFrom(type))
            {
                if (type == typeof(RectTransform) && !(transform is RectTransform)) SceneGraph.UpgradeTransform(this);
                return transform;
            }
            Component c = SceneGraph.Construct(type, this);
            components.Add(c);
            SceneGraph.Attach(c);
            return c;
        }

        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
        public Component GetComponent(Type type)
        {
            foreach (Component c in components) if (type.IsInstanceOfType(c) && !c.destroyed) return c;
            // An abstract UI graphic on a blank part is the plain image a prefab would hold.
            if (type.IsAbstract && type.IsAssignableFrom(typeof(UI.Image))) type = typeof(UI.Image);
            if (blank && !destroyed && typeof(Component).IsAssignableFrom(type) && !type.IsAbstract && !type.IsInterface)
                return AddComponent(type);
            return null;
        }
        public Component GetComponent(string typeName)
        {
            return components.FirstOrDefault(c => c.GetType().Name == typeName);
        }
        public T[] GetComponents<T>() { return components.Where(c => c is T && !c.destroyed).Cast<T>().ToArray(); }
        public Component[] GetComponents(Type type) { return components.Where(c => type.IsInstanceOfType(c) && !c.destroyed).ToArray(); }
        public void GetComponents<T>(List<T> results) { results.Clear(); results.AddRange(GetComponents<T>()); }
        public T GetComponentInChildren<T>() { return GetComponentInChildren<T>(false); }
        public T GetComponentInChildren<T>(bool includeInactive)
        {
            return GetComponentsInChildren<T>(includeInactive).FirstOrDefault();
        }
        public Component GetComponentInChildren(Type type)
        {
            return SceneGraph.Subtree(this).Where(g => g.activeInHierarchy || g == this)
                .SelectMany(g => g.components).FirstOrDefault(c => type.IsInstanceOfType(c));
        }
        public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }
        /// <summary>On a blank object that holds none, a row of blank children carrying T, as the prefab's row of labels or icons.</summary>
        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            T[] found = SceneGraph.Subtree(this).Where(g => includeInactive || g.activeInHierarchy || (g == this && isAsset))
                .SelectMany(g => g.components).OfType<T>().ToArray();
            if (found.Length == 0 && blank && !destroyed && typeof(Component).IsAssignableFrom(typeof(T)) && !typeof(T).IsAbstract && !typeof(T).IsInterface)
                found = SceneGraph.BlankRow(transform, typeof(T).Name, typeof(T)).Cast<T>().ToArray();
            return found;
        }
        public T GetComponentInParent<T>()
        {
            for (Transform t = transform; t != null; t = t.parent)
            {
                T c = t.gameObject.components.OfType<T>().FirstOrDefault();
                if (c != null) return c;
            }
            return default(T);
        }

        public void SendMessage(string methodName) { SendMessage(methodName, null); }
        public void SendMessage(string methodName, object value)
        {
            // Every component with a method of that name is called, private or not, and no
            // receiver at all passes silently. Unity calls only scripts, and by default it logs an
            // error when none of them has the method.
            foreach (Component c in components.ToArray())
            {
                MethodInfo m = c.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                if (m != null) m.Invoke(c, m.GetParameters().Length == 0 ? null : new[] { value });
            }
        }

        public static GameObject Find(string name)
        {
            if (name.Contains("/"))
            {
                string[] parts = name.TrimStart('/').Split(new[] { '/' }, 2);
                GameObject root = SceneGraph.roots.FirstOrDefault(g => g.name == parts[0] && g.activeInHierarchy);
                if (root == null) return null;
                Transform t = root.transform.Find(parts[1]);
                return t != null && t.gameObject.activeInHierarchy ? t.gameObject : null;
            }
            return SceneGraph.AllObjects().FirstOrDefault(g => g.name == name && g.activeInHierarchy);
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            // Unity returns null when no active object has the tag. This stub instead creates and
            // returns a blank root named after the tag, so a caller never gets null here.
            GameObject found = SceneGraph.AllObjects().FirstOrDefault(g => g.tag == tag && g.activeInHierarchy);
            if (found != null) return found;
            // The scene that would hold it is played blank: a blank root stands for it.
            GameObject blankRoot = new GameObject(tag, true) { blank = true };
            blankRoot.tag = tag;
            return blankRoot;
        }
        public static GameObject FindWithTag(string tag) { return FindGameObjectWithTag(tag); }
        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            return SceneGraph.AllObjects().Where(g => g.tag == tag && g.activeInHierarchy).ToArray();
        }
    }

    public class Component : Object
    {
        private GameObject owner;
        protected Component() { owner = SceneGraph.constructingFor; }

        public GameObject gameObject { get { return owner; } }
        public Transform transform { get { return owner.transform; } }
        public override string name { get { return owner.name; } set { owner.name = value; } }
        public string tag { get { return owner.tag; } set { owner.tag = value; } }

        public bool CompareTag(string t) { return owner.tag == t; }
        public T GetComponent<T>() { return owner.GetComponent<T>(); }
        public Component GetComponent(Type type) { return owner.GetComponent(type); }
        public Component GetComponent(string type) { return owner.GetComponent(type); }
        public T[] GetComponents<T>() { return owner.GetComponents<T>(); }
        public Component[] GetComponents(Type type) { return owner.GetComponents(type); }
        public T GetComponentInChildren<T>() { return owner.GetComponentInChildren<T>(); }
        public T GetComponentInChildren<T>(bool includeInactive) { return owner.GetComponentInChildren<T>(includeInactive); }
        public T[] GetComponentsInChildren<T>() { return owner.GetComponentsInChildren<T>(); }
        public T[] GetComponentsInChildren<T>(bool includeInactive) { return owner.GetComponentsInChildren<T>(includeInactive); }
        public T GetComponentInParent<T>() { return owner.GetComponentInParent<T>(); }
        public void SendMessage(string methodName) { owner.SendMessage(methodName); }
        public void SendMessage(string methodName, object value) { owner.SendMessage(methodName, value); }
    }

    public class Behaviour : Component
    {
        private bool isEnabled = true;
        public bool enabled
        {
            get { return isEnabled; }
            set
            {
                if (isEnabled == value) return;
                isEnabled = value;
                MonoBehaviour mb = this as MonoBehaviour;
                if (mb == null || destroyed || !gameObject.activeInHierarchy) return;
                if (value) { PlayerLoop.Call(mb, "OnEnable"); } else PlayerLoop.Call(mb, "OnDisable");
            }
        }
        internal void SetEnabledRaw(bool value) { isEnabled = value; }
        public bool isActiveAndEnabled { get { return isEnabled && gameObject.activeInHierarchy; } }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken;
        internal bool started;
        internal readonly List<Coroutine> coroutines = new List<Coroutine>();

        public bool useGUILayout { get; set; }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            Coroutine co = new Coroutine(this, routine);
            coroutines.Add(co);
            co.Step();
            return co;
        }
        public Coroutine StartCoroutine(string methodName)
        {
            // A name with no such method makes m null and throws NullReferenceException here,
            // where Unity reports an error instead of throwing.
            MethodInfo m = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            return StartCoroutine((IEnumerator)m.Invoke(this, null));
        }
        public void StopCoroutine(Coroutine routine) { if (routine != null) routine.Stop(); }
        public void StopCoroutine(IEnumerator routine) { foreach (Coroutine c in coroutines.ToArray()) if (c.Runs(routine)) c.Stop(); }
        public void StopCoroutine(string methodName) { foreach (Coroutine c in coroutines.ToArray()) if (c.methodName == methodName) c.Stop(); }
        public void StopAllCoroutines() { foreach (Coroutine c in coroutines.ToArray()) c.Stop(); }

        public void Invoke(string methodName, float time) { PlayerLoop.AddInvoke(this, methodName, time, -1f); }
        public void InvokeRepeating(string methodName, float time, float repeatRate) { PlayerLoop.AddInvoke(this, methodName, time, repeatRate); }
        public void CancelInvoke() { PlayerLoop.CancelInvoke(this, null); }
        public void CancelInvoke(string methodName) { PlayerLoop.CancelInvoke(this, methodName); }
        public bool IsInvoking(string methodName) { return PlayerLoop.IsInvoking(this, methodName); }
        public bool IsInvoking() { return PlayerLoop.IsInvoking(this, null); }

        public static void print(object message) { Debug.Log(message); }
    }
}
