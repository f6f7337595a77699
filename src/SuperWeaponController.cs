/*
 * HUD button for the player's super weapon, driven by the tech tree's SuperWeaponUpdateEvent for
 * the player's alliance. Each weapon state sets the sprite, the enabled and locked flags, and the
 * status label, while clicks go to the alliance's SuperWeaponManager. The button subscribes in
 * InitAndStart and unsubscribes in Reset and OnDestroy. SuperWeaponManagerView sets StopOverride
 * so that CanResearch updates stop overwriting the button while the view updates it directly.
 */
using System;
using AI;
using UnityEngine;

public class SuperWeaponController : HUDButton
{

    /// <summary>
    /// Set through the StopOverride property, and cleared only by Reset.
    /// </summary>
    private bool _stopOverride = false;

    #region superbutton stuff

    public override void InitAndStart()
    {
        base.InitAndStart();
        // The button starts with the Idle look, locked, until the first update event arrives.
        UpdateSuperButtonState(SuperWeaponTypes.NONE, TechTreeSuperWeapon.WeaponStates.Idle);

        Shell.Instance.Game.GetPlayerAlliance().GetTechTree().SuperWeaponUpdateEvent += OnSuperWeaponUpdate;
    }

    public void OnDestroy()
    {
        try
        {
            // If the Shell, game or alliance chain is already gone during destruction, the
            // exception is swallowed so teardown can continue.
            Shell.Instance.Game.GetPlayerAlliance().GetTechTree().SuperWeaponUpdateEvent -= OnSuperWeaponUpdate;
        }
        catch (Exception) { }
    }

    #endregion

    public override void Reset()
    {
        // The handler is removed, the button returns to the Idle look and the override is cleared,
        // so the next InitAndStart subscribes again from a clean state.
        Shell.Instance.Game.GetPlayerAlliance().GetTechTree().SuperWeaponUpdateEvent -= OnSuperWeaponUpdate;
        base.Reset();
        UpdateSuperButtonState(SuperWeaponTypes.NONE, TechTreeSuperWeapon.WeaponStates.Idle);
        _stopOverride = false;
    }

    protected override void OnClick()
    {
        // This does not call base.OnClick, so whatever the base class does on a click is skipped
        // for this button.
        Shell.Instance.Game.GetPlayerAlliance().SuperWeaponManager.OnSuperWeaponControllerClicked();
    }

    private void OnSuperWeaponUpdate(object sender, SuperWeaponUpdateArgs e)
    {
        UpdateSuperButtonState(e.WeaponType, e.WeaponState);
    }

    public void SetButtonStatusLabel(string text) {
        statusText.text = text;
        statusText.CheckOverset();
        statusText.Commit();
    }

    #region implemented abstract members of HUDButton

    /// <summary>
    /// Button state comes only from UpdateSuperButtonState, so base-class requests to refresh it do
    /// nothing here.
    /// </summary>
    protected override void UpdateButtonState()
    {
        // nop
    }

    private void UpdateSuperButtonState(SuperWeaponTypes weaponType, TechTreeSuperWeapon.WeaponStates weaponState)
    {
        switch (weaponState)
        {
            case TechTreeSuperWeapon.WeaponStates.Idle:
                // Idle and any unlisted state produce the same look: the idle sprite, disabled,
                // locked, with the "locked" label.
                button.spriteId = button.GetSpriteIdByName("Superweapon_Idle");
                DisableButton();
                LockButton();
                SetButtonStatusLabel(Localization.LocalizationManager.getLocalizedString("14_locked", "---"));
                break;
            case TechTreeSuperWeapon.WeaponStates.CanResearch:
                // While the override is set, a CanResearch update leaves the sprite and label
                // untouched. Every other state still applies.
                if (!_stopOverride)
                {
                    button.spriteId = button.GetSpriteIdByName("Superweapon_Idle");
                    DisableButton();
                    LockButton();
                    SetButtonStatusLabel(Localization.LocalizationManager.getLocalizedString("14_SW_unresearched", "---"));
                }
                break;
            case TechTreeSuperWeapon.WeaponStates.CanBuild:
                // The sprite name is the weapon type's enum name, an underscore, then the state
                // name: CanBuild here and CanUse below. The sprite collection must contain a
                // sprite for each type and state pair.
                button.spriteId = button.GetSpriteIdByName(weaponType.ToString() + "_" + weaponState.ToString());
                EnableButton();
                UnlockButton();
                SetButtonStatusLabel(Localization.LocalizationManager.getLocalizedString("14_SW_ReadyBuild", "---"));
                break;
            case TechTreeSuperWeapon.WeaponStates.CanUse:
                button.spriteId = button.GetSpriteIdByName(weaponType.ToString() + "_" + weaponState.ToString());
                EnableButton();
                UnlockButton();
                SetButtonStatusLabel(Localization.LocalizationManager.getLocalizedString("14_ready", "---"));
                break;
            default:
                button.spriteId = button.GetSpriteIdByName("Superweapon_Idle");
                DisableButton();
                LockButton();
                SetButtonStatusLabel(Localization.LocalizationManager.getLocalizedString("14_locked", "---"));
                break;
        }
    }
    #endregion

    #region properties

    /// <summary>
    /// This property is write-only; only SuperWeaponManagerView sets it.
    /// </summary>
    public bool StopOverride
    {
        set { _stopOverride = value; }
    }
    #endregion
}
