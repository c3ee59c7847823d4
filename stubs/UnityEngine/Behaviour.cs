// Stand-in for Unity's Behaviour: a component that can be turned on and off.
namespace UnityEngine
{
    public class Behaviour : Component
    {
        private bool enabledState = true;

        /// <summary>
        /// On an awake script of an active object, a change sends OnEnable or OnDisable.
        /// </summary>
        public bool enabled
        {
            get { return enabledState; }
            set
            {
                if (enabledState == value)
                {
                    return;
                }
                enabledState = value;
                if (this is Collider2D collider)
                {
                    Engine.Forget(collider);
                }
                if (this is MonoBehaviour behaviour && behaviour.awoken && gameObject.activeInHierarchy)
                {
                    Engine.Send(behaviour, value ? "OnEnable" : "OnDisable");
                }
            }
        }
    }
}
