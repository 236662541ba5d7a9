// Stand-in for Unity's scene manager (UnityEngine.SceneManagement): scenes are the builders the host
// registered with Engine.RegisterScene, in build order. A load takes effect at the end of the frame:
// the old scene's objects are destroyed and the new scene is built.
namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
        public int buildIndex { get; internal set; }
    }

    public static class SceneManager
    {
        public static Scene GetActiveScene() => Engine.activeScene < 0
            ? new Scene { name = "", buildIndex = -1 }
            : new Scene { name = Engine.scenes[Engine.activeScene].name, buildIndex = Engine.activeScene };

        public static void LoadScene(string sceneName)
        {
            int index = Engine.scenes.FindIndex(s => s.name == sceneName);
            if (index < 0) Debug.Log($"Scene '{sceneName}' couldn't be loaded because it has not been added to the build settings");
            else Engine.pendingScene = index;
        }

        public static void LoadScene(int sceneBuildIndex)
        {
            if (sceneBuildIndex < 0 || sceneBuildIndex >= Engine.scenes.Count) Debug.Log($"Cannot load scene: Invalid scene build index ({sceneBuildIndex})");
            else Engine.pendingScene = sceneBuildIndex;
        }
    }
}
