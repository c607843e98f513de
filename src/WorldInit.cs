/*
 * Spawns scene objects when it wakes, then removes itself. Plain prefabs are created on every run.
 * Persistent prefabs are created once per process: the static list records which ones already
 * exist across scene loads. One item from `randomSpawn` may also be spawned.
 */
using System.Collections.Generic;
using UnityEngine;
using LANRIDOR;

public class WorldInit : MonoBehaviour {

	/// <summary>
	/// The list is static, so it outlives scene reloads. It holds prefab references, not the
	/// spawned instances.
	/// </summary>
	public static List<GameObject> instantiatedObjects;

	public GameObject[] prefabs;

	public GameObject[] dontDestroyOnLoadPrefabs;

	public GameObject[] randomSpawn;

	void Awake() {
		if (instantiatedObjects == null)
			instantiatedObjects = new List<GameObject>();

		for (int i = 0; i < prefabs.Length; i++) {
			if (prefabs [i] != null) {
				GameObject instance = Instantiate (prefabs [i]);
			}
		}

		for (int i = 0; i < dontDestroyOnLoadPrefabs.Length; i++) {
			// A prefab already recorded is skipped, which avoids duplicate persistent objects when
			// a scene loads again.
			if (!instantiatedObjects.Contains(dontDestroyOnLoadPrefabs[i])) {
				GameObject instance = Instantiate (dontDestroyOnLoadPrefabs [i]);
				DontDestroyOnLoad (instance);
				instantiatedObjects.Add (dontDestroyOnLoadPrefabs [i]);
			}
		}

		if (randomSpawn != null && randomSpawn.Length > 0) {
			// `RandomItem` returns one item from the array. A null entry spawns nothing.
			GameObject spawnableObject =  randomSpawn.RandomItem<GameObject>();
			if (spawnableObject != null) {
				Instantiate (spawnableObject);
			}
		}

		// Only this component is destroyed, not its GameObject.
		Destroy (this);
	}

	bool Contains(int[] array, int number) {
		for (int i = 0; i < array.Length; i++) {
			if (array [i] == number)
				return true;
		}
		return false;
	}

	void Start () {
		
	}

	void Update () {
		
	}
}
