// Stand-in for UnityEngine.Application (not the engine): the level to load is recorded for the
// host; the system language comes from LANG.
using System;

namespace UnityEngine
{
    public static class Application
    {
        public static string loadedLevelName;

        public static void LoadLevel(string name)
        {
            loadedLevelName = name;
        }

        public static SystemLanguage systemLanguage
        {
            get { return (Environment.GetEnvironmentVariable("LANG") ?? "").StartsWith("ru") ? SystemLanguage.Russian : SystemLanguage.English; }
        }
    }
}
