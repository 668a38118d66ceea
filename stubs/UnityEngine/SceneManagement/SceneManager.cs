// Plain stand-in for Unity's scene management (UnityEngine.SceneManagement): the host registers
// the scenes in build order; a load takes effect at the end of the frame. Not Unity itself.
namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex;
        public string name;
    }

    public static class SceneManager
    {
        public static Scene GetActiveScene() => Engine.scene;

        public static void LoadScene(int sceneBuildIndex)
        {
            Engine.pending = sceneBuildIndex;
        }

        public static void LoadScene(string sceneName)
        {
            Engine.pending = Engine.scenes.FindIndex(s => s.name == sceneName);
        }
    }
}
