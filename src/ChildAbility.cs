/*
 * Makes a newborn walk around its home at a quarter of normal speed while it is timed. If it has a
 * mother, her ally and peaceful abilities are switched off and her path target becomes the child,
 * so she follows it. Each Act picks a new random point near home. Update drains the parent's timer
 * bar and calls parent.AllDie once 90 seconds have passed. GrowUp undoes the start-up changes and
 * removes the mother.
 */
using UnityEngine;

public class ChildAbility : PassiveAbility
{
    PathFindAbility pathFindAbility;
    PeacefulAbility peacefulAbility;
    AllyAbility allyAbility;
    MoveAbility moveAbility;
    Transform runTargetTransform;
    public LayerMask foodLayerMask;
    public float eatFoodRadius = 0.5f;
    public Transform home;
    EatAbility eatAbility;
    public Animal parentFemale;

    PeacefulAbility parentPeacefulAbility;
    AllyAbility parentAllyAbility;
    PathFindAbility parentPathFindAbility;
    Health healthAbility;

    public MakeChildAbility parent;
    public float childsBirthTime;

    public override void AbilityStart()
    {
        base.AbilityStart();
        pathFindAbility = GetAbility<PathFindAbility>();
        peacefulAbility = GetAbility<PeacefulAbility>();
        allyAbility = GetAbility<AllyAbility>();
        moveAbility = GetAbility<MoveAbility>();
        healthAbility = GetAbility<Health>();

        if (parentFemale != null)
        {
            parentAllyAbility = parentFemale.GetAbility<AllyAbility>();
            parentAllyAbility.AddDeactivator(this);
            parentPeacefulAbility = parentFemale.GetAbility<PeacefulAbility>();
            parentPeacefulAbility.AddDeactivator(this);
            parentPathFindAbility = parentFemale.GetAbility<PathFindAbility>();
            parentPathFindAbility.target = transform;
        }

        peacefulAbility.AddDeactivator(this);
        allyAbility.AddDeactivator(this);

        if (home != null)
        {
            runTargetTransform = new GameObject("childRunTarget").transform;
            runTargetTransform.position = home.position;
        }
        moveAbility.speedMultiplyer = 0.25f;
        childsBirthTime = Time.time;
    }

    public void ForceStart()
    {
        AbilityStart();
    }


    public override void Act()
    {
        base.Act();
        // Each offset is drawn from -1 to 1 and then scaled. With eatFoodRadius 0.5, x and z fall
        // between -0.5 and 0.5, so the target lies in a 1 by 1 square centred on home.
        float x = UnityEngine.Random.Range(-1f, 1f)* eatFoodRadius;
        float z = UnityEngine.Random.Range(-1f, 1f) * eatFoodRadius;
        runTargetTransform.position = home.position + new Vector3(x, 0, z);
        pathFindAbility.target = runTargetTransform;
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        // The count drops only when the object is inactive and health is exactly 0 at destruction.
        // The new value is written to PlayerPrefs under "childsCount".
        if (!gameObject.activeInHierarchy && healthAbility.Value == 0)
        {
            parent.childsCount--;
            PlayerPrefs.SetInt("childsCount", parent.childsCount);
        }
    }

    /// <summary>
    /// Takes this child's deactivator off the parent ability and its own peaceful and ally
    /// abilities, undoing AbilityStart. It then deactivates itself, restores full speed and sets
    /// the scale to 0.75.
    /// </summary>
    public void GrowUp()
    {
        parent.RemoveDeactivator(this);
        peacefulAbility.RemoveDeactivator(this);
        allyAbility.RemoveDeactivator(this);
        AddDeactivator(this);
        moveAbility.speedMultiplyer = 1;
        animal.transform.localScale = Vector3.one * 0.75f;
        if (parentFemale != null)
        {
            Instantiate(GamePrefabs.Instance.childGrowUpParticles, animal.transform.position, Quaternion.identity);
            Destroy(parentFemale.gameObject, 0.1f);
        }
    }

    private void Update()
    {
        // Fill is what is left of a 90 second window. For example, 45 seconds after birth it is 1
        // - 45/90 = 0.5, and at 90 seconds it reaches 0.
        parent.childsTimerBar.fillAmount = 1- (Time.time - childsBirthTime) / 90f;
        if (childsBirthTime+90 < Time.time)
        {
            parent.AllDie();
        }
    }
}
