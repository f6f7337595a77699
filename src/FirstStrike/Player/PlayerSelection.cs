using AI;

namespace FirstStrike.Player
{
    /// <summary>
    /// What the player chose before the game: the alliance, and the super weapon researched.
    /// </summary>
    public class PlayerSelection
    {
        private static PlayerSelection _instance;
        public static PlayerSelection Instance
        {
            get { return _instance ?? (_instance = new PlayerSelection()); }
        }

        /// <summary>
        /// The name of the chosen alliance; null plays the first.
        /// </summary>
        public string Alliance;
        public SuperWeaponTypes ResearchedSuperWeapon = SuperWeaponTypes.NONE;
    }
}
