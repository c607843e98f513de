/*
 * Sets currentVector from perLevelStats indexed by the ability's level.
 */
using UnityEngine;

public class FlightVectorAbility : Ability {
	public float[] perLevelStats;
	public float currentVector = 45;
	
	public override void UpdateLevel ()
	{
		currentVector = perLevelStats [level];
	}
}
