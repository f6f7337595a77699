using System.Collections.Generic;
using System.Linq;
using Models;
using UnityEngine;

/// <summary>
/// An orbital strike: puts every nation within its radius of the target out of action. One per
/// alliance is active at a time.
/// </summary>
public class Satellite : StealthBomber
{
    // Alliance name to the satellite it has in flight.
    public static Dictionary<string, Satellite> SatelliteList = new Dictionary<string, Satellite>();

    public float radius = 20f;

    public override void LaunchTo(Vector3 target, NationModel epicenter, AllianceModel alliance)
    {
        base.LaunchTo(target, epicenter, alliance);
        SatelliteList[alliance.Name] = this;
    }

    void OnDestroy()
    {
        if (alliance != null) SatelliteList.Remove(alliance.Name);
    }

    public bool WillHitOwnAlliance()
    {
        return NationsInRadius().Any(n => n.Alliance == alliance);
    }

    public bool WillHitAnything()
    {
        return NationsInRadius().Any();
    }

    protected override void Strike()
    {
        foreach (NationModel n in NationsInRadius().ToList())
        {
            n.PutOutOfAction();
        }
    }

    /// <summary>
    /// The active nations of every alliance within the radius of the target.
    /// </summary>
    private IEnumerable<NationModel> NationsInRadius()
    {
        return Shell.Instance.Game.Alliances.SelectMany(a => a.Nations).Where(n =>
            n.CurrentState == NationState.States.active && (n.Position - target).sqrMagnitude <= radius * radius);
    }
}
