/*
 * Shows only the selected variant and makes the chosen animator the animal's animator. Animators
 * are used over plain game objects whenever both arrays have entries.
 */
using UnityEngine;

public class CustomizeModelAbility : CustomizeAbillity {
	public Animator[] animators;
	public GameObject[] gameObjects;
	
	public override void AbilityAwake ()
	{
		base.AbilityAwake ();

		// If both arrays are empty, totalObjects keeps its serialized value.
		if (animators.Length > 0) {
			totalObjects = animators.Length;
		} else if (gameObjects.Length > 0) {
			totalObjects = gameObjects.Length;
		}

	}
	
	protected override void Set ()
	{
		if (animators.Length > 0) {
			for (int i = 0; i < animators.Length; i++) {
				animators [i].gameObject.SetActive (i == selected);
			}
			animal.animator = animators [selected];
		} else {
			for (int i = 0; i < gameObjects.Length; i++) {
				gameObjects [i].SetActive (i == selected);
			}
	
		}
	}
}
