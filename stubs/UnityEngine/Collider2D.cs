// Stand-in for Unity's Collider2D: all colliders here are triggers.
namespace UnityEngine
{
    public class Collider2D : Behaviour
    {
    }
}
