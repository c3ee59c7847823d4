// Stand-in for Unity's Rigidbody2D: the frame moves its object by velocity; no forces.
namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
        public Vector2 velocity { get; set; }
    }
}
