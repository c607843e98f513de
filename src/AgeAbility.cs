using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The animal's age: the selected age sets the animal's scale.
/// </summary>
public class AgeAbility : CustomizeAbillity {
	public List<Age> ages;

	public override void AbilityAwake ()
	{
		base.AbilityAwake ();
		totalObjects = ages.Count;
	}

	/// <summary>
	/// Grows to the next age; after the last one it wraps to the first, as SetCustom does.
	/// </summary>
	public void Grow ()
	{
		SetCustom (selected + 1);
	}

	protected override void Set ()
	{
		animal.transform.localScale = Vector3.one * ages [selected].scale;
	}
}
