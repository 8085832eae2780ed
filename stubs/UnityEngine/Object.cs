// Stand-in for the Unity engine's Object: destroyed-is-null comparison, Destroy, Instantiate, FindObjectsOfType.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        string _name = "";
        static int nextId;
        int id = ++nextId;
        public HideFlags hideFlags;

        public virtual string name { get { return _name; } set { _name = value ?? ""; } }
        public override string ToString() { return destroyed ? "null" : name + " (" + GetType().FullName + ")"; }
        public override bool Equals(object o) { return o is Object ob ? Same(this, ob) : o == null && destroyed; }
        public override int GetHashCode() { return id; }

        static bool Dead(Object o) { return ReferenceEquals(o, null) || o.destroyed; }
        static bool Same(Object a, Object b)
        {
            bool da = Dead(a), db = Dead(b);
            return da || db ? da && db : ReferenceEquals(a, b);
        }
        public static bool operator ==(Object a, Object b) { return Same(a, b); }
        public static bool operator !=(Object a, Object b) { return !Same(a, b); }
        public static implicit operator bool(Object o) { return !Dead(o); }

        public static void Destroy(Object obj, float t = 0f) { EngineHost.ScheduleDestroy(obj, t); }
        public static void DestroyObject(Object obj, float t = 0f) { EngineHost.ScheduleDestroy(obj, t); }
        public static void DestroyImmediate(Object obj) { EngineHost.DestroyNow(obj); }

        /// <summary>
        /// The flag is set on child objects too, where it has no effect because DoLoad only checks
        /// root objects. Unity instead logs a warning when given a non-root object.
        /// </summary>
        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            if (go != null) go.keepOnLoad = true;
        }

        public static Object[] FindObjectsOfType(Type type)
        {
            var list = new List<Object>();
            foreach (var go in EngineHost.all)
            {
                if (!go.activeInHierarchy) continue;
                if (type.IsInstanceOfType(go)) list.Add(go);
                foreach (var c in go.components) if (type.IsInstanceOfType(c)) list.Add(c);
            }
            return list.ToArray();
        }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Copy(original, position, rotation); }

        static Object Copy(Object original, Vector3? position, Quaternion rotation)
        {
            if (original is GameObject go) return Clone(go, position, rotation);
            if (original is Component c)
                return Clone(c.gameObject, position, rotation).components[c.gameObject.components.IndexOf(c)];
            var o = (Object)original.MemberwiseClone();
            o.id = ++nextId;
            o.name = original.name + "(Clone)";
            return o;
        }

        // Copies the hierarchy without running scripts, then copies component fields (references into the
        // original hierarchy are pointed at the copy), then activates the copy.
        static GameObject Clone(GameObject original, Vector3? position, Quaternion rotation)
        {
            var map = new Dictionary<Object, Object>();
            var copy = CloneTree(original, map);
            copy.name = original.name + "(Clone)";
            if (position.HasValue) { copy.transform.position = position.Value; copy.transform.rotation = rotation; }
            foreach (var pair in map)
                if (pair.Key is Component src && !(src is Transform)) CopyFields(src, pair.Value, src.GetType(), map);
            EngineHost.Activate(copy);
            return copy;
        }

        static GameObject CloneTree(GameObject src, Dictionary<Object, Object> map)
        {
            var dst = new GameObject(src.name, true);
            dst.tag = src.tag; dst.layer = src.layer; dst.isStatic = src.isStatic; dst.active = src.activeSelf;
            map[src] = dst;
            map[src.transform] = dst.transform;
            dst.transform.localPosition = src.transform.localPosition;
            dst.transform.localRotation = src.transform.localRotation;
            dst.transform.localScale = src.transform.localScale;
            foreach (var c in src.components)
                if (!(c is Transform)) map[c] = dst.AddComponentRaw(c.GetType());
            foreach (Transform child in src.transform)
                CloneTree(child.gameObject, map).transform.SetParentRaw(dst.transform);
            return dst;
        }

        static readonly Type[] bookkeeping = { typeof(Object), typeof(Component), typeof(MonoBehaviour) };
        /// <summary>
        /// Every instance field of the script types is copied, private and [NonSerialized] ones
        /// included. Unity's Instantiate copies only serialized fields. Here delegates, collections
        /// other than List&lt;T&gt; and arrays, and objects of classes without [Serializable] keep
        /// whatever the new component already holds. Values nested deeper than 8 levels are shared
        /// rather than copied.
        /// </summary>
        static void CopyFields(object src, object dst, Type type, Dictionary<Object, Object> map)
        {
            for (var t = type; t != null && t != typeof(object); t = t.BaseType)
            {
                if (Array.IndexOf(bookkeeping, t) >= 0) continue;
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    object v = f.GetValue(src);
                    if (Copyable(v, f.FieldType)) f.SetValue(dst, Convert(v, map, 0));
                }
            }
        }

        static bool Copyable(object v, Type ft)
        {
            if (v == null || v is string || v is Object || ft.IsValueType || v is Array) return true;
            var vt = v.GetType();
            return (vt.IsGenericType && vt.GetGenericTypeDefinition() == typeof(List<>)) || vt.IsDefined(typeof(SerializableAttribute), false) && !(v is Delegate) && !(v is ICollection);
        }

        static object Convert(object v, Dictionary<Object, Object> map, int depth)
        {
            if (v == null || v is string || depth > 8) return v;
            if (v is Object o) return map.TryGetValue(o, out var m) ? m : o;
            var vt = v.GetType();
            if (vt.IsPrimitive || vt.IsEnum) return v;
            if (v is Array a)
            {
                var na = Array.CreateInstance(vt.GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) na.SetValue(Convert(a.GetValue(i), map, depth + 1), i);
                return na;
            }
            if (v is IList list && vt.IsGenericType)
            {
                var nl = (IList)Activator.CreateInstance(vt);
                foreach (var e in list) nl.Add(Convert(e, map, depth + 1));
                return nl;
            }
            if (vt.IsValueType) return v;
            var copy = Activator.CreateInstance(vt, true);
            CopyFieldsPlain(v, copy, vt, map, depth + 1);
            return copy;
        }

        static void CopyFieldsPlain(object src, object dst, Type type, Dictionary<Object, Object> map, int depth)
        {
            for (var t = type; t != null && t != typeof(object); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    object v = f.GetValue(src);
                    if (Copyable(v, f.FieldType)) f.SetValue(dst, Convert(v, map, depth));
                }
        }
    }

    public enum HideFlags { HideAndDontSave = 13 }
    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }
    public enum Space { World, Self }

    public class HideInInspector : Attribute { }
    public class SerializeField : Attribute { }
    public class ExecuteInEditMode : Attribute { }
    public class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        public Type m_Type0, m_Type1, m_Type2;
        public RequireComponent(Type a, Type b) { m_Type0 = a; m_Type1 = b; }
    }
}
