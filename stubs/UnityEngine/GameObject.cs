// Stand-in for the Unity engine: a scene object holding components, active or not.
using System.Collections.Generic;

namespace UnityEngine
{
    public class GameObject : Object
    {
        internal List<Component> _components = new List<Component>();
        internal bool _kept;
        private bool _activeSelf = true;

        public GameObject(string name)
        {
            this.name = name;
            Engine.Objects.Add(this);
            transform = AddComponent<Transform>();
        }

        public Transform transform { get; private set; }

        public string tag { get; set; } = "Untagged";

        public int layer { get; set; }

        public bool activeSelf
        {
            get { return _activeSelf; }
        }

        public bool activeInHierarchy
        {
            get { return _activeSelf && !_destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public bool CompareTag(string value)
        {
            // Compares any string as it stands; Unity reports an error for a tag not defined in
            // the project.
            return tag == value;
        }

        public void SetActive(bool value)
        {
            if (_activeSelf != value)
            {
                _activeSelf = value;
                RefreshTree();
            }
        }

        public T AddComponent<T>() where T : Component
        {
            var component = (T)System.Activator.CreateInstance(typeof(T), true);
            Attach(component);
            component.Refresh();
            return component;
        }

        public T GetComponent<T>()
        {
            foreach (Component component in _components)
            {
                if (component is T found)
                {
                    return found;
                }
            }
            return default(T);
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            var found = new List<T>();
            Collect(found, includeInactive);
            return found.ToArray();
        }

        public void SendMessage(string methodName, SendMessageOptions options)
        {
            SendMessage(methodName, null, options);
        }

        /// <summary>
        /// Calls the method of that name, of any visibility and declared on the class or a base class, on every script.
        /// </summary>
        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            // The options are ignored and inactive objects get the message too; Unity logs an
            // error when RequireReceiver finds no receiver, and sends nothing to an inactive
            // object.
            foreach (Component component in _components.ToArray())
            {
                if (component is MonoBehaviour behaviour)
                {
                    behaviour.Send(methodName, value);
                }
            }
        }

        internal void RefreshTree()
        {
            foreach (Component component in _components.ToArray())
            {
                component.Refresh();
            }
            foreach (Transform child in transform._children.ToArray())
            {
                child.gameObject.RefreshTree();
            }
        }

        internal GameObject CloneTree(Dictionary<Object, Object> map)
        {
            var copy = (GameObject)Copy();
            copy._components = new List<Component>();
            copy._kept = false;
            Engine.Objects.Add(copy);
            map[this] = copy;
            foreach (Component component in _components)
            {
                var clone = (Component)component.Copy();
                clone.ResetCopy();
                copy.Attach(clone);
                map[component] = clone;
            }
            copy.transform = (Transform)map[transform];
            copy.transform._parent = null;
            copy.transform._children = new List<Transform>();
            foreach (Transform child in transform._children)
            {
                Transform childCopy = child.gameObject.CloneTree(map).transform;
                childCopy._parent = copy.transform;
                copy.transform._children.Add(childCopy);
            }
            return copy;
        }

        private void Attach(Component component)
        {
            component.gameObject = this;
            _components.Add(component);
            Engine.Components.Add(component);
        }

        private void Collect<T>(List<T> found, bool includeInactive)
        {
            if (!includeInactive && !activeInHierarchy)
            {
                return;
            }
            foreach (Component component in _components)
            {
                if (component is T match)
                {
                    found.Add(match);
                }
            }
            foreach (Transform child in transform._children)
            {
                child.gameObject.Collect(found, includeInactive);
            }
        }
    }
}
