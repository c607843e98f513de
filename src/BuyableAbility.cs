using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Links a shop entry to the player ability of the same full type name.
/// </summary>
public class BuyableAbility : MonoBehaviour {

	public string abilityTypeName;
	public Ability ability;
	public GameObject buyButton;
	public Text priceText;
	public int price;
	public bool bought;

	private void OnValidate () {
		if (ability != null) {
			abilityTypeName = ability.GetType ().FullName;
		}
	}

	/// <summary>
	/// Only the first player ability of the matching type is used.
	/// </summary>
	public void Awake () {
		foreach (Ability ability in Player.Instance.abilities) {
			string type = ability.GetType ().FullName;
			if (string.Equals (type, abilityTypeName)) {
				this.ability = ability;
				break;
			}
		}
	}

	/// <summary>
	/// The buy button's action: the shop this entry sits under buys the ability.
	/// </summary>
	public void Buy () {
		GetComponentInParent<AbilitiesShop> ().BuyAbility (this);
	}
}
