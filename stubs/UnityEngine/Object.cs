// Stand-in for Unity's object model (UnityEngine.Object, GameObject, Component, Behaviour,
// MonoBehaviour, Transform): a plain replacement, not the engine, that lets the game's scripts run
// under host/. A destroyed object compares equal to null, as in Unity.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        string objectName = "";
        internal bool destroyed;

        public virtual string name
        {
            get { return objectName; }
            set { objectName = value; }
        }

        static bool IsNull(Object o)
        {
            return ReferenceEquals(o, null) || o.destroyed;
        }

        public static bool operator ==(Object a, Object b)
        {
            if (IsNull(a) || IsNull(b))
                return IsNull(a) && IsNull(b);
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public override bool Equals(object other)
        {
            return other is Object o ? this == o : other == null && destroyed;
        }

        public override int GetHashCode()
        {
            return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);
        }

        public override string ToString()
        {
            return name;
        }

        public static void Destroy(Object obj)
        {
            Engine.Destroy(obj);
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject g = target as GameObject ?? ((Component)target).gameObject;
            g.keep = true;
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return FindObjectsOfType<T>().FirstOrDefault();
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            // Only Engine.components is searched, so FindObjectsOfType<GameObject>() gives an
            // empty array here, unlike Unity, which returns the active game objects.
            return Engine.components.Where(c => !c.destroyed && c.gameObject.activeInHierarchy).OfType<T>().ToArray();
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            return Engine.Instantiate(original);
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            T copy = Engine.Instantiate(original);
            Transform t = copy is GameObject g ? g.transform : ((Component)(Object)copy).transform;
            t.position = position;
            t.localEulerAngles = rotation.eulerAngles;
            return copy;
        }

        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            T copy = Engine.Instantiate(original);
            Transform t = copy is GameObject g ? g.transform : ((Component)(Object)copy).transform;
            Vector3 local = t.localPosition;
            t.SetParent(parent);
            t.localPosition = local;
            return copy;
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true;
        internal bool keep;
        internal bool prefab;

        public Transform transform { get; private set; }

        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            transform = components.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform();
            Attach(transform);
            Engine.objects.Add(this);
            foreach (Type t in components)
            {
                if (t != typeof(RectTransform))
                    AddComponent(t);
            }
        }

        public GameObject gameObject
        {
            get { return this; }
        }

        public bool activeSelf
        {
            get { return active; }
        }

        /// <summary>
        /// Active only when every parent is active too; a prefab's tree never is.
        /// </summary>
        public bool activeInHierarchy
        {
            get
            {
                if (!active || destroyed)
                    return false;
                Transform parent = transform.parentTransform;
                return ReferenceEquals(parent, null) ? !prefab : parent.gameObject.activeInHierarchy;
            }
        }

        public void SetActive(bool value)
        {
            active = value;
            if (value)
                Engine.Wake();
        }

        void Attach(Component c)
        {
            c.gameObject = this;
            components.Add(c);
            Engine.components.Add(c);
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type type)
        {
            Component c = (Component)Activator.CreateInstance(type, true);
            Attach(c);
            Engine.Wake();
            return c;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        /// <summary>
        /// Depth first over this object and its active children.
        /// </summary>
        public T GetComponentInChildren<T>()
        {
            if (!active)
                return default(T);
            T found = GetComponent<T>();
            if (found != null)
                return found;
            foreach (Transform child in transform.children)
            {
                found = child.gameObject.GetComponentInChildren<T>();
                if (found != null)
                    return found;
            }
            return default(T);
        }

        /// <summary>
        /// Finds the first active object by name, or by a path such as "A/B" that ends at it.
        /// </summary>
        public static GameObject Find(string name)
        {
            // A leading '/' leaves an empty first segment that no name matches, so "/A" finds
            // nothing here, while Unity reads it as a path from a root.
            string[] path = name.Split('/');
            foreach (GameObject g in Engine.objects)
            {
                if (g.activeInHierarchy && Matches(g.transform, path))
                    return g;
            }
            return null;
        }

        static bool Matches(Transform t, string[] path)
        {
            for (int i = path.Length - 1; i >= 0; i--)
            {
                if (ReferenceEquals(t, null) || t.gameObject.name != path[i])
                    return false;
                t = t.parentTransform;
            }
            return true;
        }
    }

    public class Component : Object
    {
        internal bool awoken;
        internal bool started;

        public GameObject gameObject { get; internal set; }

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public override string name
        {
            get { return gameObject.name; }
            set { gameObject.name = value; }
        }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        public T GetComponentInChildren<T>()
        {
            return gameObject.GetComponentInChildren<T>();
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        public void StartCoroutine(string methodName)
        {
            StartCoroutine((IEnumerator)Engine.Method(GetType(), methodName).Invoke(this, null));
        }

        public void StartCoroutine(IEnumerator routine)
        {
            Engine.StartCoroutine(this, routine);
        }
    }

    public class Transform : Component
    {
        public Vector3 localPosition;
        public Vector3 localEulerAngles;
        public Vector3 localScale = Vector3.one;
        internal Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();

        public Transform parent
        {
            get { return parentTransform; }
            set { SetParent(value); }
        }

        /// <summary>
        /// Keeps the world position, as Unity does.
        /// </summary>
        public void SetParent(Transform newParent)
        {
            Vector3 world = position;
            if (!ReferenceEquals(parentTransform, null))
                parentTransform.children.Remove(this);
            parentTransform = newParent;
            if (!ReferenceEquals(newParent, null))
                newParent.children.Add(this);
            position = world;
        }

        public Vector3 position
        {
            // Only the parent's world position is added, unlike Unity, where the parent's rotation
            // and scale also turn and stretch the child's offset; localScale and localEulerAngles
            // play no part here.
            get { return ReferenceEquals(parentTransform, null) ? localPosition : parentTransform.position + localPosition; }
            set { localPosition = ReferenceEquals(parentTransform, null) ? value : value - parentTransform.position; }
        }

        public Quaternion rotation
        {
            // Gives the local angles alone, unlike Unity, whose rotation is the world rotation
            // taking in every parent's.
            get { return Quaternion.Euler(localEulerAngles); }
        }

        public void Rotate(Vector3 eulers)
        {
            localEulerAngles = localEulerAngles + eulers;
        }

        public int childCount
        {
            get { return children.Count; }
        }

        public Transform GetChild(int index)
        {
            return children[index];
        }

        /// <summary>
        /// The direct child by name, active or not.
        /// </summary>
        public Transform Find(string name)
        {
            // Compares the name of each direct child only and walks no "A/B" path, unlike Unity's
            // Transform.Find, which does.
            return children.FirstOrDefault(c => c.gameObject.name == name);
        }
    }

    public class RectTransform : Transform
    {
    }
}
