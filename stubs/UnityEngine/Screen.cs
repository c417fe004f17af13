// Stand-in for the Unity engine: the screen size of a portrait phone.
namespace UnityEngine
{
    public static class Screen
    {
        public static int width
        {
            get { return 720; }
        }

        public static int height
        {
            get { return 1280; }
        }
    }
}
