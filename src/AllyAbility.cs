using UnityEngine;

/// <summary>
/// Lets the animal join a leader's group: it takes the leader's side and follows the leader through
/// its PathFindAbility. It can be recruited only while active.
/// </summary>
public class AllyAbility : PassiveAbility
{
    ///True once the animal has joined a group
    [ColorBackground(ColorBackground.ColorType.DebugOnly)]
    public bool isAlly;

    Animal leader;
    PathFindAbility pathFindAbility;
    AgressiveAbility agressiveAbility;
    ///AbilityStart runs only once, whether ForceStart or the animal runs it first
    bool started;

    public override void AbilityStart()
    {
        if (started)
        {
            return;
        }
        started = true;
        base.AbilityStart();
    }

    ///Runs AbilityStart at once on a fresh instance; the animal's own run is then skipped
    public void ForceStart()
    {
        AbilityStart();
    }

    ///Joins the leader's group; works on a fresh instance too, before AbilityStart
    public void SetAlly(Animal leader)
    {
        this.leader = leader;
        isAlly = true;
        animal.side = leader.side;
        animal.gameObject.tag = "ally";
        pathFindAbility = GetAbility<PathFindAbility>();
        agressiveAbility = GetAbility<AgressiveAbility>();
        // The path's stopping distance keeps the ally near the leader.
        pathFindAbility.target = leader.transform;
        // An ally no longer wanders or flees on its own.
        PeacefulAbility peacefulAbility = GetAbility<PeacefulAbility>();
        if (peacefulAbility != null)
        {
            peacefulAbility.AddDeactivator(this);
        }
    }

    public override void Act()
    {
        base.Act();
        // Keeps following the leader, except while chasing a prey.
        if (isAlly && (agressiveAbility == null || !agressiveAbility.activated))
        {
            pathFindAbility.target = leader.transform;
        }
    }
}
