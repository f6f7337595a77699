using UnityEngine;

/// <summary>
/// A harmless rocket for show: flies to its target and goes.
/// </summary>
public class RocketDummy : MonoBehaviour
{
    // Units per second.
    public float speed = 10f;

    private Vector3 _target;
    private bool _flying = false;

    public void LaunchTo(Vector3 target)
    {
        _target = target;
        _flying = true;
    }

    void Update()
    {
        if (!_flying) return;

        Vector3 toTarget = _target - transform.position;
        float step = speed * Time.deltaTime;
        if (toTarget.magnitude <= step)
        {
            _flying = false;
            Destroy(transform.parent.gameObject);
            return;
        }
        transform.position += toTarget.normalized * step;
    }
}
