// Stand-in for the Unity engine: a handle to a running coroutine.
namespace UnityEngine
{
    public class Coroutine
    {
    }
}
