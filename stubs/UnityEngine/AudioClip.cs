// Stand-in for Unity's AudioClip: a blank placeholder known by its name.
namespace UnityEngine
{
    public class AudioClip : Object
    {
    }
}
