// Stand-in for Unity's UnityEngine.Object: the base of everything a scene holds.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        private static int lastId;

        [NonSerialized] internal readonly int id = ++lastId;

        public string name { get; set; }

        /// <summary>
        /// The first object of type T on an active game object, or null.
        /// </summary>
        public static T FindObjectOfType<T>() where T : Object
        {
            foreach (T found in Engine.Find<T>())
            {
                return found;
            }
            return null;
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            return new List<T>(Engine.Find<T>()).ToArray();
        }

        /// <summary>
        /// Clones a game object and its children, with no parent, at the given position. An active
        /// clone wakes at once.
        /// </summary>
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            GameObject copy = Engine.Clone(original as GameObject);
            copy.transform.position = position;
            if (copy.activeInHierarchy)
            {
                Engine.Activate(copy);
            }
            return copy as T;
        }

        public static void Destroy(Object obj)
        {
            Engine.Destroy(obj as GameObject);
        }
    }
}
