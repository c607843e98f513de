using UnityEngine;

/// <summary>
/// Pack upgrade bought in the abilities shop; only its level is kept.
/// </summary>
public class AllyGrowspeedAbility : Ability {
}
