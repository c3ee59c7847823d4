// Stand-in for the Unity player itself: it holds the scene and runs its frames. Nothing is drawn.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// The scene and its frame loop. A frame: move each Rigidbody2D by its velocity, send
    /// OnTriggerEnter2D for new overlaps, then Start, Update, coroutines, invokes and LateUpdate.
    /// Every frame lasts FrameTime seconds, scaled by Time.timeScale.
    /// </summary>
    public static class Engine
    {
        public const float FrameTime = 1f / 60f;

        /// <summary>
        /// Where the device stand-ins print their one-line reports (sound, links, banner, log).
        /// </summary>
        public static TextWriter Output = Console.Out;

        internal static List<GameObject> objects = new List<GameObject>();
        private static double time;
        private static int frameCount;
        private static List<Coroutine> coroutines = new List<Coroutine>();
        private static List<Invocation> invocations = new List<Invocation>();
        private static HashSet<(BoxCollider2D, BoxCollider2D)> contacts = new HashSet<(BoxCollider2D, BoxCollider2D)>();
        private static Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();

        /// <summary>
        /// Every game object of the scene, active or not.
        /// </summary>
        public static IList<GameObject> Objects
        {
            get { return objects.AsReadOnly(); }
        }

        /// <summary>
        /// Starts an empty scene, as entering play mode does: no objects, time 0, time scale 1, the
        /// random numbers seeded, and every static field of the game's scripts back to its default
        /// (Unity reloads them).
        /// </summary>
        public static void Reset(int seed = 0)
        {
            objects.Clear();
            coroutines.Clear();
            invocations.Clear();
            contacts.Clear();
            time = 0;
            frameCount = 0;
            Time.timeScale = 1f;
            Time.deltaTime = 0f;
            Random.InitState(seed);
            string engineName = typeof(Engine).Assembly.GetName().Name;
            foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                if (assembly == typeof(Engine).Assembly || !Array.Exists(assembly.GetReferencedAssemblies(), r => r.Name == engineName))
                {
                    continue;
                }
                foreach (Type type in assembly.GetTypes())
                {
                    if (type.ContainsGenericParameters)
                    {
                        continue;
                    }
                    foreach (FieldInfo field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (!field.IsLiteral && !field.IsInitOnly)
                        {
                            // A static field with an initializer is set to null or zero here and
                            // keeps that value, unlike Unity's domain reload, which runs the
                            // static initializers again.
                            field.SetValue(null, null);
                        }
                    }
                }
            }
        }

        public static void Frames(int count)
        {
            for (int i = 0; i < count; i++)
            {
                Frame();
            }
        }

        /// <summary>
        /// No FixedUpdate is ever sent, unlike Unity, which calls it on its fixed timestep; here
        /// bodies move and triggers are checked once per frame instead.
        /// </summary>
        public static void Frame()
        {
            frameCount++;
            Time.deltaTime = FrameTime * Time.timeScale;
            time += Time.deltaTime;
            foreach (Rigidbody2D body in new List<Rigidbody2D>(Find<Rigidbody2D>()))
            {
                // A body moves straight by its velocity, with no gravity and no collision
                // response, which a dynamic Unity body would get.
                body.transform.position += (Vector3)(body.velocity * Time.deltaTime);
            }
            Triggers();
            foreach (MonoBehaviour behaviour in new List<MonoBehaviour>(Find<MonoBehaviour>()))
            {
                if (behaviour.awoken && !behaviour.started && behaviour.enabled && behaviour.gameObject.activeInHierarchy)
                {
                    behaviour.started = true;
                    Send(behaviour, "Start");
                }
            }
            Message("Update");
            foreach (Coroutine coroutine in coroutines.ToArray())
            {
                if (!coroutine.done && coroutine.frame < frameCount && time >= coroutine.resumeAt)
                {
                    Step(coroutine);
                }
            }
            foreach (Invocation invocation in invocations.ToArray())
            {
                if (invocation.cancelled || invocation.frame == frameCount || time < invocation.due)
                {
                    continue;
                }
                if (invocation.repeatRate < 0)
                {
                    invocation.cancelled = true;
                    invocations.Remove(invocation);
                }
                else
                {
                    invocation.due += invocation.repeatRate;
                }
                Send(invocation.target, invocation.methodName);
            }
            Message("LateUpdate");
        }

        internal static void Print(string line)
        {
            Output.WriteLine(line);
        }

        /// <summary>
        /// Objects of type T on active game objects, the game objects themselves included.
        /// </summary>
        internal static IEnumerable<T> Find<T>() where T : Object
        {
            for (int i = 0; i < objects.Count; i++)
            {
                GameObject gameObject = objects[i];
                if (!gameObject.activeInHierarchy)
                {
                    continue;
                }
                if (gameObject is T found)
                {
                    yield return found;
                }
                foreach (Component component in gameObject.components.ToArray())
                {
                    if (component is T part)
                    {
                        yield return part;
                    }
                }
            }
        }

        private static void Message(string message)
        {
            foreach (MonoBehaviour behaviour in new List<MonoBehaviour>(Find<MonoBehaviour>()))
            {
                if (behaviour.started && behaviour.enabled && behaviour.gameObject.activeInHierarchy)
                {
                    Send(behaviour, message);
                }
            }
        }

        internal static void Send(MonoBehaviour target, string message, params object[] args)
        {
            MethodInfo method = Method(target.GetType(), message, args.Length);
            if (method != null)
            {
                // With DoNotWrapExceptions, an exception thrown by a script leaves Frame and skips
                // the rest of that frame's scripts, coroutines and invokes; Unity instead logs it
                // and goes on with the next script.
                method.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args, null);
            }
        }

        private static MethodInfo Method(Type type, string name, int argCount)
        {
            if (methods.TryGetValue((type, name, argCount), out MethodInfo found))
            {
                return found;
            }
            for (Type t = type; t != typeof(MonoBehaviour) && found == null; t = t.BaseType)
            {
                foreach (MethodInfo method in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (method.Name == name && method.GetParameters().Length == argCount)
                    {
                        found = method;
                    }
                }
            }
            methods[(type, name, argCount)] = found;
            return found;
        }

        #region Lifetime

        /// <summary>
        /// Sends the messages for a change of activeInHierarchy, if there is one.
        /// </summary>
        internal static void ActiveChanged(GameObject gameObject, bool wasActive)
        {
            if (!wasActive && gameObject.activeInHierarchy)
            {
                Activate(gameObject);
            }
            else if (wasActive && !gameObject.activeInHierarchy)
            {
                foreach (GameObject part in Tree(gameObject, true))
                {
                    foreach (Component component in part.components.ToArray())
                    {
                        if (component is Collider2D collider)
                        {
                            Forget(collider);
                        }
                        if (component is MonoBehaviour behaviour && behaviour.awoken)
                        {
                            if (behaviour.enabled)
                            {
                                Send(behaviour, "OnDisable");
                            }
                            coroutines.RemoveAll(c => c.owner == behaviour && (c.done = true));
                        }
                    }
                }
            }
        }

        internal static void Activate(GameObject gameObject)
        {
            foreach (GameObject part in Tree(gameObject, true))
            {
                foreach (Component component in part.components.ToArray())
                {
                    if (component is MonoBehaviour behaviour && part.activeInHierarchy)
                    {
                        Wake(behaviour);
                    }
                }
            }
        }

        internal static void Wake(MonoBehaviour behaviour)
        {
            if (!behaviour.awoken)
            {
                behaviour.awoken = true;
                Send(behaviour, "Awake");
            }
            if (behaviour.enabled && behaviour.gameObject.activeInHierarchy)
            {
                Send(behaviour, "OnEnable");
            }
        }

        /// <summary>
        /// The object and its descendants; with activeOnly, none below a child that is off itself.
        /// </summary>
        private static List<GameObject> Tree(GameObject root, bool activeOnly)
        {
            List<GameObject> tree = new List<GameObject> { root };
            for (int i = 0; i < tree.Count; i++)
            {
                foreach (Transform child in tree[i].transform.children)
                {
                    if (!activeOnly || child.gameObject.activeSelf)
                    {
                        tree.Add(child.gameObject);
                    }
                }
            }
            return tree;
        }

        internal static void Destroy(GameObject gameObject)
        {
            if (gameObject.activeInHierarchy)
            {
                gameObject.SetActive(false);
            }
            gameObject.transform.Attach(null);
            foreach (GameObject part in Tree(gameObject, false))
            {
                objects.Remove(part);
                invocations.RemoveAll(i => i.target.gameObject == part && (i.cancelled = true));
            }
        }

        /// <summary>
        /// Copies an object and its children. Components are new instances with the fields Unity
        /// would save: the engine's own, and the public ones of scripts. A reference into the
        /// original points at its copy. Nothing wakes here.
        /// </summary>
        internal static GameObject Clone(GameObject original)
        {
            Dictionary<Object, Object> copies = new Dictionary<Object, Object>();
            GameObject copy = CloneTree(original, copies);
            foreach (KeyValuePair<Object, Object> pair in copies)
            {
                if (pair.Key is Component component && !(component is Transform))
                {
                    CopyFields(component, (Component)pair.Value, copies);
                }
            }
            return copy;
        }

        private static GameObject CloneTree(GameObject original, Dictionary<Object, Object> copies)
        {
            GameObject copy = new GameObject(original.name);
            copy.tag = original.tag;
            copy.activeSelf = original.activeSelf;
            copy.transform.localPosition = original.transform.localPosition;
            copies[original] = copy;
            copies[original.transform] = copy.transform;
            foreach (Component component in original.components)
            {
                if (!(component is Transform))
                {
                    Component part = (Component)Activator.CreateInstance(component.GetType());
                    copy.Attach(part);
                    copies[component] = part;
                }
            }
            foreach (Transform child in original.transform.children)
            {
                CloneTree(child.gameObject, copies).transform.Attach(copy.transform);
            }
            return copy;
        }

        private static void CopyFields(Component source, Component target, Dictionary<Object, Object> copies)
        {
            for (Type type = source.GetType(); type != typeof(Object); type = type.BaseType)
            {
                bool engineType = type.Assembly == typeof(Engine).Assembly;
                foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (!field.IsDefined(typeof(NonSerializedAttribute), false) && (engineType || field.IsPublic))
                    {
                        // Values are copied as references, so a public List or plain serializable
                        // object is shared by the original and its copy, where Unity's Instantiate
                        // gives the copy its own; private fields marked SerializeField are skipped
                        // here, though Unity copies them.
                        field.SetValue(target, Remap(field.GetValue(source), copies));
                    }
                }
            }
        }

        private static object Remap(object value, Dictionary<Object, Object> copies)
        {
            if (value is Object original && copies.TryGetValue(original, out Object copy))
            {
                return copy;
            }
            if (value is Array array)
            {
                Array items = (Array)array.Clone();
                for (int i = 0; i < items.Length; i++)
                {
                    items.SetValue(Remap(items.GetValue(i), copies), i);
                }
                return items;
            }
            return value;
        }

        #endregion

        #region Coroutines and invokes

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (!owner.gameObject.activeInHierarchy)
            {
                return null;
            }
            Coroutine coroutine = new Coroutine { owner = owner, routine = routine };
            coroutines.Add(coroutine);
            Step(coroutine);
            return coroutine;
        }

        private static void Step(Coroutine coroutine)
        {
            coroutine.frame = frameCount;
            if (!coroutine.routine.MoveNext())
            {
                coroutine.done = true;
                coroutines.Remove(coroutine);
                return;
            }
            WaitForSeconds wait = coroutine.routine.Current as WaitForSeconds;
            // Only WaitForSeconds delays a coroutine here; any other yielded value, a nested
            // Coroutine or IEnumerator included, resumes it in the next frame, where Unity would
            // wait for the nested routine to finish.
            coroutine.resumeAt = wait == null ? 0 : time + wait.seconds;
        }

        internal static void AddInvoke(MonoBehaviour target, string methodName, float delay, float repeatRate)
        {
            invocations.Add(new Invocation
            {
                target = target,
                methodName = methodName,
                due = time + delay,
                repeatRate = repeatRate,
                frame = frameCount
            });
        }

        internal static void CancelInvokes(MonoBehaviour target, string methodName)
        {
            invocations.RemoveAll(i => i.target == target && (methodName == null || i.methodName == methodName) && (i.cancelled = true));
        }

        #endregion

        #region Physics

        private static void Triggers()
        {
            List<BoxCollider2D> colliders = Colliders();
            HashSet<(BoxCollider2D, BoxCollider2D)> touching = new HashSet<(BoxCollider2D, BoxCollider2D)>();
            List<(BoxCollider2D, BoxCollider2D)> entered = new List<(BoxCollider2D, BoxCollider2D)>();
            foreach (BoxCollider2D a in colliders)
            {
                if (a.GetComponent<Rigidbody2D>() == null)
                {
                    continue;
                }
                foreach (BoxCollider2D b in colliders)
                {
                    (BoxCollider2D, BoxCollider2D) pair = a.id < b.id ? (a, b) : (b, a);
                    if (a.gameObject == b.gameObject || touching.Contains(pair) || !Overlap(a, b))
                    {
                        continue;
                    }
                    touching.Add(pair);
                    if (!contacts.Contains(pair))
                    {
                        entered.Add(pair);
                    }
                }
            }
            contacts = touching;
            // Only enters are reported: unlike Unity, no OnTriggerStay2D or OnTriggerExit2D is
            // ever sent when a pair keeps or loses its overlap.
            foreach ((BoxCollider2D a, BoxCollider2D b) in entered)
            {
                Touch(a, b);
                Touch(b, a);
            }
        }

        /// <summary>
        /// Sends OnTriggerEnter2D to the scripts of one side, unless either side's collider or that
        /// side's object was turned off meanwhile.
        /// </summary>
        private static void Touch(BoxCollider2D self, BoxCollider2D other)
        {
            if (!self.enabled || !other.enabled || !self.gameObject.activeInHierarchy || !other.gameObject.activeInHierarchy)
            {
                return;
            }
            foreach (Component component in self.gameObject.components.ToArray())
            {
                if (component is MonoBehaviour behaviour && behaviour.awoken)
                {
                    Send(behaviour, "OnTriggerEnter2D", other);
                }
            }
        }

        /// <summary>
        /// A collider turned off leaves its overlaps, so turning it on again is a new enter.
        /// </summary>
        internal static void Forget(Collider2D collider)
        {
            contacts.RemoveWhere(pair => pair.Item1 == collider || pair.Item2 == collider);
        }

        internal static List<BoxCollider2D> Colliders()
        {
            return new List<BoxCollider2D>(Find<BoxCollider2D>()).FindAll(c => c.enabled);
        }

        private static bool Overlap(BoxCollider2D a, BoxCollider2D b)
        {
            Vector2 distance = (Vector2)a.transform.position - (Vector2)b.transform.position;
            // Boxes are axis-aligned at the object's position with their raw size; Unity's
            // BoxCollider2D also applies its offset and the object's rotation and scale.
            return Mathf.Abs(distance.x) * 2 < a.size.x + b.size.x && Mathf.Abs(distance.y) * 2 < a.size.y + b.size.y;
        }

        #endregion
    }
}
