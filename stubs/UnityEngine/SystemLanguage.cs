// Stand-in for UnityEngine.SystemLanguage (not the engine): the languages the game tells apart.
namespace UnityEngine
{
    public enum SystemLanguage
    {
        English,
        Russian
    }
}
