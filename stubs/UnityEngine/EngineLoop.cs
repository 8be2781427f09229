// Stands in for the Unity engine's player loop, stepped by the host one frame at a time on a simulated clock.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class EngineLoop
    {
        internal static readonly List<GameObject> scene = new List<GameObject>();
        internal static readonly List<(Object obj, float at)> pendingDestroy = new List<(Object, float)>();
        static readonly Dictionary<(Type, string), MethodInfo> hooks = new Dictionary<(Type, string), MethodInfo>();
        static bool loading = true;
        static float fixedClock;

        // Empties the scene and the registered assets, and starts loading a new scene: nothing wakes until Load.
        public static void Reset()
        {
            scene.Clear();
            pendingDestroy.Clear();
            Resources.registry.Clear();
            loading = true;
            fixedClock = 0f;
            Time.time = 0f;
            Input.mousePosition = Vector3.zero;
            Input.mouseButtonDown = -1;
            Input.keyDown = null;
        }

        // Takes an object out of the scene as an asset (a prefab): never found, updated or woken.
        public static GameObject Asset(GameObject root)
        {
            foreach (var go in root.Tree())
            {
                go.inScene = false;
                scene.Remove(go);
            }
            return root;
        }

        // Ends loading: the wired scene wakes, as a loaded scene does.
        public static void Load()
        {
            loading = false;
            foreach (var go in scene.Where(g => g.transform.parent == null).ToArray()) Wake(go);
        }

        public static void Frame()
        {
            Time.time += Time.deltaTime;
            var live = LiveComponents().ToArray();
            foreach (var c in live)
                if (!c.started && Enabled(c) && c.gameObject.activeInHierarchy)
                {
                    c.started = true;
                    Call(c, "Start");
                }
            for (fixedClock += Time.deltaTime; fixedClock >= Time.fixedDeltaTime; fixedClock -= Time.fixedDeltaTime)
                Run(live, "FixedUpdate");
            Run(live, "Update");
            Run(live, "LateUpdate");
            foreach (var d in pendingDestroy.Where(d => d.at <= Time.time).ToArray())
            {
                pendingDestroy.Remove(d);
                Remove(d.obj);
            }
            Input.mouseButtonDown = -1;
            Input.keyDown = null;
        }

        internal static IEnumerable<Component> LiveComponents()
        {
            foreach (var go in scene.ToArray())
                if (go.activeInHierarchy)
                    foreach (var c in go.components.ToArray()) yield return c;
        }

        internal static void AddToScene(GameObject root)
        {
            foreach (var go in root.Tree())
            {
                go.inScene = true;
                scene.Add(go);
            }
            Wake(root);
        }

        // Awake, once, for each component of the active part of a scene object's tree.
        internal static void Wake(GameObject root)
        {
            if (loading || !root.inScene || !root.activeInHierarchy) return;
            foreach (var go in root.Tree())
                if (go.activeInHierarchy)
                    foreach (var c in go.components.ToArray())
                        if (!c.awoken)
                        {
                            c.awoken = true;
                            Call(c, "Awake");
                        }
        }

        static bool Enabled(Component c) { return !(c is Behaviour b) || b.enabled; }

        static void Run(Component[] live, string hook)
        {
            foreach (var c in live)
                if (c.started && Enabled(c) && !c.gameObject.destroyed && c.gameObject.activeInHierarchy) Call(c, hook);
        }

        static void Remove(Object obj)
        {
            if (obj is Component c)
            {
                c.gameObject.components.Remove(c);
                return;
            }
            var root = (GameObject)obj;
            foreach (var go in root.Tree())
            {
                go.destroyed = true;
                scene.Remove(go);
            }
            root.transform.SetParent(null);
        }

        // Hooks are private methods called by name, as Unity does; an exception is logged and the loop goes on.
        static void Call(Component c, string hook)
        {
            var key = (c.GetType(), hook);
            if (!hooks.TryGetValue(key, out var method))
                hooks[key] = method = c.GetType().GetMethod(hook, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
            try
            {
                method?.Invoke(c, null);
            }
            catch (TargetInvocationException e)
            {
                Console.Error.WriteLine(c.GetType().Name + "." + hook + ": " + e.InnerException);
            }
        }
    }
}
