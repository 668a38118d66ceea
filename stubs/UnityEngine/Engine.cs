// Plain stand-in for the Unity player loop (UnityEngine): the host registers the scene builders
// and runs frames; each frame runs Awake/Start, FixedUpdate, physics, Update, due Invokes and
// coroutines, Destroys (OnDestroy), then a pending scene load. Not Unity itself.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>The frame step, in seconds, before Time.timeScale.</summary>
        public const float step = 1f / 60;

        /// <summary>The loaded scene's objects, prefabs left out.</summary>
        public static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<(string name, Action build)> scenes = new List<(string, Action)>();
        internal static readonly List<(MonoBehaviour owner, string method, double due)> invokes = new List<(MonoBehaviour, string, double)>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<(GameObject obj, double due)> destroys = new List<(GameObject, double)>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        internal static Scene scene;
        internal static int pending = -1;
        internal static double now;
        internal static int frameCount;

        public static KeyCode heldKey;
        public static bool quit;

        /// <summary>True when the last frame ended with a scene load.</summary>
        public static bool loaded;

        /// <summary>Registers a scene in build order; build creates its objects.</summary>
        public static void AddScene(string name, Action build)
        {
            scenes.Add((name, build));
        }

        /// <summary>Forgets the scenes and all state, for a new start of the host.</summary>
        public static void Reset()
        {
            Load(-1);
            scenes.Clear();
            now = 0;
            Time.timeScale = 1;
            quit = false;
        }

        /// <summary>Takes the object and its children out of the scene: a prefab to instantiate.</summary>
        public static GameObject Prefab(GameObject obj)
        {
            objects.Remove(obj);
            obj.transform.children.ForEach(c => Prefab(c.gameObject));
            return obj;
        }

        /// <summary>Removes every object of the old scene and builds the new one.</summary>
        public static void Load(int index)
        {
            objects.ForEach(o => Mark(o, true));
            objects.Clear();
            invokes.Clear();
            coroutines.Clear();
            destroys.Clear();
            pending = -1;
            if (index >= 0 && index < scenes.Count)
            {
                scene = new Scene { buildIndex = index, name = scenes[index].name };
                scenes[index].build();
            }
        }

        public static void Frame()
        {
            frameCount++;
            now += Time.deltaTime;
            loaded = false;

            var live = Behaviours().ToArray();
            foreach (var b in live.Where(b => !b.awoken))
            {
                b.awoken = true;
                Call(b, "Awake");
            }
            foreach (var b in live.Where(b => !b.started))
            {
                b.started = true;
                Call(b, "Start");
            }
            if (Time.timeScale > 0)
            {
                Each("FixedUpdate");
                Physics2D.Step();
            }
            Each("Update");

            foreach (var invoke in invokes.Where(i => i.due <= now).ToArray())
            {
                invokes.Remove(invoke);
                Call(invoke.owner, invoke.method);
            }
            foreach (var coroutine in coroutines.Where(c => c.Due).ToArray())
            {
                if (coroutine.owner.gameObject.activeInHierarchy && coroutines.Contains(coroutine) && !coroutine.Step())
                {
                    coroutines.Remove(coroutine);
                }
            }
            foreach (var destroy in destroys.Where(d => d.due <= now).ToArray())
            {
                destroys.Remove(destroy);
                Mark(destroy.obj, false);
            }
            if (pending >= 0)
            {
                Load(pending);
                loaded = true;
            }
            heldKey = KeyCode.None;
        }

        /// <summary>Components of the active objects of the scene.</summary>
        internal static IEnumerable<Component> Live() => objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).ToArray();

        static IEnumerable<MonoBehaviour> Behaviours() => Live().OfType<MonoBehaviour>();

        static void Each(string method)
        {
            foreach (var b in Behaviours().Where(b => b.started))
            {
                if (!b.destroyed && b.gameObject.activeInHierarchy)
                {
                    Call(b, method);
                }
            }
        }

        /// <summary>Calls the method on each script of the object, as Unity's messages do.</summary>
        internal static void Send(GameObject obj, string method, object arg = null)
        {
            foreach (var b in obj.components.OfType<MonoBehaviour>().ToArray())
            {
                Call(b, method, arg);
            }
        }

        /// <summary>A script's own method by name, private ones too; an exception is logged, as in Unity.</summary>
        static void Call(MonoBehaviour b, string method, object arg = null)
        {
            var type = b.GetType();
            if (!methods.TryGetValue((type, method), out var info))
            {
                methods[(type, method)] = info = type.GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            }
            try
            {
                info?.Invoke(b, info.GetParameters().Length == 0 ? null : new[] { arg });
            }
            catch (TargetInvocationException e)
            {
                Console.Error.WriteLine(e.InnerException);
            }
        }

        /// <summary>Runs Awake on the scripts of a new object and its children, where active.</summary>
        internal static void Awaken(GameObject obj)
        {
            if (!obj.activeInHierarchy)
            {
                return;
            }
            foreach (var b in obj.components.OfType<MonoBehaviour>().ToArray())
            {
                b.awoken = true;
                Call(b, "Awake");
            }
            obj.transform.children.ToList().ForEach(c => Awaken(c.gameObject));
        }

        /// <summary>Runs OnDestroy of the awoken scripts, marks the object and its children destroyed and drops their Invokes and coroutines.</summary>
        static void Mark(GameObject obj, bool sceneEnds)
        {
            if (obj.destroyed)
            {
                return;
            }
            obj.components.OfType<MonoBehaviour>().Where(b => b.awoken).ToList().ForEach(b => Call(b, "OnDestroy"));
            obj.destroyed = true;
            obj.components.ForEach(c => c.destroyed = true);
            obj.transform.children.ForEach(c => Mark(c.gameObject, sceneEnds));
            if (!sceneEnds)
            {
                objects.Remove(obj);
                invokes.RemoveAll(i => i.owner.gameObject == obj);
                coroutines.RemoveAll(c => c.owner.gameObject == obj);
            }
        }

        /// <summary>A new scene object for each object of the hierarchy, recorded in map.</summary>
        internal static GameObject Clone(GameObject original, Dictionary<Object, Object> map)
        {
            var clone = new GameObject(original.name) { tag = original.tag, layer = original.layer, active = original.active };
            map[original] = clone;
            map[original.transform] = clone.transform;
            foreach (var c in original.components.Where(c => !(c is Transform)))
            {
                map[c] = clone.AddComponent(c.GetType());
            }
            foreach (var child in original.transform.children)
            {
                Clone(child.gameObject, map).transform.parent = clone.transform;
            }
            return clone;
        }

        /// <summary>
        /// Copies the fields Unity would keep: a script's public ones, all of an engine part's but
        /// the NonSerialized; references into the cloned hierarchy go to the clone's parts.
        /// </summary>
        internal static void CopyFields(Object from, Object to, Dictionary<Object, Object> map)
        {
            for (var type = from.GetType(); type != typeof(Component); type = type.BaseType)
            {
                var engine = type.Namespace?.StartsWith("UnityEngine") == true;
                foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if ((field.IsPublic || engine) && !field.IsNotSerialized && !field.IsInitOnly)
                    {
                        field.SetValue(to, Remap(field.GetValue(from), map));
                    }
                }
            }
        }

        static object Remap(object value, Dictionary<Object, Object> map)
        {
            if (value is Object o && map.TryGetValue(o, out var mapped))
            {
                return mapped;
            }
            if (value is Object[] array)
            {
                var copy = (Object[])array.Clone();
                for (var i = 0; i < copy.Length; i++)
                {
                    copy[i] = copy[i] is null ? null : (Object)Remap(copy[i], map);
                }
                return copy;
            }
            return value is Array other ? other.Clone() : value;
        }
    }
}
