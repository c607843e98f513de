/*
 * Applies the selected material to every renderer under the animal, inactive ones included, so the
 * variant count is the number of materials.
 */
using UnityEngine;

public class CustomizeMaterialAbility : CustomizeAbillity {
	public Material[] materials;
	
	private Renderer[] renderers;
	
	public override void AbilityAwake ()
	{
		base.AbilityAwake ();
		renderers = animal.GetComponentsInChildren<Renderer> (true);
		totalObjects = materials.Length;
	}
	
	protected override void Set ()
	{
		// Set can run before AbilityAwake, so the renderers are gathered on demand.
		if (renderers == null) {
			AbilityAwake ();
		}

		foreach (var r in renderers) {
			r.sharedMaterial = materials [selected];
		}
	}
}
