// Stand-in for Unity's BoxCollider2D: a box of size centred on its object.
namespace UnityEngine
{
    public class BoxCollider2D : Collider2D
    {
        public Vector2 size { get; set; } = new Vector2(1f, 1f);
    }
}
