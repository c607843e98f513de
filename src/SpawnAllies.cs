/// <summary>
/// The den charge: SpawnAlliesAbility can put a den down when it is full, and empties it.
/// </summary>
public class SpawnAllies : StatAbility
{
}
