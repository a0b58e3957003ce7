// Plain stand-in of the engine's GameObject: not the engine, only what the game's scripts call.
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> m_Components = new List<Component>();
        bool m_Active = true;

        public string tag = "Untagged";
        public int layer;

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform();
            transform.Attach(this);
            m_Components.Add(transform);
            Engine.s_Objects.Add(this);
        }

        public Transform transform { get; private set; }
        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return m_Active; } }
        public bool activeInHierarchy
        {
            get { return m_Active && !m_Destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        /// <summary>
        /// The first active object of that name, or null.
        /// </summary>
        public static GameObject Find(string name)
        {
            return Engine.s_Objects.Find(g => g.name == name && g.activeInHierarchy);
        }

        public void SetActive(bool value)
        {
            m_Active = value;
        }

        public bool CompareTag(string other)
        {
            return tag == other;
        }

        /// <summary>
        /// Adds the component and runs its Awake at once.
        /// </summary>
        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.Attach(this);
            m_Components.Add(component);
            Engine.Call(component, "Awake");
            return component;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in m_Components)
            {
                if (c is T found)
                {
                    return found;
                }
            }
            return default(T);
        }

        public T GetComponentInParent<T>()
        {
            for (Transform t = transform; t != null; t = t.parent)
            {
                T found = t.gameObject.GetComponent<T>();
                if (found != null)
                {
                    return found;
                }
            }
            return default(T);
        }

        /// <summary>
        /// Calls the named method, private too, on each script of this object.
        /// </summary>
        public void SendMessage(string methodName, object value)
        {
            foreach (Component c in new List<Component>(m_Components))
            {
                Engine.Call(c, methodName, value);
            }
        }
    }
}
