// Stand-in for Unity's Object, GameObject, Component and MonoBehaviour: plain objects in a world of
// root objects that EngineLoop runs frame by frame. Written from the game's calls, not Unity's source.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        internal bool m_bDestroyed;

        public virtual string name { get; set; }

        // As in Unity, a destroyed object compares equal to null.
        public static bool operator ==(Object _a, Object _b)
        {
            bool aNull = (object)_a == null || _a.m_bDestroyed;
            bool bNull = (object)_b == null || _b.m_bDestroyed;
            if (aNull || bNull)
            {
                return aNull && bNull;
            }
            return ReferenceEquals(_a, _b);
        }

        public static bool operator !=(Object _a, Object _b)
        {
            return !(_a == _b);
        }

        public override bool Equals(object _other)
        {
            return ReferenceEquals(this, _other);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        /// <summary>A fresh copy of a prefab at the root of the world, its references inside it pointed at the copy.</summary>
        public static Object Instantiate(Object _original)
        {
            return EngineLoop.Clone((GameObject)_original);
        }

        /// <summary>Takes the object and its children out of the world at the end of the frame.</summary>
        public static void Destroy(Object _obj)
        {
            EngineLoop.s_lstDestroy.Add(_obj);
        }

        public static void DontDestroyOnLoad(Object _target)
        {
            GameObject obj = _target as GameObject ?? ((Component)_target).gameObject;
            obj.pRoot.m_bKeep = true;
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> m_lstComponents = new List<Component>();
        internal bool m_bActiveSelf = true;
        internal bool m_bKeep;
        internal bool m_bInWorld;

        public string tag { get; set; }
        public Transform transform { get; private set; }

        public GameObject(string _name) : this(_name, new Type[0])
        {
        }

        /// <summary>A new object, active at the root; with typeof(RectTransform) it is a UI object.</summary>
        public GameObject(string _name, params Type[] _components) : this(_name, Array.IndexOf(_components, typeof(RectTransform)) >= 0)
        {
            EngineLoop.AddRoot(this);
            foreach (Type type in _components)
            {
                if (type != typeof(RectTransform))
                {
                    AddComponent(type);
                }
            }
        }

        internal GameObject(string _name, bool _bIsUI)
        {
            name = _name;
            tag = "Untagged";
            transform = _bIsUI ? new RectTransform() : new Transform();
            Attach(transform);
        }

        public bool activeSelf
        {
            get { return m_bActiveSelf; }
        }

        internal bool activeInHierarchy
        {
            get { return m_bActiveSelf && (transform.m_parent == null || transform.m_parent.gameObject.activeInHierarchy); }
        }

        internal GameObject pRoot
        {
            get { return transform.m_parent == null ? this : transform.m_parent.gameObject.pRoot; }
        }

        /// <summary>Active in the hierarchy of a world object: it gets the messages.</summary>
        internal bool pIsLive
        {
            get { return !m_bDestroyed && activeInHierarchy && pRoot.m_bInWorld; }
        }

        internal void Attach(Component _component)
        {
            _component.m_gameObject = this;
            m_lstComponents.Add(_component);
        }

        public void SetActive(bool _value)
        {
            if (m_bActiveSelf != _value)
            {
                m_bActiveSelf = _value;
                EngineLoop.Sync(this, true);
            }
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type _type)
        {
            Component component = (Component)Activator.CreateInstance(_type);
            Attach(component);
            EngineLoop.Sync(this, false);
            return component;
        }

        public T GetComponent<T>()
        {
            foreach (Component component in m_lstComponents)
            {
                if (component is T && !component.m_bDestroyed)
                {
                    return (T)(object)component;
                }
            }
            return default(T);
        }

        public T[] GetComponents<T>()
        {
            return m_lstComponents.FindAll(component => component is T && !component.m_bDestroyed).ConvertAll(component => (T)(object)component).ToArray();
        }

        /// <summary>An active object by name, or by a path "A/B" whose first name is any active object's.</summary>
        public static GameObject Find(string _name)
        {
            string[] parts = _name.Split(new[] { '/' }, 2);
            foreach (GameObject obj in EngineLoop.LiveObjects())
            {
                if (obj.name != parts[0])
                {
                    continue;
                }
                Transform found = parts.Length == 1 ? obj.transform : obj.transform.Find(parts[1]);
                if (found != null && found.gameObject.pIsLive)
                {
                    return found.gameObject;
                }
            }
            return null;
        }

        /// <summary>Calls the method of that name on every behaviour of the object, with the value if it takes one.</summary>
        public void SendMessage(string _methodName, object _value = null)
        {
            bool received = false;
            foreach (Component component in m_lstComponents.ToArray())
            {
                received |= EngineLoop.Call(component, _methodName, _value);
            }
            if (!received)
            {
                Debug.LogError("SendMessage " + _methodName + " has no receiver!");
            }
        }
    }

    public class Component : Object
    {
        internal GameObject m_gameObject;
        internal bool m_bAwake;
        internal bool m_bLive;
        internal bool m_bStarted;

        public GameObject gameObject
        {
            get { return m_gameObject; }
        }

        public Transform transform
        {
            get { return m_gameObject.transform; }
        }

        public string tag
        {
            get { return m_gameObject.tag; }
        }

        public override string name
        {
            get { return m_gameObject.name; }
            set { m_gameObject.name = value; }
        }

        public T GetComponent<T>()
        {
            return m_gameObject.GetComponent<T>();
        }
    }

    public class MonoBehaviour : Component
    {
        /// <summary>Runs to its first yield now; then yield return 0 or null resumes next frame, WaitForSeconds after that much game time.</summary>
        public void StartCoroutine(IEnumerator _routine)
        {
            EngineLoop.StartCoroutine(this, _routine);
        }
    }
}
