/*
 * Runs one alliance's side of the AI, and InitWithAlliance must be called before anything else.
 * That call sets the alliance, takes the tech tree and shared maps through Init, gets the
 * alliance's decision-map entry and creates the General. For a computer it also subscribes to
 * super-weapon events, so research and building follow on their own. Act and the Report methods
 * turn game events into orders for the General. The Request methods launch weapons from the
 * alliance's active nations, and TearDown unsubscribes and clears the General and the queue.
 */
using System.Collections.Generic;
using System.Linq;
using Models;
using UnityEngine;

namespace AI
{
    /// <summary>
    /// A player's AI: it carries out the human's requests, or, for a computer, gives its General
    /// an order every turn and researches and builds its super weapon.
    /// </summary>
    public class Subcommandante : Agent
    {
        public enum CommandMode { Human, Computer };

        /// <summary>
        /// Set by ReportFirstStrikeFrom to the alliance that struck first.
        /// </summary>
        public AllianceModel firstStrikeAttackingAlliance;

        private General general;
        private DecisionMapEntry dme;
        /// <summary>
        /// Stays false until the first Act, which is why the first turn is always a first strike.
        /// </summary>
        private bool hasActed;

        public Subcommandante() : base(null)
        {
        }

        /// <summary>
        /// The base getter asks the superior, which is null for this top-level agent, so it returns
        /// its own entry instead.
        /// </summary>
        public override DecisionMapEntry DME
        {
            get { return dme; }
        }

        public CommandMode GetCommandMode()
        {
            return alliance.IsHuman ? CommandMode.Human : CommandMode.Computer;
        }

        public void InitWithAlliance(AllianceModel alliance)
        {
            this.alliance = alliance;
            // The alliance is set before Init because Init reads it to get the tech tree and has
            // no superior to copy it from.
            Init();
            dme = decisionMap.GetEntry(alliance);
            general = new General(this);
            hasActed = false;
            if (GetCommandMode() == CommandMode.Computer)
                techTree.SuperWeaponUpdateEvent += OnSuperWeaponUpdate;
        }

        public override void TearDown()
        {
            // Removing a handler that was never added, as for a human player, leaves the event
            // unchanged.
            techTree.SuperWeaponUpdateEvent -= OnSuperWeaponUpdate;
            general.TearDown();
            base.TearDown();
        }

        /// <summary>
        /// A computer's turn: a first strike at first, then Defend while rockets attack its
        /// alliance, else Attack.
        /// </summary>
        public override void Act()
        {
            // For example, the first turn gives FirstStrike. A later turn with two rockets
            // attacking gives Defend, and a later turn with none gives Attack.
            Order.OrderType type = !hasActed ? Order.OrderType.FirstStrike : rocketMap.NumRocketsAttacking(alliance) > 0 ? Order.OrderType.Defend : Order.OrderType.Attack;
            hasActed = true;
            general.SetOrder(new Order(type, Order.OrderPrio.Normal));
            general.Act();
        }

        public void ReportAttackWarning(NationModel targetNation, Weapon weapon)
        {
            // A human's warning is handled by the General at once and never goes into the queue.
            if (GetCommandMode() == CommandMode.Human)
            {
                general.PlayerAutoDefend(targetNation, weapon);
                return;
            }
            // A computer's warning is queued at High priority, so it is taken ahead of the Normal
            // turn orders.
            Order order = new Order(Order.OrderType.AutoDefend, Order.OrderPrio.High);
            order.nationInNeed = targetNation;
            order.attackingWeapon = weapon;
            general.SetOrder(order);
            general.Act();
        }

        public void ReportFirstStrikeFrom(AllianceModel attacker)
        {
            firstStrikeAttackingAlliance = attacker;
            // The order is only queued here; the General takes it on its next Act, ahead of Normal
            // orders.
            general.SetOrder(new Order(Order.OrderType.CounterStrike, Order.OrderPrio.High));
        }

        public void RequestFirstStrike(NationModel target)
        {
            RequestFirstStrike(target.Position, target, true);
        }

        /// <summary>
        /// Every active own nation launches at the epicenter, spread out over time when
        /// returnWhenScheduled, at once otherwise; the target's player hears of it.
        /// </summary>
        public void RequestFirstStrike(Vector3 epicenter, NationModel target, bool returnWhenScheduled)
        {
            float delay = 0f;
            foreach (NationModel nation in ActiveNations())
            {
                // A local copy gives each delayed call its own nation.
                NationModel from = nation;
                if (!returnWhenScheduled)
                    from.RequestRocketLaunch(general, epicenter, target);
                else
                {
                    // For example, three active nations fire at 0, 0.5 and 1.0 seconds. A nation
                    // that is no longer active when its call runs does not fire.
                    Shell.Instance.CallDelayed(() => { if (from.CurrentState == NationState.States.active) from.RequestRocketLaunch(general, epicenter, target); }, delay);
                    delay += 0.5f;
                }
            }
            // The target's player is told right away, before any delayed launch has happened.
            target.Alliance.GetPlayer().ReportFirstStrikeFrom(alliance);
        }

        public void RequestCounterStrike(NationModel target)
        {
            foreach (NationModel nation in ActiveNations())
                nation.RequestRocketLaunch(general, target.Position, target);
        }

        /// <summary>
        /// Uses the alliance's super weapon from the own nation nearest to the hitpoint.
        /// </summary>
        public void RequestSuperWeapon(Vector3 hitpoint, NationModel epicenter, AllianceModel alliance)
        {
            // The weapon type is read from the alliance passed in, and the launch nation is picked
            // from this agent's own nations.
            SuperWeaponTypes type = alliance.SuperWeaponManager.AssignedType;
            NationModel from = NearestActiveNation(hitpoint);
            // Iron Dome needs no launch nation, so it is checked before the null test on from.
            if (type == SuperWeaponTypes.IRONDOME)
                RequestDefensiveSuperWeapon(alliance);
            else if (from == null)
                return;
            else if (type == SuperWeaponTypes.TSAR || type == SuperWeaponTypes.COBALT)
                from.RocketBase.FireRocket(hitpoint, false, type == SuperWeaponTypes.TSAR ? Weapon.WeaponType.TSAR : Weapon.WeaponType.Cobalt, from, epicenter);
            else
            {
                // An aircraft is placed under a holder at the launch nation's position. The holder
                // then goes under IntroRocket, where the weapons in flight are listed.
                GameObject holder = new GameObject();
                holder.transform.position = from.Position;
                GameObject aircraft = Object.Instantiate(GraphicsManager.Instance.Aircraft(type), from.Position, Quaternion.identity) as GameObject;
                aircraft.transform.parent = holder.transform;
                aircraft.GetComponent<StealthBomber>().LaunchTo(hitpoint, epicenter, alliance);
                holder.transform.parent = GraphicsManager.Instance.IntroRocket;
            }
        }

        /// <summary>
        /// Every rocket attacking the alliance gets an interceptor from the active nation nearest
        /// to its target.
        /// </summary>
        public void RequestDefensiveSuperWeapon(AllianceModel alliance)
        {
            foreach (RocketMapEntry entry in rocketMap.GetRocketsAttacking(alliance))
            {
                NationModel defender = NearestActiveNation(entry.TargetPoint);
                // Rockets already flagged for interception get no second interceptor.
                if (defender == null || entry.ReturnRocket.IsFlaggedForInterception) continue;
                defender.RequestInterceptorLaunch(general, entry.ReturnRocket);
                // GetRocketsAttacking returns a new list, so removing entries here does not
                // disturb the loop.
                rocketMap.RemoveRocket(entry.ReturnRocket);
            }
        }

        private void OnSuperWeaponUpdate(object sender, SuperWeaponUpdateArgs e)
        {
            SuperWeaponManagerModel manager = alliance.SuperWeaponManager;
            // A computer researches the first weapon it is offered while none is assigned, and
            // builds only the assigned type.
            if (e.WeaponState == TechTreeSuperWeapon.WeaponStates.CanResearch && manager.AssignedType == SuperWeaponTypes.NONE)
                manager.ResearchSuperWeapon(e.WeaponType);
            else if (e.WeaponState == TechTreeSuperWeapon.WeaponStates.CanBuild && e.WeaponType == manager.AssignedType)
                manager.BuildSuperWeapon();
        }

        private List<NationModel> ActiveNations()
        {
            return alliance.Nations.Where(n => n.CurrentState == NationState.States.active).ToList();
        }

        private NationModel NearestActiveNation(Vector3 point)
        {
            // Returns null when no nation is active, which the callers check.
            return ActiveNations().OrderBy(n => (n.Position - point).sqrMagnitude).FirstOrDefault();
        }
    }
}
