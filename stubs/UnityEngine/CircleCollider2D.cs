// Stand-in for the Unity engine: a circle collider.
namespace UnityEngine
{
    public class CircleCollider2D : Collider2D
    {
    }
}
