// Stand-in for UnityEngine.GUISkin (not the engine): a skin asset, nothing more.
namespace UnityEngine
{
    public class GUISkin : Object
    {
    }
}
