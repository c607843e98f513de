using UnityEngine;

public class BossAbility : PassiveAbility
{
    Transform startPos;
    AgressiveAbility agressiveAbility;
    PathFindAbility pathFindAbility;

    public override void AbilityStart()
    {
        base.AbilityStart();
        // The spawn point is kept as its own scene object so it can be a path target. It sits
        // under the map marks container.
        startPos = new GameObject("BossStartPos").transform;
        startPos.position = transform.position;
        startPos.SetParent(LANRIDOR.GameManager.Instance.mapMarksContainer);
        agressiveAbility = GetAbility<AgressiveAbility>();
        pathFindAbility = GetAbility<PathFindAbility>();
    }

    public override void Act()
    {
        base.Act();
        // The leash check only runs while the boss is aggressive.
        if (agressiveAbility.activated)
        {
            float distanceFromStart = Vector3.Distance(animal.transform.position, startPos.position);
            // More than 20 units from the spawn point sends the boss back to it and ends the chase.
            if (distanceFromStart > 20)
            {
                pathFindAbility.target = startPos;
                agressiveAbility.activated = false;
            }
        }
    }
}
