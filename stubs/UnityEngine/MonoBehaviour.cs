// Stand-in for the Unity engine: a script, sent Unity's messages by name (Awake, OnEnable, Start, Update, ...).
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        private static readonly Dictionary<(System.Type, string), MethodInfo> _methods = new Dictionary<(System.Type, string), MethodInfo>();

        internal bool _awoken;
        internal bool _started;
        internal bool _enabledSent;

        internal bool IsLive
        {
            get { return _enabledSent && !_destroyed; }
        }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            // Runs the routine to its first yield even on an inactive object, where Unity refuses
            // with an error.
            Engine.Step(this, routine);
            return new Coroutine();
        }

        /// <summary>
        /// Awake once the object is active, then OnEnable or OnDisable as enabled and active change.
        /// </summary>
        internal override void Refresh()
        {
            if (_destroyed)
            {
                return;
            }
            bool active = gameObject.activeInHierarchy;
            if (active && !_awoken)
            {
                _awoken = true;
                Send("Awake");
            }
            bool live = active && enabled;
            if (live != _enabledSent)
            {
                _enabledSent = live;
                Send(live ? "OnEnable" : "OnDisable");
            }
        }

        internal override void ResetCopy()
        {
            _awoken = false;
            _started = false;
            _enabledSent = false;
        }

        internal void Send(string message, object value = null)
        {
            MethodInfo method = FindMethod(GetType(), message);
            if (method != null)
            {
                object[] args = method.GetParameters().Length == 0 ? null : new[] { value };
                // The result is dropped, so a message method written as an IEnumerator, such as a
                // coroutine Start, never runs its body, unlike in Unity.
                method.Invoke(this, BindingFlags.DoNotWrapExceptions, null, args, null);
            }
        }

        private static MethodInfo FindMethod(System.Type type, string name)
        {
            if (!_methods.TryGetValue((type, name), out MethodInfo found))
            {
                for (System.Type t = type; found == null && t != typeof(MonoBehaviour); t = t.BaseType)
                {
                    foreach (MethodInfo method in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (method.Name == name && method.GetParameters().Length <= 1)
                        {
                            found = method;
                            break;
                        }
                    }
                }
                _methods[(type, name)] = found;
            }
            return found;
        }
    }
}
