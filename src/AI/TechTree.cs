/*
 * Holds an alliance's research level for each branch, all starting at 0, and its two super weapons
 * keyed by type. Upgrade raises a level, fires the tree events, then has each super weapon check
 * the tree again. The research, build and use callbacks move a weapon's state up or down. Weapons
 * report their own state changes through TriggerSuperWeaponStateChange, which raises
 * SuperWeaponUpdateEvent.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CydaNix;
using Models;

namespace AI
{
    /// <summary>
    /// An alliance's research levels by branch and its two super weapons.
    /// </summary>
    public class TechTree
    {
        public enum Branches { RECON, EFFICIENCY, MISSILE, NATION };

        public event EventHandler<TechTreeUpdateArgs> TechTreeUpdateEvent;
        public event EventHandler<SuperWeaponUpdateArgs> SuperWeaponUpdateEvent;

        private AllianceModel alliance;
        private Dictionary<Branches, int> levels;

        public Dictionary<SuperWeaponTypes, TechTreeSuperWeapon> SuperWeapons { get; private set; }

        public TechTree(AllianceModel alliance, SuperWeaponTypes first, SuperWeaponTypes second)
        {
            this.alliance = alliance;
            // Every branch gets an entry here, so GetLevel never misses a key.
            levels = EnumUtil.GetValues<Branches>().ToDictionary(b => b, b => 0);
            SuperWeapons = new Dictionary<SuperWeaponTypes, TechTreeSuperWeapon>();
            // Passing the same type twice makes the second Add throw an ArgumentException.
            SuperWeapons.Add(first, new TechTreeSuperWeapon(first, this));
            SuperWeapons.Add(second, new TechTreeSuperWeapon(second, this));
        }

        public AllianceModel GetAlliance()
        {
            return alliance;
        }

        public int GetLevel(Branches branch)
        {
            return levels[branch];
        }

        /// <summary>
        /// One level up, as the research screen does; RECON at 2 makes the highlight available.
        /// </summary>
        public void Upgrade(Branches branch)
        {
            levels[branch]++;
            RaiseTechTreeUpdate(TechTreeUpdateArgs.UpdateTypes.LevelUp);
            // Levels only go up here, so the highlight event fires once, when RECON goes from 1 to
            // 2.
            if (branch == Branches.RECON && levels[branch] == 2)
                RaiseTechTreeUpdate(TechTreeUpdateArgs.UpdateTypes.HUDHighlightAvailable);
            // The weapons check the tree only after the level-up events have been raised.
            foreach (TechTreeSuperWeapon tsw in SuperWeapons.Values.ToList())
                tsw.CheckTree();
        }

        public void TriggerSuperWeaponStateChange(TechTreeSuperWeapon tsw)
        {
            // With no subscribers nothing is raised.
            if (SuperWeaponUpdateEvent != null)
                SuperWeaponUpdateEvent(this, new SuperWeaponUpdateArgs { WeaponType = tsw.WeaponType, WeaponState = tsw.WeaponState });
        }

        public TechTreeSuperWeapon.WeaponStates GetSuperWeaponState(SuperWeaponTypes type)
        {
            // A type the tree does not hold reports Idle instead of throwing.
            return SuperWeapons.ContainsKey(type) ? SuperWeapons[type].WeaponState : TechTreeSuperWeapon.WeaponStates.Idle;
        }

        public void OnResearchedSuperWeapon(SuperWeaponTypes type)
        {
            // The indexer throws KeyNotFoundException for a type this tree does not hold; the same
            // holds for the build and use callbacks.
            SuperWeapons[type].UpgradeWeaponState();
        }

        public void OnBuiltSuperWeapon(SuperWeaponTypes type)
        {
            SuperWeapons[type].UpgradeWeaponState();
        }

        public void OnUsedSuperWeapon(SuperWeaponTypes type)
        {
            SuperWeapons[type].DowngradeWeaponState();
        }

        private void RaiseTechTreeUpdate(TechTreeUpdateArgs.UpdateTypes type)
        {
            if (TechTreeUpdateEvent != null)
                TechTreeUpdateEvent(this, new TechTreeUpdateArgs { Type = type });
        }
    }
}
