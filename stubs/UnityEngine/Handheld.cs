// Stand-in for the Unity engine's Handheld: there is no screen to play a movie on, so it returns at once.
namespace UnityEngine
{
    public static class Handheld
    {
        public static bool PlayFullScreenMovie(string path, Color bgColor, FullScreenMovieControlMode controlMode)
        {
            return true;
        }
    }

    public enum FullScreenMovieControlMode
    {
        CancelOnInput
    }
}
