// Stand-in for the Unity engine: frame time, set by Engine.Frame.
namespace UnityEngine
{
    public static class Time
    {
        public static float timeScale { get; set; } = 1f;

        /// <summary>
        /// The frame's time times timeScale.
        /// </summary>
        public static float deltaTime { get; internal set; }

        public static float unscaledDeltaTime { get; internal set; }

        public static float time { get; internal set; }
    }
}
