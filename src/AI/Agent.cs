using System.Collections.Generic;
using Models;

namespace AI
{
    /// <summary>
    /// Base of the AI's chain of command: an agent takes orders into its queue and acts on them.
    /// </summary>
    public abstract class Agent
    {
        protected Agent superior;
        protected AllianceModel alliance;
        protected TechTree techTree;
        protected DecisionMap decisionMap;
        protected RocketMap rocketMap;
        protected System.Random rnd = new System.Random();
        protected OrderQueue orderQueue = new OrderQueue();
        protected Order currentOrder;
        protected List<Order.OrderType> acceptedOrders = new List<Order.OrderType>();
        protected AISettings _aiSettings = new AISettings();

        protected Agent(Agent superior)
        {
            this.superior = superior;
        }

        public virtual DecisionMapEntry DME
        {
            get { return superior.DME; }
        }

        /// <summary>
        /// Takes the alliance from the superior where there is one, then its tree and the maps.
        /// </summary>
        protected virtual void Init()
        {
            if (superior != null) alliance = superior.alliance;
            techTree = alliance.GetTechTree();
            decisionMap = DecisionMap.Instance;
            rocketMap = RocketMap.Instance;
        }

        public virtual void TearDown()
        {
            orderQueue.Clear();
            currentOrder = null;
        }

        public abstract void Act();

        public void SetOrder(Order order)
        {
            orderQueue.Add(order);
        }

        /// <summary>
        /// Acts on the next queued order, if there is one.
        /// </summary>
        protected void OnCurrentActFailed()
        {
            if (orderQueue.Count > 0) Act();
        }
    }
}
