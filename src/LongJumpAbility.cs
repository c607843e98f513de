/*
 * Gliding leap that starts blocked by itself and runs while unblocked. If inactive and endurance
 * covers one step of fatigue, Act launches along the pitch angle from FlightVectorAbility at the
 * speed from FlightSpeedAbility and lifts the self-block. While active, Act advances the flight
 * under gravity and drains endurance. Activation blocks every move ability and listens to the
 * animal's collisions; a collision, timeout or empty endurance puts the self-block back.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LongJumpAbility : PassiveAbility {
	public UnityEngine.UI.Button jumpButton;

	private Vector3 jumpVector;
	public List<MoveAbility> moveAbilities;
	private Endurance endurance;

	private FlightSpeedAbility speed;
	private FlightDistanceAbility distance;
	private FatigueAbility fatique;
	private FlightVectorAbility vector;
	private float jumpedTime;

	public float maxJumpTime = 3;
	public float collisionStayCoolDown = 1.5f;
    
	public override void AbilityAwake ()
	{
		disableAbilityItself = false;
		base.AbilityAwake ();
	}

	public override void AbilityStart ()
	{
		base.AbilityStart ();
		AddDeactivator (this);

		moveAbilities = GetAbilities<MoveAbility> ();
		endurance = GetAbility<Endurance> ();

		speed = GetAbility<FlightSpeedAbility> ();
		distance = GetAbility<FlightDistanceAbility> ();
		fatique = GetAbility<FatigueAbility> ();
		vector = GetAbility<FlightVectorAbility> ();
	}

	protected override void OnActivate ()
	{
		base.OnActivate ();
		foreach (var m in moveAbilities) {
			m.AddDeactivator (this);
		}
		animal.animator.SetBool ("fly", true);
		animal.animator.SetTrigger ("jump");
		animal.collisionCheckers.Add (this);
		jumpedTime = Time.time;
	}
    
	protected override void OnDeactivate ()
	{
		base.OnDeactivate ();
		foreach (var m in moveAbilities) {
			m.RemoveDeactivator (this);
		}      
		// When another blocker deactivated it, the self-block is restored too, so removing that
		// blocker alone won't start a flight.
		if (deactivators.Exists (o => o != this)) {
			AddDeactivator (this);
		}
		animal.animator.SetBool ("fly", false);
		animal.collisionCheckers.Remove (this);

		animal.animator.transform.localRotation = Quaternion.identity;
	}

	protected override void UpdateState ()
	{
		base.UpdateState ();
		if (jumpButton != null) {
			// The button shows only when this ability is its sole deactivator, which is the state
			// ready to launch.
			jumpButton.gameObject.SetActive (deactivators.Count == 1 && deactivators [0] == this);
		}
	}

	public override void Act ()
	{
		if (active) {
			JumpAct ();
		} else {
			if (endurance == null || endurance.Value >= fatique.currentFatigue * refreshTime) {
				// The launch direction lies in the local up-forward plane: 45 degrees gives about
				// (0, 0.71, 0.71) times currentSpeed.
				Vector3 x = new Vector3 (0, Mathf.Sin (vector.currentVector * Mathf.Deg2Rad), Mathf.Cos (vector.currentVector * Mathf.Deg2Rad));

				jumpVector = x * speed.currentSpeed;
				if (animal.cc != null) {
					// Collision detection and gravity are turned back on when a hit ends the jump.
					animal.cc.detectCollisions = false;
					animal.useGravity = false;
					animal.cc.Move (animal.transform.TransformDirection (jumpVector) * refreshTime);
				} else {
					animal.rb.velocity = animal.transform.TransformDirection (jumpVector);
				}
				Debug.DrawRay (animal.transform.position, animal.transform.TransformDirection (jumpVector), Color.red, 1);
				RemoveDeactivator (this);
			}
		}
	}

	public override void AnimalOnCollisionEnter (Collision col)
	{
		animal.transform.LookAt (animal.transform.forward.XZ () + animal.transform.position);
		animal.useGravity = true;
		if (animal.cc != null)
			animal.cc.detectCollisions = true;
		AddDeactivator (this);
	}

	public override void AnimalOnControllerColliderHit (ControllerColliderHit hit)
	{
		// Hits on other CharacterControllers don't end the jump.
		if (hit.gameObject.GetComponent<CharacterController> () == null) {
			animal.transform.LookAt (animal.transform.forward.XZ () + animal.transform.position);
			animal.useGravity = true;
			animal.cc.detectCollisions = true;
			AddDeactivator (this);
		}
	}

	public override void AnimalOnCollisionStay (Collision col)
	{
		// Ongoing contact ends the jump only once collisionStayCoolDown has passed since launch,
		// 1.5 s by default.
		if (jumpedTime + collisionStayCoolDown <= Time.time) {
			AnimalOnCollisionEnter (col);
		}
	}

	private void JumpAct ()
	{
		// Gravity is added to the local jump vector each step, and the vector is turned into world
		// space only afterwards.
		jumpVector += refreshTime * Physics.gravity;
		Vector3 move = animal.transform.TransformDirection (jumpVector);

		if (animal.cc != null) {
			animal.cc.Move (move * refreshTime);
		} else {
			animal.rb.velocity = move;
		}

		// Flights end after maxJumpTime seconds.
		if (jumpedTime + maxJumpTime < Time.time) {
			AddDeactivator (this);
		}
		if (endurance != null) {
			// Endurance drains by currentFatigue per second; reaching zero ends the jump and makes
			// any wall-move ability fall off.
			endurance.Value -= fatique.currentFatigue * refreshTime;
			if (endurance.Value <= 0) {
				AddDeactivator (this);
				WallMoveAbility wallMoveAbility = GetAbility<WallMoveAbility> ();
				if (wallMoveAbility != null) {
					wallMoveAbility.FallOff ();
				}
			}
		}
	}
}
