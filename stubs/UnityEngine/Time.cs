// Stands in for the Unity engine: the simulated clock, 1/60 s a frame and 0.02 s a fixed step.
namespace UnityEngine
{
    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get { return 1f / 60f; } }
        public static float fixedDeltaTime { get { return 0.02f; } }
    }
}
