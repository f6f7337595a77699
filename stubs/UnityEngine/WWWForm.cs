// Stand-in for UnityEngine.WWWForm (not the engine): only its headers are used.
using System.Collections.Generic;

namespace UnityEngine
{
    public class WWWForm
    {
        public Dictionary<string, string> headers
        {
            get { return new Dictionary<string, string>(); }
        }
    }
}
