/// <summary>
/// One age of an animal: its name and the scale AgeAbility gives the animal.
/// </summary>
[System.Serializable]
public class Age {
	public string name;
	public float scale = 1;

	/// <summary>
	/// Ages with the same name and scale are equal, so the shop's copy of an age finds its place in
	/// an ability's ages list (AgesShopItem uses IndexOf).
	/// </summary>
	public override bool Equals (object obj) {
		Age other = obj as Age;
		return other != null && other.name == name && other.scale == scale;
	}

	public override int GetHashCode () {
		return name == null ? 0 : name.GetHashCode ();
	}
}
