// Stand-in for the Unity engine (UnityEngine.SceneManagement): LoadScene records the name; at the
// end of the frame the engine clears the scene and hands the name to the host (Engine.SceneLoader),
// which builds the new scene.
namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static string RequestedScene { get; internal set; }
        internal static string _pending;

        public static void LoadScene(string sceneName)
        {
            RequestedScene = sceneName;
            _pending = sceneName;
        }
    }
}
