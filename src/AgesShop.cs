/*
 * Shop panel that cycles one AgeAbility through a ring of ages, buying each age the first time it
 * is reached. Initialize binds the ability by type name and loads the selected index and bought
 * flags. It then builds a mannequin for each preview item and resets that item's matching
 * customize component to entry 0. UpgradeAge moves to the next age, wrapping from last to first,
 * then saves and refreshes through OnOpen. Age 0 always counts as bought, and its flag is never
 * saved.
 */
using UnityEngine;
using LANRIDOR;
using UnityEngine.UI;

public class AgesShop : ShopPanel {

	private static AgesShop instance;

	[System.Serializable]
	public class AgeItem {
		public Age age;
		public int price;
		public bool bought;
		public string description;
	}

	[HideInInspector]
	public string customizeName;

	public AgeAbility ageAbility;
	public AgesShopItem[] ageShopItems;
	public GameObject buttonBuy;
	public Text priceText;
	public GameObject buttonGrow;
	public AgeItem[] ageItems;

	[HideInInspector]
	public int selectedAge;

	public static AgesShop Instance {
		get {
			if (instance == null) {
				instance = FindObjectOfType<AgesShop> ();
			}
			return instance;
		}
	}


	/// <summary>
	/// Stores the assigned ability's full type name in the editor so FindCustomize can find it
	/// again at runtime.
	/// </summary>
	private void OnValidate () {
		if (ageAbility != null) {
			customizeName = ageAbility.GetType ().FullName;
		}
	}

	public override void Initialize () {
		if (!initialized) {
			instance = this;

			FindCustomize ();
			LoadPlayerPrefs ();
			for (int i = 0; i < ageShopItems.Length; i++) {
				ageShopItems [i].shop = this;
				Mannequin.CreateMannequin (ageShopItems [i]);
				CustomizeAbillity[] ca = ageShopItems [i].GetComponentsInChildren<CustomizeAbillity> (true);
				foreach (var item in ca) {
					if (item.GetType ().ToString ().Equals (customizeName)) {
						ageShopItems [i].mannequin.mainCustomize = item;
						item.SetCustom (0);
					}
				}
			}
			// Shows the loaded age on the player's own ability.
			ageAbility.SetCustom (selectedAge);
			initialized = true;
		}
	}

	public void UpgradeAge () {
		int id = selectedAge;
		// Wrap example: with 4 ages and selectedAge 3, id becomes -1 and then 0.
		if (id >= ageItems.Length - 1) id = -1;
		id++;
		if (ageItems [id].bought) {
			ageAbility.Grow ();
			selectedAge = id;
		} else if (BuyCustom (id)) {
			ageItems [id].bought = true;
			ageAbility.Grow ();
			selectedAge = id;
		}
		// Saves and refreshes even when the purchase failed.
		SavePlayerPrefs ();
		OnOpen ();
	}

	/// <summary>
	/// Returns true only for an unbought age that GameManager.Instance.Buy pays for. An age already
	/// bought returns false.
	/// </summary>
	public virtual bool BuyCustom (int index) {
		AgeItem item = ageItems [index];
		if (!item.bought) {
			if (GameManager.Instance.Buy (item.price)) {
				item.bought = true;
				return true;
			}
		}
		return false;
	}

	public override void OnOpen () {
		base.OnOpen ();
		for (int i = 0; i < ageShopItems.Length; i++) {
			// Preview i shows the age i steps ahead. With 4 ages and selectedAge 2, the previews
			// show 2, 3, 0, 1.
			int age = selectedAge + i;
			if (age >= ageItems.Length)
				age -= ageItems.Length;
			ageShopItems[i].SetAge(ageItems [age]);
		}
		int id = selectedAge;
		if(id >= ageItems.Length - 1) id = -1;
		id++;
		// Shows buy or grow for the next age using the same wrap as UpgradeAge.
		buttonBuy.SetActive (!ageItems [id].bought);
		buttonGrow.SetActive (ageItems [id].bought);
		priceText.text = ageItems [id].price.ToString ();
	}



	private void SavePlayerPrefs () {
		PlayerPrefs.SetInt ("Customizable_" + ageAbility.GetType () + "_selected", selectedAge);
		for (int i = 1; i < ageItems.Length; i++) {
			PlayerPrefs.SetInt("Customizable_" + ageAbility.GetType() + "_" + i + "_bought", ageItems[i].bought ? 1 : 0);
		}
	}

	private void LoadPlayerPrefs () {
		// A missing key reads as 0, the first age.
		ageAbility.selected = PlayerPrefs.GetInt ("Customizable_" + ageAbility.GetType () + "_selected");
		selectedAge = ageAbility.selected;
		ageItems[0].bought = true;
		for (int i = 1; i < ageItems.Length; i++) {
			ageItems [i].bought = PlayerPrefs.GetInt ("Customizable_" + ageAbility.GetType () + "_" + i + "_bought") != 0;
		}
	}

	/// <summary>
	/// Takes the first player ability whose full type name equals customizeName; the as cast gives
	/// null if that ability is not an AgeAbility. If nothing matches, the inspector value stays.
	/// </summary>
	private void FindCustomize () {
		foreach (Ability ability in Player.Instance.abilities) {
			string type = ability.GetType ().FullName;
			if (string.Equals (type, customizeName)) {
				ageAbility = ability as AgeAbility;
				break;
			}
		}
	}
}
