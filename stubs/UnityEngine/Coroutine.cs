// Stand-in for Unity's Coroutine: a routine the frame loop resumes after each yield.
using System.Collections;

namespace UnityEngine
{
    public sealed class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal int frame;
        internal double resumeAt;
        internal bool done;
    }
}
