/*
 * Drives the car between random points from GamePrefabs.Instance.carPoints, choosing a new one
 * whenever it has no target or has reached the current one. Adding itself to
 * animal.collisionCheckers makes AnimalOnCollisionEnter run, and there a hit on an animal of
 * another side ends the car: it stops listening, deactivates itself, freezes its body, deals 50
 * damage to the other animal and kills itself.
 */
using UnityEngine;

public class CarAbility : PassiveAbility
{
    PathFindAbility pathFind;
    public override void AbilityStart()
    {
        base.AbilityStart();
        pathFind = GetAbility<PathFindAbility>();
        pathFind.graphMask = 2;
        animal.collisionCheckers.Add(this);
    }

    public override void Act()
    {
        base.Act();
        if (pathFind.target == null || pathFind.TargetReached)
        {
            pathFind.target = GamePrefabs.Instance.carPoints.RandomItem();
        }

    }

    public override void AnimalOnCollisionEnter(Collision col)
    {
        Animal otherAnimal = col.gameObject.GetComponent<Animal>();
        if (otherAnimal != null && otherAnimal.side != animal.side)
        {
            // Removal comes first so this handler is taken off the list before anything else
            // happens to the car.
            animal.collisionCheckers.Remove(this);
            AddDeactivator(this);
            animal.rb.constraints = RigidbodyConstraints.FreezeAll;
            if (animal.cc != null)
            {
                animal.cc.enabled = false;
            }
            Health health = otherAnimal.GetAbility<Health>();
            if (health != null)
            {
                health.ApplyDamage(50, false, true);
            }
            Destroy(animal.gameObject, 120);
            Health healthCar = animal.GetAbility<Health>();
            if (healthCar != null)
            {
                // Infinite damage is larger than any finite health, whatever the car had left.
                healthCar.ApplyDamage(float.PositiveInfinity, true, true);
            }
        }
    }
}
