// Stand-in for the engine's Time (UnityEngine): advances only through Player.RunFrame, so runs are
// repeatable.
namespace UnityEngine
{
    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        public static float unscaledDeltaTime => deltaTime;
        public static float realtimeSinceStartup => time;
        public static int frameCount { get; internal set; }
    }
}
