// Stand-in for UnityEngine.Object: identity with Unity's null semantics, Destroy, DontDestroyOnLoad, Instantiate (deep copy of an object tree).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)]
    internal sealed class NoCopyAttribute : Attribute { }

    public class Object
    {
        internal bool destroyed, dying;
        string objName;
        public virtual string name { get { return objName; } set { objName = value; } }
        public override string ToString() => name + " (" + GetType().FullName + ")";

        public static bool operator ==(Object a, Object b)
        {
            bool an = a is null || a.destroyed, bn = b is null || b.destroyed;
            return an || bn ? an && bn : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => o != null;
        public override bool Equals(object other) => ReferenceEquals(this, other);
        public override int GetHashCode() => base.GetHashCode();

        public static void Destroy(Object obj)
        {
            if (obj == null || obj.dying) return;
            obj.dying = true;
            Engine.destroyQueue.Add(obj);
        }

        public static void DontDestroyOnLoad(Object target)
        {
            var go = target as GameObject ?? (target as Component)?.gameObject;
            if (go != null) go.transform.root.gameObject.sceneName = SceneManager.Kept;
        }

        public static T FindObjectOfType<T>() where T : Object =>
            Engine.all.Where(g => !g.destroyed && g.activeInHierarchy).SelectMany(g => g.components).OfType<T>().FirstOrDefault();

        public static T Instantiate<T>(T original) where T : Object => (T)Copy(original, null, null, Quaternion.identity);
        public static T Instantiate<T>(T original, Transform parent) where T : Object => (T)Copy(original, parent, null, Quaternion.identity);
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) => Copy(original, null, position, rotation);

        static Object Copy(Object original, Transform parent, Vector3? position, Quaternion rotation)
        {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            var src = original as GameObject ?? (original as Component)?.gameObject;
            if (src is null) return (Object)original.MemberwiseClone();
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            var root = CloneTree(src, map);
            root.name = src.name + "(Clone)";
            foreach (var kv in map.ToArray()) if (kv.Key is Component) CopyFields(kv.Key, kv.Value, map);
            if (parent != null) root.transform.Attach(parent, false);
            if (position.HasValue) { root.transform.position = position.Value; root.transform.localRotation = rotation; }
            if (root.activeInHierarchy) Engine.Activate(root);
            return (Object)map[original];
        }

        static GameObject CloneTree(GameObject src, Dictionary<object, object> map)
        {
            var go = new GameObject(src.name) { active = src.active };
            map[src] = go;
            foreach (var c in src.components)
            {
                var n = c is Transform ? go.transform : (Component)Activator.CreateInstance(c.GetType(), true);
                if (!(c is Transform)) { n.gameObject = go; go.components.Add(n); }
                map[c] = n;
            }
            foreach (var ch in src.transform.children) CloneTree(ch.gameObject, map).transform.Attach(go.transform, false);
            return go;
        }

        /// <summary>
        /// Every instance field is copied onto the clone unless it is marked NoCopy, private
        /// non-serialized fields included. Unity's Instantiate copies only serialized fields, so in
        /// Unity other fields keep the values their initializers give them.
        /// </summary>
        static void CopyFields(object s, object d, Dictionary<object, object> map)
        {
            for (var t = s.GetType(); t != typeof(Object) && t != typeof(object); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!f.IsDefined(typeof(NoCopyAttribute))) f.SetValue(d, Map(f.GetValue(s), map));
        }

        /// <summary>
        /// Only these kinds of value are remapped or copied: Unity objects inside the copied tree,
        /// delegates, arrays, UnityEvents and List&lt;T&gt;. Any other reference, such as an
        /// instance of a plain [Serializable] class, is shared with the original, whereas Unity
        /// gives the clone its own copy of such a serialized object.
        /// </summary>
        static object Map(object v, Dictionary<object, object> map)
        {
            switch (v)
            {
                case Object o: return map.TryGetValue(o, out var m) ? m : o;
                case Delegate d:
                    Delegate r = null;
                    foreach (var x in d.GetInvocationList())
                        r = Delegate.Combine(r, x.Target is Object t && map.TryGetValue(t, out var nt) ? Delegate.CreateDelegate(d.GetType(), nt, x.Method) : x);
                    return r;
                case Array a:
                    var b = (Array)a.Clone();
                    if (a.Rank == 1 && !a.GetType().GetElementType().IsValueType) for (int i = 0; i < b.Length; i++) b.SetValue(Map(a.GetValue(i), map), i);
                    return b;
                case Events.UnityEventBase e:
                    var ne = Activator.CreateInstance(e.GetType(), true);
                    CopyFields(e, ne, map);
                    return ne;
                case IList l when v.GetType().IsGenericType && v.GetType().GetGenericTypeDefinition() == typeof(List<>):
                    var nl = (IList)Activator.CreateInstance(v.GetType());
                    foreach (var x in l) nl.Add(Map(x, map));
                    return nl;
                default: return v;
            }
        }
    }
}
