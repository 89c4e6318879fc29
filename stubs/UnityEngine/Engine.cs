// The engine's part of the Unity stand-in. Not Unity's API: what the Unity player does around the
// scripts (load a scene, run frames, send messages, feed the pointer, clear the scene), exposed so
// that a console program and tests can play a scene built in code.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        private const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        internal static readonly List<GameObject> Objects = new List<GameObject>();
        internal static readonly List<GameObject> ToDestroy = new List<GameObject>();
        private static readonly List<Coroutine> Coroutines = new List<Coroutine>();
        private static bool _loading;
        private static int _frame;
        private static int _phase;

        /// <summary>
        /// Builds a scene as a scene file would: every object and field first, then Awake and
        /// OnEnable for what is active.
        /// </summary>
        public static void LoadScene(Action build)
        {
            _loading = true;
            try
            {
                build();
            }
            finally
            {
                _loading = false;
            }
            foreach (var go in Objects.ToArray())
            {
                Refresh(go);
            }
        }

        /// <summary>
        /// A prefab asset: it takes no part in the scene, its clones do.
        /// </summary>
        public static GameObject Prefab(string name)
        {
            return new GameObject(name) { _isPrefab = true };
        }

        /// <summary>
        /// Sets a field by name, public or private, as a scene file would; "a.b" sets field b of
        /// the object in field a.
        /// </summary>
        public static void Set(object target, string path, object value)
        {
            var names = path.Split('.');
            for (int i = 0; i < names.Length - 1; i++)
            {
                target = Field(target.GetType(), names[i]).GetValue(target);
            }
            Field(target.GetType(), names[names.Length - 1]).SetValue(target, value);
        }

        /// <summary>
        /// The pointer for the next frame: its screen position, and whether the button goes down or
        /// up in that frame.
        /// </summary>
        public static void Pointer(float x, float y, bool press, bool release)
        {
            Input.mousePosition = new Vector3(x, y, 0);
            Input.down = press;
            Input.up = release;
        }

        /// <summary>
        /// Each frame sends only Start and Update, never FixedUpdate or LateUpdate, unlike Unity,
        /// which also calls these every frame.
        /// </summary>
        public static void Frame()
        {
            _frame++;
            Time.time += Time.deltaTime;
            foreach (var behaviour in Behaviours().Where(b => b._live && !b._started))
            {
                behaviour._started = true;
                Send(behaviour, "Start");
            }
            foreach (var behaviour in Behaviours().Where(b => b._live && b._started))
            {
                Send(behaviour, "Update");
            }
            RunCoroutines(false);
            RunCoroutines(true);
            DestroyPending();
            Input.down = false;
            Input.up = false;
        }

        /// <summary>
        /// Destroys every object and starts the clock again.
        /// </summary>
        public static void Clear()
        {
            ToDestroy.AddRange(Objects);
            DestroyPending();
            Objects.Clear();
            Coroutines.Clear();
            Time.time = 0;
            Pointer(0, 0, false, false);
        }

        internal static void Refresh(GameObject root)
        {
            if (_loading)
            {
                return;
            }
            foreach (var behaviour in Subtree(root).SelectMany(go => go._components).OfType<MonoBehaviour>().ToArray())
            {
                bool active = behaviour.gameObject.activeInHierarchy;
                if (active && !behaviour._live)
                {
                    behaviour._live = true;
                    if (!behaviour._awoken)
                    {
                        behaviour._awoken = true;
                        Send(behaviour, "Awake");
                    }
                    Send(behaviour, "OnEnable");
                }
                else if (!active && behaviour._live)
                {
                    behaviour._live = false;
                    StopCoroutines(c => c.owner == behaviour);
                    Send(behaviour, "OnDisable");
                }
            }
        }

        /// <summary>
        /// Serialized fields of serializable classes are never null in Unity: they are created.
        /// </summary>
        internal static void InitSerialized(Component component)
        {
            foreach (var field in SerializedFields(component.GetType()))
            {
                var type = field.FieldType;
                if (type.IsClass && type.IsDefined(typeof(SerializableAttribute), false) && type != typeof(string) && !type.IsArray
                    && !typeof(Object).IsAssignableFrom(type) && !typeof(Delegate).IsAssignableFrom(type) && field.GetValue(component) == null)
                {
                    field.SetValue(component, Activator.CreateInstance(type, true));
                }
            }
        }

        /// <summary>
        /// Each component a new instance with its serialized fields copied; woken once complete.
        /// </summary>
        internal static GameObject Clone(GameObject source)
        {
            bool wasLoading = _loading;
            _loading = true;
            var clone = CloneTree(source, source.name + "(Clone)");
            _loading = wasLoading;
            Refresh(clone);
            return clone;
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var coroutine = new Coroutine { owner = owner, routine = routine };
            Coroutines.Add(coroutine);
            Step(coroutine);
            return coroutine;
        }

        internal static void StopCoroutines(Func<Coroutine, bool> which)
        {
            foreach (var coroutine in Coroutines.Where(which).ToArray())
            {
                coroutine.done = true;
                Coroutines.Remove(coroutine);
            }
        }

        private static GameObject CloneTree(GameObject source, string name)
        {
            var go = new GameObject(name) { tag = source.tag, activeSelf = source.activeSelf };
            go.transform.localPosition = source.transform.localPosition;
            go.transform.localScale = source.transform.localScale;
            foreach (var original in source._components.Skip(1))
            {
                var component = (Component)Activator.CreateInstance(original.GetType());
                component.gameObject = go;
                foreach (var field in SerializedFields(original.GetType()))
                {
                    // Each field value is copied as it is. A serializable class instance is
                    // therefore shared with the source, and a reference to an object inside the
                    // cloned tree still points into the source. Unity's Instantiate, unlike this,
                    // gives the clone its own copies of such instances and redirects those
                    // references to the clone's objects.
                    field.SetValue(component, field.GetValue(original));
                }
                go._components.Add(component);
            }
            foreach (var child in source.transform._children)
            {
                var childClone = CloneTree(child.gameObject, child.name);
                childClone.transform.SetParent(go.transform);
                childClone.transform.localPosition = child.localPosition;
            }
            return go;
        }

        private static IEnumerable<GameObject> Subtree(GameObject root)
        {
            return new[] { root }.Concat(root.transform._children.SelectMany(child => Subtree(child.gameObject)));
        }

        private static MonoBehaviour[] Behaviours()
        {
            return Objects.SelectMany(go => go._components).OfType<MonoBehaviour>().ToArray();
        }

        private static IEnumerable<FieldInfo> SerializedFields(Type type)
        {
            for (; type != null && type != typeof(Component); type = type.BaseType)
            {
                foreach (var field in type.GetFields(Members))
                {
                    if (!field.IsStatic && (field.IsPublic || field.IsDefined(typeof(SerializeField))))
                    {
                        yield return field;
                    }
                }
            }
        }

        private static FieldInfo Field(Type type, string name)
        {
            for (var t = type; t != null; t = t.BaseType)
            {
                var field = t.GetField(name, Members);
                if (field != null)
                {
                    return field;
                }
            }
            throw new MissingFieldException(type.Name, name);
        }

        /// <summary>
        /// Calls a message such as Update, private or public, declared on the type or a base type.
        /// </summary>
        private static void Send(MonoBehaviour behaviour, string message)
        {
            for (var t = behaviour.GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
            {
                var method = t.GetMethod(message, Members, Type.EmptyTypes);
                if (method != null)
                {
                    method.Invoke(behaviour, null);
                    return;
                }
            }
        }

        private static void Step(Coroutine coroutine)
        {
            if (!coroutine.routine.MoveNext())
            {
                coroutine.done = true;
                Coroutines.Remove(coroutine);
                return;
            }
            coroutine.wait = coroutine.routine.Current;
            coroutine.frame = _frame;
            coroutine.phase = _phase;
            if (coroutine.wait is WaitForSeconds seconds)
            {
                coroutine.resumeAt = Time.time + seconds.seconds;
            }
        }

        private static bool Ready(Coroutine coroutine, bool endOfFrame)
        {
            switch (coroutine.wait)
            {
                case Coroutine other:
                    return other.done;
                case WaitForEndOfFrame _:
                    return endOfFrame && coroutine.phase < _phase;
                case WaitForSeconds _:
                    return !endOfFrame && Time.time >= coroutine.resumeAt;
                // Any other yielded value counts as a one-frame wait, including an IEnumerator.
                // Unity, unlike this, runs a yielded IEnumerator as a nested coroutine and resumes
                // only when it finishes.
                default:
                    return !endOfFrame && coroutine.frame < _frame;
            }
        }

        /// <summary>
        /// Resumes every coroutine whose wait is over, again until none is, so that a coroutine
        /// waiting for another resumes in the frame that the other ends.
        /// </summary>
        private static void RunCoroutines(bool endOfFrame)
        {
            _phase++;
            bool resumed = true;
            while (resumed)
            {
                resumed = false;
                foreach (var coroutine in Coroutines.ToArray())
                {
                    if (!coroutine.done && Ready(coroutine, endOfFrame))
                    {
                        Step(coroutine);
                        resumed = true;
                    }
                }
            }
        }

        private static void DestroyPending()
        {
            var pending = ToDestroy.SelectMany(Subtree).Distinct().Where(go => !go._destroyed).ToArray();
            ToDestroy.Clear();
            foreach (var behaviour in pending.SelectMany(go => go._components).OfType<MonoBehaviour>())
            {
                StopCoroutines(c => c.owner == behaviour);
                if (behaviour._live)
                {
                    behaviour._live = false;
                    Send(behaviour, "OnDisable");
                }
                if (behaviour._awoken)
                {
                    Send(behaviour, "OnDestroy");
                }
            }
            foreach (var go in pending)
            {
                go._destroyed = true;
                go._components.ForEach(c => c._destroyed = true);
                go.transform.parent?._children.Remove(go.transform);
                Objects.Remove(go);
            }
        }
    }
}
