/*
 * Records what is in flight in one lazily created shared instance. A launch adds an entry with the
 * firer, the target and the aim point, and aircraft are kept in a separate list. The queries
 * filter rocket entries by the target's alliance, and Reset empties both lists.
 */
using System.Collections.Generic;
using System.Linq;
using Models;
using UnityEngine;

namespace AI
{
    /// <summary>
    /// The rockets and aircraft in flight.
    /// </summary>
    public class RocketMap
    {
        private static RocketMap _instance;
        public static RocketMap Instance
        {
            get { return _instance ?? (_instance = new RocketMap()); }
        }

        private readonly List<RocketMapEntry> rockets = new List<RocketMapEntry>();
        private readonly List<Weapon> aircraft = new List<Weapon>();

        public void ReportRocketLaunch(NRocket rocket, NationModel firing, NationModel target, Vector3 targetPoint)
        {
            rockets.Add(new RocketMapEntry(rocket, firing, target, targetPoint));
        }

        public void RemoveRocket(NRocket rocket)
        {
            // Drops every entry for that rocket, so a rocket reported twice is cleared in one
            // call.
            rockets.RemoveAll(e => e.ReturnRocket == rocket);
        }

        public void RegisterAircraft(Weapon weapon)
        {
            aircraft.Add(weapon);
        }

        public void RemoveAircraft(Weapon weapon)
        {
            // List.Remove drops only the first occurrence of the weapon.
            aircraft.Remove(weapon);
        }

        public List<RocketMapEntry> GetRocketsAttacking(AllianceModel alliance)
        {
            // A destroyed Unity component compares equal to null, so entries for destroyed rockets
            // stay in the list but no longer count. Entries with no target nation are also
            // skipped.
            return rockets.Where(e => e.ReturnRocket != null && e.Target != null && e.Target.Alliance == alliance).ToList();
        }

        public int NumRocketsAttacking(AllianceModel alliance)
        {
            return GetRocketsAttacking(alliance).Count;
        }

        /// <summary>
        /// The rocket attacking the alliance that is nearest to its target, or null.
        /// </summary>
        public RocketMapEntry GetNearestRocket(AllianceModel alliance)
        {
            // Sorts by the squared distance from the rocket's current position to its aim point.
            // For example, an offset of (3, 4) gives 25 and comes before an offset that gives 36;
            // ties keep list order.
            return GetRocketsAttacking(alliance).OrderBy(e => (e.ReturnRocket.transform.position - e.TargetPoint).sqrMagnitude).FirstOrDefault();
        }

        public void Reset()
        {
            rockets.Clear();
            aircraft.Clear();
        }
    }
}
