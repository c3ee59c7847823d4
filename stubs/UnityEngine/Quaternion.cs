// Stand-in for Unity's Quaternion: only the identity rotation, which the scene never changes.
namespace UnityEngine
{
    public struct Quaternion
    {
        public static Quaternion identity { get { return new Quaternion(); } }
    }
}
