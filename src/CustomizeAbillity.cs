/*
 * Picks a variant index at start and hands it to Set, which subclasses override to apply it. A
 * non-player animal left at -1 gets a random index, and indexes past totalObjects wrap to 0.
 */
using UnityEngine;

public class CustomizeAbillity : Ability {
	public int totalObjects;

	[Header ("Customize")]
	public int selected = -1;

	public override void AbilityStart ()
	{
		base.AbilityStart ();
		if (selected < 0 && !playerAbility) {
			selected = Random.Range (0, totalObjects);
		}
		SetCustom (selected);
	}

	public void SetCustom (int set)
	{
		if (set >= totalObjects) {
			set = 0;
		}
		selected = set;
		Set ();
	}

	public void SetCustom ()
	{
		Set ();
	}

	protected virtual void Set ()
	{
	}
}
