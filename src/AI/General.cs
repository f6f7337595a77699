/*
 * Turns the orders of a commanding agent into attack, defence, counter-strike and first-strike
 * actions for its alliance. Act takes the next queued order and sends it to a handler. Each
 * handler either makes requests (rocket or interceptor launches on nations, or superweapon
 * requests to the superior, cast to Subcommandante) and reports a draw to the decision map, or
 * calls OnCurrentActFailed. Superweapon availability arrives through the tech tree's
 * SuperWeaponUpdateEvent and is held in superWeaponToUse until a use is confirmed. Init subscribes
 * to that event and TearDown unsubscribes, so the two must be paired.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Models;
using UnityEngine;

namespace AI
{
    public class General : Agent
    {
		// Available SuperWeapon
		private SuperWeaponTypes superWeaponToUse;



		public General(Agent superior) : base(superior)
        {
            Init();
        }

        protected override void Init()
        {
            base.Init();
            // Act also dispatches AutoDefend, which is not in this list; PlayerAutoDefend reaches
            // that handler without going through the queue.
            acceptedOrders = new List<Order.OrderType>() {
				Order.OrderType.Attack, Order.OrderType.Defend, Order.OrderType.CounterStrike, Order.OrderType.FirstStrike };

			// Removed again in TearDown with the same handler, so a General that is never torn
			// down keeps receiving tech tree updates.
			techTree.SuperWeaponUpdateEvent += OnSuperWeaponUpdate;
			superWeaponToUse = SuperWeaponTypes.NONE;
		}

		public override void TearDown()
		{
			techTree.SuperWeaponUpdateEvent -= OnSuperWeaponUpdate;
			acceptedOrders.Clear();
			superWeaponToUse = SuperWeaponTypes.NONE;
			base.TearDown();
		}


		public override void Act()
        {
            // Any order type without a case here falls to the default and is reported as a failed
            // act.
            currentOrder = orderQueue.GetNextOrder();
            switch (currentOrder.Type)
            {
                case Order.OrderType.Attack:
                    Attack();
                    break;
                case Order.OrderType.Defend:
                    Defend();
                    break;
                case Order.OrderType.AutoDefend:
                    AutoDefend(currentOrder.nationInNeed, currentOrder.attackingWeapon);
                    break;
                case Order.OrderType.CounterStrike:
                    CounterStrike();
                    break;
				case Order.OrderType.FirstStrike:
					this.FirstStrike();
					break;
                default:
                    OnCurrentActFailed();
                    break;
            }
        }

        /*---------------------------   DECISION HANDLER   -----------------------------*/

        private void Attack()
        {
            // The decision map picks the target, narrowed by the order's FocusOn alliance; a null
            // result ends the attack as a failed act.
            NationModel enemyNation = decisionMap.GetEnemyNationToAttack(this.alliance, currentOrder.FocusOn);
            
			if (enemyNation != null)
			{
				// First / TSAR Attack
				if (superWeaponToUse > SuperWeaponTypes.NONE && superWeaponToUse != SuperWeaponTypes.IRONDOME && rnd.NextDouble() < 0.25) // Select SuperWeapon the General has available
				{
					// Stays false only when a satellite is held and CanUseSatellite refuses; then
					// nothing is reported or confirmed and the satellite stays held for a later
					// attack.
					bool hasSuperWeaponBeenUsed = false;

					// Every other held weapon passes at once; a satellite passes only when
					// CanUseSatellite agrees.
					if (superWeaponToUse != SuperWeaponTypes.SATELLITE || CanUseSatellite()) // Special satellite rule
					{
						(superior as Subcommandante).RequestSuperWeapon(enemyNation.Position, enemyNation, this.alliance); // Request the SuperWeapon
						hasSuperWeaponBeenUsed = true;
					}
					
					// Register the superweaponUse as a scanner item, only if the superweapon has been actually used
					if (superWeaponToUse != SuperWeaponTypes.NONE && hasSuperWeaponBeenUsed)
					{ 
						// Repeated reports weight the use in the decision map: TSAR 10 times,
						// satellite 7, cobalt 5, infiltrators 3, stealth bomber once.
						if (superWeaponToUse == SuperWeaponTypes.TSAR)
						{
							for (int i = 0; i < 10; i++)
							{
								decisionMap.ReportDraw(DecisionMap.DrawType.TSARUse, this.DME.Alliance, enemyNation.Alliance);
							}
							
						}
						else if (superWeaponToUse == SuperWeaponTypes.COBALT)
						{
							for (int i = 0; i < 5; i++)
							{
								decisionMap.ReportDraw(DecisionMap.DrawType.CobaltUse, this.DME.Alliance, enemyNation.Alliance);
							}
							
						}
						else if (superWeaponToUse == SuperWeaponTypes.STEALTHBOMBER)
						{
							decisionMap.ReportDraw(DecisionMap.DrawType.StealthUse, this.DME.Alliance, enemyNation.Alliance);
						}
						else if (superWeaponToUse == SuperWeaponTypes.SATELLITE)
						{
							for (int i = 0; i < 7; i++)
							{
								decisionMap.ReportDraw(DecisionMap.DrawType.SateliteUse, this.DME.Alliance, enemyNation.Alliance);
							}
						}
						else if (superWeaponToUse == SuperWeaponTypes.INFILTRATORS)
						{
							for (int i = 0; i < 3; i++)
							{
								decisionMap.ReportDraw(DecisionMap.DrawType.ParatrooperUse, this.DME.Alliance, enemyNation.Alliance);
							}
						}
					}

					// Confirming hands the use to the alliance's superweapon manager, which
					// advances the tech tree only for one-shot types.
					if (hasSuperWeaponBeenUsed)
					{
						this.alliance.SuperWeaponManager.ConfirmSuperWeaponUse(); // Confirm that the use of the superweapon, actually happened
						superWeaponToUse = SuperWeaponTypes.NONE; // Remove the available superweapon in case something goes wrong
					}

				} 
				else // Or attack with rockets
				{
					// A copy is shuffled, so the first active nation in random order that can fire
					// does so and the alliance's own list keeps its order.
					List<NationModel> attackingNations = DME.Alliance.Nations.ToList();
					attackingNations.Shuffle(); // Let all nations attack randomly
					foreach (NationModel n in attackingNations)
					{
                        if (n.CurrentState == NationState.States.active)
                        {
                            // Squared distance is compared against squared ranges: 5776 is 76²,
                            // 2704 is 52² and 1225 is 35². The bands only set the preference. At a
                            // squared distance of 3600 (60 units), an ICBM fires if the nation has
                            // one; otherwise an IRBM fires through the middle check; otherwise a
                            // cruise missile fires through the last check. Beyond 76 units the
                            // nation is skipped.
                            float distance = (enemyNation.Position - n.Position).sqrMagnitude;

                            if (distance > 5776f)
                            {
                                continue;
                            }

                            // if far apart, use ICBM
                            if (distance > 2704f && n.HasWeaponOfType(Weapon.WeaponType.ICBM))
                            {
                                // The first successful launch returns, so one Attack order fires
                                // at most one rocket and skips the failure call below.
                                n.RequestRocketLaunch(this, enemyNation.Position, enemyNation);
                                decisionMap.ReportDraw(DecisionMap.DrawType.Attack, this.DME.Alliance, enemyNation.Alliance);
                                return;
                            }

                            if (distance > 1225f)
                            {
                                // if nearish, use Boost rocket
                                if (n.HasWeaponOfType(Weapon.WeaponType.IRBM) || n.HasWeaponOfType(Weapon.WeaponType.ICBM))
                                {
                                    n.RequestRocketLaunch(this, enemyNation.Position, enemyNation);
                                    decisionMap.ReportDraw(DecisionMap.DrawType.Attack, this.DME.Alliance, enemyNation.Alliance);
                                    return;
                                }
                            }

                            // Else use any rocket
                            if (n.HasWeaponOfType(Weapon.WeaponType.Cruise) ||
                                n.HasWeaponOfType(Weapon.WeaponType.IRBM) ||
                                n.HasWeaponOfType(Weapon.WeaponType.ICBM))
                            {
                                n.RequestRocketLaunch(this, enemyNation.Position, enemyNation);
                                decisionMap.ReportDraw(DecisionMap.DrawType.Attack, this.DME.Alliance, enemyNation.Alliance);
                                return;
                            }
                        }
					}
				}

                // Reached after any superweapon attempt, whether used or not, and when no nation
                // could fire. The arm setting is set to 1 and the act still counts as failed.
                this._aiSettings.ArmCurrent = 1f;
                OnCurrentActFailed();
            }
            else
            {
                OnCurrentActFailed();
            }
        }

        /// <summary>
        /// Lets code outside the order queue run an interception directly.
        /// </summary>
        public void PlayerAutoDefend(NationModel nation, Weapon weapon)
        {
            AutoDefend(nation, weapon);
        }

		public void CheckForDefensiveSuperWeapon() // We dont want our aliance to be destroyed by silly paratroopers or bombers
		{
			// Acts only while an Iron Dome is held and at least one rocket is heading at this
			// alliance.
			if (HasDefensiveSuperWeapon && rocketMap.NumRocketsAttacking(alliance) >= 1)
			{
				(superior as Subcommandante).RequestDefensiveSuperWeapon(alliance);
				switch (superWeaponToUse)
				{
					case SuperWeaponTypes.IRONDOME:
						Debug.Log("Deploying an Iron Dome");
						decisionMap.ReportDraw(DecisionMap.DrawType.IronDomeUse, this.DME.Alliance, null);
						break;
					default:
						break;
				}
				// The held weapon is consumed here whatever the switch above did.
				this.alliance.SuperWeaponManager.ConfirmSuperWeaponUse(); // Confirm that the use of the superweapon, actually happened
				superWeaponToUse = SuperWeaponTypes.NONE; // Remove the available superweapon in case something goes wrong
			}

		}

        private void AutoDefend(NationModel theAttackedOne, Weapon theAttackingWeapon)
        {
            // Returns once the weapon has been flagged, which Weapon.FlagForInterception does
            // after as many flaggings as the weapon's starting lives.
            if (theAttackingWeapon.IsFlaggedForInterception) return;
            theAttackedOne.RequestInterceptorLaunch(this, theAttackingWeapon);

            // The exact type is compared, so only NRocket itself is taken off the rocket map,
            // which stops it being offered again as the nearest rocket.
            if (theAttackingWeapon.GetType() == typeof(NRocket))
            {
                rocketMap.RemoveRocket((NRocket)theAttackingWeapon);
            }

            decisionMap.ReportDraw(DecisionMap.DrawType.Defend, this.DME.Alliance, null);
        }

        private void Defend()
        {
			// An Iron Dome, if held and under attack, is spent before the single-rocket defence
			// below.
			this.CheckForDefensiveSuperWeapon();

			RocketMapEntry rocketE = rocketMap.GetNearestRocket(this.DME.Alliance);

            Weapon w = null;
            if (rocketE != null)
            {
                w = rocketE.ReturnRocket;
            }


            if (w != null) // If there is a rocket near one of our nations
            {
                List<NationModel> cruiseMisNations = DME.Alliance.Nations.FindAll(delegate (NationModel n)
                {
                    return n.HasWeaponOfType(Weapon.WeaponType.Cruise);
                });

                // Nations with cruise missiles are ordered by squared distance to the rocket's
                // target, nearest first; the first active one is chosen.
                cruiseMisNations.Sort((n1, n2) => (n1.Position - w.target).sqrMagnitude.CompareTo((n2.Position - w.target).sqrMagnitude));

                NationModel selectedNation = null;
                foreach (NationModel n in cruiseMisNations)
                {
                    if (n.CurrentState == NationState.States.active)
                    {
                        // Get the first nationmodel we can use to intercept a rocket
                        selectedNation = n;
                        break;
                    }
                }


                if (selectedNation != null)
                {
                    // 42² is 1764, the same radius Weapon uses for its attack warning.
                    if ((selectedNation.Position - w.target).sqrMagnitude <= Mathf.Pow(42f, 2f))
                    {
                        selectedNation.RequestInterceptorLaunch(this, w);
                        if (w.GetType() == typeof(NRocket))
                        {
                            rocketMap.RemoveRocket((NRocket)w);
                        }
                        decisionMap.ReportDraw(DecisionMap.DrawType.Defend, this.DME.Alliance, null);
                    }
                }
                else
                {
                    // No own nation is able to defend, try to counter with an attack
                    if (rnd.NextDouble() < 0.5)
                    {
                        // With 50% chance the defence turns into a high-priority attack on the
                        // rocket's alliance, run at once through Act instead of waiting for the
                        // next cycle.
                        Order attackOrder = new Order(Order.OrderType.Attack, Order.OrderPrio.High);
                        attackOrder.FocusOn = w.alliance;
                        SetOrder(attackOrder);
                        Act();
                    }
                    else {
                        OnCurrentActFailed();
                    }

                }

            }
            else
            {
                OnCurrentActFailed();
            }
        }

        public void FirstStrike()
        {
			// The first strike itself is left to the superior; this General only chooses the
			// target and reports it.
			NationModel enemyNation = decisionMap.GetEnemyNationToAttack(alliance, currentOrder.FocusOn);
			if (enemyNation != null)
			{
				((Subcommandante)superior).RequestFirstStrike(enemyNation);
				decisionMap.ReportDraw(DecisionMap.DrawType.FirstStrike, this.DME.Alliance, enemyNation.Alliance);
			}
			else {
                OnCurrentActFailed();
			}
		}

		public void CounterStrike()
        {
            // 80 % Chance of Counterstrike
            if (rnd.NextDouble() < 0.8f)
            {
            
                // After a 2-second delay CounterStrikeExec runs. Returning here skips the failure
                // call, so the act is settled later by CounterStrikeExec.
                Shell.Instance.CallDelayed(this.CounterStrikeExec, 2f);
                return;
            }

            // Else go next queue
            OnCurrentActFailed();
        }

        public void CounterStrikeExec()
        {
            // The attacking alliance is shared on the superior and is cleared once read, so a
            // second counter strike cannot reuse it.
            AllianceModel attackingAlliance = ((Subcommandante)superior).firstStrikeAttackingAlliance;
            ((Subcommandante)superior).firstStrikeAttackingAlliance = null;
            if (attackingAlliance != null)
            {
                // retalliation decision between attack and counter strike
                if ((float)attackingAlliance.Nations.Count / DME.Alliance.Nations.Count < 0.2f)
                {
                    currentOrder = new Order(Order.OrderType.Attack, Order.OrderPrio.High);
                    currentOrder.FocusOn = attackingAlliance;
                    Attack();
                }
                else
                {
                    // A shuffled copy, so the attacking alliance's own nation list keeps its order.
                    List<NationModel> attackingNations = attackingAlliance.Nations.ToList();
                    attackingNations.Shuffle();
                    if (attackingNations.Count > 0)
                    {
                        // Prefers a nation whose Alliance field matches the attacking alliance and
                        // falls back to the first shuffled nation.
                        NationModel nm = attackingNations.FirstOrDefault(n => n.Alliance == attackingAlliance);
                        if (nm == null)
                        {
                            nm = attackingNations.First();
                        }
                        ((Subcommandante)superior).RequestCounterStrike(nm);
                        decisionMap.ReportDraw(DecisionMap.DrawType.CounterStrike, this.DME.Alliance, null);
                    }
                    else
                    {
                        // other alliance had no nations (this should not happen)
                        OnCurrentActFailed();
                    }
                }
            }
            else {
                OnCurrentActFailed();
            }
        }

        /*------------------------- SuperWeapon Stuff --------------------------*/
		private void OnSuperWeaponUpdate(object sender, SuperWeaponUpdateArgs e)
		{
            // Super weapon available for use
			if (e.WeaponState == TechTreeSuperWeapon.WeaponStates.CanUse)
			{
				// Only CanUse states change the held weapon; a later downgrade to CanBuild leaves
				// it unchanged.
				superWeaponToUse = e.WeaponType;
			}
		}

		public bool HasDefensiveSuperWeapon
		{
			get
			{
				// Iron Dome is the only weapon treated as defensive; Attack skips it for the same
				// reason.
				return superWeaponToUse == SuperWeaponTypes.IRONDOME;
			}
		}

		private bool CanUseSatellite() // General should check if a satellite is already happening and if this is the case no intel needed
		{
			// A missing list or a missing entry for this alliance's name means no satellite is
			// out, so one may be sent.
			if (Satellite.SatelliteList == null || !Satellite.SatelliteList.ContainsKey(alliance.Name))
			{
				// If we doesnt have a list or a key, all good we can send a new one
				return true;
			}

			Satellite sat = null;
			Satellite.SatelliteList.TryGetValue(alliance.Name, out sat);
			// With an existing satellite, use is allowed only if it exists, will not hit its own
			// alliance and will hit something.
			if (sat != null && !sat.WillHitOwnAlliance() && sat.WillHitAnything()) // Check if the satellite isnt going to destroy something from our own alliance or blowing HQ
			{
				return true;
			}

			return false;
		}

    }
}
