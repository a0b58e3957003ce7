// Plain stand-in of the engine's base object: not the engine, only what the game's scripts call.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        internal bool m_Destroyed;
        string m_Name;

        public virtual string name { get { return m_Name; } set { m_Name = value; } }

        // As in the engine, a destroyed object compares equal to null.
        public static implicit operator bool(Object o) { return !ReferenceEquals(o, null) && !o.m_Destroyed; }
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = !a, bNull = !b;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public override bool Equals(object other) { return other is Object o ? this == o : base.Equals(other); }
        public override int GetHashCode() { return base.GetHashCode(); }

        /// <summary>
        /// Copies a game object's name, tag, layer and active flag (not its children or scripts) to
        /// the given pose.
        /// </summary>
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            // Unlike Unity, which can clone any Object, this stub handles only a GameObject
            // original.
            GameObject source = original as GameObject;
            GameObject copy = new GameObject(source.name + "(Clone)") { tag = source.tag, layer = source.layer };
            copy.SetActive(source.activeSelf);
            copy.transform.SetPositionAndRotation(position, rotation);
            return copy as T;
        }

        public static void Destroy(Object obj)
        {
            if (!obj)
            {
                return;
            }
            // Destruction is immediate here, while Unity defers it to the end of the current
            // frame.
            obj.m_Destroyed = true;
            if (obj is Component c)
            {
                c.gameObject.m_Components.Remove(c);
            }
            else if (obj is GameObject g)
            {
                Engine.s_Objects.Remove(g);
                g.transform.SetParent(null, false);
                foreach (Component comp in g.m_Components)
                {
                    comp.m_Destroyed = true;
                }
                for (int i = g.transform.childCount - 1; i >= 0; i--)
                {
                    Destroy(g.transform.GetChild(i).gameObject);
                }
            }
        }

        public static void DestroyObject(Object obj)
        {
            Destroy(obj);
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            foreach (GameObject g in new List<GameObject>(Engine.s_Objects))
            {
                if (g.activeInHierarchy)
                {
                    T found = g.GetComponent<T>();
                    if (found != null)
                    {
                        return found;
                    }
                }
            }
            return null;
        }
    }
}
