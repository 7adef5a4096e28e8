// Stand-in for UnityEngine's Object.Instantiate: copies a GameObject tree with its components, the
// serialized fields of the scripts (public or [SerializeField], never static) and the state of the
// built-in components; references into the copied tree point at the copy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.Events;
using Object = UnityEngine.Object;

namespace UnityHost
{
    internal sealed class Cloner
    {
        readonly Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
        static readonly Assembly engineAssembly = typeof(Object).Assembly;
        const int MaxDepth = 10;

        internal static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject source = original as GameObject ?? (original as Component)?.gameObject;
            if (source is null)
            {
                // This copies every field with MemberwiseClone, serialized or not, so any list or
                // array the asset holds stays shared with the original; Unity's Instantiate gives
                // the clone its own copy of the asset's data.
                Object asset = original.CloneAsset();
                asset.destroyed = false;
                asset.name = original.name + "(Clone)";
                return (T)asset;
            }
            var cloner = new Cloner();
            GameObject copy = cloner.CopyTree(source);
            copy.name = source.name + "(Clone)";
            foreach (KeyValuePair<Object, Object> pair in cloner.map)
                if (pair.Key is Component from) cloner.CopyComponent(from, (Component)pair.Value);
            copy.transform.AttachLocal(parent is null || parent.destroyed ? null : parent);
            Engine.NoteClone(source, copy);
            if (copy.activeInHierarchy) Lifecycle.AfterActiveChange(copy, false);
            return (T)cloner.map[original];
        }

        GameObject CopyTree(GameObject source)
        {
            var copy = new GameObject(source.name, false);
            copy.activeSelfField = source.activeSelfField;
            map[source] = copy;
            map[source.transform] = copy.transform;
            foreach (Component c in source.components)
                if (!(c is Transform)) map[c] = copy.NewComponent(c.GetType());
            foreach (Transform child in source.transform.children)
            {
                GameObject childCopy = CopyTree(child.gameObject);
                childCopy.transform.AttachLocal(copy.transform);
            }
            return copy;
        }

        /// <summary>The copy's counterpart of o when o is inside the copied tree, else o.</summary>
        internal Object Remap(Object o)
        {
            if (o is null) return null;
            return map.TryGetValue(o, out Object copy) ? copy : o;
        }

        void CopyComponent(Component from, Component to)
        {
            to.CopyStateFrom(from, this);
            Type type = from.GetType();
            if (type.Assembly == engineAssembly) return;
            // A script: the serialized fields declared by the game's own classes.
            Type stopAt = type;
            while (stopAt.Assembly != engineAssembly) stopAt = stopAt.BaseType;
            foreach (FieldInfo f in JsonUtility.SerializedFields(type, stopAt))
                if (Copyable(f.FieldType, 0))
                    f.SetValue(to, CopyValue(f.GetValue(from), f.FieldType, 0));
        }

        static bool IsSerializableType(Type t)
        {
            return t.IsDefined(typeof(SerializableAttribute), false);
        }

        /// <summary>The types Unity serializes, so Instantiate copies them.</summary>
        static bool Copyable(Type t, int depth)
        {
            if (depth > MaxDepth) return false;
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || t == typeof(decimal)) return true;
            if (typeof(Object).IsAssignableFrom(t) || typeof(UnityEventBase).IsAssignableFrom(t)) return true;
            if (t.IsArray) return t.GetArrayRank() == 1 && Copyable(t.GetElementType(), depth + 1);
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Copyable(t.GetGenericArguments()[0], depth + 1);
            if (typeof(Delegate).IsAssignableFrom(t) || t.IsInterface || t.IsAbstract || t.IsPointer) return false;
            if (t.IsValueType && t.Assembly == engineAssembly) return true;
            return IsSerializableType(t) && t.Assembly != typeof(object).Assembly;
        }

        object CopyValue(object value, Type declared, int depth)
        {
            // A null field stays null in the copy, even when its type is a [Serializable] class;
            // Unity's serializer gives the clone a new default instance there instead.
            if (value == null) return null;
            // The copy is built from the value's runtime type, so an instance of a derived
            // [Serializable] class keeps that type; Unity's serializer, without
            // [SerializeReference], keeps only the field's declared type.
            Type t = value.GetType();
            if (value is Object o) return Remap(o);
            if (value is UnityEventBase e) return e.CopyWithListeners();
            if (t.IsPrimitive || t.IsEnum || value is string || value is decimal) return value;
            if (t.IsValueType && t.Assembly == engineAssembly) return value;
            if (value is Array array)
            {
                Type element = t.GetElementType();
                Array copy = Array.CreateInstance(element, array.Length);
                for (int i = 0; i < array.Length; i++) copy.SetValue(CopyValue(array.GetValue(i), element, depth + 1), i);
                return copy;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                Type element = t.GetGenericArguments()[0];
                var copy = (IList)Activator.CreateInstance(t);
                foreach (object item in (IList)value) copy.Add(CopyValue(item, element, depth + 1));
                return copy;
            }
            if (depth >= MaxDepth || !Copyable(t, depth)) return null;
            // A [Serializable] class or struct: copied by value, field by field.
            object result = t.IsValueType || t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes) == null
                ? (t.IsValueType ? Activator.CreateInstance(t) : System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(t))
                : Activator.CreateInstance(t, true);
            foreach (FieldInfo f in JsonUtility.SerializedFields(t, null))
                if (Copyable(f.FieldType, depth + 1))
                    f.SetValue(result, CopyValue(f.GetValue(value), f.FieldType, depth + 1));
            return result;
        }
    }
}
