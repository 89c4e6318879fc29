// Stand-in for the Unity engine (not Unity's code): objects, game objects, components, transforms
// and behaviours, only as far as this project and its example scene use them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Mirrors Unity's object model only as far as the scene needs it. A GameObject adds itself to
    /// Engine.Objects when it is constructed. Destruction waits in Engine.ToDestroy until the end
    /// of the frame. As in Unity, == and the bool conversion treat a destroyed object as null.
    /// </summary>
    public class Object
    {
        internal bool _destroyed;

        public virtual string name { get; set; }

        /// <summary>
        /// Clones the whole GameObject of the original; returns the clone's copy of the original.
        /// </summary>
        public static T Instantiate<T>(T original) where T : Object
        {
            var source = original as GameObject ?? ((Component)(Object)original).gameObject;
            var clone = Engine.Clone(source);
            if (original is GameObject)
            {
                return (T)(Object)clone;
            }
            return (T)(Object)clone._components[source._components.IndexOf((Component)(Object)original)];
        }

        /// <summary>
        /// Takes effect at the end of the frame. Only GameObjects are destroyed here.
        /// </summary>
        public static void Destroy(Object obj)
        {
            if (obj != null)
            {
                // The cast makes destroying a Component throw InvalidCastException in this stub,
                // whereas Unity's Destroy removes just that component.
                Engine.ToDestroy.Add((GameObject)obj);
            }
        }

        public static implicit operator bool(Object obj)
        {
            return obj != null;
        }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = (object)a == null || a._destroyed;
            bool bNull = (object)b == null || b._destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public override bool Equals(object other)
        {
            return ReferenceEquals(this, other);
        }

        public override int GetHashCode()
        {
            return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> _components = new List<Component>();
        internal bool _isPrefab;

        public string tag = "Untagged";

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            _components.Add(transform);
            Engine.Objects.Add(this);
        }

        public Transform transform { get; }

        public bool activeSelf { get; internal set; } = true;

        public bool activeInHierarchy
        {
            get
            {
                return activeSelf && !_isPrefab && !_destroyed
                    && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
            }
        }

        /// <summary>
        /// The active GameObject with that name, or null.
        /// </summary>
        public static GameObject Find(string name)
        {
            // The whole name is compared as one string, so a name containing '/' matches only an
            // object named exactly that; Unity instead reads '/' as a path through the hierarchy.
            return Engine.Objects.FirstOrDefault(go => go.name == name && go.activeInHierarchy);
        }

        public void SetActive(bool value)
        {
            activeSelf = value;
            Engine.Refresh(this);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            Engine.InitSerialized(component);
            _components.Add(component);
            Engine.Refresh(this);
            return component;
        }

        public T GetComponent<T>()
        {
            return _components.OfType<T>().FirstOrDefault();
        }

        public T[] GetComponents<T>()
        {
            return _components.OfType<T>().ToArray();
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform
        {
            get
            {
                return gameObject.transform;
            }
        }

        public override string name
        {
            get
            {
                return gameObject.name;
            }
            set
            {
                gameObject.name = value;
            }
        }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }
    }

    /// <summary>
    /// Positions only: no rotation, and the scale does not scale the children.
    /// </summary>
    public class Transform : Component
    {
        internal readonly List<Transform> _children = new List<Transform>();

        public Vector3 localPosition { get; set; }

        public Vector3 localScale { get; set; } = Vector3.one;

        public Transform parent { get; private set; }

        public Vector3 position
        {
            get
            {
                return parent == null ? localPosition : parent.position + localPosition;
            }
            set
            {
                localPosition = parent == null ? value : value - parent.position;
            }
        }

        public int childCount
        {
            get
            {
                return _children.Count;
            }
        }

        public Transform GetChild(int index)
        {
            return _children[index];
        }

        /// <summary>
        /// Keeps the world position.
        /// </summary>
        public void SetParent(Transform newParent)
        {
            var worldPosition = position;
            parent?._children.Remove(this);
            parent = newParent;
            parent?._children.Add(this);
            position = worldPosition;
            Engine.Refresh(gameObject);
        }
    }

    public class MonoBehaviour : Component
    {
        internal bool _awoken;
        internal bool _live;
        internal bool _started;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return Engine.StartCoroutine(this, routine);
        }

        public void StopCoroutine(IEnumerator routine)
        {
            Engine.StopCoroutines(c => c.owner == this && c.routine == routine);
        }
    }

    public class YieldInstruction
    {
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal bool done;
        internal object wait;
        internal float resumeAt;
        internal int frame;
        internal int phase;
    }
}
