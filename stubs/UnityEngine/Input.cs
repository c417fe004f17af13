// Stand-in for the Unity engine: the keys held down, pressed by the host.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Input
    {
        private static readonly HashSet<KeyCode> _held = new HashSet<KeyCode>();

        public static bool GetKey(KeyCode key)
        {
            return _held.Contains(key);
        }

        /// <summary>
        /// The host's own addition: presses or releases a key.
        /// </summary>
        public static void SetKey(KeyCode key, bool down)
        {
            if (down)
            {
                _held.Add(key);
            }
            else
            {
                _held.Remove(key);
            }
        }
    }
}
