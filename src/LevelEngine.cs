/*
 * Keeps two parallel lists of moving levels, one of transforms and one of rigidbodies, and gives
 * every tracked rigidbody the same downward velocity; a level leaves both lists when
 * DestroyLevelRequest is raised with its transform.
 */
using System.Collections.Generic;
using UnityEngine;

public class LevelEngine
{
    private float _speed;

    private readonly Vector3 _direction = new Vector3(0, -1, 0);
    private LinkedList<Rigidbody2D> _targetRigidbodies = new LinkedList<Rigidbody2D>();
    private LinkedList<Transform> _targetTransforms = new LinkedList<Transform>();

    public LevelEngine()
    {
        EventManager.Subscribe(GameEvent.DestroyLevelRequest, DestroyCallback);
    }

    public void AddTarget(Transform target)
    {
        _targetTransforms.AddLast(target);
        _targetRigidbodies.AddLast(target.gameObject.GetComponent<Rigidbody2D>());
    }

    public void SetSpeed(float speed)
    {
        _speed = speed;
        // Velocity is written only here, so a target added after the last call keeps its current
        // velocity until SetSpeed runs again.
        UpdateSpeed();
    }

    public void Clear()
    {
        _targetTransforms.Clear();
        _targetRigidbodies.Clear();
    }

    public LinkedList<Transform> GetTargets()
    {
        // Returns the live list rather than a copy.
        return _targetTransforms;
    }

    private void UpdateSpeed()
    {
        foreach (var rb in _targetRigidbodies)
        {
            rb.velocity = _direction*_speed;
        }
    }

    private void DestroyCallback(params object[] args)
    {
        var target = (Transform) args[0];
        RemoveTarget(target);
    }

    private void RemoveTarget(Transform t)
    {
        _targetRigidbodies.Remove(t.gameObject.GetComponent<Rigidbody2D>());
        _targetTransforms.Remove(t);
    }
}
