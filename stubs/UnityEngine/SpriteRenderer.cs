// Stand-in for Unity's SpriteRenderer: it keeps what would be drawn; nothing is.
namespace UnityEngine
{
    public class SpriteRenderer : Component
    {
        public Sprite sprite { get; set; }
        public int sortingOrder { get; set; }
        public bool enabled { get; set; } = true;
    }
}
