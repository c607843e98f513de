/*
 * Shop row for one levelled ability: Awake binds the player's ability whose full type name
 * matches, skipping null entries, and sizes the bar to the number of prices. Upgrade passes the
 * row's index to the shop.
 */
using UnityEngine;
using UnityEngine.UI;

public class UpgradableAbility : MonoBehaviour {

	public string abilityTypeName;
	public Ability ability;
	public GameObject buyButton;
	public int[] levelsPrices;
	public Bar bar;
	public Text priceText;
	public Text nameText;

	[HideInInspector]
	public int index;

	[HideInInspector]
	public AbilitiesShop shop;

	/// <summary>
	/// Stores the assigned ability's type name in the editor so Awake can bind it again at runtime.
	/// </summary>
	private void OnValidate () {
		if (ability != null) {
			abilityTypeName = ability.GetType ().FullName;
		}
	}

	public void Awake () {
		foreach (Ability ability in Player.Instance.abilities) {
			if (ability == null)
				continue;
			string type = ability.GetType ().FullName;
			if (string.Equals (type, abilityTypeName)) {
				this.ability = ability;
				break;
			}
		}
		bar.total = levelsPrices.Length;
		bar.Initialize ();
	}

	public void Upgrade () {
		shop.Upgrade (index);
	}
}
