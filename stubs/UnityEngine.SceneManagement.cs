// Stand-in for Unity's scene manager (UnityEngine.SceneManagement): the load takes effect at the
// end of the frame, when Engine destroys the scene's objects and runs the host's builder.
namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(int sceneBuildIndex)
        {
            Engine.pendingScene = sceneBuildIndex;
        }
    }
}
