// Stand-in for the Unity engine: objects, components, and the frames and contacts of the running scene.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;

        public static bool operator ==(Object a, Object b) => Gone(a) ? Gone(b) : (object)a == b;
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object other) => this == other as Object;
        public override int GetHashCode() => base.GetHashCode();
        static bool Gone(Object o) => (object)o == null || o.destroyed;

        /// <summary>
        /// Forces the clone active and ignores the rotation. In Unity the clone keeps the
        /// original's active state, so cloning an inactive prefab there gives an inactive clone.
        /// </summary>
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            var clone = Clone(original, position);
            clone.name += "(Clone)";
            clone.active = true;
            return clone;
        }

        static GameObject Clone(GameObject original, Vector3 position)
        {
            var clone = new GameObject(original.name) { tag = original.tag, layer = original.layer, active = original.active };
            clone.transform.position = position;
            foreach (var c in original.components.Skip(1))
            {
                var copy = (Component)c.MemberwiseClone();
                copy.gameObject = clone;
                clone.components.Add(copy);
            }
            foreach (var child in original.transform.children) Clone(child.gameObject, position).transform.parent = clone.transform;
            return clone;
        }

        /// <summary>
        /// Destroys at once and accepts only GameObjects; Unity delays destruction to the end of
        /// the frame and also destroys components.
        /// </summary>
        public static void Destroy(Object obj)
        {
            var gameObject = (GameObject)obj;
            gameObject.destroyed = true;
            Engine.objects.Remove(gameObject);
            foreach (var child in gameObject.transform.children) Destroy(child.gameObject);
        }
    }

    public class GameObject : Object
    {
        public string name, tag = "Untagged";
        public int layer;
        internal bool active = true;
        internal List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public Transform transform { get; }
        public GameObject gameObject => this;
        internal bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value) => active = value;

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T[] GetComponentsInChildren<T>(bool includeInactive) =>
            components.OfType<T>().Where(c => includeInactive || activeInHierarchy)
                .Concat(transform.children.SelectMany(c => c.gameObject.GetComponentsInChildren<T>(includeInactive))).ToArray();

        public static GameObject Find(string name) => Engine.objects.Find(o => o.activeInHierarchy && o.name == name);
        public static GameObject FindWithTag(string tag) => Engine.objects.Find(o => o.activeInHierarchy && o.tag == tag);
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Transform parent;
        internal List<Transform> children => Engine.objects.Select(o => o.transform).Where(t => t.parent == this).ToList();
    }

    public class MonoBehaviour : Component
    {
        internal bool started;
    }

    public static class Engine
    {
        public static List<GameObject> objects = new List<GameObject>();

        /// <summary>
        /// Calls only Start and Update; Unity also calls Awake, OnEnable, FixedUpdate and
        /// LateUpdate.
        /// </summary>
        public static void Step(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            var behaviours = objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
            foreach (var b in behaviours.Where(b => !b.started))
            {
                b.started = true;
                Call(b, "Start");
            }
            foreach (var b in behaviours.Where(b => b.gameObject != null)) Call(b, "Update");
        }

        /// <summary>
        /// Calls OnCollisionEnter2D on both objects with no collider or rigidbody, which Unity
        /// requires for a collision.
        /// </summary>
        public static void Contact(GameObject a, GameObject b)
        {
            foreach (var (self, other) in new[] { (a, b), (b, a) })
                foreach (var m in self.components.OfType<MonoBehaviour>()) Call(m, "OnCollisionEnter2D", new Collision2D { gameObject = other });
        }

        static void Call(MonoBehaviour behaviour, string method, params object[] args) =>
            behaviour.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(behaviour, args);
    }
}
