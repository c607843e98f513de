/*
 * Swimming movement, switched on and off through deactivators as the player trigger reports
 * objects on the Water layer. Each water object that enters is tracked, and when the last one
 * leaves the ability deactivates itself. While active it turns gravity and the listed abilities
 * off, steers with the MoveAbility's input and tilts the body. Deactivating restores gravity and
 * those abilities and resets speed. CheckButtons keeps the dive button and swim controls in step
 * for the player's ability outside menus.
 */
using UnityEngine;
using System.Collections.Generic;

public class SwimAbility : MoveAbility {

	[Header("Fly")]
	public bool activeAtStart;
	public PlayerTriggerCollider trigger;
	public GameObject diveButton;
	public GameObject controls;
	public float swimSpeed = 3;
	public float rotateAngles = 30;
	public List<Ability> abilitiesToDeactivate;

	private MoveAbility move;
	private int waterLayer;

	[SerializeField, ColorBackground(ColorBackground.ColorType.DebugOnly)] 
	private List<GameObject> waterObjects;

	private FlyAbility fly;

	private float currentSwimSpeed;
	private bool swimForward;

	public override void AbilityAwake () {
		base.AbilityAwake ();
		waterObjects = new List<GameObject> ();
	}

	public override void AbilityStart () {
		move = GetAbility<MoveAbility> ();
		// Without activeAtStart, the ability blocks itself until Activate is called or water is
		// entered while flying.
		if (!activeAtStart) {
			AddDeactivator(this);
		}
		base.AbilityStart ();
		// Registers so the trigger's contacts reach CheckItem and UncheckItem.
		trigger.itemCheckers.Add (this);
		fly = GetAbility<FlyAbility> ();
		waterLayer = LayerMask.NameToLayer ("Water");
	}

	protected override void OnActivate () {
		base.OnActivate ();
		animal.useGravity = false;
		foreach (var a in abilitiesToDeactivate) {
			a.AddDeactivator (this);
		}
		animal.animator.SetInteger ("moveType", -1);
		CheckButtons ();
	}

	protected override void Move () {
		// Speed eases toward swimSpeed while swimming forward or when speedMultiplyer is above 1,
		// and toward 0 otherwise.
		currentSwimSpeed = Mathf.Lerp (currentSwimSpeed, 
									   !swimForward && speedMultiplyer <= 1 ? 0 : swimSpeed, 
									   Time.deltaTime * 4f);
		// Swaps the y and z input axes, so input x turns the body and y moves it up or down.
		Vector3 directionVector = new Vector3(move.moveDirection.x, move.moveDirection.z, move.moveDirection.y);

		directionVector.z = !swimForward ? 0 : 1;

		// Forward motion follows the facing flattened to the XZ plane. Vertical motion comes from
		// input times swimSpeed, and the sum is scaled by speedMultiplyer.
		Vector3 nhVelocity = animal.transform.forward.XZ().normalized * currentSwimSpeed * moveSpeed;
		Vector3 vVelocity = Vector3.up * directionVector.y * swimSpeed;
		Vector3 velocity = (nhVelocity + vVelocity) * speedMultiplyer;

		animal.transform.eulerAngles += Vector3.up * directionVector.x * rotateSpeed * refreshTime;

		Vector3 euler = animal.transform.eulerAngles;

		// Maps pitch and roll to the range -180..180 so the lerp takes the short way; for example,
		// 350 becomes -10.
		if (euler.x > 180) euler.x -= 360;
		if (euler.z > 180) euler.z -= 360;

		// The target keeps the yaw, pitches by -y*rotateAngles and rolls by -x*rotateAngles, and
		// the body eases toward it.
		Vector3 resEuler = Vector3.Lerp (euler, animal.transform.eulerAngles.Y () - Vector3.right * directionVector.y * rotateAngles - Vector3.forward * directionVector.x * rotateAngles, refreshTime * 4f);
		animal.transform.eulerAngles = resEuler;

		if (animal.cc != null)
			animal.cc.Move (velocity * refreshTime);
		else
			animal.rb.velocity = velocity;
	}

	protected override void OnDeactivate () {
		base.OnDeactivate ();
		animal.useGravity = true;
		swimForward = false;
		currentSwimSpeed = 0;
		foreach (var a in abilitiesToDeactivate) {
			a.RemoveDeactivator (this);
		}
		CheckButtons ();
	}

	private void CheckButtons () {
		if (inMenu) return;

		if (playerAbility) {
			if (active) {
				diveButton.SetActive (false);
				controls.SetActive (true);
			} else {
				controls.SetActive (false);
				if (waterObjects.Count > 0) {
					diveButton.SetActive (true);
				} else {
					diveButton.SetActive (false);
				}
			}
		}
	}

	public override bool CheckItem (GameObject item) {
		if (item.layer == waterLayer) {
			// Entering water while flying clears both this ability's own block and the fly
			// ability's block.
			if (fly != null && fly.active) {
				RemoveDeactivator (this);
				RemoveDeactivator (fly);
			}
			waterObjects.Add (item); 
			CheckButtons ();
			return true;
		}
		return false;
	}

	public override void UncheckItem (GameObject item) {
		if (item.layer == waterLayer) {
			waterObjects.Remove (item);
			// Leaving the last water object deactivates swimming.
			if (waterObjects.Count == 0) AddDeactivator (this);
			CheckButtons ();
		}
	}

	public void Up (bool up) {
		// Holds forward swimming on or off.
		swimForward = up;
	}

	public void Activate () {
		RemoveDeactivator (this);
	}

}
