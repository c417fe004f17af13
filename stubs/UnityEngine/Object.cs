// Stand-in for the Unity engine: the base of every engine object, with Unity's null rules and Instantiate.
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
#pragma warning disable 660, 661
    public class Object
    {
        private static int _lastId;
        private static readonly Dictionary<System.Type, List<FieldInfo>> _referenceFields = new Dictionary<System.Type, List<FieldInfo>>();

        private int _id = ++_lastId;
        internal bool _destroyed;

        public virtual string name { get; set; }

        public int GetInstanceID()
        {
            return _id;
        }

        public static implicit operator bool(Object obj)
        {
            return !IsNull(obj);
        }

        public static bool operator ==(Object a, Object b)
        {
            if (IsNull(a) || IsNull(b))
            {
                return IsNull(a) && IsNull(b);
            }
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        /// <summary>
        /// Copies the whole hierarchy of the original's GameObject, every component with its field values, and points
        /// references into the copied hierarchy at the copies.
        /// </summary>
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            GameObject source = original as GameObject ?? ((Component)original).gameObject;
            var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            GameObject copy = source.CloneTree(map);
            foreach (Object clone in map.Values)
            {
                clone.Remap(map);
            }
            copy.name = source.name + "(Clone)";
            copy.transform.localPosition = position;
            copy.transform.localRotation = rotation;
            copy.RefreshTree();
            return map[original];
        }

        /// <summary>
        /// A GameObject goes at the end of the frame or after the delay; anything else, such as a texture, goes at once.
        /// </summary>
        public static void Destroy(Object obj, float delay = 0)
        {
            if (obj is GameObject gameObject)
            {
                Engine.QueueDestroy(gameObject, delay);
                return;
            }
            // Anything else is only marked, at once whatever the delay: a component stays in its
            // object's list and gets no OnDisable or OnDestroy, which Unity sends.
            obj._destroyed = true;
        }

        /// <summary>
        /// Takes only a GameObject, so a component throws here; Unity accepts a component and keeps
        /// its object.
        /// </summary>
        public static void DontDestroyOnLoad(Object obj)
        {
            ((GameObject)obj)._kept = true;
        }

        public static Object FindObjectOfType(System.Type type)
        {
            foreach (Component component in Engine.Components)
            {
                if (type.IsInstanceOfType(component) && component.gameObject.activeInHierarchy)
                {
                    return component;
                }
            }
            return null;
        }

        internal Object Copy()
        {
            // Copies every field, non-serialized ones too, sharing lists and arrays with the
            // original; Unity copies only serialized fields, into new lists and arrays.
            var copy = (Object)MemberwiseClone();
            copy._id = ++_lastId;
            return copy;
        }

        private static bool IsNull(Object obj)
        {
            return ReferenceEquals(obj, null) || obj._destroyed;
        }

        private void Remap(Dictionary<Object, Object> map)
        {
            foreach (FieldInfo field in ReferenceFields(GetType()))
            {
                var value = field.GetValue(this) as Object;
                if (!ReferenceEquals(value, null) && map.TryGetValue(value, out Object mapped))
                {
                    field.SetValue(this, mapped);
                }
            }
        }

        private static List<FieldInfo> ReferenceFields(System.Type type)
        {
            if (!_referenceFields.TryGetValue(type, out List<FieldInfo> fields))
            {
                fields = new List<FieldInfo>();
                for (System.Type t = type; t != typeof(Object); t = t.BaseType)
                {
                    foreach (FieldInfo field in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (typeof(Object).IsAssignableFrom(field.FieldType))
                        {
                            fields.Add(field);
                        }
                    }
                }
                _referenceFields[type] = fields;
            }
            return fields;
        }
    }
}
