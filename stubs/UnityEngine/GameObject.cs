// Stand-in for Unity's GameObject: a named, tagged holder of components in the scene.
using System.Collections.Generic;

namespace UnityEngine
{
    public class GameObject : Object
    {
        internal List<Component> components = new List<Component>();
        private Transform transformComponent = new Transform();
        private bool active = true;

        public GameObject(string name)
        {
            this.name = name;
            tag = "Untagged";
            Attach(transformComponent);
            Engine.objects.Add(this);
        }

        public Transform transform
        {
            get { return transformComponent; }
        }

        /// <summary>
        /// Any string can be set as a tag or searched for here; Unity throws for a tag that is not
        /// defined, where FindGameObjectsWithTag in this stub just returns an empty array.
        /// </summary>
        public string tag { get; set; }

        public bool activeSelf
        {
            get { return active; }
            internal set { active = value; }
        }

        public bool activeInHierarchy
        {
            get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        /// <summary>
        /// Activation wakes the object and its active children (Awake once, then OnEnable);
        /// deactivation sends OnDisable and stops their coroutines.
        /// </summary>
        public void SetActive(bool value)
        {
            if (active == value)
            {
                return;
            }
            bool wasActive = activeInHierarchy;
            active = value;
            Engine.ActiveChanged(this, wasActive);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            Attach(component);
            if (component is MonoBehaviour behaviour && activeInHierarchy)
            {
                Engine.Wake(behaviour);
            }
            return component;
        }

        internal void Attach(Component component)
        {
            component.owner = this;
            components.Add(component);
        }

        public T GetComponent<T>()
        {
            foreach (Component component in components)
            {
                if (component is T found)
                {
                    return found;
                }
            }
            return default(T);
        }

        /// <summary>
        /// The first component whose type has that name, or null.
        /// </summary>
        public Component GetComponent(string type)
        {
            return components.Find(c => c.GetType().Name == type);
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            List<GameObject> found = new List<GameObject>();
            foreach (GameObject gameObject in Engine.Find<GameObject>())
            {
                if (gameObject.tag == tag)
                {
                    found.Add(gameObject);
                }
            }
            return found.ToArray();
        }
    }
}
