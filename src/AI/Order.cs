using Models;

namespace AI
{
    /// <summary>
    /// What an agent is told to do, how urgently, and against or for whom.
    /// </summary>
    public class Order
    {
        public enum OrderType { Attack, Defend, AutoDefend, CounterStrike, FirstStrike };
        public enum OrderPrio { Low, Normal, High };

        public OrderType Type { get; private set; }
        public OrderPrio Prio { get; private set; }
        public AllianceModel FocusOn;
        public NationModel nationInNeed;
        public Weapon attackingWeapon;

        public Order(OrderType type, OrderPrio prio)
        {
            Type = type;
            Prio = prio;
        }
    }
}
