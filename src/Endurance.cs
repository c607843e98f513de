/// <summary>
/// The animal's endurance; attacks, jumps and climbing spend it.
/// </summary>
public class Endurance : StatAbility
{
	///Adds to Value (a cost where negative)
	public void Change(float amount)
	{
		Value += amount;
	}
}
