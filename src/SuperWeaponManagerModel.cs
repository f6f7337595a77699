/*
 * Holds the single superweapon type assigned to an alliance and moves it through research, build
 * and use by calling into the tech tree. For human alliances it mirrors the progress on a HUD
 * view. One-shot types advance on ConfirmSuperWeaponUse. Reusable types (stealth bomber,
 * infiltrators, satellite) are re-announced when they come home and advance only when destroyed.
 * SetView must run before Init or Reset, since Reset calls into the view.
 */
using System;
using AI;
using UnityEngine;

public class SuperWeaponManagerModel : Models.ISubject
{
    private ISuperWeaponManagerView view;

    private SuperWeaponTypes _assignedType;

    // Vars
    private TechTree techTree;
    private bool isHuman;

    public SuperWeaponManagerModel()
    {

    }

    public void SetView(Models.IObserver view)
    {
        this.view = (ISuperWeaponManagerView)view;
    }

    public void Init(TechTree techTree)
    {
        // Reset nulls techTree, so the tree must be assigned after it.
        Reset();
        this.techTree = techTree;
    }

    public void Reset()
    {
        view.StartCoroutineKiller();
        _assignedType = SuperWeaponTypes.NONE;
        view.LockHudButton();
        view.DisableHudButton();
        this.techTree = null;
        isHuman = false;
    }

    public void BuildSuperWeapon()
    {
        OnSuperWeaponControllerClicked();
    }

    public void ResearchSuperWeapon(SuperWeaponTypes weaponType)
    {
        // A type can be assigned only once; a second call throws until Reset clears it.
        if (_assignedType == SuperWeaponTypes.NONE)
        {
            _assignedType = weaponType;
            view.StartProgressDelay();
            // HUD work depends on the alliance's IsHuman, not on this model's isHuman field.
            if (techTree.GetAlliance().IsHuman)
            {
                view.UnlockHudButton();
                view.ShowHudProgressbar(GetProgressTime());
                view.SetHudButtonStatusLabel(Localization.LocalizationManager.getLocalizedString("14_researching", "---"));
                view.PreventControllerFromOverride();
                FirstStrike.Player.PlayerSelection.Instance.ResearchedSuperWeapon = weaponType;
            }
        }
        else
        {
            throw new Exception("Trying to reassing a SuperWeapon");
        }
    }

    public void OnSuperWeaponControllerClicked()
    {
        // CanBuild starts the build progress and CanUse lets a human pick a target; any other
        // state does nothing.
        if (techTree.GetSuperWeaponState(_assignedType) == TechTreeSuperWeapon.WeaponStates.CanBuild)
        {
            view.StartProgressDelay();
            if (techTree.GetAlliance().IsHuman)
            {
                view.ShowHudProgressbar(GetProgressTime());
                view.SetHudButtonStatusLabel(Localization.LocalizationManager.getLocalizedString("14_building", "---"));
            }
        }
        else if (techTree.GetSuperWeaponState(_assignedType) == TechTreeSuperWeapon.WeaponStates.CanUse)
        {
            if (techTree.GetAlliance().IsHuman)
            {
                GameObject.Find("Player1Control").GetComponent<PlayerView>().SelectSuperWeapon();
                view.DisableHudButton();
            }
        }
    }

    public void ConfirmSuperWeaponUse()
    {
        // Reusable types skip this; ConfirmReuseableDestroyed advances them instead.
        if (_assignedType != SuperWeaponTypes.STEALTHBOMBER &&
            _assignedType != SuperWeaponTypes.INFILTRATORS &&
            _assignedType != SuperWeaponTypes.SATELLITE)
        {
            OnProgressDone();
        }
    }

    public void AbortSuperWeaponUse()
    {
        if (techTree.GetAlliance().IsHuman)
        {
            view.EnableHudButton();
        }
    }


    public void ConfirmReuseableHomecoming()
    {
        if (_assignedType == SuperWeaponTypes.STEALTHBOMBER ||
            _assignedType == SuperWeaponTypes.INFILTRATORS ||
            _assignedType == SuperWeaponTypes.SATELLITE)
        {
            // The change is fired again without changing the state, so listeners hear about the
            // weapon again.
            techTree.TriggerSuperWeaponStateChange(techTree.SuperWeapons[_assignedType]);
            if (techTree.GetAlliance().IsHuman)
            {
                view.EnableHudButton();
            }
        }
    }

    public void ConfirmReuseableDestroyed()
    {
        if (_assignedType == SuperWeaponTypes.STEALTHBOMBER ||
            _assignedType == SuperWeaponTypes.INFILTRATORS ||
            _assignedType == SuperWeaponTypes.SATELLITE)
        {
            OnProgressDone();
        }
    }


    public void OnProgressDone()
    {
        // Each state passes to the matching tech tree handler; Idle throws, because progress
        // should never finish before research has started.
        switch (techTree.GetSuperWeaponState(_assignedType))
        {
            case TechTreeSuperWeapon.WeaponStates.Idle:
                throw new Exception("SuperWeaponManager::OnProgressDone with State Idle. Should never happen");
            case TechTreeSuperWeapon.WeaponStates.CanResearch:
                techTree.OnResearchedSuperWeapon(_assignedType);
                break;
            case TechTreeSuperWeapon.WeaponStates.CanBuild:
                techTree.OnBuiltSuperWeapon(_assignedType);
                break;
            case TechTreeSuperWeapon.WeaponStates.CanUse:
                techTree.OnUsedSuperWeapon(_assignedType);
                break;
            default:
                break;
        }
        if (techTree.GetAlliance().IsHuman)
        {
            view.EnableHudButton();
        }
    }

    public float GetProgressTime()
    {
        // Durations come from per-type tables; any other state, such as CanUse, falls back to 30
        // seconds.
        if (techTree.GetSuperWeaponState(_assignedType) == TechTreeSuperWeapon.WeaponStates.CanResearch)
        {
            return AISettings.TIME_TO_RESEARCH_SUPERWEAPON[_assignedType];
        }
        if (techTree.GetSuperWeaponState(_assignedType) == TechTreeSuperWeapon.WeaponStates.CanBuild)
        {
            return AISettings.TIME_TO_BUILD_SUPERWEAPON[_assignedType];
        }
        Debug.LogWarning("Warning! SuperWeaponManager::GetProgressTime falling back to default [30 sec]");
        return 30f;
    }

    // Getter/Setter
    public SuperWeaponTypes AssignedType { get { return _assignedType; } }
    public void SetAsHuman() { isHuman = true; }
    public bool IsHuman { get { return isHuman; } }
}
