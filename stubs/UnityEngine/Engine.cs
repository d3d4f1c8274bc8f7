// Stand-in for Unity's player loop, driven by host/: Awake when an object is created or first
// activated, Start before a component's first Update, Update each frame, coroutines stepped on game
// time, Destroy carried out at the end of the frame, then any scene load. An exception inside a
// script is printed and the frame goes on, as in Unity.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Component> components = new List<Component>();
        static readonly List<Object> doomed = new List<Object>();
        static readonly List<Routine> routines = new List<Routine>();
        static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
        static int building;
        static int frame;
        static double time;

        public static bool QuitRequested { get; internal set; }

        class Routine
        {
            public Component owner;
            public IEnumerator body;
            public double resume;
            public int frame;
        }

        /// <summary>
        /// Every object of the active scene and those kept across loads, inactive ones included.
        /// </summary>
        public static IEnumerable<GameObject> SceneObjects
        {
            get { return objects.Where(g => !g.prefab && !g.destroyed).ToArray(); }
        }

        /// <summary>
        /// Marks a root object as a prefab: an asset that is copied, never run or found.
        /// </summary>
        public static void Prefab(GameObject root)
        {
            root.prefab = true;
        }

        /// <summary>
        /// Drops every object, routine and setting, for a fresh start.
        /// </summary>
        public static void Reset()
        {
            foreach (GameObject g in objects)
                g.destroyed = true;
            foreach (Component c in components)
                c.destroyed = true;
            objects.Clear();
            components.Clear();
            doomed.Clear();
            routines.Clear();
            building = 0;
            frame = 0;
            time = 0;
            QuitRequested = false;
            Input.EndFrame();
            SceneManager.Clear();
            PlayerPrefs.Reload();
        }

        /// <summary>
        /// Runs one frame; true when it ended in a scene load.
        /// </summary>
        public static bool Step()
        {
            frame++;
            // Components made by a Start start in the same frame.
            Component next;
            while ((next = components.FirstOrDefault(c => !c.started && Runs(c))) != null)
            {
                next.started = true;
                Call(next, "Start");
            }
            foreach (Component c in components.ToArray())
            {
                if (c.started && Runs(c))
                    Call(c, "Update");
            }
            foreach (Routine r in routines.ToArray())
            {
                if (r.owner.destroyed || !r.owner.gameObject.activeInHierarchy)
                    routines.Remove(r);
                else if (r.frame < frame && time >= r.resume - 1e-6 && !Advance(r))
                    routines.Remove(r);
            }
            Input.EndFrame();
            Flush();
            bool loaded = SceneManager.LoadPending();
            Flush();
            time += Time.deltaTime;
            return loaded;
        }

        static bool Runs(Component c)
        {
            return c is MonoBehaviour m && m.enabled && m.awoken && !c.destroyed && c.gameObject.activeInHierarchy;
        }

        /// <summary>
        /// Runs an action as Unity runs a script's code: an exception is printed, not thrown.
        /// </summary>
        public static void Guard(Action action)
        {
            try
            {
                action();
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
        }

        internal static MethodInfo Method(Type type, string name)
        {
            string key = type.FullName + "." + name;
            if (!methods.TryGetValue(key, out MethodInfo m))
            {
                for (Type t = type; m == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                    m = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                methods[key] = m;
            }
            return m;
        }

        static void Call(Component c, string name)
        {
            MethodInfo m = Method(c.GetType(), name);
            if (m != null)
                Guard(() => m.Invoke(c, null));
        }

        /// <summary>
        /// Awakes, in creation order, every component on an active object that has not been woken.
        /// Held back while a scene or a copy is being built.
        /// </summary>
        internal static void Wake()
        {
            if (building > 0)
                return;
            foreach (Component c in components.ToArray())
            {
                if (!c.awoken && !c.destroyed && c.gameObject.activeInHierarchy)
                {
                    c.awoken = true;
                    if (c is MonoBehaviour)
                        Call(c, "Awake");
                }
            }
        }

        internal static void Build(Action build)
        {
            building++;
            try
            {
                build();
            }
            finally
            {
                building--;
            }
            Wake();
        }

        internal static void StartCoroutine(Component owner, IEnumerator body)
        {
            Routine r = new Routine { owner = owner, body = body };
            if (Advance(r))
                routines.Add(r);
        }

        static bool Advance(Routine r)
        {
            try
            {
                if (!r.body.MoveNext())
                    return false;
            }
            catch (Exception e)
            {
                Debug.LogException(e);
                return false;
            }
            r.frame = frame;
            r.resume = time + (r.body.Current is WaitForSeconds w ? w.seconds : 0);
            return true;
        }

        internal static void Destroy(Object o)
        {
            if (!ReferenceEquals(o, null) && !doomed.Contains(o))
                doomed.Add(o);
        }

        static void Flush()
        {
            Object[] now = doomed.ToArray();
            doomed.Clear();
            foreach (Object o in now)
                Kill(o);
        }

        internal static void Kill(Object o)
        {
            if (o is GameObject g)
            {
                foreach (Transform child in g.transform.children.ToArray())
                    Kill(child.gameObject);
                foreach (Component c in g.components.ToArray())
                    Kill(c);
                g.destroyed = true;
                objects.Remove(g);
                g.transform.parent?.children.Remove(g.transform);
            }
            else if (o is Component c)
            {
                c.destroyed = true;
                components.Remove(c);
                if (!(c is Transform))
                    c.gameObject.components.Remove(c);
            }
        }

        /// <summary>
        /// Copies the whole tree of a prefab (a GameObject or one of its components) with its
        /// components' fields; references inside the tree point at the copies.
        /// </summary>
        internal static T Instantiate<T>(T original) where T : Object
        {
            GameObject source = original as GameObject ?? ((Component)(Object)original).gameObject;
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject copy = null;
            Build(() =>
            {
                copy = CopyTree(source, null, map);
                copy.name = source.name + "(Clone)";
                foreach (KeyValuePair<Object, Object> pair in map.ToArray())
                {
                    if (pair.Key is Component c && !(c is Transform))
                        CopyFields(c, (Component)pair.Value, map);
                }
            });
            return (T)map[original];
        }

        static GameObject CopyTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            GameObject copy = new GameObject(source.name, source.transform is RectTransform ? new[] { typeof(RectTransform) } : Type.EmptyTypes);
            copy.active = source.active;
            map[source] = copy;
            map[source.transform] = copy.transform;
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.localEulerAngles = source.transform.localEulerAngles;
            copy.transform.localScale = source.transform.localScale;
            if (parent != null)
            {
                copy.transform.parentTransform = parent;
                parent.children.Add(copy.transform);
            }
            foreach (Component c in source.components)
            {
                if (!(c is Transform))
                    map[c] = copy.AddComponent(c.GetType());
            }
            foreach (Transform child in source.transform.children)
                CopyTree(child.gameObject, copy.transform, map);
            return copy;
        }

        static void CopyFields(Component source, Component copy, Dictionary<Object, Object> map)
        {
            for (Type t = source.GetType(); t != typeof(Component); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    object value = f.GetValue(source);
                    if (value is Object o && map.TryGetValue(o, out Object mapped))
                        value = mapped;
                    else if (value is ICloneable cloneable && !(value is string))
                        value = cloneable.Clone();
                    else if (value is IList list && !(value is Array))
                        value = Activator.CreateInstance(value.GetType(), list);
                    f.SetValue(copy, value);
                }
            }
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }
}
