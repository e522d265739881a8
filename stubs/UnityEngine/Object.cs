// Plain stand-in of the Unity engine's object model: objects, the hierarchy and components,
// written from how src/ calls it. Positions are translations only (no rotation or scale).
using System.Collections.Generic;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        /// <summary>Clones the whole hierarchy with its components and places it at a world position under parent.</summary>
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation, Transform parent)
        {
            // Unlike Unity, the rotation is ignored and the copy keeps the original's name,
            // without "(Clone)".
            GameObject copy = original.Clone();
            copy.transform.SetParent(parent);
            copy.transform.position = position;
            return copy;
        }

        /// <summary>Takes effect at the end of the frame.</summary>
        public static void Destroy(Object obj)
        {
            // Given a component, this stub dooms its whole GameObject, whereas Unity's Destroy
            // removes only that component.
            SceneManager.Doom(obj as GameObject ?? ((Component)obj).gameObject);
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool live;

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform();
            Attach(transform);
        }

        public Transform transform { get; }
        public bool activeSelf { get; private set; } = true;
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        internal bool Live => transform.parent == null ? live : transform.parent.gameObject.Live;

        public void SetActive(bool value)
        {
            if (activeSelf == value)
            {
                return;
            }

            bool parentActive = transform.parent == null || transform.parent.gameObject.activeInHierarchy;
            activeSelf = value;
            if (parentActive && Live)
            {
                SceneManager.Activate(this, value);
            }
        }

        public T GetComponent<T>() where T : class
        {
            foreach (Component c in components)
            {
                if (c is T t)
                {
                    return t;
                }
            }

            return null;
        }

        /// <summary>The components of this object and of all its descendants, in hierarchy order.</summary>
        public T[] GetComponentsInChildren<T>(bool includeInactive) where T : class
        {
            var found = new List<T>();
            if (!includeInactive && !activeInHierarchy)
            {
                return found.ToArray();
            }

            foreach (Component c in components)
            {
                if (c is T t)
                {
                    found.Add(t);
                }
            }

            for (int i = 0; i < transform.childCount; i++)
            {
                found.AddRange(transform.GetChild(i).gameObject.GetComponentsInChildren<T>(includeInactive));
            }

            return found.ToArray();
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T();
            Attach(c);
            return c;
        }

        /// <summary>Calls the named method, public or private, on every script of this object.</summary>
        public void SendMessage(string methodName)
        {
            // With no method of that name nothing happens here, while Unity's default logs a
            // missing-receiver error.
            foreach (Component c in components.ToArray())
            {
                (c as MonoBehaviour)?.Call(methodName);
            }
        }

        void Attach(Component c)
        {
            c.gameObject = this;
            components.Add(c);
        }

        internal GameObject Clone()
        {
            var copy = new GameObject(name) { activeSelf = activeSelf };
            copy.transform.localPosition = transform.localPosition;
            copy.transform.localEulerAngles = transform.localEulerAngles;
            foreach (Component c in components)
            {
                if (!(c is Transform))
                {
                    copy.Attach(c.Copy());
                }
            }

            for (int i = 0; i < transform.childCount; i++)
            {
                transform.GetChild(i).gameObject.Clone().transform.SetParent(copy.transform);
            }

            return copy;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        public T GetComponent<T>() where T : class => gameObject.GetComponent<T>();

        /// <summary>
        /// A shallow copy: reference fields still point at the original's objects, whereas Unity's
        /// Instantiate copies serialized fields and redirects references inside the copied
        /// hierarchy to the copies.
        /// </summary>
        internal virtual Component Copy() => (Component)MemberwiseClone();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
        public bool isActiveAndEnabled => enabled && gameObject.activeInHierarchy;
    }

    public class Transform : Component
    {
        readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Vector3 localEulerAngles;

        public Transform parent { get; private set; }
        public int childCount => children.Count;

        public Vector3 position
        {
            get => parent == null ? localPosition : parent.position + localPosition;
            set => localPosition = parent == null ? value : value - parent.position;
        }

        public Transform GetChild(int index) => children[index];

        public int GetSiblingIndex() => parent == null ? 0 : parent.children.IndexOf(this);

        /// <summary>Keeps the world position, as Unity does by default.</summary>
        public void SetParent(Transform newParent)
        {
            Vector3 world = position;
            parent?.children.Remove(this);
            parent = newParent;
            newParent?.children.Add(this);
            position = world;
        }
    }
}
