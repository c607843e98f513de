/*
 * Performs an area strike when enough endurance is available and the regular attack is active.
 * Activating spends endurance, starts a cooldown that scales with level, plays the special attack
 * animation and damages each opposing animal in the trigger collider's list. For the player's own
 * ability, kills feed mission progress and, in angry-animal mode, the records counter.
 * ApplyCloudData replaces the damage and cooldown settings from remote data.
 */
using UnityEngine;

public class SuperAttackAbility : ActiveAbility
{
    public float enduranceCost = 25;
    public float damage = 100;
    public float perLevelDamageBonus;
    public float baseCooldown = 20;
    public float perLevelCoolDownBonus = -1;

    public PlayerTriggerCollider triggerCollider;

    AttackAbility attackAbility;
    Endurance endurance;

    public override void AbilityStart()
    {
        base.AbilityStart();
        attackAbility = GetAbility<AttackAbility>();
        endurance = GetAbility<Endurance>();
    }

    protected override void Update()
    {
        base.Update();
        // An animal with no Endurance ability is treated as always able to pay the cost.
        bool check1 = endurance == null || endurance.Value >= enduranceCost;

        if (check1 && attackAbility.active)
        {
            AddActivator(this);
        }
        else
        {
            RemoveActivator(this);
        }
    }
    public override void Act()
    {
        base.Act();
        if (endurance != null)
        {
            endurance.Value -= enduranceCost;
        }
        // The cooldown changes by perLevelCoolDownBonus per level: with the defaults of 20 and -1,
        // level 5 gives 15.
        buttonCoolDown.SetTimer(baseCooldown + perLevelCoolDownBonus * level);


        animal.animator.SetTrigger("specialAttack");
        foreach (var gameObject in triggerCollider.collidedObjects)
        {
            // Skips null entries, which in Unity include objects destroyed while still in the
            // list.
            if (gameObject == null) continue;
            Animal col = gameObject.GetComponent<Animal>();
            if (col != null && col.side != animal.side)
            {
                var health = col.GetAbility<Health>();
                if (health != null)
                {
                    // Dealt damage is damage plus perLevelDamageBonus times level. The reward
                    // bookkeeping runs only when ApplyDamage returns true and this ability belongs
                    // to the player.
                    if (health.ApplyDamage(damage + perLevelDamageBonus * level, true, true) && playerAbility)
                    {
                        if (LANRIDOR.GameManager.Instance.IsAngryAnimal)
                            RecordsCounter.Instance.killedAnimals++;

                        // The checks run in order, so an animal without AgressiveAbility counts as
                        // peaceful, and one with both AgressiveAbility and NeutralAbility counts
                        // as neutral rather than as a boss or predator.
                        if (col.GetAbility<AgressiveAbility>() == null)
                        {
                            Mission.Progress(TaskType.KillPeacefulAnimal, 1);
                        }
                        else if (col.GetAbility<NeutralAbility>() != null)
                        {

                            if (LANRIDOR.GameManager.Instance.IsAngryAnimal)
                                RecordsCounter.Instance.killedReward += 1f;
                        }
                        else if (col.GetAbility<BossAbility>() != null)
                        {
                            Mission.Progress(TaskType.KillPredator, 1);
                            Mission.Progress(TaskType.KillBoss, 1);

                            if (LANRIDOR.GameManager.Instance.IsAngryAnimal)
                                RecordsCounter.Instance.killedReward += 10f;
                        }
                        else
                        {
                            Mission.Progress(TaskType.KillPredator, 1);

                            if (LANRIDOR.GameManager.Instance.IsAngryAnimal)
                                RecordsCounter.Instance.killedReward += 1.5f;
                        }

                    }
                    // Outside angry-animal mode, the player sees the target's remaining health as
                    // a fraction of its maximum.
                    if (playerAbility && !LANRIDOR.GameManager.Instance.IsAngryAnimal)
                    {
                        attackAbility.ShowEnemyHealth(health.Value / health.maxValue);
                    }
                }
                else
                {
                    Debug.Log("There is no Health on " + col.name + ". Make sure everything is fine.");
                }
            }
        }
    }
    public override void ApplyCloudData(Animal.CloudAbilitiesData data)
    {
        // The cloud field names differ from the local ones: baseLevel sets damage and regeneration
        // sets the base cooldown.
        damage = data.baseLevel;
        perLevelDamageBonus = data.perLevelBonus;
        baseCooldown = data.regeneration;
        perLevelCoolDownBonus = data.perLevelRegenerationBonus;
    }
}
