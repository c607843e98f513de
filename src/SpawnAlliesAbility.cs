/*
 * Lets an animal summon allies in two stages: activating drops a spawner at the animal's position,
 * and the animal must then stand inside that spawner's trigger until its progress fills. Allies
 * are then created with stats scaled by the ally ability levels and counted toward the pack limit.
 * AbilityStart must run first, because it caches the abilities that Update, Act and the trigger
 * handlers read.
 */
using UnityEngine;

public class SpawnAlliesAbility : ActiveAbility
{
    public AlliesSpawner spawnerPrefab;
    public Bot allyPrefab;

    SpawnAllies spawnStat;
    AllyAttackAbility allyAttackAbility;
    AllyGrowspeedAbility allyGrowspeedAbility;
    AllyHealthAbility allyHealthAbility;
    SizeOfPackAbility sizeOfPackAbility;

    public override void AbilityStart()
    {
        base.AbilityStart();
        spawnStat = GetAbility<SpawnAllies>();
        // Puts this ability in the animal's collisionCheckers list, alongside the trigger handlers
        // it overrides below.
        animal.collisionCheckers.Add(this);

        allyAttackAbility = GetAbility<AllyAttackAbility>();
        allyGrowspeedAbility = GetAbility<AllyGrowspeedAbility>();
        allyHealthAbility = GetAbility<AllyHealthAbility>();

        sizeOfPackAbility = GetAbility<SizeOfPackAbility>();
    }

    protected override void Update()
    {
        base.Update();
        // Spawning is offered only while the charge is full and the pack count is below
        // MaxAllies.
        if (spawnStat.Value == spawnStat.maxValue && sizeOfPackAbility.spawned < sizeOfPackAbility.MaxAllies)//cooldown is finished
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
        // Emptying the charge drops it below maxValue, so Update withdraws the activator until the
        // charge refills.
        spawnStat.Value = 0;
        AlliesSpawner spawner = Instantiate(spawnerPrefab, animal.transform.position, animal.transform.rotation);
        // The spawner makes one ally, and parentAnimal lets the trigger handlers ignore spawners
        // that belong to other animals.
        spawner.spawnCount = 1;
        spawner.parentAnimal = animal;
        UIController.Instance.ResetProgressBar(buttonSprite, 0);

    }
    public override void AnimalOnTriggerStay(Collider col)
    {
        AlliesSpawner spawner = col.GetComponent<AlliesSpawner>();
        if (spawner != null && spawner.parentAnimal == animal && sizeOfPackAbility.spawned < sizeOfPackAbility.MaxAllies)
        {
            // Progress rises 0.1 per second spent inside, so a spawner fills in about 10 seconds.
            spawner.currentProgress += Time.deltaTime * 0.1f;
            UIController.Instance.ShowProgress(buttonSprite, spawner.currentProgress, 3, false);
            if (spawner.currentProgress >= 1)
            {
                spawner.currentProgress = 0;
                for (int i = 0; i < spawner.spawnCount; i++)
                {
                    var ally = Instantiate(allyPrefab, spawner.transform.position, Quaternion.identity);
                    AllyAbility abil = ally.GetAbility<AllyAbility>();
                    abil.SetAlly(this.animal);
                    sizeOfPackAbility.spawned++;
                    // Ally max health grows linearly with the ally health level: base 50, bonus 10
                    // and level 3 give 80. Attack damage on the next line follows the same
                    // pattern.
                    abil.GetAbility<Health>().maxValue = allyHealthAbility.baseHealth + allyHealthAbility.perLevelBonus * allyHealthAbility.level;
                    abil.GetAbility<AttackAbility>().damage = allyAttackAbility.baseAttack + allyAttackAbility.perLevelBonus * allyAttackAbility.level;
                    var anim = ally.GetAbility<CustomizeModelAbility>();
                    if (anim)
                    {
                        int except = Player.Instance.GetAbility<CustomizeAbillity>().selected;
                        int rand;
                        // Rolls again until the index differs from the player's selected model, so
                        // allies never look like the player; a single model is taken as it is.
                        do
                        {
                            rand = Random.Range(0, anim.animators.Length);
                        }
                        while (rand == except && anim.animators.Length > 1);

                        ally.GetAbility<CustomizeModelAbility>().SetCustom(rand);

                    }
                }

                // The filled spawner is destroyed, so each spawner yields its allies only once.
                Destroy(spawner.gameObject);
            }
        }
    }
    public override void AnimalOnTriggerExit(Collider col)
    {
        AlliesSpawner spawner = col.GetComponent<AlliesSpawner>();
        if (spawner != null && spawner.parentAnimal == animal)
        {
            // Stepping out discards partial progress, so the whole wait must be spent inside in
            // one stretch.
            spawner.currentProgress = 0;
            UIController.Instance.ShowProgress(buttonSprite, spawner.currentProgress, 3, false);
        }
    }
}
