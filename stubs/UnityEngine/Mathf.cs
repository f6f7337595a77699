// Stand-in for UnityEngine.Mathf (not the engine).
using System;

namespace UnityEngine
{
    public static class Mathf
    {
        public static float Pow(float f, float p)
        {
            return (float)Math.Pow(f, p);
        }

        public static int RoundToInt(float f)
        {
            return (int)Math.Round(f);
        }
    }
}
