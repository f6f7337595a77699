/*
 * Holds one alliance's name, human flag, nations, tech tree, player and super weapon manager;
 * Game.Setup fills the last four after construction, so the tech tree, player and manager stay
 * null until then.
 */
using System.Collections.Generic;
using AI;
using FirstStrike.Player;

namespace Models
{
    /// <summary>
    /// An alliance of nations with its tech tree, super weapon manager and player.
    /// </summary>
    public class AllianceModel
    {
        private TechTree techTree;
        private IPlayer player;

        public string Name { get; private set; }
        public List<NationModel> Nations { get; private set; }
        public bool IsHuman { get; private set; }
        public SuperWeaponManagerModel SuperWeaponManager { get; set; }

        public AllianceModel(string name, bool isHuman)
        {
            Name = name;
            IsHuman = isHuman;
            // An alliance whose list stays empty counts in Game.Update as having no nation in
            // action.
            Nations = new List<NationModel>();
        }

        public TechTree GetTechTree()
        {
            return techTree;
        }

        public void SetTechTree(TechTree techTree)
        {
            this.techTree = techTree;
        }

        public IPlayer GetPlayer()
        {
            return player;
        }

        public void SetPlayer(IPlayer player)
        {
            this.player = player;
        }
    }
}
