// Stand-in for the Unity engine: a coroutine yielding this resumes at the end of the frame.
namespace UnityEngine
{
    public class WaitForEndOfFrame
    {
    }
}
