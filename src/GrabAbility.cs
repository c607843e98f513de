/*
 * Carries food in the animal's mouth. The trigger offers food no larger than the animal and
 * records active children nearby. Act grabs the offered food, parenting it to mouth and blocking
 * the attack ability, or releases what is carried. For the player with MakeChildAbility and
 * children nearby, releasing feeds them and sends the food far below the scene. Update keeps the
 * button sprite on feed or release while carrying.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class GrabAbility : ActiveAbility {
	[Header ("Grab")]
	public PlayerTriggerCollider triggerCollider;
	[ColorBackground (ColorBackground.ColorType.ModelDependent)]
	public Transform mouth;
	public Image buttonImage;
	public Sprite grabSprite;
	public Sprite releaseSprite;
	public Sprite feedSprite;

	private EatAbility eatAbility;
	private AttackAbility attackAbility;
	private MakeChildAbility makeChildAbility;
	private List<ChildAbility> childs;

	private Food food;
	public Food foodInMouth;

	public override void AbilityStart ()
	{
		base.AbilityStart ();

		eatAbility = GetAbility<EatAbility> ();
		attackAbility = GetAbility<AttackAbility> ();
		triggerCollider.itemCheckers.Add (this);
		makeChildAbility = GetAbility<MakeChildAbility> ();
		childs = new List<ChildAbility> ();
	}

	public override void Act ()
	{
		base.Act ();
		if (foodInMouth == null) {
			if (food != null) {
				foodInMouth = food;
				// Attack stays blocked while carrying; Update lifts the block held under this
				// ability once nothing is in the mouth.
				attackAbility.AddDeactivator (this);
				if (attackAbility.enemyHealthBar != null) {
					attackAbility.enemyHealthBar.gameObject.SetActive (false);
				}
				foodInMouth.transform.parent = mouth;
				foodInMouth.transform.localPosition = Vector3.zero;
				foodInMouth.transform.localRotation = Quaternion.identity;
				foodInMouth.SetTrigger (true);
				if (playerAbility) {
					buttonImage.sprite = releaseSprite;
				}
			}
		} else {
			if (playerAbility) {
				buttonImage.sprite = grabSprite;
				if (makeChildAbility != null && childs.Count > 0) {
					// Fed food is moved 9999 units down rather than destroyed.
					foodInMouth.transform.position = Vector3.down * 9999;
					makeChildAbility.Fed ();
				}
			}
			foodInMouth.SetTrigger (false);
			foodInMouth.transform.parent = null;
			attackAbility.RemoveDeactivator (foodInMouth);
			foodInMouth = null;
			// After release, the first collided object CheckItem accepts becomes the offer again,
			// which can be the food just dropped.
			foreach (var obj in triggerCollider.collidedObjects) {
				if (obj != null && CheckItem (obj)) {
					break;
				}
			}
		}
	}

	protected override void Update ()
	{
		base.Update ();
		if (foodInMouth == null) {
			attackAbility.RemoveDeactivator (this);
		} else {
			bool haveAvailableChild = false;
			// Destroyed children are pruned; i steps back so the next entry isn't skipped.
			for (int i = 0; i < childs.Count; i++) {
				if (childs [i] == null) {
					childs.RemoveAt (i);
					i--;
					continue;
				}
	
				if (childs [i].active) {
					haveAvailableChild = true;
				}
			}
	
			if (makeChildAbility != null && haveAvailableChild == true) {
				buttonImage.sprite = feedSprite;
			} else {
				buttonImage.sprite = releaseSprite;
			}
		}
	}

	public override bool CheckItem (GameObject item)
	{
		if (item.CompareTag ("food")) {
			if (food == null) {
				food = Food.Check (item);
				// Food bigger than the animal is refused and not remembered.
				if (food.size > animal.size) { food =null; return false; }
			}
			// Food found while another is already offered is still added as an activator, but food
			// keeps the first one.
			AddActivator (item);
					
		} else if (item.CompareTag ("ally")) {
			Animal anim = item.GetComponent<Animal> ();
			if (anim != null) {
				var child = anim.GetAbility<ChildAbility> ();
				// Only active child objects are counted as feedable, each once.
				if (child != null && child.gameObject.activeSelf && !childs.Contains (child)) {
					childs.Add (child);
				}
			}
		}
		// Only food returns true, so an ally item never stops the rescan loops that break on true.
		return item.CompareTag ("food");
	}

	public override void UncheckItem (GameObject item)
	{
		if (item.CompareTag ("ally")) {
			Animal anim = item.GetComponent<Animal> ();
			if (anim != null) {
				var child = anim.GetAbility<ChildAbility> ();
				if (child != null) {
					childs.Remove (child);
				}
			}
		}
		// Losing an activator clears the offered food and rescans. If no food was offered the
		// method returns here, skipping the attack release and the base call.
		if (RemoveActivator (item)) {
			if (food == null) {
				return;
			} else {
				if (playerAbility) {
					buttonImage.sprite = grabSprite;
				}
				food = null;
			}

			foreach (var obj in triggerCollider.collidedObjects) {
				if (obj != null && CheckItem (obj)) {
					break;
				}
			}
		}
		if (foodInMouth == null) {
			attackAbility.RemoveDeactivator (this);
		}
		base.UncheckItem (item);
	}
}
