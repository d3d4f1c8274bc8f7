// Stand-in for Unity's scene management (UnityEngine.SceneManagement): the host registers each
// scene's builder in build order; a load is carried out at the end of the frame, when every object
// not kept by DontDestroyOnLoad goes and the new scene's objects are built and woken.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
        public int buildIndex { get; internal set; }
    }

    public static class SceneManager
    {
        static readonly List<KeyValuePair<string, Action>> scenes = new List<KeyValuePair<string, Action>>();
        static Scene active;
        static int pending = -1;

        public static void AddScene(string name, Action build)
        {
            scenes.Add(new KeyValuePair<string, Action>(name, build));
        }

        internal static string NameOf(int buildIndex)
        {
            return buildIndex >= 0 && buildIndex < scenes.Count ? scenes[buildIndex].Key : null;
        }

        internal static void Clear()
        {
            scenes.Clear();
            active = new Scene();
            pending = -1;
        }

        public static void LoadScene(string sceneName)
        {
            int index = scenes.FindIndex(s => s.Key == sceneName);
            // A name or index not in the build throws ArgumentException here, unlike Unity, which
            // logs an error and loads nothing.
            if (index < 0)
                throw new ArgumentException("Scene '" + sceneName + "' is not in the build");
            pending = index;
        }

        public static void LoadScene(int sceneBuildIndex)
        {
            if (NameOf(sceneBuildIndex) == null)
                throw new ArgumentException("No scene at build index " + sceneBuildIndex);
            pending = sceneBuildIndex;
        }

        public static Scene GetActiveScene()
        {
            return active;
        }

        internal static bool LoadPending()
        {
            if (pending < 0)
                return false;
            int index = pending;
            pending = -1;
            foreach (GameObject g in Engine.objects.ToArray())
            {
                if (!g.destroyed && ReferenceEquals(g.transform.parentTransform, null) && !g.keep)
                    Engine.Kill(g);
            }
            active = new Scene { name = scenes[index].Key, buildIndex = index };
            Engine.Build(scenes[index].Value);
            return true;
        }
    }

    public static class SceneUtility
    {
        public static string GetScenePathByBuildIndex(int buildIndex)
        {
            string name = SceneManager.NameOf(buildIndex);
            return name == null ? "" : "Assets/Scenes/" + name + ".unity";
        }
    }
}
