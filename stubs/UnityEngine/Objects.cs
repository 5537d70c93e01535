// Stand-in for the Unity engine (not the engine itself): the objects, components and scripts of a
// scene, with Unity's documented semantics for the members the game code calls. FrameLoop plays
// the host's frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }
        internal bool destroyed;

        public static implicit operator bool(Object o) => o != null && !o.destroyed;

        /// <summary>
        /// Clones the whole GameObject with its children and components; references into the
        /// original point at the clone's parts. The clone is a root at the given pose.
        /// </summary>
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            GameObject source = original as GameObject ?? (original as Component).gameObject;
            var map = new Dictionary<Object, Object>();
            GameObject copy = source.CloneTree(map);
            foreach (Component c in map.Values.OfType<Component>())
            {
                for (Type t = c.GetType(); t != typeof(Object); t = t.BaseType)
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        f.SetValue(c, Remap(f.GetValue(c), map));
                c.Cloned();
            }
            copy.name = source.name + "(Clone)";
            copy.transform.SetParent(null);
            copy.transform.localPosition = position;
            copy.transform.localRotation = rotation;
            copy.Announce();
            return (T)map[original];
        }

        static object Remap(object value, Dictionary<Object, Object> map)
        {
            if (value is Object o)
                return map.TryGetValue(o, out Object copy) ? copy : o;
            if (value is IList list)
            {
                Type type = list.GetType();
                Type element = type.IsArray ? type.GetElementType() : type.GetGenericArguments().FirstOrDefault();
                if (element == null || !typeof(Object).IsAssignableFrom(element))
                    return value;
                IList copy = type.IsArray ? (IList)((Array)list).Clone() : (IList)Activator.CreateInstance(type);
                for (int i = 0; i < list.Count; i++)
                    if (type.IsArray) copy[i] = Remap(list[i], map); else copy.Add(Remap(list[i], map));
                return copy;
            }
            return value;
        }

        /// <summary>At the end of the frame, or t seconds on, the object leaves the scene.</summary>
        public static void Destroy(Object obj, float t = 0f) => FrameLoop.destroys.Add((obj, FrameLoop.now + t));

        internal virtual void Remove() => destroyed = true;
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public bool activeSelf { get; private set; } = true;
        internal List<Component> components = new List<Component>();
        /// <summary>activeInHierarchy as last announced to the components.</summary>
        internal bool live;

        public GameObject(string name)
        {
            this.name = name;
            AddComponent<Transform>();
            live = true;
            FrameLoop.objects.Add(this);
        }

        public Transform transform => (Transform)components[0];
        public GameObject gameObject => this;
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            activeSelf = value;
            Announce();
        }

        /// <summary>Tells the components, children included, when activeInHierarchy has changed.</summary>
        internal void Announce()
        {
            bool on = activeInHierarchy;
            if (on == live)
                return;
            live = on;
            foreach (Component c in components.ToArray())
                c.Activated(on);
            foreach (Transform child in transform.children.ToArray())
                child.gameObject.Announce();
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            foreach (RequireComponentAttribute required in type.GetCustomAttributes(typeof(RequireComponentAttribute), true))
                if (GetComponent(required.type) == null)
                    AddComponent(required.type);
            var c = (Component)Activator.CreateInstance(type);
            c.gameObject = this;
            components.Add(c);
            if (live)
                c.Activated(true);
            return c;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public Component GetComponent(Type type) => components.FirstOrDefault(type.IsInstanceOfType);

        /// <summary>The components of this object and its children that are active.</summary>
        public T[] GetComponentsInChildren<T>()
        {
            if (!activeInHierarchy)
                return new T[0];
            return components.OfType<T>().Concat(transform.children.SelectMany(c => c.gameObject.GetComponentsInChildren<T>())).ToArray();
        }

        /// <summary>Calls the method on each MonoBehaviour of this object, unless it is inactive.</summary>
        public void SendMessage(string methodName, object value = null)
        {
            // A method that no script defines is skipped silently here, whereas Unity's
            // SendMessage by default logs an error when nothing receives the message.
            if (activeInHierarchy)
                foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToArray())
                    b.Call(methodName, value == null ? new object[0] : new[] { value });
        }

        internal GameObject CloneTree(Dictionary<Object, Object> map)
        {
            var copy = (GameObject)MemberwiseClone();
            copy.components = components.Select(c => c.Copy()).ToList();
            copy.live = false;
            map[this] = copy;
            for (int i = 0; i < components.Count; i++)
                map[components[i]] = copy.components[i];
            FrameLoop.objects.Add(copy);
            foreach (Transform child in transform.children)
                child.gameObject.CloneTree(map);
            return copy;
        }

        /// <summary>
        /// Scripts get OnDisable through SetActive but never OnDestroy, which Unity calls on each
        /// destroyed script that has awoken; Component.Remove below skips it too.
        /// </summary>
        internal override void Remove()
        {
            SetActive(false);
            transform.SetParent(null);
            Drop();
        }

        void Drop()
        {
            destroyed = true;
            FrameLoop.objects.Remove(this);
            foreach (Component c in components)
                c.destroyed = true;
            foreach (Transform child in transform.children)
                child.gameObject.Drop();
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public Transform transform => gameObject.transform;
        public bool CompareTag(string tag) => gameObject.tag == tag;
        public T GetComponent<T>() => gameObject.GetComponent<T>();

        internal Component Copy() => (Component)MemberwiseClone();
        internal virtual void Activated(bool on) { }
        internal virtual void Cloned() { }
        /// <summary>The frame's step for agents and bodies.</summary>
        internal virtual void Simulate() { }

        internal override void Remove()
        {
            if (gameObject.live) Activated(false);
            gameObject.components.Remove(this);
            destroyed = true;
        }
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// A plain field here: changing it calls neither OnEnable nor OnDisable, unlike Unity's
        /// enabled property, which calls them as it changes.
        /// </summary>
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        bool awoken;
        internal bool started;
        static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();

        internal override void Activated(bool on)
        {
            if (on && !awoken)
            {
                awoken = true;
                Call("Awake");
            }
            if (enabled)
                Call(on ? "OnEnable" : "OnDisable");
        }

        internal override void Cloned() => awoken = started = false;

        public void Invoke(string methodName, float time) => FrameLoop.invokes.Add((this, methodName, FrameLoop.now + time));
        public bool IsInvoking(string methodName) => FrameLoop.invokes.Exists(i => i.owner == this && i.method == methodName);

        /// <summary>
        /// Returns nothing here; Unity's StartCoroutine returns a Coroutine handle.
        /// </summary>
        public void StartCoroutine(IEnumerator routine) => FrameLoop.Resume(this, routine);

        public static void print(object message) => Console.WriteLine(message);

        /// <summary>Calls this script's method of that name, as the engine calls Update and the rest.</summary>
        internal void Call(string method, params object[] args)
        {
            var key = (GetType(), method, args.Length);
            if (!methods.TryGetValue(key, out MethodInfo m))
                methods[key] = m = GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                    .FirstOrDefault(x => x.Name == method && x.GetParameters().Length == args.Length);
            m?.Invoke(this, BindingFlags.DoNotWrapExceptions, null, args, null);
        }
    }

    public class Transform : Component
    {
        Transform parentTransform;
        internal List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = new Vector3(1, 1, 1);

        /// <summary>Setting it keeps the world pose.</summary>
        public Transform parent
        {
            get => parentTransform;
            set
            {
                Vector3 p = position;
                Quaternion r = rotation;
                SetParent(value);
                position = p;
                rotation = r;
                gameObject.Announce();
            }
        }

        internal void SetParent(Transform value)
        {
            parentTransform?.children.Remove(this);
            parentTransform = value;
            value?.children.Add(this);
        }

        public Vector3 position
        {
            // Parent scale plays no part here; Unity's position also scales localPosition by the
            // parents' scale, and its parent setter adjusts localScale as well.
            get => parent == null ? localPosition : parent.position + parent.rotation * localPosition;
            set => localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position);
        }

        public Quaternion rotation
        {
            get => parent == null ? localRotation : parent.rotation * localRotation;
            set => localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value;
        }

        public Vector3 eulerAngles => rotation.eulerAngles;
        public Vector3 forward => rotation * Vector3.forward;
        public Transform root => parent == null ? this : parent.root;

        public void LookAt(Transform target) => LookAt(target.position);
        public void LookAt(Vector3 worldPosition) => rotation = Quaternion.LookRotation(worldPosition - position);
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponentAttribute : Attribute
    {
        public readonly Type type;
        public RequireComponentAttribute(Type type) { this.type = type; }
    }

    public class HideInInspectorAttribute : Attribute { }
}

namespace UnityEngine.UI
{
    /// <summary>Only a using names this namespace; a namespace needs a type to be seen.</summary>
    internal class Namespace { }
}
