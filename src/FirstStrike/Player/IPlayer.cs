using Models;

namespace FirstStrike.Player
{
    /// <summary>
    /// What the game tells a player about its alliance.
    /// </summary>
    public interface IPlayer
    {
        void ReportAttackWarning(NationModel targetNation, Weapon weapon);
        void ReportFirstStrikeFrom(AllianceModel alliance);
    }
}
