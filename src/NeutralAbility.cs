/*
 * Keeps the animal non-aggressive until it is hurt. AbilityStart blocks AgressiveAbility. The
 * first Act that sees health below max blocks PeacefulAbility, unblocks aggression and then
 * deactivates this ability.
 */
using UnityEngine;

public class NeutralAbility : PassiveAbility
{
    Health health;
    PeacefulAbility peacefulAbility;
    AgressiveAbility agressiveAbility;

    public override void AbilityStart()
    {
        base.AbilityStart();
        health = GetAbility<Health>();
        peacefulAbility = GetAbility<PeacefulAbility>();
        agressiveAbility = GetAbility<AgressiveAbility>();
        agressiveAbility.AddDeactivator(this);
    }

    public override void Act()
    {
        base.Act();
        if (health.Value < health.maxValue)
        {
            peacefulAbility.AddDeactivator(this);
            agressiveAbility.RemoveDeactivator(this);
            AddDeactivator(this);
        }
    }
}
