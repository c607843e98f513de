using UnityEngine;

/// <summary>
/// Gives the direction to the target. This build has no route graphs, so it steers straight at the
/// target; graphMask is kept for the callers that choose a graph.
/// </summary>
public class PathFindAbility : PassiveAbility
{
    [Header("Path")]
    ///Where to go; null means stay
    public Transform target;
    ///Distance on the ground plane at which the target counts as reached
    public float stoppingDistance = 2;
    ///Which route graph to use (cars set 2)
    public int graphMask;

    ///World-space direction to go, on the ground plane, length at most 1; zero once reached or without a target
    [HideInInspector]
    public Vector3 moveDirection;

    ///True while there is a target within stoppingDistance
    public bool TargetReached
    {
        get
        {
            return target != null && GroundOffset().magnitude <= stoppingDistance;
        }
    }

    public override void Act()
    {
        base.Act();
        if (target == null || TargetReached)
        {
            moveDirection = Vector3.zero;
        }
        else
        {
            moveDirection = GroundOffset().normalized;
        }
    }

    ///From the animal to the target, height left out
    Vector3 GroundOffset()
    {
        Vector3 offset = target.position - animal.transform.position;
        offset.y = 0;
        return offset;
    }
}
