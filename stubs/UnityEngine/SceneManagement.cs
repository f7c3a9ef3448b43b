// Stand-in for the Unity engine (UnityEngine.SceneManagement), written for this project;
// not Unity's code. Scenes are built by Host.SceneBuilder.
namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        // Deferred to the end of the current (or next) Host.Step.
        public static void LoadScene(string sceneName)
        {
            Engine.PendingScene = sceneName;
        }

        public static Scene GetActiveScene()
        {
            return new Scene { name = Engine.ActiveScene };
        }
    }
}
