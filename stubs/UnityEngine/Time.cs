// Stand-in for the engine's Time: a simulated clock advanced by Engine.Frame, never real time.
namespace UnityEngine
{
    public static class Time
    {
        internal static double now, unscaledNow;

        public static float deltaTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        public static float timeScale { get; set; } = 1f;
        public static int frameCount { get; private set; }

        internal static void Advance(float dt)
        {
            frameCount++;
            unscaledDeltaTime = dt;
            // Unlike the engine, this deltaTime has no Time.maximumDeltaTime cap.
            deltaTime = dt * timeScale;
            unscaledNow += dt;
            now += deltaTime;
        }

        internal static void Reset()
        {
            now = unscaledNow = 0;
            deltaTime = unscaledDeltaTime = 0f;
            timeScale = 1f;
            frameCount = 0;
        }
    }
}
