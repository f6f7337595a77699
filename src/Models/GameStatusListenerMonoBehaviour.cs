/*
 * Subscribes to the game's static status event and turns Reset and Stopped into virtual hooks for
 * subclasses to override; other statuses are ignored. Subclasses must call the teardown, since the
 * static event otherwise keeps the behaviour referenced.
 */
using UnityEngine;

namespace Models
{
    /// <summary>
    /// A behaviour that hears when the game is reset or stops, once SetupGameStatusListener ran.
    /// </summary>
    public abstract class GameStatusListenerMonoBehaviour : MonoBehaviour
    {
        /// <summary>
        /// Calling this twice subscribes twice, so each status reaches the hooks twice.
        /// </summary>
        protected void SetupGameStatusListener()
        {
            Game.StatusEvent += HandleGameStatus;
        }

        protected void TearDownGameStatusListener()
        {
            Game.StatusEvent -= HandleGameStatus;
        }

        private void HandleGameStatus(Game.Status status)
        {
            if (status == Game.Status.Reset)
                HandleGameStateReset();
            else if (status == Game.Status.Stopped)
                HandleGameStateStopped();
        }

        public virtual void HandleGameStateReset()
        {
        }

        public virtual void HandleGameStateStopped()
        {
        }
    }
}
