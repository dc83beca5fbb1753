// Stand-in for the Unity engine's Application: paths, platform, scene loading (through PlayerLoop.BuildScene) and quit.
namespace UnityEngine
{
    public static class Application
    {
        public static string loadedLevelName { get; internal set; }
        public static string dataPath { get { return PlayerLoop.DataPath; } }
        public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
        public static bool isEditor { get { return false; } }
        public static bool isPlaying { get { return true; } }
        public static NetworkReachability internetReachability { get { return NetworkReachability.ReachableViaLocalAreaNetwork; } }

        public static void LoadLevel(string name) { PlayerLoop.RequestLevel(name, null); }
        // A level given by its build index reaches PlayerLoop.BuildScene as the number's text.
        public static void LoadLevel(int index) { LoadLevel(index.ToString(System.Globalization.CultureInfo.InvariantCulture)); }
        public static AsyncOperation LoadLevelAsync(string levelName)
        {
            AsyncOperation op = new AsyncOperation();
            PlayerLoop.RequestLevel(levelName, op);
            return op;
        }
        public static void Quit() { PlayerLoop.Quit(); }
        public static void OpenURL(string url) { Debug.Log("OpenURL " + url); }
    }
}
