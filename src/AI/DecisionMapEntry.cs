using System.Collections.Generic;
using Models;

namespace AI
{
    /// <summary>
    /// One alliance in the decision map, with how much each other alliance drew against it.
    /// </summary>
    public class DecisionMapEntry
    {
        public AllianceModel Alliance { get; private set; }
        public Dictionary<AllianceModel, int> DrawsAgainst { get; private set; }

        public DecisionMapEntry(AllianceModel alliance)
        {
            Alliance = alliance;
            DrawsAgainst = new Dictionary<AllianceModel, int>();
        }
    }
}
