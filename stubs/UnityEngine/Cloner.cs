// Stand-in for Unity's serialization as Instantiate uses it (UnityEngine): which fields are kept, and the deep copy of an object tree.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    internal static class Serialization
    {
        static readonly Assembly stubs = typeof(Object).Assembly;
        static readonly HashSet<Type> engineBases = new HashSet<Type> { typeof(Object), typeof(Component), typeof(Behaviour), typeof(MonoBehaviour), typeof(Transform) };
        static readonly Dictionary<Type, FieldInfo[]> unityFields = new Dictionary<Type, FieldInfo[]>(), copyFields = new Dictionary<Type, FieldInfo[]>();

        internal static bool IsStandIn(Type t) => t.Assembly == stubs;
        static bool IsFramework(Type t) => t.Assembly == typeof(object).Assembly || (t.Namespace ?? "").StartsWith("System");

        static IEnumerable<FieldInfo> Declared(Type type)
        {
            for (Type t = type; t != null && t != typeof(object) && !engineBases.Contains(t); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    yield return f;
        }

        // The fields Unity would serialize: public or [SerializeField], not static, readonly or [NonSerialized], of a serializable type.
        internal static FieldInfo[] UnityFields(Type type)
        {
            if (unityFields.TryGetValue(type, out FieldInfo[] r)) return r;
            r = Declared(type).Where(f => !f.IsInitOnly && !f.IsNotSerialized && !f.Name.Contains('<')
                && (f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && IsSerializable(f.FieldType)).ToArray();
            return unityFields[type] = r;
        }

        // The fields Instantiate copies: Unity's rule for the game's classes; for stand-ins (which keep their
        // state in plain fields) every field but delegates and [NonSerialized] ones.
        internal static FieldInfo[] CopyFields(Type type)
        {
            if (copyFields.TryGetValue(type, out FieldInfo[] r)) return r;
            r = IsStandIn(type)
                ? Declared(type).Where(f => !f.IsNotSerialized && !f.IsLiteral && !typeof(Delegate).IsAssignableFrom(f.FieldType)).ToArray()
                : UnityFields(type);
            return copyFields[type] = r;
        }

        internal static Type ElementType(Type t)
        {
            if (t.IsArray && t.GetArrayRank() == 1) return t.GetElementType();
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return t.GetGenericArguments()[0];
            return null;
        }

        internal static bool IsSerializable(Type t, bool inCollection = false)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string)) return true;
            if (typeof(Object).IsAssignableFrom(t)) return true;
            if (typeof(Delegate).IsAssignableFrom(t) || t.IsPointer || t.IsInterface) return false;
            Type e = ElementType(t);
            if (e != null) return !inCollection && IsSerializable(e, true);
            if (IsFramework(t) || t.IsAbstract) return false;
            if (t.IsValueType) return t.Namespace == "UnityEngine" || t.IsSerializable;
            return t.IsSerializable;
        }
    }

    internal static class Cloner
    {
        internal static Object Clone(Object original, Transform parent, bool worldStays)
        {
            if (!Object.Alive(original)) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject src = original as GameObject ?? (original as Component)?.gameObjectRef;
            if (src == null) return CloneAsset(original);

            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            GameObject copy = CopyTree(src, map);
            copy.name = src.name + "(Clone)";
            foreach (var pair in map.ToArray())
                if (pair.Key is Component sc && !(sc is Transform && sc.GetType() == typeof(Transform)))
                    CopyFields(sc, pair.Value, map);

            Transform ct = copy.transform, st = src.transform;
            if (parent != null)
            {
                if (worldStays) { ct.SetParentRaw(parent); ct.position = st.position; ct.rotation = st.rotation; }
                else ct.SetParentRaw(parent);
            }
            else
            {
                ct.localPosition = st.position;
                ct.localRotation = st.rotation;
                Engine.AddRoot(copy);
            }
            bool scene = parent == null || parent.gameObjectRef.inScene;
            foreach (GameObject g in copy.Subtree()) g.inScene = scene;
            Engine.Refresh(copy);
            return (Object)map[original];
        }

        static GameObject CopyTree(GameObject src, Dictionary<object, object> map)
        {
            var go = new GameObject(src.name, false) { tag = src.tag, layer = src.layer };
            go.SetActiveRaw(src.activeSelf);
            map[src] = go;
            Transform st = src.transform;
            if (st.GetType() != typeof(Transform)) go.AddComponent(st.GetType());
            Transform ct = go.transform;
            ct.localPosition = st.localPosition; ct.localRotation = st.localRotation; ct.localScale = st.localScale;
            map[st] = ct;
            foreach (Component c in src.components.Skip(1))
            {
                var nc = (Component)Activator.CreateInstance(c.GetType(), true);
                nc.gameObjectRef = go;
                if (c is Behaviour b) ((Behaviour)nc).enabledFlag = b.enabledFlag;
                go.components.Add(nc);
                map[c] = nc;
            }
            foreach (Transform child in st.children)
                CopyTree(child.gameObjectRef, map).transform.SetParentRaw(ct);
            return go;
        }

        static void CopyFields(object src, object dst, Dictionary<object, object> map)
        {
            foreach (FieldInfo f in Serialization.CopyFields(src.GetType()))
                f.SetValue(dst, CopyValue(f.GetValue(src), map));
        }

        static object CopyValue(object v, Dictionary<object, object> map)
        {
            if (v == null) return null;
            if (v is Object o) return map.TryGetValue(o, out object m) ? m : o;
            Type t = v.GetType();
            // Structs are returned as they are, so object references inside them keep pointing at
            // the original tree and any arrays in them stay shared; Unity serializes the fields of
            // a serializable struct and would remap those references to the copy.
            if (t.IsPrimitive || t.IsEnum || v is string || t.IsValueType) return v;
            // An object reached twice yields one shared copy, and a null field stays null (see the
            // first check); Unity's serializer copies each field separately and turns a null field
            // of a [Serializable] class type into a new instance.
            if (map.TryGetValue(v, out object done)) return done;
            if (v is Array a)
            {
                Array na = Array.CreateInstance(t.GetElementType(), a.Length);
                map[v] = na;
                for (int i = 0; i < a.Length; i++) na.SetValue(CopyValue(a.GetValue(i), map), i);
                return na;
            }
            if (t.IsGenericType && (t.GetGenericTypeDefinition() == typeof(List<>) || t.GetGenericTypeDefinition() == typeof(Dictionary<,>)))
            {
                object n = Activator.CreateInstance(t);
                map[v] = n;
                if (v is IList l) foreach (object e in l) ((IList)n).Add(CopyValue(e, map));
                else foreach (DictionaryEntry e in (IDictionary)v) ((IDictionary)n)[CopyValue(e.Key, map)] = CopyValue(e.Value, map);
                return n;
            }
            if (t.IsSerializable && !typeof(Delegate).IsAssignableFrom(t) && t.Assembly != typeof(object).Assembly)
            {
                object n = NewInstance(t);
                map[v] = n;
                CopyFields(v, n, map);
                return n;
            }
            return v;
        }

        internal static object NewInstance(Type t)
        {
            ConstructorInfo ctor = t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
            return ctor != null ? ctor.Invoke(null) : RuntimeHelpers.GetUninitializedObject(t);
        }

        static Object CloneAsset(Object original)
        {
            // Objects that are neither GameObjects nor components get only a shallow copy, so
            // arrays, lists and other objects they refer to stay shared with the original; Unity's
            // Instantiate copies their serialized fields deeply.
            var copy = (Object)typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(original, null);
            typeof(Object).GetField("instanceId", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(copy, Object.NewId());
            copy.name = original.name + "(Clone)";
            return copy;
        }
    }
}
