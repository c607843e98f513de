using UnityEngine;

/// <summary>
/// Hunts the nearest living animal of another side within range: the path goes to the prey, and the
/// animal's AttackAbility is used once the prey is within attackDistance.
/// </summary>
public class AgressiveAbility : PassiveAbility
{
    [Header("Agressive")]
    ///Prey farther than this is not hunted; a chased prey that leaves it is given up
    public float range = 20;
    ///Distance at which the prey is attacked
    public float attackDistance = 3;
    ///Seconds between two attacks
    public float attackInterval = 1;
    ///True while chasing a prey
    [ColorBackground(ColorBackground.ColorType.DebugOnly)]
    public bool activated;

    PathFindAbility pathFindAbility;
    AttackAbility attackAbility;
    float lastAttackTime = float.NegativeInfinity;

    public override void AbilityStart()
    {
        base.AbilityStart();
        pathFindAbility = GetAbility<PathFindAbility>();
        attackAbility = GetAbility<AttackAbility>();
    }

    public override void Act()
    {
        base.Act();
        Animal prey = FindPrey();
        if (prey == null)
        {
            if (activated)
            {
                GiveUp();
            }
            return;
        }

        activated = true;
        pathFindAbility.target = prey.transform;
        // The attack is used only while it is on (not blocked) and attackInterval has passed since
        // the last one.
        float distance = Vector3.Distance(animal.transform.position, prey.transform.position);
        if (distance <= attackDistance && attackAbility.active &&
            Time.time >= lastAttackTime + attackInterval)
        {
            lastAttackTime = Time.time;
            attackAbility.Act();
        }
    }

    ///The nearest animal of another side within range whose health is above zero, or null
    Animal FindPrey()
    {
        Animal nearest = null;
        float nearestDistance = range;
        foreach (Animal other in FindObjectsOfType<Animal>())
        {
            if (other.side == animal.side)
            {
                continue;
            }
            // An animal without Health counts as alive.
            Health health = other.GetAbility<Health>();
            if (health != null && health.Value <= 0)
            {
                continue;
            }
            float distance = Vector3.Distance(animal.transform.position, other.transform.position);
            if (distance <= nearestDistance)
            {
                nearest = other;
                nearestDistance = distance;
            }
        }
        return nearest;
    }

    ///Stops chasing and leaves the path without a target
    void GiveUp()
    {
        activated = false;
        pathFindAbility.target = null;
    }

    protected override void OnDeactivate()
    {
        base.OnDeactivate();
        // A switched-off hunter drops its chase.
        if (activated)
        {
            GiveUp();
        }
    }
}
