// Stand-in for UnityEngine.MonoBehaviour (not the engine): a scripted component; its messages
// (Awake, Start, Update, OnGUI, ...) are called by Host.
using System.Collections;

namespace UnityEngine
{
    public class MonoBehaviour : Component
    {
        internal bool _started;

        /// <summary>
        /// Runs the routine at once to its first yield; Host resumes it as the yielded value says.
        /// </summary>
        public void StartCoroutine(IEnumerator routine)
        {
            Host.StartCoroutine(this, routine);
        }
    }
}
