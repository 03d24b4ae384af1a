// Stand-in for the Unity engine (not Unity itself). Engine is this stand-in's own API for the host,
// in place of Unity's player loop, Build Settings and hierarchy: frames, scenes and the listing.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public static float FrameLength = 1f / 60;

        internal static readonly List<GameObject> objects = new List<GameObject>();
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly List<Routine> routines = new List<Routine>();
        static double time;
        internal static string pending;

        class Routine
        {
            public IEnumerator body;
            public double resumeAt;
        }

        /// <summary>The current scene's objects, in the order they were created.</summary>
        public static IReadOnlyList<GameObject> Objects => objects;

        public static string SceneName { get; private set; }

        /// <summary>Lists a scene by name, as Build Settings does; build creates its objects.</summary>
        public static void Register(string name, Action build) => scenes[name] = build;

        internal static bool IsRegistered(string name) => scenes.ContainsKey(name);

        /// <summary>Ends the current scene with its coroutines and builds the named one.</summary>
        public static void Load(string name)
        {
            objects.Clear();
            routines.Clear();
            pending = null;
            SceneName = name;
            scenes[name]();
            Wake();
        }

        public static void Run(float seconds)
        {
            for (int i = (int)Math.Round(seconds / FrameLength); i > 0; i--) Frame();
        }

        /// <summary>One frame: Start, Update, the coroutines whose wait is over, then a pending load.</summary>
        public static void Frame()
        {
            time += FrameLength;
            Time.deltaTime = FrameLength;
            List<MonoBehaviour> starting;
            while ((starting = Active().Where(b => !b.started).ToList()).Count > 0)
                foreach (var behaviour in starting)
                {
                    behaviour.started = true;
                    Call(behaviour, "Start");
                }
            foreach (var behaviour in Active().Where(b => b.started).ToList()) Call(behaviour, "Update");
            foreach (var routine in routines.ToList())
                if (time + 1e-6 >= routine.resumeAt) Step(routine);
            if (pending != null) Load(pending);
        }

        /// <summary>Calls the named method, private or not, on each script of the object.</summary>
        public static void Send(GameObject target, string method)
        {
            foreach (var behaviour in target.components.OfType<MonoBehaviour>().ToList()) Call(behaviour, method);
        }

        static void Call(MonoBehaviour behaviour, string method) =>
            behaviour.GetType()
                .GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes)
                ?.Invoke(behaviour, null);

        static IEnumerable<MonoBehaviour> Active() =>
            objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<MonoBehaviour>());

        internal static void Wake()
        {
            foreach (var behaviour in Active().Where(b => !b.awoken).ToList())
            {
                behaviour.awoken = true;
                Call(behaviour, "Awake");
            }
        }

        internal static void StartRoutine(IEnumerator body) => Step(new Routine { body = body });

        static void Step(Routine routine)
        {
            routines.Remove(routine);
            if (!routine.body.MoveNext()) return;
            routine.resumeAt = time + (routine.body.Current is WaitForSeconds wait ? wait.seconds : 0);
            routines.Add(routine);
        }

        /// <summary>
        /// Copies the object with its children and components; fields that point inside the original
        /// point at the copy's part.
        /// </summary>
        internal static T Copy<T>(T original) where T : Component
        {
            var map = new Dictionary<object, object>();
            Clone(original.gameObject, null, map);
            foreach (var component in map.Values.OfType<Component>())
                for (var type = component.GetType(); type != typeof(Component); type = type.BaseType)
                    foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public |
                                                         BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (!field.FieldType.IsValueType && field.GetValue(component) is object value &&
                            map.TryGetValue(value, out var inCopy))
                            field.SetValue(component, inCopy);
            Wake();
            return (T)map[original];
        }

        static void Clone(GameObject original, Transform parent, Dictionary<object, object> map)
        {
            var copy = new GameObject(parent == null ? original.name + "(Clone)" : original.name);
            copy.activeSelf = original.activeSelf;
            copy.transform.position = original.transform.position;
            copy.transform.eulerAngles = original.transform.eulerAngles;
            copy.transform.parent = parent;
            map[original] = copy;
            map[original.transform] = copy.transform;
            foreach (var component in original.components.Skip(1))
            {
                var part = component.Copy();
                part.gameObject = copy;
                copy.components.Add(part);
                map[component] = part;
            }
            foreach (var child in objects.Where(o => o.transform.parent == original.transform).ToList())
                Clone(child, copy.transform, map);
        }
    }
}
