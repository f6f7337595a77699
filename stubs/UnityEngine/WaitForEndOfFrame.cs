// Stand-in for UnityEngine.WaitForEndOfFrame (not the engine): a coroutine resumes next frame.
namespace UnityEngine
{
    public class WaitForEndOfFrame
    {
    }
}
