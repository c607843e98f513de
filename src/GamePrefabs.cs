/*
 * Spawns prefab groups at marker points when the scene wakes, then watches them. Awake runs Spawn
 * on each GameItem, and Update calls CheckSpawned every frame, so each group looks at one of its
 * spawned objects per frame. Every group keeps a pool of free points: spawning takes a point out
 * of the pool, and a destroyed object gives its point back, with a replacement spawned when
 * keepCount is set.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class GamePrefabs : MonoBehaviour
{
    private static GamePrefabs instance;
    public static GamePrefabs Instance
    {
        get
        {
            // Found on first access and cached; while no GamePrefabs exists, the field stays null
            // and each access searches again.
            if (instance == null) instance = FindObjectOfType<GamePrefabs>();
            return instance;
        }

    }
    public List<GameItem> items;


    public GameObject[] allys;
    public GameObject makeChildParticles;
    public GameObject childBot;
    public GameObject childGrowUpParticles;

    public GameObject[] bloodParticles;

    public GameObject mapMark;

    public GameObject mannequinCamera;

    public Canvas canvasHealthBar;

    [SerializeField]
    private Transform carPointsContainer;
    public Transform[] carPoints;

    private void Awake()
    {
        foreach (var item in items)
        {
            item.Spawn();
        }
    }


    private void Start()
    {
        // Car points are read only outside the scene at build index 0.
        if (SceneManager.GetActiveScene().buildIndex != 0)
        {
            carPoints = carPointsContainer.Childs();
        }
    }

    private void Update()
    {
        foreach (var item in items)
        {
            item.CheckSpawned();
        }
    }



    [System.Serializable]
    public class GameItem
    {
        public string name;
        public string tag;
        public GameObject[] items;

        public Transform pointsContainer;

        [HideInInspector]
        public Transform container;
        [HideInInspector]
        public Transform[] points;

        public int spawnCount;
        public bool keepCount;

        public bool spawnAll = true;

        public bool randomYRotation = true;

        private int checkIndex;

        private List<Spawned> spawned;
        private List<Transform> usefulPoints;

        public void Spawn()
        {

            points = pointsContainer.Childs();

            // Only the first Spawn builds the container, the free-point pool and the spawned list;
            // a later call reuses them as they are.
            if (container == null)
            {
                container = new GameObject(name).transform;
                container.parent = GamePrefabs.Instance.transform;
                usefulPoints = new List<Transform>(points);
                spawned = new List<Spawned>();
            }

            // Filling every point empties the pool; otherwise spawnCount objects go to random free
            // points, each one taking its point out of the pool.
            if (spawnAll)
            {
                for (int i = 0; i < points.Length; i++)
                {
                    SpawnItem(points[i]);
                }
            }
            else
            {
                for (int i = 0; i < spawnCount; i++)
                {
                    SpawnItem(usefulPoints.RandomItem());
                }
            }

        }

        private void SpawnItem(Transform point)
        {
            var rot = randomYRotation ? QuaternionExtensions.RandomYRotation() : point.rotation;
            GameObject go = GameObject.Instantiate(items.RandomItem(), point.position, rot);
            go.transform.parent = container;
            // With an empty tag, the prefab keeps its own tag.
            if (!string.Equals(tag, string.Empty)) go.tag = tag;
            var spawn = new Spawned(go, point);
            spawned.Add(spawn);
            usefulPoints.Remove(point);
        }
        public void CheckSpawned()
        {
            // One entry per call, each call the next one; past the end the index starts over at 0.
            // After a removal the index stays, as the next entry has moved into it.
            if (checkIndex >= spawned.Count || checkIndex < 0)
            {
                checkIndex = 0;
                return;
            }

            // Unity compares a destroyed object equal to null. Example with keepCount, entries 0
            // to 2 and free point A: entry 2 is gone, so a new object spawns at A as entry 3, and
            // the old point rejoins the pool. Entry 2 is then removed, and the new object becomes
            // entry 2 for the next call.
            if (spawned[checkIndex].go == null)
            {
                // The replacement is placed before the freed point rejoins the pool, so it lands
                // on a different point; with no other point free it takes the freed one.
                if (keepCount && usefulPoints.Count == 0) SpawnItem(spawned[checkIndex].point);
                else
                {
                    if (keepCount) SpawnItem(usefulPoints.RandomItem());
                    usefulPoints.Add(spawned[checkIndex].point);
                }
                spawned.RemoveAt(checkIndex);
            }
            else checkIndex++;
        }

        /// <summary>
        /// Links an instance to the point it was placed on, so that point can be freed once the
        /// instance is gone.
        /// </summary>
        public class Spawned
        {
            public GameObject go;
            public Transform point;

            public Spawned(GameObject _go, Transform _point)
            {
                go = _go;
                point = _point;
            }
        }
    }
}
