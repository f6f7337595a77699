using UnityEngine;

/// <summary>
/// Chases a weapon and hits it on reaching it; goes when it hits or its target is gone.
/// </summary>
public class Rocket_Intercept : MonoBehaviour
{
    // Units per second: well above a rocket's, so it catches one within the warning radius.
    public float speed = 30f;
    // Seconds on the launch pad before the chase, so a fast enough weapon arrives first.
    public float launchDelay = 2f;

    private GameObject _target;
    private float _launched = 0f;

    public void LaunchAt(GameObject target)
    {
        _target = target;
    }

    void Update()
    {
        if (_target == null)
        {
            Destroy(transform.parent.gameObject);
            return;
        }
        if ((_launched += Time.deltaTime) < launchDelay) return;

        Vector3 goal = _target.transform.position;
        Vector3 next = Vector3.MoveTowards(transform.position, goal, speed * Time.deltaTime);
        transform.position = next;
        if ((next - goal).sqrMagnitude == 0f)
        {
            Weapon weapon = _target.GetComponent<Weapon>();
            // Another interceptor may have finished it this frame.
            if (weapon.Health > 0) weapon.GotHit();
            Destroy(transform.parent.gameObject);
        }
    }
}
