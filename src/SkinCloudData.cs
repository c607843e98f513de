/// <summary>
/// Serializable record of one skin's name, stat values, price and description.
/// </summary>
[System.Serializable]
public class SkinCloudData {
	public string name;
	public int bonusStats;
	public int maxStats;
	public int price;
	public string description;
}
