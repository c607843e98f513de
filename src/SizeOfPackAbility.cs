using UnityEngine;

/// <summary>
/// Pack upgrade: how many allies can be hatched from dens.
/// </summary>
public class SizeOfPackAbility : Ability {
	///Allies hatched so far
	public int spawned;
	///Allies allowed at level 0
	public int baseMaxAllies = 1;
	///Allies added per level
	public int perLevelBonus = 1;

	///Allies allowed at the current level
	public int MaxAllies {
		get { return baseMaxAllies + perLevelBonus * level; }
	}
}
