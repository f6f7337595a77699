// Stand-in for UnityEngine.Screen (not the engine): a fixed screen size.
namespace UnityEngine
{
    public static class Screen
    {
        public static int width = 1024;
        public static int height = 768;
    }
}
