using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The player has a child with a female of its group. It can act while the group has a female (a
/// recruited ally that is not a child) and is blocked while a child lives. Feeding the children
/// feedsToGrow times makes them grow up; if the 90 s of ChildAbility run out first, AllDie kills them.
/// </summary>
public class MakeChildAbility : ActiveAbility {
	[Header ("Make child")]
	///Grown children that joined the group, kept in PlayerPrefs as "childsCount"
	public int childsCount;
	///Time left to the children; ChildAbility drains it over 90 s
	public StatBar childsTimerBar;
	///Feeds needed before the children grow up
	public int feedsToGrow = 3;
	///Feeds given to the current children
	[ColorBackground (ColorBackground.ColorType.DebugOnly)]
	public int feeds;

	private GetAllysAbility getAllysAbility;
	///Children made and not yet joined to the group
	private List<ChildAbility> childs;

	public override void AbilityAwake ()
	{
		// Update looks for a female every frame, so the object must stay on while the ability is
		// off.
		disableAbilityItself = false;
		base.AbilityAwake ();
		childsCount = PlayerPrefs.GetInt ("childsCount");
		childs = new List<ChildAbility> ();
	}

	public override void AbilityStart ()
	{
		base.AbilityStart ();
		getAllysAbility = GetAbility<GetAllysAbility> ();
		if (playerAbility && !inMenu) {
			childsTimerBar.gameObject.SetActive (false);
		}
	}

	protected override void Update ()
	{
		base.Update ();
		if (inMenu)
			return;
		if (FindFemale () != null) {
			AddActivator (this);
		} else {
			RemoveActivator (this);
		}
	}

	///The first recruited ally that is not a child and is free (not dead, not a mother), or null
	Animal FindFemale ()
	{
		foreach (AllyAbility ally in getAllysAbility.allies) {
			if (ally != null && ally.active && ally.GetAbility<ChildAbility> () == null) {
				return ally.animal;
			}
		}
		return null;
	}

	public override void Act ()
	{
		base.Act ();
		Vector3 position = animal.transform.position;
		Instantiate (GamePrefabs.Instance.makeChildParticles, position, Quaternion.identity);
		GameObject childObject = Instantiate (GamePrefabs.Instance.childBot, position, animal.transform.rotation);
		// GrabAbility feeds only animals tagged "ally".
		childObject.tag = "ally";

		Transform home = new GameObject ("childHome").transform;
		home.position = position;

		ChildAbility child = childObject.GetComponent<Animal> ().GetAbility<ChildAbility> ();
		child.parentFemale = FindFemale ();
		child.home = home;
		child.parent = this;
		child.ForceStart ();

		childs.Add (child);
		feeds = 0;
		childsTimerBar.fillAmount = 1;
		childsTimerBar.gameObject.SetActive (true);
		// Blocked until the child grows up or dies.
		AddDeactivator (child);
	}

	///Food carried to a child; after feedsToGrow feeds every growing child grows up
	public void Fed ()
	{
		feeds++;
		if (feeds >= feedsToGrow) {
			feeds = 0;
			foreach (ChildAbility child in childs) {
				// A growing child's ability is on; GrowUp switches it off.
				if (child != null && child.active) {
					child.GrowUp ();
				}
			}
			childsTimerBar.gameObject.SetActive (false);
		}
	}

	///Forgets a grown child that has joined the group
	public void RemoveGrownChild (ChildAbility child)
	{
		childs.Remove (child);
	}

	///Time is up: every growing child dies and its object is removed
	public void AllDie ()
	{
		foreach (ChildAbility child in childs.ToArray ()) {
			if (child != null && child.active) {
				childs.Remove (child);
				child.GetAbility<Health> ().Value = 0;
				// The child no longer holds this ability or its mother.
				RemoveDeactivator (child);
				if (child.parentFemale != null) {
					child.parentFemale.GetAbility<AllyAbility> ().RemoveDeactivator (child);
					child.parentFemale.GetAbility<PeacefulAbility> ().RemoveDeactivator (child);
				}
				Destroy (child.animal.gameObject);
			}
		}
		childsTimerBar.gameObject.SetActive (false);
	}
}
