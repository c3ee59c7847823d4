// Stand-in for Unity's RuntimeAnimatorController: a blank placeholder.
namespace UnityEngine
{
    public class RuntimeAnimatorController : Object
    {
    }
}
