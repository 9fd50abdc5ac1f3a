// Stand-in for UnityEngine.SceneManagement: the active scene's name, and asynchronous loading of the scenes
// that the host registered with Engine.RegisterScene.
using System.IO;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        public static Scene GetActiveScene() => new Scene { name = Engine.activeScene };

        // Done on the next frame: the old scene's objects go (except DontDestroyOnLoad ones) and the new one is built.
        public static AsyncOperation LoadSceneAsync(string sceneName) => Engine.RequestScene(Path.GetFileNameWithoutExtension(sceneName));
    }
}
