/*
 * Makes itself its own activator. Acting adds 3 to the move delay, refills endurance and sets the
 * cooldown multiplier to (60-5*level)/60, so level 2 gives 50/60.
 */
using UnityEngine;

public class HowlAbility : ActiveAbility {
	private Endurance endurance;
	private MoveAbility move;
	
	public override void AbilityStart ()
	{
		base.AbilityStart ();
		endurance = GetAbility<Endurance> ();
		move = GetAbility<MoveAbility> ();
		AddActivator (this);
	}
	
	public override void Act ()
	{
		base.Act ();
		buttonCoolDown.CD_multiplier = (60 - 5f * level) / 60f;
		move.delay += 3;
		animal.animator.SetTrigger ("howl");
		endurance.Value += 9999999;
	}
	

}
