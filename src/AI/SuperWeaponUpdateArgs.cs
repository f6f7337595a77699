/*
 * Tells SuperWeaponUpdateEvent handlers which super weapon changed and its state now.
 */
using System;

namespace AI
{
    public class SuperWeaponUpdateArgs : EventArgs
    {
        public SuperWeaponTypes WeaponType { get; set; }
        public TechTreeSuperWeapon.WeaponStates WeaponState { get; set; }
    }
}
