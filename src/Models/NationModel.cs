using System.Collections.Generic;
using AI;
using UnityEngine;

namespace Models
{
    /// <summary>
    /// A nation on the map: its weapons, its launch site and whether it is still in action.
    /// </summary>
    public class NationModel
    {
        private List<Weapon.WeaponType> weapons;

        public string Name { get; private set; }
        public Vector3 Position { get; private set; }
        public AllianceModel Alliance { get; private set; }
        public NationState.States CurrentState { get; private set; }
        public RocketBase RocketBase { get; set; }

        public NationModel(string name, Vector3 position, AllianceModel alliance, List<Weapon.WeaponType> weapons)
        {
            Name = name;
            Position = position;
            Alliance = alliance;
            this.weapons = weapons;
            CurrentState = NationState.States.active;
        }

        public bool HasWeaponOfType(Weapon.WeaponType type)
        {
            return weapons.Contains(type);
        }

        /// <summary>
        /// Fires the type the distance needs: over 52 units an ICBM; over 35 an IRBM, else an ICBM;
        /// nearer a cruise missile, else an IRBM, else an ICBM. Advanced once MISSILE is researched.
        /// </summary>
        public void RequestRocketLaunch(General general, Vector3 target, NationModel targetNation)
        {
            float distance = (target - Position).sqrMagnitude;
            Weapon.WeaponType type = Weapon.WeaponType.ICBM;
            if (distance <= 2704f && HasWeaponOfType(Weapon.WeaponType.IRBM))
                type = Weapon.WeaponType.IRBM;
            if (distance <= 1225f && HasWeaponOfType(Weapon.WeaponType.Cruise))
                type = Weapon.WeaponType.Cruise;
            RocketBase.FireRocket(target, IsAdvanced, type, this, targetNation);
        }

        public void RequestInterceptorLaunch(General general, Weapon weapon)
        {
            weapon.FlagForInterception();
            RocketBase.FireInterceptRocket(weapon.gameObject, IsAdvanced);
        }

        public void PutOutOfAction()
        {
            CurrentState = NationState.States.destroyed;
        }

        private bool IsAdvanced
        {
            get { return Alliance.GetTechTree().GetLevel(TechTree.Branches.MISSILE) >= 1; }
        }
    }
}
