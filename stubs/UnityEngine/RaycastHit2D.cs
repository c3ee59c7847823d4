// Stand-in for Unity's RaycastHit2D.
namespace UnityEngine
{
    public struct RaycastHit2D
    {
        private Collider2D hitCollider;

        internal RaycastHit2D(Collider2D hitCollider)
        {
            this.hitCollider = hitCollider;
        }

        /// <summary>
        /// Null when nothing was hit.
        /// </summary>
        public Collider2D collider
        {
            get { return hitCollider; }
        }
    }
}
