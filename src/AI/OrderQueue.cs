using System.Collections.Generic;
using System.Linq;

namespace AI
{
    /// <summary>
    /// Orders by priority, highest first, and oldest first within one priority.
    /// </summary>
    public class OrderQueue
    {
        private readonly List<Order> orders = new List<Order>();

        public int Count
        {
            get { return orders.Count; }
        }

        public void Add(Order order)
        {
            orders.Add(order);
        }

        /// <summary>
        /// Takes the next order from the queue; null when it is empty.
        /// </summary>
        public Order GetNextOrder()
        {
            Order next = orders.OrderByDescending(o => o.Prio).FirstOrDefault();
            orders.Remove(next);
            return next;
        }

        public void Clear()
        {
            orders.Clear();
        }
    }
}
