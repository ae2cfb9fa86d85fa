// Stand-in for Unity's SceneManager (engine not available here). Scenes are builders that the host
// registers with EngineHost.RegisterScene; the build index is the order of registration.
namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        internal Scene(string name, int buildIndex) { this.name = name; this.buildIndex = buildIndex; }
        public string name { get; }
        public int buildIndex { get; }
    }

    public static class SceneManager
    {
        /// <summary>Drops the scene's objects (not the DontDestroyOnLoad ones) and builds the named scene;
        /// during a frame this happens at its end.</summary>
        public static void LoadScene(string sceneName) => EngineHost.LoadScene(sceneName);
        public static Scene GetActiveScene() => EngineHost.activeScene;
    }
}
