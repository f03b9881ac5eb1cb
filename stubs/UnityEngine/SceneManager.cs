// Stand-in for the Unity engine, not Unity itself: scene changes, which the host carries out.
namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // Takes effect at the end of the frame: the scene's objects go and the host builds the new one.
        public static void LoadScene(string sceneName)
        {
            Host.sceneToLoad = sceneName;
        }
    }
}
