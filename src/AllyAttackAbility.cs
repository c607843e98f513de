using UnityEngine;

/// <summary>
/// Pack upgrade: the damage of hatched allies, baseAttack + perLevelBonus * level.
/// </summary>
public class AllyAttackAbility : Ability {
	public float baseAttack = 10;
	public float perLevelBonus = 2;
}
