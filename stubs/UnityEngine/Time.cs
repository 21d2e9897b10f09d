// Stand-in for UnityEngine's Time (headless): simulated time that Host.Step advances, so runs repeat.
namespace UnityEngine
{
    public static class Time
    {
        internal static double s_Time;
        internal static double s_UnscaledTime;

        /// <summary>
        /// Seconds of this frame, scaled by timeScale.
        /// </summary>
        public static float deltaTime { get; private set; }

        public static float unscaledDeltaTime { get; private set; }

        /// <summary>
        /// Scaled seconds since Reset, at the start of this frame.
        /// </summary>
        public static float time
        {
            get { return (float)s_Time; }
        }

        /// <summary>
        /// Simulated, like the rest: the unscaled seconds since Reset.
        /// </summary>
        public static float realtimeSinceStartup
        {
            get { return (float)s_UnscaledTime; }
        }

        public static int frameCount { get; private set; }

        public static float timeScale { get; set; } = 1f;

        internal static void BeginFrame(float unscaled)
        {
            unscaledDeltaTime = unscaled;
            deltaTime = unscaled * timeScale;
            s_Time += deltaTime;
            s_UnscaledTime += unscaled;
            frameCount++;
        }

        internal static void Reset()
        {
            s_Time = 0;
            s_UnscaledTime = 0;
            deltaTime = 0f;
            unscaledDeltaTime = 0f;
            frameCount = 0;
            timeScale = 1f;
        }
    }
}
