/*
 * Lets the animal eat food found by its trigger collider. CheckItem takes objects tagged food or
 * specialFood as activators and tracks one Food. Act starts eating, and each Update bites eatSpeed
 * per second, turning the amount eaten into health and satiety at the food's restore rates. Ate
 * clears isEating and, for the player outside angry-animal mode, pays money and advances the Eat
 * mission.
 */
using UnityEngine;
using LANRIDOR;

public class EatAbility : ActiveAbility {
	public PlayerTriggerCollider trigger;
	public Food food;
	public float eatSpeed = 10;
	public int specialFoodReward = 200;
	public bool isEating;

	private Health health;
	private Satiety satiety;

	public override void AbilityStart ()
	{
		base.AbilityStart ();

		health = GetAbility<Health> ();
		satiety = GetAbility<Satiety> ();
		trigger.itemCheckers.Add (this);
	}

	public override void Act ()
	{
		if (food != null) {
			isEating = true;
			UIController.Instance.ResetProgressBar (buttonSprite, food.progress);
			animal.audioSource.PlayOneShot (actionSound);
		}
	}

	protected override void Update ()
	{
		base.Update ();
		if (food != null && isEating) {
			animal.animator.SetTrigger ("eating");
			float lastFood = food.progress;
			// With eatSpeed 10 at 60 fps, about 0.17 is offered per frame; ate is the amount Eat
			// reports as consumed, and only a positive amount restores anything.
			float ate = food.Eat (this, eatSpeed * Time.deltaTime);
			if (food != null && ate > 0) {
				UIController.Instance.ShowProgress (buttonSprite, food.progress, 1, false);
				if (health != null) {
					health.Value += ate * food.healthRestore;
				}
				if (satiety != null) {
					float foodAmount = ate * food.satietyRestore;
					satiety.Value += foodAmount;
				}
			}
		}
	}

	public void Ate (float size)
	{
		if (playerAbility && !GameManager.Instance.IsAngryAnimal) {
			if (food.isSpecial) {
				// Special food pays specialFoodReward and any other food pays 5.
				GameManager.Instance.AddMoney (specialFoodReward);
			} else {
				GameManager.Instance.AddMoney (5);
			}
			Mission.Progress (TaskType.Eat, 1);
		}
		isEating = false;
	}

	public override bool CheckItem (GameObject item)
	{
		bool ret = false;
		if (food == null) {
			isEating = false;
		}
		if (item.CompareTag ("food")) {
			AddActivator (item);
			food = Food.Check (item);
			ret = true;
		} else if (item.CompareTag ("specialFood")) {
			AddActivator (item);
			food = Food.Check (item);
			ret = true;
		}
		if (food == null) {
			isEating = false;
		}
		return ret;
	}

	public override void UncheckItem (GameObject item)
	{
		// Runs only when the item was an activator. Losing the tracked food stops eating, then the
		// first still-collided object that CheckItem accepts takes over.
		if (RemoveActivator (item)) {
			if (food != null && food.gameObject == item) {
				isEating = false;
	
				food = null;
			}
			foreach (var obj in trigger.collidedObjects) {
				if (obj != null) {
					if (CheckItem (obj)) {
						break;
					}
				}
			}
		}
	}
}
