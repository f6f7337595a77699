// Stand-in for UnityEngine.Time (not the engine): deltaTime is set by Host each frame.
namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime;
        public static float timeScale = 1f;
    }
}
