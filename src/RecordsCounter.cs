using UnityEngine;
using LANRIDOR;

/// <summary>
/// Counts the AngryAnimals run: the meters the player moves, the kills and their reward (added by
/// the attack abilities) and the allies hatched. Shows them each frame and the totals at the end.
/// </summary>
public class RecordsCounter : MonoBehaviour {

	private static RecordsCounter instance;

	/// <summary>
	/// Found lazily with FindObjectOfType on first use.
	/// </summary>
	public static RecordsCounter Instance { get { if (instance == null) instance = FindObjectOfType <RecordsCounter> (); return instance; } }

	public int killedAnimals;
	public float killedReward;

	private float meters;
	private Vector3 lastPosition;

	/// <summary>
	/// Null when the player has no pack ability; then no allies are counted.
	/// </summary>
	private SizeOfPackAbility sizeOfPack;

	void Start () {
		lastPosition = Player.Instance.transform.position;
		sizeOfPack = Player.Instance.GetAbility<SizeOfPackAbility> ();
	}

	void Update () {
		if (!GameManager.Instance.IsAngryAnimal)
			return;

		Vector3 position = Player.Instance.transform.position;
		meters += Vector3.Distance (position, lastPosition);
		lastPosition = position;

		UIController.Instance.UpdateRecords ((int)meters, killedAnimals, Spawned ());
	}

	/// <summary>
	/// Fills the lose panel; the reward shown is killedReward, whole units.
	/// </summary>
	public void ShowTotalRecords () {
		UIController.Instance.ShowTotalRecords ((int)meters, killedAnimals, Spawned (), (int)killedReward);
	}

	int Spawned () {
		return sizeOfPack != null ? sizeOfPack.spawned : 0;
	}
}
