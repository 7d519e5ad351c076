// Stand-in for the game engine (Unity): the base of every engine object. A destroyed object
// compares equal to null, as the engine's objects do.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        private string objectName;
        internal bool destroyed;

        public virtual string name
        {
            get { return objectName; }
            set { objectName = value; }
        }

        /// <summary>
        /// A fresh copy of a prefab, in the scene.
        /// </summary>
        public static GameObject Instantiate(GameObject original)
        {
            return original.build();
        }

        public static void Destroy(Object obj)
        {
            GameObject go = obj as GameObject;
            if (go != null)
            {
                Engine.DestroyGameObject(go);
            }
            else if (obj is Component component && !component.destroyed)
            {
                Engine.DestroyComponent(component);
            }
        }

        /// <summary>
        /// Marks the root of the object's hierarchy, so a scene load keeps it and its children.
        /// </summary>
        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            Transform root = go.transform;
            while (root.parent != null)
            {
                root = root.parent;
            }
            root.gameObject.dontDestroyOnLoad = true;
        }

        /// <summary>
        /// The first live component of type T, active or not, in creation order.
        /// </summary>
        public static T FindObjectOfType<T>() where T : Object
        {
            foreach (GameObject go in Engine.liveObjects)
            {
                foreach (Component component in go.components)
                {
                    if (component is T found)
                    {
                        return found;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Every live component of the type, active or not, in creation order.
        /// </summary>
        public static Object[] FindObjectsOfType(System.Type type)
        {
            List<Object> found = new List<Object>();
            foreach (GameObject go in Engine.liveObjects)
            {
                foreach (Component component in go.components)
                {
                    if (type.IsInstanceOfType(component))
                    {
                        found.Add(component);
                    }
                }
            }
            return found.ToArray();
        }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = ReferenceEquals(a, null) || a.destroyed;
            bool bNull = ReferenceEquals(b, null) || b.destroyed;
            if (aNull || bNull)
            {
                return aNull && bNull;
            }
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public static implicit operator bool(Object obj)
        {
            return obj != null;
        }

        public override string ToString()
        {
            return name;
        }
    }
}
