// Stand-in for UnityEngine.Resources (not the engine).
using System;
using System.Linq;

namespace UnityEngine
{
    public static class Resources
    {
        /// <summary>
        /// Every component of that type, on assets too, in an array of that type.
        /// </summary>
        public static Object[] FindObjectsOfTypeAll(Type type)
        {
            Component[] found = Host._objects.SelectMany(o => o._components).Where(type.IsInstanceOfType).ToArray();
            Array result = Array.CreateInstance(type, found.Length);
            Array.Copy(found, result, found.Length);
            return (Object[])result;
        }
    }
}
