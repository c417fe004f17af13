// Stand-in for the Unity engine: pixel formats.
namespace UnityEngine
{
    public enum TextureFormat
    {
        RGB24
    }
}
