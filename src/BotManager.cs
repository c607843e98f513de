/*
 * Spawns and culls bots for several configured areas around the player, and places allied units at
 * start. Start creates a shared container and runs each area's Initialize to spawn a first batch.
 * It then starts an endless coroutine that refills each area up to its cap using free points. Each
 * frame, every area checks a slice of its bots and destroys those beyond its maximum distance.
 * RemoveBot releases a bot's entry and its spawn point so the point can be reused.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class BotManager : MonoBehaviour
{
    private static BotManager instance;
    public static BotManager Instance
    {
        get
        {
            // Found by scene search on first use and cached.
            if (instance == null) instance = FindObjectOfType<BotManager>();
            return instance;
        }
    }

    /// <summary>
    /// Settings and bookkeeping for one spawn region. Bots appear only at its points whose distance
    /// from the player is strictly between the min and max.
    /// </summary>
    [System.Serializable]
    public class BotArea
    {
        public string name;
        public Transform pointsContainer;
        [HideInInspector] public Transform[] points;
        public Bot[] botsPrefabs;

        public float minBotSpawnDistance = 100;
        public float maxBotSpawnDistance = 150;
        public int maxActiveBots = 30;
        public int respawnSpeed = 10;
        public int botCheckStep = 10;

        public List<Bot> spawnedBots;
        /// <summary>
        /// Squared distances let checks compare against sqrMagnitude without a square root, so a
        /// max of 150 becomes 22500.
        /// </summary>
        public float sqrMaxBotDistance;
        public float sqrMinBotDistance;
        public Transform botContainer;
        /// <summary>
        /// Index of the batch of botCheckStep bots that the next Update checks.
        /// </summary>
        public int currentStep;

        /// <summary>
        /// Spawn points that currently hold a bot. The respawn coroutine skips these and counts
        /// them toward maxActiveBots.
        /// </summary>
        public List<Transform> spawnedTransforms;


        public void Initialize()
        {
            // Needs the manager's areasContainer, which Start creates before calling Initialize.
            botContainer = new GameObject(name).transform;
            botContainer.SetParent(Instance.areasContainer);

            sqrMaxBotDistance = maxBotSpawnDistance * maxBotSpawnDistance;
            sqrMinBotDistance = minBotSpawnDistance * minBotSpawnDistance;

            points = pointsContainer.Childs();
            List<Transform> botPoints = new List<Transform>(points);

            // i grows only when a spawn succeeds, but every attempt removes its point, so the loop
            // ends after at most points.Length tries even if few points are in range.
            for (int i = 0; i < maxActiveBots && botPoints.Count > 0;)
            {
                int rndIndex = Random.Range(0, botPoints.Count);
                Transform rndPoint = botPoints[rndIndex];
                float sqrDistance = (Player.Instance.transform.position - rndPoint.position).sqrMagnitude;
                if (sqrDistance > sqrMinBotDistance && sqrDistance < sqrMaxBotDistance)
                {
                    Bot bot = Instantiate(botsPrefabs.RandomItem(), rndPoint.position, rndPoint.rotation, botContainer);
                    bot.spawnArea = this;
                    spawnedBots.Add(bot);
                    bot.spawnPoint = rndPoint;
                    spawnedTransforms.Add(rndPoint);
                    i++;
                }
                botPoints.RemoveAt(rndIndex);
            }
        }

        public void Update()
        {
            // Checks one slice per frame. With 25 bots and a step of 10, frames cover bots 0-9,
            // 10-19 and 20-24, then 3*10 > 25 resets the step to 0.
            int count = currentStep * botCheckStep;
            for (int i = count; i < count + botCheckStep && i < spawnedBots.Count; i++)
            {
                CheckBot(spawnedBots[i]);
            }
            currentStep++;
            // With exactly 20 bots the reset waits until 30 > 20, so one frame checks nothing.
            if (currentStep * botCheckStep > spawnedBots.Count)
            {
                currentStep = 0;
            }
        }

        void CheckBot(Bot bot)
        {
            CheckBot(bot.gameObject);
        }

        void CheckBot(GameObject bot)
        {
            float sqrDistance = (Player.Instance.transform.position - bot.transform.position).sqrMagnitude;
            if (sqrDistance > sqrMaxBotDistance)
            {
                // Destroys the object only, and leaves spawnedBots and spawnedTransforms
                // untouched.
                Destroy(bot);
            }
        }

        /// <summary>
        /// Frees the bot's spawn point for reuse and drops the bot from the live list. A bot with
        /// no spawnArea is ignored.
        /// </summary>
        public void RemoveBot(Bot bot)
        {
            if (bot != null && bot.spawnArea != null)
            {
                if (bot.spawnPoint != null)
                {
                    spawnedTransforms.Remove(bot.spawnPoint);
                }

                spawnedBots.Remove(bot);
            }
        }
    }

    public List<BotArea> botAreas;
    public Transform allysPointsContainer;
    [HideInInspector] public Transform[] allysPoints;

    public int allysCount = 5;

    Transform player;

    Transform areasContainer;

    void Awake()
    {
        // Collected in Awake so the ally points exist before Start places allies.
        allysPoints = allysPointsContainer.Childs();
    }

    // Use this for initialization
    void Start()
    {
        // Created first because each area's Initialize parents its bot container here.
        areasContainer = new GameObject("BotAreasContainer").transform;
        player = Player.Instance.transform;

        Initialize();
        StartCoroutine(InstantiateBotsCoroutine());
    }

    // Update is called once per frame
    void Update()
    {
        foreach (var area in botAreas)
        {
            area.Update();
        }
    }

    void Initialize()
    {
        foreach (var area in botAreas)
        {
            area.Initialize();
        }
        // Points are drawn with repetition, so several allies may share one point. Each spawn
        // position passes through RandomizeXZ(2).
        for (int i = 0; i < allysCount; i++)
        {
            Transform tr = allysPoints.RandomItem();
            GameObject ally = Instantiate(GamePrefabs.Instance.allys.RandomItem(), tr.position.RandomizeXZ(2), tr.rotation, areasContainer);
        }
    }

    IEnumerator InstantiateBotsCoroutine()
    {
        while (true)
        {
            foreach (var botArea in botAreas)
            {
                // Free points for this area are all its points minus those already occupied.
                List<Transform> botPoints = new List<Transform>(botArea.points);
                botPoints.RemoveAll((Transform o) => { return botArea.spawnedTransforms.Contains(o); });
                yield return 0;
                // Read after the yield, so removals during that frame are counted.
                int spawnedCount = botArea.spawnedTransforms.Count;
                for (int i = 0; spawnedCount < botArea.maxActiveBots && botPoints.Count > 0;)
                {
                    int rndIndex = Random.Range(0, botPoints.Count);
                    Transform rndPoint = botPoints[rndIndex];
                    float sqrDistance = (player.position - rndPoint.position).sqrMagnitude;
                    if (sqrDistance > botArea.sqrMinBotDistance && sqrDistance < botArea.sqrMaxBotDistance)
                    {
                        Bot bot = Instantiate(botArea.botsPrefabs.RandomItem(), rndPoint.position, rndPoint.rotation, botArea.botContainer);
                        bot.spawnArea = botArea;
                        botArea.spawnedBots.Add(bot);
                        bot.spawnPoint = rndPoint;
                        botArea.spawnedTransforms.Add(rndPoint);
                        spawnedCount++;
                    }
                    botPoints.RemoveAt(rndIndex);
                    i++;
                    // Yields after respawnSpeed + 1 attempts, so with respawnSpeed 10 eleven
                    // points are tried per frame.
                    if (i > botArea.respawnSpeed)
                    {
                        i = 0;
                        yield return 0;
                    }
                }
                yield return 0;
            }
        }

    }

    public void RemoveBot(Bot bot)
    {
        if (bot != null && bot.spawnArea != null)
        {
            bot.spawnArea.RemoveBot(bot);
        }
    }

    /// <summary>
    /// Picks a random point from the bot's own area, or from a random area when the bot has none.
    /// </summary>
    public Transform GetTargetPoint(Bot bot)
    {
        if (bot.spawnArea != null)
        {
            return bot.spawnArea.points.RandomItem();
        }
        else
        {
            return botAreas.RandomItem().points.RandomItem();
        }
    }
}
