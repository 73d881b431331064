// Stand-in for Unity's SceneManager: a load takes effect at the end of the frame, through the
// builder the host registered under the scene's name.
namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(string sceneName) { Engine.RequestLoad(sceneName); }
    }
}
