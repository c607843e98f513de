/*
 * Manages the player's group of allies. At start it rebuilds the group: with a MakeChildAbility it
 * adopts every ChildAbility in the scene that has an AllyAbility, then spawns random ally prefabs
 * for the saved allies beyond the saved child count. The trigger marks same-side, living, active,
 * not yet allied AllyAbility owners as activators. Act recruits a random one if the level's group
 * limit allows, saving the new count in PlayerPrefs.
 */
using UnityEngine;
using System.Collections.Generic;
using LANRIDOR;

public class GetAllysAbility : ActiveAbility {
	public PlayerTriggerCollider triggerCollider;
	public List<AllyAbility> allies;
	public int alliesCount;
	public int alliesPerLevel = 1;

	[SerializeField]
	[ColorBackground (ColorBackground.ColorType.DebugOnly)]
	private List<AllyAbility> inTriggerAllies;
	private MakeChildAbility makeChildAbility;

	public override void AbilityStart ()
	{
		base.AbilityStart ();
		// An animal in the menu (scene index 0, a shop preview) has no group, so setup and spawning
		// are skipped there and the lists stay unset.
		if (inMenu)
						return;
		inTriggerAllies = new List<AllyAbility> ();
		allies = new List<AllyAbility> ();
		triggerCollider.itemCheckers.Add (this);

		makeChildAbility = GetAbility<MakeChildAbility> ();
		SpawnAllies ();
	}

	private void SpawnAllies ()
	{
		// Both counts come from PlayerPrefs and read 0 when never saved, so a fresh game spawns
		// nobody.
		alliesCount = PlayerPrefs.GetInt ("alliesCount");
		
		if (makeChildAbility != null) {
			var childs = FindObjectsOfType<ChildAbility> ();
			foreach (var child in childs) {
				AllyAbility c = child.GetAbility<AllyAbility> ();
				if (c != null) {
					c.SetAlly (animal);
					allies.Add (c);
				}
			}
		}
		
		int childsCount = PlayerPrefs.GetInt ("childsCount");
		// Recruited children are counted in alliesCount as well, so only the rest are spawned: 5
		// allies with 2 children spawns 3.
		for (int i = childsCount; i < alliesCount; i++) {
			GameObject all = Instantiate (GamePrefabs.Instance.allys.RandomItem (), 
				animal.transform.position.RandomizeXZ (2),
				animal.transform.rotation) as GameObject;

			var anim = all.GetComponent<Animal> ();
			var a = anim.GetAbility<AllyAbility> ();
			a.ForceStart ();
			a.SetAlly (animal);
			allies.Add (a);
		}
	}

	public override void Act ()
	{
		base.Act ();

		// The group holds up to level*alliesPerLevel + 1; at level 2 with 1 per level, a fourth ally
		// is refused.
		if (allies.Count >= level * alliesPerLevel + 1) {
			Debug.Log ("Allies overflow");
			GameManager.Instance.ShowInfo ("Upgrade your group ability in shop to get more animals!");
			return;
		}

		// Only activators that are AllyAbility instances qualify; the random pick is null-checked
		// before recruiting.
		var candidate = activators.FindAll (o => o as AllyAbility != null).RandomItem ();
		if (candidate != null) {
			AddAlly (candidate as AllyAbility);
		}
	}

	public void AddAlly (AllyAbility ally)
	{
		// An animal that is already an ally is ignored, so a repeated call changes nothing.
		if (!ally.isAlly) {
			ally.SetAlly (animal);
		
			alliesCount++;
			PlayerPrefs.SetInt ("alliesCount", alliesCount);
			// The recruit leaves the activator list so it can't be picked again.
			RemoveActivator (ally);
			allies.Add (ally);
			GameManager.Instance.ShowInfo ("You've got a new animal in your group!");
			// A recruit without ChildAbility counts toward the FindFemale mission, and a child
			// counts toward GetChildToAGroup.
			if (ally.GetAbility<ChildAbility> () == null) {
				Mission.Progress (TaskType.FindFemale, 1);
			} else {
				// Recruiting a grown child also raises the saved child count, keeping the spawn
				// subtraction right; an animal that can't have children keeps no count.
				if (makeChildAbility != null) {
					makeChildAbility.childsCount++;
					PlayerPrefs.SetInt ("childsCount", makeChildAbility.childsCount);
					makeChildAbility.RemoveGrownChild (ally.GetAbility<ChildAbility> ());
				}
				Mission.Progress (TaskType.GetChildToAGroup, 1);
			}
		
		}
	}

	public override bool CheckItem (GameObject item)
	{
		Animal anim = item.GetComponent<Animal> ();
		if (anim != null && anim.side == this.animal.side) {


			AllyAbility ally = anim.GetAbility<AllyAbility> ();
			bool allow = ally != null && ally.active && !ally.isAlly;

			Health health = anim.GetAbility<Health> ();
			// A missing Health counts as alive.
			bool isLive = health == null || health.Value > 0;
			if (allow) {
				if (isLive) {
					AddActivator (ally);
					return true;
				}
			}
		}

		return false;
	}

	public override void UncheckItem (GameObject item)
	{
		// The activator was added as the AllyAbility, not the GameObject, so both forms are
		// removed.
		RemoveActivator (item);
		Animal anim = item.GetComponent<Animal> ();
		if (anim != null) {
			AllyAbility ally = anim.GetAbility<AllyAbility> ();
			RemoveActivator (ally);
		}
	}
}
