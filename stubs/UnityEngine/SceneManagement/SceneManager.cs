// Stand-in for the Unity engine's SceneManager. Engine scenes are not rebuilt: each scene loads as
// Unity's new empty scene (a "Main Camera"); a name the build list lacks gets the next index; an
// async load waits until allowSceneActivation is true. Not Unity: just enough to run the project.
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode
    {
        Single = 0,
        Additive = 1,
    }

    public static class SceneManager
    {
        private static readonly Dictionary<string, int> buildIndex = new Dictionary<string, int>();

        private static int IndexOf(string sceneName)
        {
            int index;
            if (!buildIndex.TryGetValue(sceneName, out index))
            {
                index = 3 + buildIndex.Count;
                buildIndex[sceneName] = index;
            }
            return index;
        }

        public static void LoadScene(int sceneBuildIndex)
        {
            Engine.LoadScene(sceneBuildIndex, false, null);
        }

        public static void LoadScene(string sceneName)
        {
            LoadScene(IndexOf(sceneName));
        }

        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex)
        {
            AsyncOperation op = new AsyncOperation();
            Engine.LoadScene(sceneBuildIndex, false, op);
            return op;
        }

        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            return LoadSceneAsync(sceneName, LoadSceneMode.Single);
        }

        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode)
        {
            AsyncOperation op = new AsyncOperation();
            Engine.LoadScene(IndexOf(sceneName), mode == LoadSceneMode.Additive, op);
            return op;
        }
    }
}
