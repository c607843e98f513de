/*
 * A bot animal that drives its MoveAbility from its PathFindAbility every frame. At Start it looks
 * up its abilities and may create a coloured map marker: allies get one ten units above them, and
 * bosses get one at their position. When it is destroyed, it frees that marker's material and
 * removes itself from BotManager.
 */
using UnityEngine;

public class Bot : Animal
{
    public bool mustLookOnTarget;

    private MoveAbility moveAbility;
    private PathFindAbility pathFindAbility;

    [System.NonSerialized] public BotManager.BotArea spawnArea;
    [HideInInspector] public Transform spawnPoint;

    private Health health;

    void Start()
    {
        moveAbility = GetAbility<MoveAbility>();
        pathFindAbility = GetAbility<PathFindAbility>();
        CreateMark();

        health = GetAbility<Health>();
    }

    private void CreateMark()
    {
        // The ally check comes first, so an animal with both AllyAbility and BossAbility gets an
        // ally colour, not red.
        if ((bool)GetAbility<AllyAbility>())
        {
            var mapMarkPrefab = GamePrefabs.Instance.mapMark;
            mapMark = Instantiate(
                mapMarkPrefab,
                transform.position + 10f * Vector3.up,
                mapMarkPrefab.transform.rotation
            );

            mapMark.transform.SetParent(LANRIDOR.GameManager.Instance.mapMarksContainer);

            var renderer = mapMark.GetComponentInChildren<Renderer>();
            // Reading Renderer.material gives this renderer its own copy of the material, so
            // tinting it leaves the prefab's shared material alone. OnDestroy disposes of that
            // copy.
            var material = renderer.material;

            if ((bool)GetAbility<ChildAbility>())
            {
                material.color = Color.green;
            }
            else
            {
                material.color = Color.yellow;
            }
        }
        else if ((bool)GetAbility<BossAbility>())
        {
            var mapMarkPrefab = GamePrefabs.Instance.mapMark;
            mapMark = Instantiate(
                mapMarkPrefab,
                transform.position,
                mapMarkPrefab.transform.rotation
            );

            mapMark.transform.parent = LANRIDOR.GameManager.Instance.mapMarksContainer;

            var renderer = mapMark.GetComponentInChildren<Renderer>();
            var material = renderer.material;
            material.color = Color.red;
        }
    }

    protected override void Update()
    {
        base.Update();

        if (pathFindAbility.active)
        {
            // PathFindAbility gives a world-space direction, and this turns it into the bot's
            // local space before MoveAbility gets it.
            var direction = transform.InverseTransformDirection(pathFindAbility.moveDirection);
            moveAbility.moveDirection = direction;
        }

        // The bot turns to face its target only after it arrives, and only while its health is
        // above zero. If there is no Health ability, it never turns.
        if (mustLookOnTarget &&
            pathFindAbility.TargetReached &&
            health != null &&
            health.Value > 0f)
        {
            transform.LookAt(pathFindAbility.target.position.XZ(transform.position));
        }
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        // The marker's own material instance goes with it.
        if (mapMark != null)
            Destroy(mapMark.GetComponentInChildren<Renderer>().material);

        // BotManager is checked for null before the bot is removed from it.
        if (BotManager.Instance != null)
            BotManager.Instance.RemoveBot(this);
    }

}
