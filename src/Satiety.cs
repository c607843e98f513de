/// <summary>
/// The animal's satiety; eating fills it.
/// </summary>
public class Satiety : StatAbility
{
}
