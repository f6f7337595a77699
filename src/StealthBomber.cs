using Models;
using UnityEngine;

/// <summary>
/// A reusable aircraft: flies to its target, puts the epicenter nation out of action, flies home
/// and reports back to its alliance's super weapon manager.
/// </summary>
public class StealthBomber : Weapon
{
    // Units per second.
    public float speed = 8f;

    protected NationModel epicenter;
    private Vector3 _home;
    private bool _flying = false;
    private bool _returning = false;

    public virtual void LaunchTo(Vector3 target, NationModel epicenter, AllianceModel alliance)
    {
        this.target = target;
        this.epicenter = epicenter;
        this.alliance = alliance;
        _home = transform.position;
        _flying = true;
    }

    void Update()
    {
        // One shot down this frame is gone at its end.
        if (!_flying || _lives <= 0) return;

        Vector3 goal = _returning ? _home : target;
        Vector3 next = Vector3.MoveTowards(transform.position, goal, speed * Time.deltaTime);
        transform.position = next;
        if ((next - goal).sqrMagnitude > 0f)
        {
            if (!_returning) InterceptWarningCalculation(epicenter);
        }
        else if (!_returning)
        {
            Strike();
            _returning = true;
        }
        else
        {
            _flying = false;
            alliance.SuperWeaponManager.ConfirmReuseableHomecoming();
            base.Destroy();
        }
    }

    protected virtual void Strike()
    {
        epicenter.PutOutOfAction();
    }

    /// <summary>
    /// Shot down: the alliance loses the weapon.
    /// </summary>
    protected override void Destroy()
    {
        alliance.SuperWeaponManager.ConfirmReuseableDestroyed();
        base.Destroy();
    }
}
