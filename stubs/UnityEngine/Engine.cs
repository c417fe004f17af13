// Stand-in for the Unity engine: the host's own addition, which runs frames and empties the scene.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<GameObject> Objects = new List<GameObject>();
        internal static readonly List<Component> Components = new List<Component>();
        private static readonly List<(MonoBehaviour owner, IEnumerator routine, bool endOfFrame)> _routines = new List<(MonoBehaviour, IEnumerator, bool)>();
        private static readonly List<(GameObject target, float time)> _destroys = new List<(GameObject, float)>();

        /// <summary>
        /// Builds the named scene when Application.LoadLevel asks for it.
        /// </summary>
        public static Action<string> SceneBuilder;

        /// <summary>
        /// Runs one frame of dt seconds: pending Start, rigidbody motion, Update, coroutines, LateUpdate, end of frame,
        /// due destroys.
        /// </summary>
        public static void Frame(float dt)
        {
            Time.unscaledDeltaTime = dt;
            Time.deltaTime = dt * Time.timeScale;
            Time.time += Time.deltaTime;
            Component[] components = Components.ToArray();
            foreach (Component component in components)
            {
                if (component is MonoBehaviour behaviour && behaviour.IsLive && !behaviour._started)
                {
                    behaviour._started = true;
                    behaviour.Send("Start");
                }
            }
            foreach (Component component in components)
            {
                if (component is Rigidbody2D body && !body._destroyed && body.gameObject.activeInHierarchy)
                {
                    // Moves by velocity times the frame's scaled deltaTime during the frame
                    // itself; Unity moves bodies in fixed physics steps.
                    body.transform.position += (Vector3)body.velocity * Time.deltaTime;
                }
            }
            SendToStarted(components, "Update");
            RunRoutines(false);
            SendToStarted(components, "LateUpdate");
            RunRoutines(true);
            foreach (var destroy in _destroys.ToArray())
            {
                if (destroy.time <= Time.time)
                {
                    _destroys.Remove(destroy);
                    DestroyNow(destroy.target);
                }
            }
        }

        /// <summary>
        /// Empties the whole scene with no messages, and resets time, keys, quitting and the leaderboard.
        /// </summary>
        public static void Clear()
        {
            foreach (Component component in Components)
            {
                component._destroyed = true;
            }
            foreach (GameObject gameObject in Objects)
            {
                gameObject._destroyed = true;
            }
            Components.Clear();
            Objects.Clear();
            _routines.Clear();
            _destroys.Clear();
            Time.timeScale = 1f;
            Time.time = 0;
            Input.SetKey(KeyCode.Escape, false);
            Application.isQuitRequested = false;
            Social.Boards.Clear();
        }

        internal static void Step(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine.MoveNext())
            {
                // Every yielded value but WaitForEndOfFrame resumes after the next frame's Update,
                // so a yielded wait of seconds does not wait as it would in Unity.
                _routines.Add((owner, routine, routine.Current is WaitForEndOfFrame));
            }
        }

        internal static void QueueDestroy(GameObject target, float delay)
        {
            _destroys.Add((target, Time.time + delay));
        }

        /// <summary>
        /// Destroys every object not kept by DontDestroyOnLoad, builds the scene, then tells the kept ones.
        /// </summary>
        internal static void LoadLevel(string name)
        {
            foreach (GameObject gameObject in Objects.ToArray())
            {
                if (!gameObject._kept && gameObject.transform.parent == null)
                {
                    DestroyNow(gameObject);
                }
            }
            SceneBuilder?.Invoke(name);
            foreach (GameObject gameObject in Objects.ToArray())
            {
                if (gameObject._kept)
                {
                    // Only kept objects hear OnLevelWasLoaded, and always with 0; Unity sends it
                    // to every active script, new ones too, with the loaded level's index.
                    gameObject.SendMessage("OnLevelWasLoaded", 0, SendMessageOptions.DontRequireReceiver);
                }
            }
        }

        private static void SendToStarted(Component[] components, string message)
        {
            foreach (Component component in components)
            {
                if (component is MonoBehaviour behaviour && behaviour.IsLive && behaviour._started)
                {
                    behaviour.Send(message);
                }
            }
        }

        private static void RunRoutines(bool endOfFrame)
        {
            foreach (var entry in _routines.ToArray())
            {
                if (entry.endOfFrame == endOfFrame)
                {
                    _routines.Remove(entry);
                    if (entry.owner && entry.owner.gameObject.activeInHierarchy)
                    {
                        Step(entry.owner, entry.routine);
                    }
                }
            }
        }

        private static void DestroyNow(GameObject target)
        {
            if (target._destroyed)
            {
                return;
            }
            target.transform._parent?._children.Remove(target.transform);
            DestroyTree(target);
        }

        private static void DestroyTree(GameObject target)
        {
            foreach (Transform child in target.transform._children.ToArray())
            {
                DestroyTree(child.gameObject);
            }
            foreach (Component component in target._components)
            {
                if (component is MonoBehaviour behaviour)
                {
                    if (behaviour._enabledSent)
                    {
                        behaviour._enabledSent = false;
                        behaviour.Send("OnDisable");
                    }
                    if (behaviour._awoken)
                    {
                        behaviour.Send("OnDestroy");
                    }
                }
                component._destroyed = true;
                Components.Remove(component);
            }
            target._destroyed = true;
            Objects.Remove(target);
        }
    }
}
