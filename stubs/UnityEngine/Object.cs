// Stand-in for the Unity engine (UnityEngine.Object): names, ids, null-like destroyed objects, Instantiate, Destroy, Find.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public class Object
    {
        static int s_NextInstanceID = 1;

        internal string m_Name = "";
        internal int m_InstanceID;
        internal bool m_Destroyed;

        public Object()
        {
            m_InstanceID = s_NextInstanceID++;
        }

        /// <summary>A component answers with the name of its GameObject, like the engine.</summary>
        public string name
        {
            get
            {
                Component component = this as Component;
                if (component != null && (object)component.m_GameObject != null) return component.m_GameObject.m_Name;
                return m_Name;
            }
            set
            {
                Component component = this as Component;
                if (component != null && (object)component.m_GameObject != null) component.m_GameObject.m_Name = value;
                else m_Name = value;
            }
        }

        public int GetInstanceID() { return m_InstanceID; }

        public override string ToString() { return name + " (" + GetType().FullName + ")"; }

        public override int GetHashCode() { return m_InstanceID; }

        public override bool Equals(object other)
        {
            Object o = other as Object;
            if ((object)o == null && other != null) return false;
            return this == o;
        }

        static bool IsNull(Object o) { return (object)o == null || o.m_Destroyed; }

        public static bool operator ==(Object x, Object y)
        {
            bool xNull = IsNull(x), yNull = IsNull(y);
            if (xNull || yNull) return xNull && yNull;
            return ReferenceEquals(x, y);
        }

        public static bool operator !=(Object x, Object y) { return !(x == y); }

        public static implicit operator bool(Object exists) { return !IsNull(exists); }

        // ---- Destroy ----

        /// <summary>Destroys the object at the end of the frame (or after t seconds of scaled time).</summary>
        public static void Destroy(Object obj, float t)
        {
            if (IsNull(obj)) return;
            EngineHost.QueueDestroy(obj, t);
        }

        public static void Destroy(Object obj) { Destroy(obj, 0f); }

        /// <summary>
        /// allowDestroyingAssets is ignored in this stub, so an asset is destroyed like any other
        /// object, whereas Unity refuses to destroy an asset unless that argument is true.
        /// </summary>
        public static void DestroyImmediate(Object obj, bool allowDestroyingAssets)
        {
            if (IsNull(obj)) return;
            EngineHost.DestroyNow(obj);
        }

        public static void DestroyImmediate(Object obj) { DestroyImmediate(obj, false); }

        public static void DontDestroyOnLoad(Object target)
        {
            if (IsNull(target)) return;
            GameObject go = target as GameObject;
            if ((object)go == null && target is Component) go = ((Component)target).m_GameObject;
            if ((object)go != null) go.transform.root.gameObject.m_DontDestroyOnLoad = true;
        }

        // ---- Find ----

        /// <summary>The first component of the type on an active GameObject.</summary>
        public static Object FindObjectOfType(Type type)
        {
            foreach (GameObject go in EngineHost.SceneObjects())
            {
                if (!go.activeInHierarchy) continue;
                Component c = go.GetComponent(type);
                if ((object)c != null) return c;
            }
            return null;
        }

        public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }

        public static Object[] FindObjectsOfType(Type type)
        {
            List<Object> found = new List<Object>();
            foreach (GameObject go in EngineHost.SceneObjects())
            {
                if (!go.activeInHierarchy) continue;
                if (type.IsAssignableFrom(typeof(GameObject))) found.Add(go);
                foreach (Component c in go.GetComponents(type)) found.Add(c);
            }
            return found.ToArray();
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            Object[] all = FindObjectsOfType(typeof(T));
            T[] result = new T[all.Length];
            for (int i = 0; i < all.Length; i++) result[i] = (T)all[i];
            return result;
        }

        // ---- Instantiate ----

        /// <summary>Copies the object; a GameObject or component is copied with its whole tree (see Cloner).</summary>
        public static Object Instantiate(Object original)
        {
            return Cloner.Instantiate(original, null, false, false, Vector3.zero, Quaternion.identity);
        }

        public static Object Instantiate(Object original, Transform parent)
        {
            return Cloner.Instantiate(original, parent, false, false, Vector3.zero, Quaternion.identity);
        }

        public static Object Instantiate(Object original, Transform parent, bool instantiateInWorldSpace)
        {
            return Cloner.Instantiate(original, parent, instantiateInWorldSpace, false, Vector3.zero, Quaternion.identity);
        }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            return Cloner.Instantiate(original, null, false, true, position, rotation);
        }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation, Transform parent)
        {
            return Cloner.Instantiate(original, parent, false, true, position, rotation);
        }

        public static T Instantiate<T>(T original) where T : Object { return (T)Instantiate((Object)original); }
        public static T Instantiate<T>(T original, Transform parent) where T : Object { return (T)Instantiate((Object)original, parent); }
        public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object { return (T)Instantiate((Object)original, parent, worldPositionStays); }
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object { return (T)Instantiate((Object)original, position, rotation); }
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object { return (T)Instantiate((Object)original, position, rotation, parent); }

        /// <summary>A shallow copy with a new id, for assets (materials, textures, meshes...).</summary>
        internal Object CloneShallow()
        {
            Object copy = (Object)MemberwiseClone();
            copy.m_InstanceID = s_NextInstanceID++;
            copy.m_Destroyed = false;
            return copy;
        }
    }
    public class UnityException : Exception
    {
        public UnityException() { }
        public UnityException(string message) : base(message) { }
        public UnityException(string message, Exception innerException) : base(message, innerException) { }
    }

    /// <summary>
    /// Object.Instantiate: a GameObject (or a component's GameObject) is copied with its children and components.
    /// Component fields are copied like the engine's serialisation: in scripts the public and [SerializeField]
    /// fields (values, Object references, arrays, List&lt;T&gt; and [Serializable] classes, deep); in the
    /// stand-ins' own components every field. References to objects inside the copied tree point to the copies.
    /// Other objects (materials, textures...) are copied field by field.
    /// </summary>
    internal static class Cloner
    {
        /// <summary>
        /// This stub stops copying serializable classes, arrays and lists nested 8 levels deep and
        /// leaves the deeper values uncopied, while Unity's serializer allows 10 levels.
        /// </summary>
        const int MaxDepth = 8;

        public static Object Instantiate(Object original, Transform parent, bool worldPositionStays, bool setPose, Vector3 position, Quaternion rotation)
        {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject sourceGo = original as GameObject;
            Component sourceComponent = original as Component;
            if ((object)sourceComponent != null) sourceGo = sourceComponent.m_GameObject;
            if ((object)sourceGo == null)
            {
                // An object that is neither a GameObject nor a component is copied with
                // MemberwiseClone, so its reference fields such as lists stay shared with the
                // original. Unity copies such objects through serialization, which gives the clone
                // its own copies of serialized collections.
                Object copy = original.CloneShallow();
                copy.m_Name = original.m_Name + "(Clone)";
                return copy;
            }

            Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceComparer.Instance);
            List<Component> sources = new List<Component>();
            GameObject root = CloneTree(sourceGo, map, sources);
            root.m_Name = sourceGo.m_Name + "(Clone)";
            foreach (Component src in sources) CopyComponent(src, (Component)map[src], map);

            if ((object)parent != null && !parent.m_Destroyed)
            {
                root.m_Transform.m_Parent = parent;
                parent.m_Children.Add(root.m_Transform);
                if (worldPositionStays && !setPose)
                {
                    root.m_Transform.position = sourceGo.m_Transform.position;
                    root.m_Transform.rotation = sourceGo.m_Transform.rotation;
                }
            }
            if (setPose)
            {
                root.m_Transform.position = position;
                root.m_Transform.rotation = rotation;
            }
            EngineHost.AddTree(root);
            return map[original];
        }

        static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map, List<Component> sources)
        {
            GameObject copy = new GameObject(source.m_Name, source.m_Transform is RectTransform, false);
            copy.tag = source.tag;
            copy.layer = source.layer;
            copy.isStatic = source.isStatic;
            copy.m_ActiveSelf = source.m_ActiveSelf;
            copy.m_Transform.CopyLocalFrom(source.m_Transform);
            map[source] = copy;
            map[source.m_Transform] = copy.m_Transform;
            foreach (Component c in source.m_Components)
            {
                if (c is Transform || c.m_Destroyed) continue;
                Component cc = GameObject.CreateComponent(c.GetType(), copy);
                if ((object)cc == null) continue;
                copy.m_Components.Add(cc);
                map[c] = cc;
                sources.Add(c);
            }
            foreach (Transform child in source.m_Transform.m_Children)
            {
                GameObject childCopy = CloneTree(child.m_GameObject, map, sources);
                childCopy.m_Transform.m_Parent = copy.m_Transform;
                copy.m_Transform.m_Children.Add(childCopy.m_Transform);
            }
            return copy;
        }

        static void CopyComponent(Component source, Component target, Dictionary<Object, Object> map)
        {
            Behaviour b = source as Behaviour;
            if ((object)b != null) ((Behaviour)target).m_Enabled = b.m_Enabled;
            CopyFields(source, target, source.GetType(), map, 0);
        }

        static bool IsEngineType(Type t) { return t.Assembly == typeof(Object).Assembly; }

        static void CopyFields(object source, object target, Type type, Dictionary<Object, Object> map, int depth)
        {
            for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
            {
                if (t == typeof(MonoBehaviour) || t == typeof(Behaviour) || t == typeof(Component) || t == typeof(Object)) break;
                bool engine = IsEngineType(t);
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (!engine && !IsSerialized(f)) continue;
                    if (f.IsInitOnly && !engine) continue;
                    object copy;
                    if (TryCopyValue(f.GetValue(source), f.FieldType, map, depth, engine, out copy)) f.SetValue(target, copy);
                }
            }
        }

        // The serializer leaves no serialized list or array of a serializable type null: a new
        // script component starts with empty ones (as when it is added or loaded from a prefab).
        internal static void FillSerializedCollections(Component c)
        {
            if (!(c is MonoBehaviour)) return;
            for (Type t = c.GetType(); t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (!IsSerialized(f) || f.GetValue(c) != null) continue;
                    Type ft = f.FieldType;
                    bool list = ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>);
                    if (!(list || (ft.IsArray && ft.GetArrayRank() == 1))) continue;
                    Type e = list ? ft.GetGenericArguments()[0] : ft.GetElementType();
                    if (!(e.IsPrimitive || e.IsEnum || e == typeof(string) || typeof(Object).IsAssignableFrom(e)
                        || (e.IsValueType && IsEngineType(e)) || (e.IsDefined(typeof(SerializableAttribute), false) && !e.IsAbstract && !e.IsGenericType && !e.IsArray)))
                        continue;
                    f.SetValue(c, list ? Activator.CreateInstance(ft) : Array.CreateInstance(e, 0));
                }
            }
        }

        static bool IsSerialized(FieldInfo f)
        {
            if (f.IsNotSerialized || f.IsInitOnly || f.IsLiteral) return false;
            return f.IsPublic || f.IsDefined(typeof(SerializeField), true);
        }

        static bool TryCopyValue(object value, Type declared, Dictionary<Object, Object> map, int depth, bool engine, out object copy)
        {
            copy = null;
            // A null field stays null in the copy, whereas Unity's serializer gives a null field
            // of a [Serializable] class type a new instance when it copies the component.
            if (value == null) return !typeof(Delegate).IsAssignableFrom(declared);
            Object obj = value as Object;
            if ((object)obj != null)
            {
                Object mapped;
                copy = map.TryGetValue(obj, out mapped) ? mapped : obj;
                return true;
            }
            Type type = value.GetType();
            if (value is Delegate) return false;
            if (type.IsValueType || value is string)
            {
                copy = value;
                return true;
            }
            if (depth >= MaxDepth) return false;
            if (type.IsArray && type.GetArrayRank() == 1)
            {
                Array source = (Array)value;
                Type element = type.GetElementType();
                Array array = Array.CreateInstance(element, source.Length);
                for (int i = 0; i < source.Length; i++)
                {
                    object item;
                    if (TryCopyValue(source.GetValue(i), element, map, depth + 1, engine, out item)) array.SetValue(item, i);
                }
                copy = array;
                return true;
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                Type element = type.GetGenericArguments()[0];
                IList list = (IList)Activator.CreateInstance(type);
                foreach (object item in (IList)value)
                {
                    object itemCopy;
                    if (TryCopyValue(item, element, map, depth + 1, engine, out itemCopy)) list.Add(itemCopy);
                }
                copy = list;
                return true;
            }
            // The copy keeps the value's runtime type. Without [SerializeReference], Unity's
            // serializer stores such a field as its declared type, so a derived instance comes
            // back as the base class.
            if (type.IsDefined(typeof(SerializableAttribute), false) && !type.IsAbstract && !(value is IDictionary))
            {
                object instance;
                try { instance = Activator.CreateInstance(type, true); }
                catch (Exception) { instance = RuntimeHelpers.GetUninitializedObject(type); }
                CopyFields(value, instance, type, map, depth + 1);
                copy = instance;
                return true;
            }
            if (engine)
            {
                copy = value;
                return true;
            }
            return false;
        }

        sealed class ReferenceComparer : IEqualityComparer<Object>
        {
            public static readonly ReferenceComparer Instance = new ReferenceComparer();
            public bool Equals(Object a, Object b) { return ReferenceEquals(a, b); }
            public int GetHashCode(Object o) { return RuntimeHelpers.GetHashCode(o); }
        }
    }
}
