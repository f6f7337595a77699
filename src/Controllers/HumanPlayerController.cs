/*
 * Links the human player's model to the scene. HumanPlayer's constructor finds this component and
 * calls SetModel on it, and callers then read the player or its tech tree through it.
 */
using FirstStrike.Player;
using UnityEngine;

namespace Controllers
{
    public class HumanPlayerController : MonoBehaviour
    {
        private PlayerView view;
        private HumanPlayer model;

        void Start()
        {
            view = transform.GetComponentInParent<PlayerView>();
        }

        public void SetModel(HumanPlayer model)
        {
            this.model = model;
        }

        public AI.TechTree GetTechTree()
        {
            // This throws until SetModel has run, which means until a HumanPlayer has been
            // constructed.
            if (model != null)
                return model.Alliance.GetTechTree();
            throw new System.Exception("No model set!");
        }

        public HumanPlayer GetHumanPlayer()
        {
            return model;
        }

    }
}
