// Stand-in for UnityEngine.SceneManagement: a load is carried out by Host.Frame, through the
// builder Host.Scenes holds for that scene's name.
namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // Progress rises a step a frame and holds at 0.9 while allowSceneActivation is false.
        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            AsyncOperation op = new AsyncOperation();
            op.scene = sceneName;
            Host.loading = op;
            return op;
        }

        // The scene comes at the next frame.
        public static void LoadScene(string sceneName)
        {
            LoadSceneAsync(sceneName).allowSceneActivation = true;
        }
    }
}
