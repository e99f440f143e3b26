// Stand-in for the Unity engine: the game clock, advanced only by EngineRuntime.Step.
namespace UnityEngine
{
    public static class Time
    {
        public static float timeScale = 1f;
        public static float deltaTime { get; internal set; }
        public static float smoothDeltaTime { get { return deltaTime; } }
        public static float time { get; internal set; }
        /// <summary>
        /// Unity reads the real clock; here it grows only by each unscaled step passed to Advance.
        /// </summary>
        public static float realtimeSinceStartup { get; internal set; }
        public static int frameCount { get; internal set; }

        internal static void Advance(float dt)
        {
            frameCount++;
            deltaTime = dt * timeScale;
            time += deltaTime;
            realtimeSinceStartup += dt;
        }

        internal static void Reset()
        {
            timeScale = 1f;
            deltaTime = time = realtimeSinceStartup = 0f;
            frameCount = 0;
        }
    }
}
