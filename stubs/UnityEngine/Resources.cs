// Stand-in for the Unity engine: asset memory, which has nothing to unload here.
namespace UnityEngine
{
    public static class Resources
    {
        public static void UnloadUnusedAssets()
        {
        }
    }
}
