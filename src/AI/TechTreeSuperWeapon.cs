/*
 * Tracks one superweapon's progress through Idle, CanResearch, CanBuild and CanUse. The state
 * steps forward one at a time and steps back only from CanUse to CanBuild. The owning tech tree is
 * notified on each change. CheckTree moves the weapon out of Idle once every branch it requires
 * reaches level 5.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace AI
{
    public class TechTreeSuperWeapon
	{
		public enum WeaponStates
		{
			Idle,
			CanResearch,
			CanBuild,
			CanUse
		}


		private SuperWeaponTypes _weaponType;
		private WeaponStates _weaponState;

		private TechTree techTree;

        // Defines what techbranch/level requirements a player must have to get this superweapon. Int is the index of the superweapon in the techtree and each techbranch is equal or higher than techbranchlevel
        private Dictionary<int, TechTree.Branches[]> requirements = new Dictionary<int, TechTree.Branches[]>
        {
            { 0, new TechTree.Branches[] { TechTree.Branches.RECON, TechTree.Branches.EFFICIENCY } },
            { 1, new TechTree.Branches[] { TechTree.Branches.MISSILE, TechTree.Branches.NATION } }
        };


		public TechTreeSuperWeapon(SuperWeaponTypes weaponType, TechTree techTree)
		{
			// NONE is rejected because it marks the absence of a weapon elsewhere; Reset puts it
			// back after construction.
			if (weaponType == SuperWeaponTypes.NONE)
			{
				throw new ArgumentException("Can not create TechTreeSuperWeapon with WeaponTypes.NONE as weaponType");
			}

			_weaponType = weaponType;
			_weaponState = WeaponStates.Idle;
			this.techTree = techTree;
		}

		public void UpgradeWeaponState()
		{
			if (_weaponState < WeaponStates.CanUse)
			{
				// The step relies on the declaration order of WeaponStates; the guard above stops
				// it past CanUse.
				_weaponState = _weaponState + 1;
				techTree.TriggerSuperWeaponStateChange(this);
			}
		}

		public void DowngradeWeaponState()
		{
			if (_weaponState == WeaponStates.CanUse)
			{
				_weaponState = WeaponStates.CanBuild;
				techTree.TriggerSuperWeaponStateChange(this);
			}
		}

		public void CheckTree()
		{
			if (_weaponState == WeaponStates.Idle)
			{
				// The key is this type's position in the enumeration of techTree.SuperWeapons.
				// Only positions 0 and 1 have requirements, so a third entry would make the lookup
				// below throw KeyNotFoundException.
				int key = -1;
				int count = 0;
				foreach (KeyValuePair<SuperWeaponTypes, TechTreeSuperWeapon> kvp in techTree.SuperWeapons)
				{
					if (kvp.Key == _weaponType)
					{
						key = count;
					}
					count += 1;
				}

				if (key > -1)
				{
					bool isThisWeaponTypeUnlockable = true;
					foreach (TechTree.Branches reqBranch in requirements[key])
					{
						// A level below 5 on any required branch keeps the weapon Idle.
						if (techTree.GetLevel(reqBranch) < 5)
						{
							isThisWeaponTypeUnlockable = false;
							break;
						}
					}

					if (isThisWeaponTypeUnlockable)
					{
						UpgradeWeaponState();
					}

				}
				else
				{
					throw new Exception("Something went wrong in assigning the requirements for the chosen superweapon(s)");
				}
			}
		}

		public SuperWeaponTypes WeaponType { get { return _weaponType; } }
		public WeaponStates WeaponState { get { return _weaponState; } }

		public void Reset()
		{
			_weaponType = SuperWeaponTypes.NONE;
			_weaponState = WeaponStates.Idle;
			techTree = null;
		}

    }
}
