/*
 * Moves a passive bot around: it stands still or heads to points from BotManager. Once hurt, it
 * becomes scared and gets a new point each time it reaches one.
 */
using UnityEngine;

public class PeacefulAbility : PassiveAbility
{
    PathFindAbility pathFinder;
    Health health;

    bool scared = false;

    public float standPossibility = 0.5f;

    public override void AbilityStart()
    {
        base.AbilityStart();
        pathFinder = GetAbility<PathFindAbility>();
        health = GetAbility<Health>();
    }

    public override void Act()
    {
        base.Act();
        // Standing needs full health and a roll above standPossibility. With the default 0.5, an
        // unhurt animal stands about half the time, and a hurt one always picks a point.
        if (Random.value > standPossibility && health.Value == health.maxValue)
        {
            pathFinder.target = animal.transform;
        }
        else
        {
            pathFinder.target = BotManager.Instance.GetTargetPoint(animal as Bot);
        }
    }

    private void Update()
    {
        if (!scared || pathFinder.TargetReached)
        {
            if (health.Value < health.maxValue)
            {
                scared = true;
                pathFinder.target = BotManager.Instance.GetTargetPoint(animal as Bot);
            }
        }
    }
}
