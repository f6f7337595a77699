using Models;
using UnityEngine;

namespace AI
{
    /// <summary>
    /// A rocket in flight: who fired it, at whom and where.
    /// </summary>
    public class RocketMapEntry
    {
        public NRocket ReturnRocket { get; private set; }
        public NationModel Firing { get; private set; }
        public NationModel Target { get; private set; }
        public Vector3 TargetPoint { get; private set; }

        public RocketMapEntry(NRocket rocket, NationModel firing, NationModel target, Vector3 targetPoint)
        {
            ReturnRocket = rocket;
            Firing = firing;
            Target = target;
            TargetPoint = targetPoint;
        }
    }
}
