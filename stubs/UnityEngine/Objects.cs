// Stand-in for the Unity engine (not Unity itself): objects, components and behaviours, with only
// the members the game's scripts call, plus the host's own members marked below.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }
    }

    public class GameObject
    {
        public string name;
        internal readonly List<Component> components = new List<Component>();

        /// <summary>Host API: a new active object in the current scene.</summary>
        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public Transform transform { get; }

        public bool activeSelf { get; internal set; } = true;

        /// <summary>Host API: whether the object and all its parents are active.</summary>
        public bool activeInHierarchy =>
            activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        /// <summary>Host API: the scene loader adds components before the scene's Awake.</summary>
        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public void SetActive(bool value)
        {
            activeSelf = value;
            if (value) Engine.Wake();
        }
    }

    public class Component
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform => gameObject.transform;

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        internal virtual Component Copy() => (Component)MemberwiseClone();
    }

    public class Transform : Component
    {
        public Vector3 position { get; set; }

        public Transform parent { get; set; }

        /// <summary>Each angle stays in [0, 360).</summary>
        public Vector3 eulerAngles { get; internal set; }

        public void Rotate(Vector3 angles)
        {
            var e = eulerAngles;
            eulerAngles = new Vector3(Wrap(e.x + angles.x), Wrap(e.y + angles.y), Wrap(e.z + angles.z));
        }

        static float Wrap(float degrees) => (degrees % 360 + 360) % 360;
    }

    public class MonoBehaviour : Component
    {
        internal bool awoken, started;

        public void StartCoroutine(IEnumerator routine) => Engine.StartRoutine(routine);

        public static void print(object message) => Console.WriteLine(message);

        public static T Instantiate<T>(T original) where T : Component => Engine.Copy(original);

        internal override Component Copy()
        {
            var copy = (MonoBehaviour)base.Copy();
            copy.awoken = copy.started = false;
            return copy;
        }
    }
}
