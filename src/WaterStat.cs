/// <summary>
/// The animal's water; drinking fills it.
/// </summary>
public class WaterStat : StatAbility
{
}
