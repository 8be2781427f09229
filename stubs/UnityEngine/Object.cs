// Stands in for the Unity engine: the base of scene objects and assets, with Instantiate, Destroy and Find.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.Events;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        public static T Instantiate<T>(T original) where T : Object { return Clone(original, null, null, Quaternion.identity); }
        public static T Instantiate<T>(T original, Transform parent) where T : Object { return Clone(original, parent, null, Quaternion.identity); }
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object { return Clone(original, null, position, rotation); }

        public static void Destroy(Object obj, float t = 0f) { EngineLoop.pendingDestroy.Add((obj, Time.time + t)); }
        public static void DestroyObject(Object obj, float t = 0f) { Destroy(obj, t); }

        public static T FindObjectOfType<T>() where T : Object { return EngineLoop.LiveComponents().OfType<T>().FirstOrDefault(); }
        public static T[] FindObjectsOfType<T>() where T : Object { return EngineLoop.LiveComponents().OfType<T>().ToArray(); }

        // Copies a GameObject with its children and components; references into the original point into the copy.
        static T Clone<T>(T original, Transform parent, Vector3? position, Quaternion rotation) where T : Object
        {
            var map = new Dictionary<Object, Object>();
            // Only a GameObject can be passed; a component fails this cast, unlike Unity, which
            // copies the component's GameObject and returns the copied component.
            GameObject copy = CopyTree((GameObject)(Object)original, map);
            foreach (var pair in map)
                if (pair.Key is Component c) CopyFields(c, (Component)pair.Value, map);
            if (parent != null) copy.transform.SetParent(parent);
            if (position.HasValue) { copy.transform.position = position.Value; copy.transform.rotation = rotation; }
            EngineLoop.AddToScene(copy);
            return (T)(Object)copy;
        }

        static GameObject CopyTree(GameObject source, Dictionary<Object, Object> map)
        {
            // The copy keeps the original's name, unlike Unity, which adds (Clone) to it.
            var copy = new GameObject(source.name, source.transform is RectTransform, false);
            copy.SetActive(source.activeSelf);
            map[source] = copy;
            map[source.transform] = copy.transform;
            foreach (var c in source.components.Skip(1)) map[c] = copy.AddComponent(c.GetType());
            foreach (var child in source.transform.children) CopyTree(child.gameObject, map).transform.SetParent(copy.transform);
            return copy;
        }

        // Copies the public fields that Unity would serialize: values, strings, object references and events.
        static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            // Private serialized fields, arrays and lists are not copied by this stub, unlike
            // Unity.
            for (var t = from.GetType(); t != typeof(Component); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly))
                {
                    object v = f.GetValue(from);
                    if (v is Object o) f.SetValue(to, map.TryGetValue(o, out var m) ? m : o);
                    else if (v is UnityEvent e) f.SetValue(to, e.CloneFor(map));
                    else if (v == null || v is string || f.FieldType.IsValueType) f.SetValue(to, v);
                }
        }
    }
}
