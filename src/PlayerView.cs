using FirstStrike.Player;
using Models;
using UnityEngine;

/// <summary>
/// The player's commands on the map: a first strike on an enemy nation, or the selected super
/// weapon on any nation.
/// </summary>
public class PlayerView : MonoBehaviour
{
    public enum Command { FirstStrike, SuperWeapon };

    private bool superWeaponSelected = false;

    /// <summary>
    /// The next nation the player targets gets the super weapon.
    /// </summary>
    public void SelectSuperWeapon()
    {
        superWeaponSelected = true;
    }

    /// <summary>
    /// The player targets a nation (a click on it).
    /// </summary>
    public void TargetNation(NationModel nation)
    {
        HumanPlayer player = GetComponent<Controllers.HumanPlayerController>().GetHumanPlayer();
        SuperWeaponManagerModel manager = player.Alliance.SuperWeaponManager;
        if (superWeaponSelected)
        {
            superWeaponSelected = false;
            if (nation.Alliance == player.Alliance && manager.AssignedType != AI.SuperWeaponTypes.IRONDOME)
            {
                manager.AbortSuperWeaponUse();
                return;
            }
            player.RequestSuperWeapon(nation.Position, nation);
            manager.ConfirmSuperWeaponUse();
            player.ReportPlayerAction(Command.SuperWeapon);
        }
        else if (nation.Alliance != player.Alliance)
        {
            player.RequestFirstStrike(nation.Position, nation);
            player.ReportPlayerAction(Command.FirstStrike);
        }
    }
}
