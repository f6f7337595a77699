/*
 * Base class for players. It holds the alliance the player plays, owns a Subcommandante created in
 * the constructor, and forwards alliance setup, attack warnings and command-mode queries to it.
 * Most hooks (SetUpGameModelHandlers, TearDown, Act, ReportFirstStrikeFrom) are empty here, for
 * subclasses to fill. InitWithAlliance may run only once per Reset.
 */
using AI;
using Models;

namespace FirstStrike.Player
{
    public abstract class NPlayer : IPlayer
    {
        #region fields
        protected AllianceModel _alliance;
        protected Subcommandante ai;
        /// <summary>
        /// This stays false unless a subclass sets it or GlobalUnlockWeaponDisplay is called.
        /// Nothing shown here sets it back to false.
        /// </summary>
        protected bool _isWeaponDisplayUnlocked;
        #endregion

        #region properties
        public AllianceModel Alliance { get { return _alliance; } }
        /// <summary>
        /// This reads straight from the AI, so the value follows whatever state the Subcommandante
        /// holds.
        /// </summary>
        public DecisionMapEntry DME { get { return ai.DME; } }        
        public abstract bool IsHuman { get; }

        public bool IsWeaponDisplayUnlocked { get { return _isWeaponDisplayUnlocked; } }
        #endregion

        #region ctor
        public NPlayer()
        {
            ai = new Subcommandante();
        }
        #endregion

        #region internal functions
        public virtual void InitWithAlliance(AllianceModel alliance)
        {
            // An alliance can be assigned only once. A second call throws until Reset sets the
            // field back to null.
            if (_alliance != null) throw new System.Exception("You are trying to asssign alliance " + alliance.Name + " to NPlayer, but it has already an assigned alliance");
            _alliance = alliance;

            ai.InitWithAlliance(_alliance);
        }

        public virtual void SetUpGameModelHandlers()
        {
        }

        public virtual void TearDown()
        {
        }

        public virtual void Reset()
        {
            // Only the alliance field is cleared and ai is left as it is, so InitWithAlliance can
            // be called again afterwards.
            _alliance = null;
        }

        public virtual void Act()
        {
        }

        public virtual void ReportFirstStrikeFrom(AllianceModel alliance)
        {
        }

        public virtual void ReportAttackWarning(NationModel targetNation, Weapon weapon)
        {
            ai.ReportAttackWarning(targetNation, weapon);
        }

        public Subcommandante.CommandMode GetCommandMode()
        {
            return ai.GetCommandMode();
        }

        public void GlobalUnlockWeaponDisplay()
        {
            _isWeaponDisplayUnlocked = true;
        }
        #endregion
    }
}
