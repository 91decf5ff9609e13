// Stand-in for UnityEngine.SceneManagement.SceneManager (Unity engine): scenes by build index from the
// host's scene list; a load happens at the end of the frame, the old scene's objects are destroyed except
// DontDestroyOnLoad ones; an async load's progress stops at 0.9 while allowSceneActivation is false.
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>The build's scene list: index to the builder that makes that scene's objects (the host's).</summary>
        public static readonly List<Action> BuildScenes = new List<Action>();

        /// <summary>The build index of the scene loaded last.</summary>
        public static int ActiveSceneIndex { get; private set; } = -1;

        static readonly List<SceneLoad> loads = new List<SceneLoad>();

        sealed class SceneLoad : AsyncOperation
        {
            public int index;
        }

        internal static void Reset()
        {
            loads.Clear();
            ActiveSceneIndex = -1;
        }

        public static void LoadScene(int sceneBuildIndex)
        {
            loads.Add(new SceneLoad { index = sceneBuildIndex, progress = 0.9f });
        }

        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex)
        {
            SceneLoad load = new SceneLoad { index = sceneBuildIndex };
            loads.Add(load);
            return load;
        }

        internal static void EndFrame()
        {
            foreach (SceneLoad load in loads.ToArray())
            {
                if (load.progress < 0.9f)
                {
                    load.progress = Math.Min(0.9f, load.progress + 0.3f);
                    continue;
                }
                if (!load.allowSceneActivation) continue;
                loads.Remove(load);
                LoadNow(load.index);
                load.progress = 1f;
                load.isDone = true;
                return;
            }
        }

        static void LoadNow(int index)
        {
            if (index < 0 || index >= BuildScenes.Count)
            {
                Debug.LogError("Scene with build index " + index + " couldn't be loaded because it has not been added to the build settings.");
                return;
            }
            EngineLoop.UnloadScene();
            ActiveSceneIndex = index;
            EngineLoop.BuildScene(BuildScenes[index]);
        }
    }
}
