/*
 * Flight mode built on MoveAbility. It stays blocked by itself until Activate, unless
 * activeAtStart is set. While active it turns off gravity, blocks the animal's main move ability
 * and the listed abilities, and watches the trigger for Ground-layer objects. Move turns input
 * from the main move ability into forward speed, climb and yaw, and banks the body.
 * CheckLandButtons keeps the fly, land and control buttons in step with this state for the player.
 */
using System.Collections.Generic;
using UnityEngine;

public class FlyAbility : MoveAbility {
	public float flySpeed = 3;
	public float rotateAngles =30;

	[Header ("Fly")]
	public bool activeAtStart;

	public PlayerTriggerCollider trigger;
	public GameObject flyButton;
	public GameObject landButton;
	public GameObject controls;
	public List<Ability> abilitiesToDeactivate;

	private MoveAbility move;
	private int groundLayer;

	[SerializeField]
	private List<GameObject> grounds;
	private float currentFlySpeed;
	private bool flyForward;

	public override void AbilityAwake ()
	{
		base.AbilityAwake ();
		grounds = new List<GameObject> ();
	}

	public override void AbilityStart ()
	{
		move = GetAbility<MoveAbility> ();
		if (!activeAtStart) {
			AddDeactivator (this);
		}
		base.AbilityStart ();
		groundLayer = LayerMask.NameToLayer ("Ground");
	}

	protected override void OnActivate ()
	{
		base.OnActivate ();
		if (trigger != null) {
			trigger.itemCheckers.Add (this);
		}
		animal.useGravity = false;
		// GetAbility<MoveAbility> may return this ability, which must not block itself here.
		if (move != this) {
			move.AddDeactivator (this);
		}
		foreach (var a in abilitiesToDeactivate) {
			a.AddDeactivator (this);
		}
		CheckLandButtons ();
		animal.animator.SetInteger ("moveType", 1);
	}

	protected override void Move ()
	{
		if (playerAbility) {
			// For the player, input x is yaw and input z is climb. Forward speed is flySpeed plus
			// input y, with zero replacing flySpeed when not flying forward and speedMultiplyer is
			// at most 1.
			moveDirection = new Vector3 (move.moveDirection.x, 
				move.moveDirection.z, 
				(!flyForward && speedMultiplyer <= 1 ? 0 : flySpeed) + move.moveDirection.y);
		} else {
			moveDirection = move.moveDirection;
		}
		// Forward speed eases toward its target; with refreshTime 0.02 it closes 8% of the gap
		// each call.
		currentFlySpeed = Mathf.Lerp (currentFlySpeed, moveDirection.z, refreshTime * 4);
		Vector3 horizontalMove = animal.transform.forward.XZ ().normalized * currentFlySpeed * moveSpeed;
		Vector3 verticalMove = Vector3.up * moveDirection.y * flySpeed;
		Vector3 velocity = (horizontalMove + verticalMove) * speedMultiplyer;
		
		animal.transform.eulerAngles += Vector3.up * moveDirection.x * rotateSpeed * refreshTime;

		Vector3 eulerAngles = animal.transform.eulerAngles;
		// Angles above 180 become negative so the lerp toward small pitch and roll targets doesn't
		// swing through 360; 350 becomes -10.
		if (eulerAngles.x > 180) {
			eulerAngles.x -= 360;
			
		}
		if (eulerAngles.z > 180) {
			eulerAngles.z -= 360;
			
		}
		// The target starts from the Y() of the current angles and subtracts pitch for climb and
		// roll for turning, each scaled by rotateAngles. Climb 1 with rotateAngles 30 aims at a
		// pitch of -30.
		Vector3 newVector = Vector3.Lerp (eulerAngles, animal.transform.eulerAngles.Y () - Vector3.right * moveDirection.y * rotateAngles - Vector3.forward * moveDirection.x * rotateAngles, refreshTime * 4);
		
		animal.transform.eulerAngles = newVector;
		
		// A CharacterController is moved by the displacement for this step; otherwise the
		// Rigidbody takes the velocity directly.
		if (animal.cc != null) {
			animal.cc.Move (velocity * refreshTime);
		} else {
			animal.rb.velocity = velocity;
		}
	}

	protected override void OnDeactivate ()
	{
		base.OnDeactivate ();
		if (trigger != null) {
			trigger.itemCheckers.Remove (this);
		}
		animal.useGravity = true;
		// Landing resets forward intent and speed so the next flight starts from rest.
		flyForward = false;
		currentFlySpeed = 0; 
		if (move != this) {
			move.RemoveDeactivator (this);
		}
		foreach (var a in abilitiesToDeactivate) {
			a.RemoveDeactivator (this);
		}
		CheckLandButtons ();
	}

	protected override void UpdateState ()
	{
		base.UpdateState ();
		CheckLandButtons ();
	}

	private void CheckLandButtons ()
	{
		if (inMenu) {
			return;
		}
		if (playerAbility) {


			controls.SetActive (active);
			if (active) {
				// Land is offered only while a ground object is in the trigger; the fly button
				// stays hidden while flying.
				if (grounds.Count > 0) {
					landButton.SetActive (true);
					flyButton.SetActive (false);
				} else {
					landButton.SetActive (false);
					flyButton.SetActive (false);
				}
			} else {
				// While inactive, the fly button shows only if no deactivator other than this
				// ability exists; any other blocker hides both buttons.
				if (deactivators.Find (o => o != this) != null) {
					flyButton.SetActive (false);
					landButton.SetActive (false);
				} else {
					flyButton.SetActive (true);
					landButton.SetActive (false);
				}
			}
		}
	}

	public override bool CheckItem (GameObject item)
	{
		if (item.layer == groundLayer) {
			grounds.Add (item);
			CheckLandButtons ();
			return true;
		}
		return false;
	}

	public override void UncheckItem (GameObject item)
	{
		base.UncheckItem (item);
		if (item.layer == groundLayer) {
			grounds.Remove (item);
			CheckLandButtons ();
		}
	}

	protected override void UpdateAnimator ()
	{
		base.UpdateAnimator ();
	}

	/// <summary>
	/// Sets whether the player is flying forward, which Move reads.
	/// </summary>
	public void Up (bool up)
	{
		flyForward = up;
	}

	public void Activate ()
	{
		RemoveDeactivator (this);
	}

	public void Deactivate ()
	{
		AddDeactivator (this);
	}
}
