/*
 * Registers with the trigger collider so that objects on the Water layer become activators; acting
 * adds 20 to the water stat.
 */
using UnityEngine;

public class DrinkAbility : ActiveAbility {
	public PlayerTriggerCollider trigger;

	private WaterStat stat;
	private LayerMask waterLayer;

	public override void AbilityStart ()
	{
		base.AbilityStart ();
		trigger.itemCheckers.Add (this);

		// NameToLayer gives a layer index, stored as a LayerMask and compared with
		// GameObject.layer below.
		waterLayer = LayerMask.NameToLayer ("Water");
		stat = GetAbility<WaterStat> ();
	}

	public override void Act ()
	{
		base.Act ();
		stat.Value += 20;
	}

	public override bool CheckItem (GameObject item)
	{
		if (item.layer == waterLayer) {
			AddActivator (item);
			return true;
		}
		return false;
	}

	public override void UncheckItem (GameObject item)
	{
		if (item.layer == waterLayer) {
			RemoveActivator (item);
		}
	}
}
