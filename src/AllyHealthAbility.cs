using UnityEngine;

/// <summary>
/// Pack upgrade: the health of hatched allies, baseHealth + perLevelBonus * level.
/// </summary>
public class AllyHealthAbility : Ability {
	public float baseHealth = 100;
	public float perLevelBonus = 20;
}
