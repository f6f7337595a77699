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

        Vector3 next = Vector3.MoveTowards(transform.position, _target, speed * Time.deltaTime);
        transform.position = next;
        if ((next - _target).sqrMagnitude == 0f)
        {
            _flying = false;
            Destroy(transform.parent.gameObject);
        }
    }
}
