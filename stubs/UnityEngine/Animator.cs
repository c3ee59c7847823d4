// Stand-in for Unity's Animator: it takes its controller and the clips to play; nothing is drawn.
namespace UnityEngine
{
    public class Animator : Behaviour
    {
        public RuntimeAnimatorController runtimeAnimatorController { get; set; }

        public void Play(string stateName)
        {
        }
    }
}
