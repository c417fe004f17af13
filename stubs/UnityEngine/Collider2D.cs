// Stand-in for the Unity engine: a 2D collider; trigger contacts are the host's to send.
namespace UnityEngine
{
    public class Collider2D : Behaviour
    {
    }
}
