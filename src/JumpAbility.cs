/*
 * Self-activating jump that spends 10 endurance and launches the rigidbody up by jumpHeight and
 * forward by jumpLength, all scaled by jumpMultiplier.
 */
using UnityEngine;

public class JumpAbility : ActiveAbility {
	public float jumpHeight = 5;
	public float jumpLength = 3;
    public float[] perLevelMultiplier;
	public float jumpMultiplier = 1;
	private Rigidbody rb;

	private MoveAbility moveAbility;
	private Endurance endurance;

	public override void AbilityStart ()
	{
		base.AbilityStart ();
		endurance = GetAbility<Endurance> ();
		moveAbility = GetAbility<MoveAbility> ();
		rb = animal.GetComponent<Rigidbody> ();
		AddActivator (this);
		UpdateLevel ();
	}

	public override void Act ()
	{
		base.Act ();
		endurance.Value -= 10;
		animal.animator.SetTrigger ("jump");
		// With jumpHeight 5, jumpLength 3 and multiplier 1, the launch velocity is 5 up and 3
		// forward.
		rb.velocity = (Vector3.up * jumpHeight + animal.transform.forward * jumpLength) * jumpMultiplier;
	}

    public override void UpdateLevel()
    {
        base.UpdateLevel();
        if (playerAbility && perLevelMultiplier != null && perLevelMultiplier.Length > 0)
        {
            // Only the player's jump scales with level; level indexes perLevelMultiplier directly,
            // so the array needs an entry for each level.
            this.jumpMultiplier = perLevelMultiplier[level];
        }
    }


}
