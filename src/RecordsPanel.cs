/*
 * Writes run statistics into text labels. The reward overload also sets the reward label.
 */
using UnityEngine;
using UnityEngine.UI;

public class RecordsPanel : MonoBehaviour {
	public Text distanceText;
	public Text killedText;
	public Text spawnedText;

	public Text rewardText;

	public void Set(int meters, int killedAnaimals, int spawnedAnimals) {
		distanceText.text = meters + " meters";
		killedText.text = killedAnaimals + " killed";
		spawnedText.text = spawnedAnimals + " allies";
	}

	public void Set(int meters, int killedAnaimals, int spawnedAnimals, int reward) {
		rewardText.text = reward.ToString();

		// After setting the reward, this delegates to the three-value overload for the other
		// labels.
		Set (meters, killedAnaimals, spawnedAnimals);
	}
}
