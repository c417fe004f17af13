// Stand-in for the Unity engine: a 2D body; each frame moves its object by velocity times deltaTime.
namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
    }
}
