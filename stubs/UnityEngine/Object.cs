// A stand-in for the Unity engine: objects, components and behaviours. It renders nothing.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        public virtual string name { get; set; }
        internal virtual bool alive => !destroyed;

        // false when null or destroyed
        public static implicit operator bool(Object o) => (object)o != null && o.alive;

        // takes effect at the end of the frame, with the object's children
        public static void Destroy(Object obj)
        {
            // A component given here is ignored, where Unity's Destroy removes that component from
            // its object.
            if (obj is GameObject g) Engine.doomed.Add(g);
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            // Copies only this object's components, member by member, and leaves Awake to the next
            // Step; Unity also copies the children, points references within the copy at the copy,
            // and runs Awake before returning.
            var source = (original as Component).gameObject;
            var copy = new GameObject(source.name + "(Clone)");
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            copy.transform.localScale = source.transform.localScale;
            foreach (var c in source.components.Skip(1))
            {
                var clone = c.CopyTo(copy);
                if (clone is MonoBehaviour m) m.awoken = m.started = false;
                copy.components.Add(clone);
            }
            return (T)(Object)copy.components[source.components.IndexOf(original as Component)];
        }

        public static void DontDestroyOnLoad(Object target)
        {
            ((target as GameObject) ?? (target as Component).gameObject).kept = true;
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool kept;
        public Transform transform { get; }

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        // a live object of that exact name, the oldest first
        public static GameObject Find(string name) => Engine.objects.Find(g => g.name == name);

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { gameObject = this };
            components.Add(c);
            return c;
        }

        // calls the method, private ones too, on each MonoBehaviour of the object that has it
        public void SendMessage(string methodName, object value = null)
        {
            // A message that no behaviour takes is dropped silently, where Unity's SendMessage by
            // default logs an error for it.
            foreach (var b in components.OfType<MonoBehaviour>().ToList()) Engine.Call(b, methodName, value);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        internal override bool alive => gameObject.alive;

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        internal Component CopyTo(GameObject target)
        {
            var c = (Component)MemberwiseClone();
            c.gameObject = target;
            return c;
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public void Invoke(string methodName, float time) => Engine.invokes.Add((this, methodName, Engine.time + time));

        public void StartCoroutine(string methodName) => Engine.Resume(this, (System.Collections.IEnumerator)Engine.Call(this, methodName));
    }

    // Positions are world positions: nothing in the game moves a parent.
    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        Transform _parent;
        public Vector3 position;
        public Vector3 localScale = new Vector3(1, 1, 1);
        public Quaternion rotation;

        public Vector3 lossyScale
        {
            get
            {
                var p = _parent ? _parent.lossyScale : new Vector3(1, 1, 1);
                return new Vector3(localScale.x * p.x, localScale.y * p.y, localScale.z * p.z);
            }
        }

        public Transform parent
        {
            get => _parent;
            set
            {
                _parent?.children.Remove(this);
                _parent = value;
                value?.children.Add(this);
            }
        }

        public int childCount => children.Count;
    }
}
