/*
 * Represents the human-controlled player. Constructing it registers it with the scene's
 * "Player1Control" controller. User commands are re-broadcast through UserInteractionEvent, and
 * strike and super-weapon requests go to the inherited Subcommandante. Unlike the base class, this
 * player starts with its weapon display already unlocked.
 */
using System;
using AI;
using Models;
using UnityEngine;

namespace FirstStrike.Player
{
    public class HumanPlayer : NPlayer
    {
        private Controllers.HumanPlayerController controller;

        public event EventHandler UserInteractionEvent;
        public class UserInteractionEventArgs : EventArgs
        {
            public PlayerView.Command UserCommand { set; get; }
        }

        public HumanPlayer() : base()
        {
            // If no object named "Player1Control" exists, GameObject.Find returns null and
            // construction fails with a null reference.
            controller = GameObject.Find("Player1Control").GetComponent<Controllers.HumanPlayerController>();
            controller.SetModel(this);

            _isWeaponDisplayUnlocked = true;
        }

        public override void InitWithAlliance(AllianceModel alliance)
        {
            base.InitWithAlliance(alliance);
        }

        public override void SetUpGameModelHandlers()
        {
            base.SetUpGameModelHandlers();
        }

        public override void TearDown()
        {
            base.TearDown();
            // The base TearDown is empty, so the real work here is tearing down the AI.
            ai.TearDown();
        }

        public void ReportPlayerAction(PlayerView.Command command)
        {
            // A command is only broadcast when at least one handler is subscribed; otherwise it is
            // dropped.
            if (UserInteractionEvent != null)
            {
                UserInteractionEventArgs args = new UserInteractionEventArgs();
                args.UserCommand = command;
                UserInteractionEvent(this, args);
            }
        }

        public override bool IsHuman
        {
            get { return true; }
        }
        public void RequestFirstStrike(Vector3 hitpoint, NationModel epicenter)
        {
            ai.RequestFirstStrike(hitpoint, epicenter, returnWhenScheduled: false);
        }

        public void RequestSuperWeapon(Vector3 hitpoint, NationModel epicenter)
        {
            // The player's own alliance is passed along with the hit point and the epicenter
            // nation.
            ai.RequestSuperWeapon(hitpoint, epicenter, _alliance);
        }
    }
}
