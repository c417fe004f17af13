// Stand-in for the Unity engine: position, rotation and scale of a GameObject, and its place in the hierarchy.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        internal Transform _parent;
        internal List<Transform> _children = new List<Transform>();
        private Vector3 _localPosition;
        private Quaternion _localRotation = Quaternion.identity;
        private Vector3 _localScale = Vector3.one;

        public bool hasChanged { get; set; }

        /// <summary>
        /// Keeps the world position and rotation, as Unity does.
        /// </summary>
        public Transform parent
        {
            get { return _parent; }
            set
            {
                Vector3 worldPosition = position;
                Quaternion worldRotation = rotation;
                _parent?._children.Remove(this);
                _parent = value;
                _parent?._children.Add(this);
                position = worldPosition;
                rotation = worldRotation;
                gameObject.RefreshTree();
            }
        }

        public Vector3 localPosition
        {
            get { return _localPosition; }
            set { _localPosition = value; hasChanged = true; }
        }

        /// <summary>
        /// World position ignores the parents' scale, while Unity scales localPosition by it. The
        /// parent setter likewise leaves localScale as it is, where Unity adjusts it to keep the
        /// world scale.
        /// </summary>
        public Vector3 position
        {
            get { return _parent == null ? _localPosition : _parent.position + _parent.rotation * _localPosition; }
            set { localPosition = _parent == null ? value : Quaternion.Inverse(_parent.rotation) * (value - _parent.position); }
        }

        public Quaternion localRotation
        {
            get { return _localRotation; }
            set
            {
                _localRotation = value;
                hasChanged = true;
            }
        }

        public Quaternion rotation
        {
            get { return _parent == null ? _localRotation : _parent.rotation * _localRotation; }
            set { localRotation = _parent == null ? value : Quaternion.Inverse(_parent.rotation) * value; }
        }

        public Vector3 eulerAngles
        {
            get { return rotation.eulerAngles; }
            set { rotation = Quaternion.Euler(value); }
        }

        public Vector3 localScale
        {
            get { return _localScale; }
            set { _localScale = value; hasChanged = true; }
        }

        public int childCount
        {
            get { return _children.Count; }
        }

        public Transform GetChild(int index)
        {
            return _children[index];
        }

        public void DetachChildren()
        {
            foreach (Transform child in _children.ToArray())
            {
                child.parent = null;
            }
        }

        public IEnumerator GetEnumerator()
        {
            return _children.ToArray().GetEnumerator();
        }
    }
}
