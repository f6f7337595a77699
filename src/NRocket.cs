using Models;
using UnityEngine;

/// <summary>
/// A missile flying straight to its target; it drops its stages halfway and puts the target
/// nation out of action on arrival.
/// </summary>
public class NRocket : Weapon
{
    // Units per second.
    public float speed = 10f;
    public int lives = 1;

    private NationModel _targetNation;
    private float _halfway;
    private bool _flying = false;
    private bool _stagesDetached = false;

    public override void Awake()
    {
        startLives = lives;
        base.Awake();
    }

    public void LaunchTo(Vector3 target, NationModel firing, NationModel targetNation)
    {
        this.target = target;
        alliance = firing.Alliance;
        _targetNation = targetNation;
        _halfway = (target - transform.position).magnitude / 2f;
        _flying = true;
    }

    void Update()
    {
        // A rocket shot down this frame is gone at its end.
        if (!_flying || _lives <= 0) return;

        Vector3 next = Vector3.MoveTowards(transform.position, target, speed * Time.deltaTime);
        transform.position = next;
        if ((next - target).sqrMagnitude == 0f)
        {
            _flying = false;
            _targetNation.PutOutOfAction();
            Destroy();
            return;
        }

        InterceptWarningCalculation(_targetNation);

        if (!_stagesDetached && (target - transform.position).magnitude <= _halfway)
        {
            _stagesDetached = true;
            foreach (Rocket_fadeintoNothingness stage in GetComponentsInChildren<Rocket_fadeintoNothingness>())
            {
                // The stage leaves the rocket, so it fades on its own after the rocket is gone.
                stage.transform.parent = null;
                stage.StartDetach(new Vector3(0f, -1f, -1f));
            }
        }
    }
}
