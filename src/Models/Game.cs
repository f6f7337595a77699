/*
 * Builds the match from the alliances table and runs it frame by frame. Setup resets RocketMap and
 * DecisionMap, then for each row makes an AllianceModel, a TechTree from the row's two super
 * weapon types, a manager taken from a new GameObject's SuperWeaponManagerView, and nations each
 * with a RocketBase at its position; a second pass gives each alliance a HumanPlayer or CPUPlayer.
 * Update does nothing until Setup sets IsRunning. Stop and Reset clear IsRunning and raise
 * StatusEvent.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AI;
using CydaNix;
using FirstStrike.Player;
using UnityEngine;

namespace Models
{
    /// <summary>
    /// The game's model: the alliances with their nations, players, tech trees and super weapon
    /// managers, the computer players' turns and the end of the game.
    /// </summary>
    public class Game
    {
        public enum Status { Stopped, Reset }

        /// <summary>
        /// Static, so a handler hears the stops and resets of every Game instance.
        /// </summary>
        public static event Action<Status> StatusEvent;

        #region data
        private const Weapon.WeaponType C = Weapon.WeaponType.Cruise;
        private const Weapon.WeaponType I = Weapon.WeaponType.IRBM;
        private const Weapon.WeaponType B = Weapon.WeaponType.ICBM;

        // Alliance name, its two super weapons, then its nations: name, x, z and weapons. From the
        // first alliance's nations there are enemies within 35 units, within 52, within 76 and beyond.
        private static readonly object[][] alliances = new object[][]
        {
            new object[] { "West", SuperWeaponTypes.TSAR, SuperWeaponTypes.SATELLITE,
                new object[] { "Albion", 0f, 0f, new[] { C, I, B } },
                new object[] { "Gallia", -12f, 10f, new[] { C, I } },
                new object[] { "Iberia", -12f, -10f, new[] { C } } },
            new object[] { "East", SuperWeaponTypes.COBALT, SuperWeaponTypes.STEALTHBOMBER,
                new object[] { "Borealia", 30f, 0f, new[] { C, I, B } },
                new object[] { "Cathay", 45f, 15f, new[] { C, I } },
                new object[] { "Dacia", 60f, -20f, new[] { C } } },
            new object[] { "South", SuperWeaponTypes.INFILTRATORS, SuperWeaponTypes.IRONDOME,
                new object[] { "Elysia", 90f, 0f, new[] { C, I, B } },
                new object[] { "Frisia", 80f, 30f, new[] { C, B } },
                new object[] { "Garamantia", 100f, -25f, new[] { C } } }
        };
        #endregion

        private readonly List<NPlayer> players = new List<NPlayer>();
        /// <summary>
        /// Seconds since the computer players last acted; Update resets it to zero instead of
        /// subtracting the interval, so a frame's overshoot is dropped and turns come slightly
        /// later than exact multiples.
        /// </summary>
        private float actTimer;

        public List<AllianceModel> Alliances { get; private set; }
        public bool IsRunning { get; private set; }

        public Game()
        {
            Alliances = new List<AllianceModel>();
        }

        public void Setup()
        {
            RocketMap.Instance.Reset();
            DecisionMap.Instance.Reset();
            // Without a selection the first row's name is used, so West is the human alliance by
            // default.
            string chosen = PlayerSelection.Instance.Alliance ?? (string)alliances[0][0];
            foreach (object[] row in alliances)
            {
                AllianceModel alliance = new AllianceModel((string)row[0], (string)row[0] == chosen);
                TechTree tree = new TechTree(alliance, (SuperWeaponTypes)row[1], (SuperWeaponTypes)row[2]);
                alliance.SetTechTree(tree);
                SuperWeaponManagerModel manager = new GameObject(alliance.Name + "SuperWeapons").AddComponent<SuperWeaponManagerView>().GetModel();
                manager.Init(tree);
                if (alliance.IsHuman) manager.SetAsHuman();
                alliance.SuperWeaponManager = manager;
                // Skip(3) passes over the name and the two super weapon types; each remaining
                // element is one nation row.
                foreach (object[] nation in row.Skip(3))
                {
                    // A nation row holds name, x, z and weapons, placed on the y = 0 plane; the
                    // float casts unbox, so coordinates must be float literals, since an int 0
                    // would throw InvalidCastException.
                    NationModel model = new NationModel((string)nation[0], new Vector3((float)nation[1], 0f, (float)nation[2]), alliance, ((Weapon.WeaponType[])nation[3]).ToList());
                    GameObject site = new GameObject(model.Name);
                    site.transform.position = model.Position;
                    model.RocketBase = site.AddComponent<RocketBase>();
                    alliance.Nations.Add(model);
                }
                Alliances.Add(alliance);
            }
            // Players are made in a second pass, once every alliance and nation exists.
            foreach (AllianceModel alliance in Alliances)
            {
                NPlayer player = alliance.IsHuman ? (NPlayer)new HumanPlayer() : new CPUPlayer();
                alliance.SetPlayer(player);
                player.InitWithAlliance(alliance);
                player.SetUpGameModelHandlers();
                players.Add(player);
            }
            IsRunning = true;
        }

        public AllianceModel GetPlayerAlliance()
        {
            // Null when no alliance is human.
            return Alliances.FirstOrDefault(a => a.IsHuman);
        }

        /// <summary>
        /// Lets the computer players act every AISettings.CPU_ACT_INTERVAL seconds, and ends the game
        /// when the player's alliance, or all its enemies, have no nation in action.
        /// </summary>
        public void Update(float deltaTime)
        {
            if (!IsRunning) return;
            // Loss is checked before win, so if the player's last nation and the enemies' last
            // nations fall in the same frame, the game counts as lost.
            if (!HasActiveNation(GetPlayerAlliance()))
            {
                Stop();
                AnalyticsCommon.GUAEventHit(AnalyticsCommon.GUA_EV_GAME_OVER_LOST);
                return;
            }
            if (!Alliances.Any(a => !a.IsHuman && HasActiveNation(a)))
            {
                Stop();
                AnalyticsCommon.GUAEventHit(AnalyticsCommon.GUA_EV_GAME_OVER_WON);
                return;
            }
            actTimer += deltaTime;
            if (actTimer < AISettings.CPU_ACT_INTERVAL) return;
            actTimer = 0f;
            // Only computer players whose alliance still has an active nation act, in the order
            // Setup added them.
            foreach (NPlayer player in players.Where(p => !p.IsHuman && HasActiveNation(p.Alliance)))
                player.Act();
        }

        public void Stop()
        {
            IsRunning = false;
            if (StatusEvent != null) StatusEvent(Status.Stopped);
        }

        public void Reset()
        {
            // IsRunning is cleared without raising Stopped; only the Reset status goes out, after
            // players and maps are reset.
            IsRunning = false;
            foreach (NPlayer player in players)
            {
                player.TearDown();
                player.Reset();
            }
            RocketMap.Instance.Reset();
            DecisionMap.Instance.Reset();
            if (StatusEvent != null) StatusEvent(Status.Reset);
        }

        private static bool HasActiveNation(AllianceModel alliance)
        {
            // False for an alliance with no nations.
            return alliance.Nations.Any(n => n.CurrentState == NationState.States.active);
        }
    }
}
