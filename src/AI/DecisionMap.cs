using System.Collections.Generic;
using System.Linq;
using Models;

namespace AI
{
    /// <summary>
    /// Remembers what the alliances drew against each other and picks whom to attack.
    /// </summary>
    public class DecisionMap
    {
        public enum DrawType { Attack, Defend, FirstStrike, CounterStrike, TSARUse, CobaltUse, StealthUse, SateliteUse, ParatrooperUse, IronDomeUse };

        private static DecisionMap _instance;
        public static DecisionMap Instance
        {
            get { return _instance ?? (_instance = new DecisionMap()); }
        }

        private readonly List<DecisionMapEntry> entries = new List<DecisionMapEntry>();
        private readonly System.Random rnd = new System.Random();

        public DecisionMapEntry GetEntry(AllianceModel alliance)
        {
            DecisionMapEntry entry = entries.FirstOrDefault(e => e.Alliance == alliance);
            if (entry == null)
            {
                entry = new DecisionMapEntry(alliance);
                entries.Add(entry);
            }
            return entry;
        }

        /// <summary>
        /// Counts against to what from drew; a draw against nobody is not counted.
        /// </summary>
        public void ReportDraw(DrawType type, AllianceModel from, AllianceModel to)
        {
            if (to == null) return;
            Dictionary<AllianceModel, int> draws = GetEntry(to).DrawsAgainst;
            draws[from] = draws.ContainsKey(from) ? draws[from] + 1 : 1;
        }

        /// <summary>
        /// An active nation of focusOn when given, else of the alliance that drew most against this
        /// one, else of a random other alliance: the one nearest to this alliance's nations.
        /// </summary>
        public NationModel GetEnemyNationToAttack(AllianceModel alliance, AllianceModel focusOn)
        {
            AllianceModel enemy = focusOn ?? GetEntry(alliance).DrawsAgainst
                .Where(d => d.Key != alliance && ActiveNations(d.Key).Any())
                .OrderByDescending(d => d.Value).Select(d => d.Key).FirstOrDefault();
            if (enemy == null)
            {
                List<AllianceModel> others = entries.Select(e => e.Alliance).Where(a => a != alliance && ActiveNations(a).Any()).ToList();
                if (others.Count == 0) return null;
                enemy = others[rnd.Next(others.Count)];
            }
            return ActiveNations(enemy).OrderBy(n => alliance.Nations.Min(own => (own.Position - n.Position).sqrMagnitude)).FirstOrDefault();
        }

        public void Reset()
        {
            entries.Clear();
        }

        private static IEnumerable<NationModel> ActiveNations(AllianceModel alliance)
        {
            return alliance.Nations.Where(n => n.CurrentState == NationState.States.active);
        }
    }
}
