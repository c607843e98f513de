/*
 * Runs a delayed melee hit: Act spends endurance, triggers the attack animation and lengthens the
 * move delay, then Update calls ActAttack once attackDelay seconds have passed, and ActAttack
 * damages opposite-side animals inside the trigger. attackStartTimer carries the pending hit
 * between the two steps. When playerAbility is set, kills advance missions and, while
 * IsAngryAnimal is set, the records counter; when IsAngryAnimal is not set, hits show the target's
 * health on enemyHealthBar for three seconds.
 */
using System.Collections;
using UnityEngine;
using LANRIDOR;

public class AttackAbility: ActiveAbility
{
    public float damage = 10;
    public float damageMultiplier = 1;
    public float attackDelay = 0.2f;
    public float animationDuration = 0.3f;
    
    public bool singeAnimalPerAttack = true;
    public float enduranceCost = 5f;
    
    public float[] perLevelDamage;
    
    public PlayerTriggerCollider trigger;
    public StatBar enemyHealthBar;

    private MoveAbility moveAbility;
    private Endurance endurance;

    /// <summary>
    /// -1 means no hit is pending; a second Act before the delay ends restarts the wait instead of
    /// queuing another hit.
    /// </summary>
    private float attackStartTimer =- 1;

    [HideInInspector]
    public Coroutine showEnemiesHealthCoroutine;

    public System.Action Attack;

    public override void AbilityAwake()
    {
        base.AbilityAwake();
        AddActivator(this);
    }

    public override void AbilityStart()
    {
        base.AbilityStart();
        moveAbility = GetAbility<MoveAbility>();
        endurance = GetAbility<Endurance>();
        
        if (playerAbility && !inMenu)
            enemyHealthBar.gameObject.SetActive(false);
    }

    protected override void Update()
    {
        base.Update();
        
        if (inMenu)
            return;
        
        // Example: Act at time 5.0 with attackDelay 0.2 lands the hit on the first frame at or
        // after 5.2.
        if (attackStartTimer >= 0 && attackStartTimer + attackDelay <= Time.time)
        {
            ActAttack();
            attackStartTimer = -1;
        }

        // Keeps the player's bar hidden until ShowEnemyHealth first starts a display.
        if (playerAbility && showEnemiesHealthCoroutine == null)
            enemyHealthBar.gameObject.SetActive(false);
    }

    /// <summary>
    /// Animals without Endurance always pass; otherwise 5 endurance meets a cost of 5 but 4.9 does
    /// not.
    /// </summary>
    private bool CheckEndurance()
    {
        if (endurance != null)
        {
            if (endurance.Value >= enduranceCost)
                return true;

            return false;
        }

        return true;
    }

    /// <summary>
    /// Endurance is charged at the swing, not when the hit lands, and a refusal returns before
    /// base.Act so nothing is triggered.
    /// </summary>
    public override void Act()
    {
        if (!CheckEndurance())
            return;
        base.Act();
        attackStartTimer = Time.time;
        animal.animator.SetTrigger("attack");
        moveAbility.delay += animationDuration;
        
        if (endurance != null)
            endurance.Change(-enduranceCost);
    }
    
    void ActAttack()
    {
        // Listeners are called on every damage pass, even one that hits nothing.
        if (Attack != null)
            Attack();
        
        
        foreach (GameObject collidedObject in trigger.collidedObjects)
        {
            if (collidedObject != null)
            {
                
                Animal collidedAnimal = collidedObject.GetComponent<Animal>();
                if (collidedAnimal != null && animal.side != collidedAnimal.side)
                {
                    Health health = collidedAnimal.GetAbility<Health>();
                    if (health != null)
                    {
                        // A true result is handled as a kill. Example: damage 10 with
                        // damageMultiplier 1.5 deals 15.
                        if (health.ApplyDamage(damage*damageMultiplier, true, true))
                        {
                            if (playerAbility)
                            {
                                if (GameManager.Instance.IsAngryAnimal)
                                {
                                    RecordsCounter.Instance.killedAnimals++;
                                }

                                // Without AgressiveAbility the kill counts as peaceful; with it,
                                // NeutralAbility adds reward 1 and no mission, BossAbility counts
                                // as predator and boss for reward 10, and anything else is a
                                // predator for 1.5.
                                if(collidedAnimal.GetAbility<AgressiveAbility>() == null) 
                                { 
                                     Mission.Progress(TaskType.KillPeacefulAnimal, 1); 
                                } 
                                else if(collidedAnimal.GetAbility<NeutralAbility>() != null)
                                {
                                    if (GameManager.Instance.IsAngryAnimal)
                                    {
                                        RecordsCounter.Instance.killedReward += 1f;
                                    }
                                }
                                else if(collidedAnimal.GetAbility<BossAbility>() != null) 
                                {
                                    Mission.Progress(TaskType.KillPredator, 1); 
                                    Mission.Progress(TaskType.KillBoss, 1);
                                    if (GameManager.Instance.IsAngryAnimal)
                                    {
                                        RecordsCounter.Instance.killedReward += 10f;
                                    }
                                }
                                else 
                                {
                                    Mission.Progress(TaskType.KillPredator, 1); 
                                    if (GameManager.Instance.IsAngryAnimal)
                                    {
                                        RecordsCounter.Instance.killedReward += 1.5f;
                                    }
                                }
                            }

                            // Only a kill can end the loop, so non-lethal hits land on every
                            // target in range, and the killed target's health bar is skipped.
                            if (singeAnimalPerAttack) 
                                break;
                        }

                        if (playerAbility && !GameManager.Instance.IsAngryAnimal)
                            ShowEnemyHealth(health.Value/health.maxValue);


                    }
                    else
                    {
                        Debug.Log("There is no Health on " + collidedAnimal.name + ". Make sure everything is fine.");
                    }
                }
            }
        }        
    }
    
    /// <summary>
    /// A new hit stops the running coroutine, so the three-second display restarts from this call.
    /// </summary>
    public void ShowEnemyHealth(float value)
    {
        enemyHealthBar.fillAmount = value;
        
        if (showEnemiesHealthCoroutine != null)
            StopCoroutine(showEnemiesHealthCoroutine);
            
        showEnemiesHealthCoroutine = StartCoroutine(ShowEnemiesHealthCoroutine());
    }
    
    IEnumerator ShowEnemiesHealthCoroutine()
    {
        enemyHealthBar.gameObject.SetActive(true);
        
        float t = Time.time + 3;        
        while (t > Time.time)
            yield return 0;
        
        enemyHealthBar.gameObject.SetActive(false);
    }
    
    public override void UpdateLevel()
    {
        base.UpdateLevel();
        
        // level must be a valid index into perLevelDamage.
        if (playerAbility)
            damage = perLevelDamage[level];
    }
    
    /// <summary>
    /// Keeps the array's length and writes a linear series: baseLevel 10 and perLevelBonus 2 give
    /// 10, 12, 14.
    /// </summary>
    public override void ApplyCloudData(Animal.CloudAbilitiesData data)
    {
        for (int i = 0; i < perLevelDamage.Length; i++)
            perLevelDamage[i] = data.baseLevel +data.perLevelBonus*i;
    }
}
