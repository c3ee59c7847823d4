// Stand-in for Unity's Time, advanced by the engine stand-in's frames.
namespace UnityEngine
{
    public static class Time
    {
        /// <summary>
        /// Seconds of the current frame, already scaled by timeScale.
        /// </summary>
        public static float deltaTime { get; internal set; }

        public static float timeScale { get; set; } = 1f;
    }
}
