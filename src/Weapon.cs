/*
 * Base component for weapons in flight. It holds the target and owning alliance, counts lives, and
 * flags the weapon for interception. It registers aircraft types with the rocket map on Awake and
 * removes rockets and aircraft from it when destroyed. Within 42 units of its target it warns the
 * target's player.
 */
using UnityEngine;
using Models;


public class Weapon : MonoBehaviour
{

    // Weapontype
    public enum WeaponType
    {
        Cruise, IRBM, ICBM, TSAR, Stealth, Cobalt, IronDome, NONE
    };



    // Transform
    public Vector3 target;

    // Alliance
    public AllianceModel alliance;


    protected int interceptionCounter = 0;
    protected bool _isFlaggedForInterception = false;
    public GameObject InterceptTargetGO = null;
    protected int _lives = 1;
    protected int startLives = 1;
    /// <summary>
    /// 42² is 1764, the same radius General.Defend uses to allow an interception.
    /// </summary>
    private float defenseWarningDistanceSqr = Mathf.Pow(42f, 2f);


    public virtual void Awake()
    {
        _lives = startLives;

        // Add aircraft to rocketMap's aircraft list
        if (GetType() == typeof(Satellite) ||
            GetType() == typeof(Paratrooper) ||
            GetType() == typeof(StealthBomber))
        {
            AI.RocketMap.Instance.RegisterAircraft(this);
        }
    }

    public virtual void GotHit()
    {
        _lives--;
        if (_lives <= 0)
        {
            Destroy();
        }
    }

    // Not named Reset: the editor sends Reset to a component when it is added.
    public void ResetWeapon()
    {
        Destroy();
    }

    protected virtual void Destroy()
    {
        if (GetType() == typeof(NRocket))
        {
            AI.RocketMap.Instance.RemoveRocket((NRocket)this);
        }
        else if (GetType() == typeof(Satellite) ||
            GetType() == typeof(Paratrooper) ||
            GetType() == typeof(StealthBomber))
        {
            AI.RocketMap.Instance.RemoveAircraft(this);
        }

        // Destroy parent GO
        Destroy(this.transform.parent.gameObject);
    }

    public virtual void FlagForInterception()
    {
        // Flagged once the number of flaggings reaches the starting lives: with 1 life the first
        // call flags it, with 3 lives the third.
        interceptionCounter++;
        if (interceptionCounter >= startLives)
        {
            _isFlaggedForInterception = true;
        }
    }

    public bool IsFlaggedForInterception
    {
        get { return _isFlaggedForInterception; }
    }

    public int Health
    {
        get { return _lives; }
    }

    public virtual bool InterceptWarningCalculation(NationModel targetNation)
    {
        // The distance is measured from the weapon's own position to its target point, not to the
        // nation.
        float distanceSqr = (transform.position - target).sqrMagnitude;
        if (distanceSqr <= defenseWarningDistanceSqr && targetNation != null && targetNation.Alliance != null)
        {
            targetNation.Alliance.GetPlayer().ReportAttackWarning(targetNation, this);

            return true;
        }

        return false;
    }
}
