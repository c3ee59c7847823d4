// Part of the engine stand-in: one pending Invoke or InvokeRepeating.
namespace UnityEngine
{
    internal class Invocation
    {
        internal MonoBehaviour target;
        internal string methodName;
        internal double due;
        internal float repeatRate;
        internal int frame;
        internal bool cancelled;
    }
}
