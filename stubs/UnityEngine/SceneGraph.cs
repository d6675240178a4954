// Stand-in for the Unity engine: the scene graph's bookkeeping (life cycle calls, cloning, blank parts of scenes and prefabs).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    internal static class SceneGraph
    {
        internal static readonly List<GameObject> roots = new List<GameObject>();
        [ThreadStatic] internal static GameObject constructingFor;
        internal static bool buildingAsset;
        private static int wiringDepth;
        /// <summary>How many blank parts an array field gets.</summary>
        internal const int WiredRowLength = 10;
        /// <summary>How many blank pieces an array of art gets (a level's icons, a sheet's frames).</summary>
        private const int ArtRowLength = 16;
        private const int MaxWiringDepth = 5;

        internal static Component Construct(Type type, GameObject owner)
        {
            GameObject previous = constructingFor;
            constructingFor = owner;
            try { return (Component)Activator.CreateInstance(type, true); }
            catch (TargetInvocationException e) { throw e.InnerException; }
            finally { constructingFor = previous; }
        }

        internal static void UpgradeTransform(GameObject g)
        {
            Transform old = g.transform;
            RectTransform rt = (RectTransform)Construct(typeof(RectTransform), g);
            rt.CopyFrom(old);
            Transform p = old.parentTransform;
            int index = ReferenceEquals(p, null) ? -1 : p.children.IndexOf(old);
            if (!ReferenceEquals(p, null)) p.children[index] = rt;
            rt.parentTransform = p;
            foreach (Transform c in old.children) { c.parentTransform = rt; rt.children.Add(c); }
            g.ReplaceTransform(rt);
        }

        internal static IEnumerable<GameObject> AllObjects()
        {
            foreach (GameObject r in roots.ToArray())
                foreach (GameObject g in Subtree(r)) yield return g;
        }

        internal static List<GameObject> Subtree(GameObject g)
        {
            List<GameObject> list = new List<GameObject>();
            Collect(g.transform, list);
            return list;
        }
        private static void Collect(Transform t, List<GameObject> list)
        {
            list.Add(t.gameObject);
            foreach (Transform c in t.children.ToArray()) Collect(c, list);
        }

        internal static GameObject BlankObject(string name, Type transformType)
        {
            GameObject g = new GameObject(name, transformType == typeof(RectTransform));
            g.blank = true;
            g.inventsChildren = true;
            return g;
        }

        internal static Transform BlankChild(Transform parent, string name, Type componentType)
        {
            bool rect = parent is RectTransform || typeof(UnityEngine.EventSystems.UIBehaviour).IsAssignableFrom(componentType)
                || componentType == typeof(RectTransform);
            GameObject g = new GameObject(name, rect, parent.gameObject.isAsset);
            g.blank = true;
            g.inventsChildren = true;
            g.transform.SetParentRaw(parent);
            g.transform.localPos = Vector3.zero;
            if (componentType != typeof(Transform) && componentType != typeof(RectTransform) && componentType != typeof(GameObject))
                g.AddComponent(componentType);
            else if (g.activeInHierarchy) Activate(g);
            return g.transform;
        }

        /// <summary>A component joins its object: blank parts for its unwired fields, then Awake and OnEnable when active.</summary>
        internal static void Attach(Component c)
        {
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb == null) return;
            // Unity leaves an unassigned component or object reference null and an unassigned
            // array or list empty; this stub first fills such fields through Wire with invented
            // parts, so code under test never meets those nulls or empty rows.
            Wire(mb);
            PlayerLoop.Register(mb);
            if (c.gameObject.activeInHierarchy) AwakeAndEnable(mb);
        }

        internal static bool IsSerialized(FieldInfo f)
        {
            if (f.IsStatic || f.IsInitOnly || f.IsNotSerialized) return false;
            return f.IsPublic || f.IsDefined(typeof(SerializeField), true);
        }

        internal static IEnumerable<FieldInfo> GameFields(Type t)
        {
            for (; t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    yield return f;
        }

        /// <summary>What the prefab would have wired: a blank part a null Component or GameObject field, empty arrays and lists. The parts sit in a blank Panel under the object, as a prefab's parts sit inside its panel.</summary>
        private static void Wire(MonoBehaviour mb)
        {
            if (wiringDepth >= MaxWiringDepth) return;
            wiringDepth++;
            try
            {
                Transform panel = null;
                Func<Transform> holder = () => panel ?? (panel = BlankChild(mb.transform, "Panel", typeof(Transform)));
                // The object's own component serves one field at most; the others get parts of their own.
                HashSet<Component> taken = new HashSet<Component>();
                foreach (FieldInfo f in GameFields(mb.GetType()).Where(IsSerialized).ToList())
                {
                    Type ft = f.FieldType;
                    if (f.GetValue(mb) != null) continue;
                    if (ft == typeof(GameObject))
                        f.SetValue(mb, BlankChild(holder(), f.Name, typeof(Transform)).gameObject);
                    else if (typeof(Component).IsAssignableFrom(ft) && !ft.IsAbstract)
                    {
                        Component same = typeof(Transform).IsAssignableFrom(ft) ? null : mb.gameObject.components.FirstOrDefault(x => ft.IsInstanceOfType(x) && x != mb && !taken.Contains(x));
                        if (same != null) taken.Add(same);
                        Transform child = same != null ? null : BlankChild(holder(), f.Name, ft);
                        f.SetValue(mb, same ?? (ft == typeof(Transform) || ft == typeof(RectTransform) ? child : child.GetComponent(ft)));
                    }
                    else if (ft.IsArray && IsArt(ft.GetElementType()))
                    {
                        // A row of art (sprites, materials, clips) is blank art, as Resources gives it.
                        Array art = Array.CreateInstance(ft.GetElementType(), ArtRowLength);
                        // Unity gives an unassigned array of art an empty array; here it always
                        // holds sixteen entries, each whatever Resources.Load returns for a path
                        // built from the behaviour's type name, the field name and the index.
                        for (int i = 0; i < art.Length; i++) art.SetValue(Resources.Load(mb.GetType().Name + "/" + f.Name + "_" + i, ft.GetElementType()), i);
                        f.SetValue(mb, art);
                    }
                    else if (ft.IsArray && IsUnityRef(ft.GetElementType()))
                    {
                        // Where Unity would give an empty array, here the row has WiredRowLength
                        // (ten) invented parts, and a row of toggles also gets a ToggleGroup with
                        // its first toggle on, which Unity never adds.
                        List<object> parts = BlankRow(holder(), f.Name, ft.GetElementType());
                        Array row = Array.CreateInstance(ft.GetElementType(), parts.Count);
                        for (int i = 0; i < parts.Count; i++) row.SetValue(parts[i], i);
                        f.SetValue(mb, row);
                    }
                    else if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>) && IsUnityRef(ft.GetGenericArguments()[0]))
                    {
                        System.Collections.IList list = (System.Collections.IList)Activator.CreateInstance(ft);
                        // As with arrays, a list that Unity would leave empty gets ten invented
                        // parts here.
                        foreach (object part in BlankRow(holder(), f.Name, ft.GetGenericArguments()[0])) list.Add(part);
                        f.SetValue(mb, list);
                    }
                    // An unset serializable plain object (an engine type such as RectOffset, or a
                    // [Serializable] class) is a default instance, as Unity deserializes it.
                    else if (IsPlainSerializable(ft))
                        f.SetValue(mb, Activator.CreateInstance(ft));
                }
            }
            finally { wiringDepth--; }
        }
        /// <summary>A row of blank parts for an array or list field, as the prefab's row of buttons, tabs or labels.</summary>
        internal static List<object> BlankRow(Transform holder, string name, Type et)
        {
            List<object> parts = new List<object>();
            for (int i = 0; i < WiredRowLength; i++)
            {
                Transform part = BlankChild(holder, name + i, et == typeof(GameObject) ? typeof(Transform) : et);
                parts.Add(et == typeof(GameObject) ? (object)part.gameObject : et == typeof(Transform) || et == typeof(RectTransform) ? part : (object)part.GetComponent(et));
            }
            // A row of toggles is a tab bar, which a prefab holds in a group with its first tab on.
            if (et == typeof(UI.Toggle))
            {
                UI.ToggleGroup bar = ((UI.Toggle)parts[0]).gameObject.AddComponent<UI.ToggleGroup>();
                ((UI.Toggle)parts[0]).Set(true, false);
                foreach (UI.Toggle tab in parts) tab.group = bar;
            }
            return parts;
        }
        private static bool IsUnityRef(Type t) { return t == typeof(GameObject) || typeof(Component).IsAssignableFrom(t); }
        private static bool IsArt(Type t) { return typeof(Object).IsAssignableFrom(t) && !IsUnityRef(t) && !t.IsAbstract; }
        private static bool IsPlainSerializable(Type t)
        {
            return t.IsClass && !t.IsAbstract && t != typeof(string) && !typeof(Object).IsAssignableFrom(t) && !typeof(System.Delegate).IsAssignableFrom(t)
                && !(t.IsGenericType && t.GetGenericTypeDefinition() == typeof(Dictionary<,>))
                && (t.IsSerializable || t.Assembly == typeof(SceneGraph).Assembly) && t.GetConstructor(Type.EmptyTypes) != null;
        }

        internal static void AwakeAndEnable(MonoBehaviour mb)
        {
            if (!mb.awoken)
            {
                mb.awoken = true;
                PlayerLoop.Call(mb, "Awake");
            }
            if (mb.enabled && !mb.destroyed && mb.gameObject.activeInHierarchy) PlayerLoop.Call(mb, "OnEnable");
        }

        internal static void Activate(GameObject g)
        {
            foreach (MonoBehaviour mb in g.components.OfType<MonoBehaviour>().ToArray())
                if (!mb.destroyed) AwakeAndEnable(mb);
        }

        internal static void Deactivate(GameObject g)
        {
            foreach (MonoBehaviour mb in g.components.OfType<MonoBehaviour>().ToArray())
            {
                if (mb.destroyed) continue;
                mb.StopAllCoroutines();
                if (mb.enabled && mb.awoken) PlayerLoop.Call(mb, "OnDisable");
            }
        }

        /// <summary>After a parent change: run the life cycle of the objects whose activeInHierarchy flipped.</summary>
        internal static void ActiveChanged(GameObject g, bool wasActive)
        {
            if (g.activeInHierarchy == wasActive) return;
            foreach (GameObject x in Subtree(g))
            {
                if (!x.activeSelf) continue;
                if (wasActive) Deactivate(x); else Activate(x);
            }
        }

        internal static void DestroyNow(Object obj)
        {
            if (ReferenceEquals(obj, null) || obj.destroyed) return;
            GameObject g = obj as GameObject;
            Component c = obj as Component;
            if (g != null)
            {
                List<GameObject> subtree = Subtree(g);
                subtree.Reverse();
                foreach (GameObject x in subtree)
                {
                    bool active = x.activeInHierarchy;
                    foreach (Component comp in x.components.ToArray()) DestroyComponent(comp, active);
                }
                g.transform.SetParentRaw(null);
                roots.Remove(g);
                foreach (GameObject x in subtree) x.destroyed = true;
            }
            else if (c is Transform) DestroyNow(c.gameObject);
            else if (c != null)
            {
                DestroyComponent(c, c.gameObject.activeInHierarchy);
                c.gameObject.components.Remove(c);
            }
            else obj.destroyed = true;
        }

        private static void DestroyComponent(Component c, bool active)
        {
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb != null)
            {
                mb.StopAllCoroutines();
                PlayerLoop.CancelInvoke(mb, null);
                if (active && mb.enabled && mb.awoken) PlayerLoop.Call(mb, "OnDisable");
                if (mb.awoken) PlayerLoop.Call(mb, "OnDestroy");
            }
            c.destroyed = true;
        }

        /// <summary>Instantiate: the object, its children and components, serialized field values copied, references inside the copy remapped.</summary>
        internal static GameObject Clone(GameObject source, Transform parent, bool worldPositionStays)
        {
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            bool wasBuilding = buildingAsset;
            buildingAsset = false;
            GameObject clone;
            try { clone = CloneTree(source, map); }
            finally { buildingAsset = wasBuilding; }
            foreach (KeyValuePair<Object, Object> pair in map.ToList())
                if (pair.Key is Component && !(pair.Key is Transform)) CopyFields((Component)pair.Key, (Component)pair.Value, map);
            clone.name = source.name + "(Clone)";
            if (parent != null) clone.transform.SetParentRaw(parent);
            if (worldPositionStays && parent != null) clone.transform.position = source.transform.position;
            foreach (GameObject g in Subtree(clone))
            {
                foreach (MonoBehaviour mb in g.components.OfType<MonoBehaviour>()) PlayerLoop.Register(mb);
            }
            foreach (GameObject g in Subtree(clone))
                if (g.activeInHierarchy) Activate(g);
            return clone;
        }

        private static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map)
        {
            GameObject g = new GameObject(source.name, source.transform is RectTransform);
            g.active = source.active;
            g.tag = source.tag;
            g.layer = source.layer;
            g.blank = source.blank;
            g.inventsChildren = source.inventsChildren;
            g.transform.CopyFrom(source.transform);
            map[source] = g;
            map[source.transform] = g.transform;
            foreach (Component c in source.components)
            {
                if (c is Transform || c.destroyed) continue;
                Component copy = Construct(c.GetType(), g);
                g.components.Add(copy);
                map[c] = copy;
                if (c is Behaviour) ((Behaviour)copy).SetEnabledRaw(((Behaviour)c).enabled);
            }
            foreach (Transform child in source.transform.children)
            {
                GameObject cc = CloneTree(child.gameObject, map);
                cc.transform.SetParentRaw(g.transform);
            }
            return g;
        }

        private static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            bool engineType = from.GetType().Assembly == typeof(SceneGraph).Assembly;
            foreach (FieldInfo f in GameFields(from.GetType()))
            {
                if (f.IsStatic || f.IsInitOnly) continue;
                if (!engineType && !IsSerialized(f)) continue;
                if (typeof(System.Delegate).IsAssignableFrom(f.FieldType)) continue;
                if (typeof(UnityEngine.Events.UnityEventBase).IsAssignableFrom(f.FieldType))
                {
                    // An event's saved calls are made on the copy's objects.
                    UnityEngine.Events.UnityEventBase saved = (UnityEngine.Events.UnityEventBase)f.GetValue(from), copy = (UnityEngine.Events.UnityEventBase)f.GetValue(to);
                    if (saved != null && copy != null)
                        foreach (System.Delegate call in saved.persistent) copy.persistent.Add(System.Delegate.CreateDelegate(call.GetType(), Remap(call.Target, map), call.Method));
                    continue;
                }
                if (f.FieldType.IsGenericType && f.FieldType.GetGenericTypeDefinition() == typeof(Dictionary<,>)) continue;
                f.SetValue(to, Remap(f.GetValue(from), map));
            }
        }

        private static object Remap(object value, Dictionary<Object, Object> map)
        {
            Object o = value as Object;
            if (o != null) { Object mapped; return map.TryGetValue(o, out mapped) ? mapped : o; }
            Array array = value as Array;
            if (array != null)
            {
                Array copy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++) copy.SetValue(Remap(array.GetValue(i), map), i);
                return copy;
            }
            IList list = value as IList;
            if (list != null && value.GetType().IsGenericType && value.GetType().GetGenericTypeDefinition() == typeof(List<>))
            {
                IList copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list) copy.Add(Remap(item, map));
                return copy;
            }
            // Any other value, a serializable plain object included, is shared by reference
            // between the source and the copy here, whereas Unity's Instantiate gives the copy its
            // own instance of such an object.
            return value;
        }
    }
}
