// Stand-in for the Unity engine: quitting, opening addresses and loading levels.
namespace UnityEngine
{
    public static class Application
    {
        /// <summary>
        /// The host's own addition: set by Quit, read by the host to stop.
        /// </summary>
        public static bool isQuitRequested { get; internal set; }

        public static void Quit()
        {
            isQuitRequested = true;
        }

        public static void OpenURL(string url)
        {
            Debug.Log("open url: " + url);
        }

        public static void LoadLevel(string name)
        {
            Engine.LoadLevel(name);
        }
    }
}
