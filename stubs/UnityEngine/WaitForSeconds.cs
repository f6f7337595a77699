// Stand-in for UnityEngine.WaitForSeconds (not the engine): a coroutine resumes after this much
// game time.
namespace UnityEngine
{
    public class WaitForSeconds
    {
        internal readonly float _seconds;

        public WaitForSeconds(float seconds)
        {
            _seconds = seconds;
        }
    }
}
