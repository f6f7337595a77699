/*
 * Passes a computer player's turns and first-strike reports on to its ai, and clears the ai after
 * the player's own teardown.
 */
using Models;

namespace FirstStrike.Player
{
    /// <summary>
    /// A computer player: its AI acts on each turn.
    /// </summary>
    public class CPUPlayer : NPlayer
    {
        public override bool IsHuman
        {
            get { return false; }
        }

        /// <summary>
        /// The ai decides each turn entirely; this player adds nothing of its own.
        /// </summary>
        public override void Act()
        {
            ai.Act();
        }

        public override void ReportFirstStrikeFrom(AllianceModel alliance)
        {
            ai.ReportFirstStrikeFrom(alliance);
        }

        public override void TearDown()
        {
            base.TearDown();
            ai.TearDown();
        }
    }
}
