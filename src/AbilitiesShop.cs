/*
 * Shop panel for the selected skin's abilities: levelled ones bought step by step and one-time
 * purchases, with levels and bought flags kept in PlayerPrefs per ability type and skin index.
 * Initialize runs once: it collects the UpgradableAbility children, can replace their names and
 * prices with rows from a cloud sheet, links each one back to this shop, then collects the
 * BuyableAbility children and loads saved state. OnOpen reloads state for whichever skin is
 * selected now. Upgrade and BuyAbility pay through GameManager.Instance.Buy and save on success,
 * and Update redraws every row each frame.
 */
using UnityEngine;
using UnityEngine.UI;
using LANRIDOR;

public class AbilitiesShop : ShopPanel {

	private static AbilitiesShop instance;

	/// <summary>
	/// When true, levels are offset by the skin's minValue and capped at its maxValue; otherwise
	/// the cap is the length of the price table.
	/// </summary>
	public bool baseUpgrade;

	[Header("Подгружать значения из облака (лист по имени gameObject'а")]
	public bool useCloudData;
	private BuyableAbility[] buyableAbilities;
	private UpgradableAbility[] upgradableAbilities;

	private SkinsShop.Skin skin;
	private int selectedSkin;
	public static AbilitiesShop Instance {
		get {
			if (instance == null) {
				instance = FindObjectOfType<AbilitiesShop> ();
			}
			return instance;
		}
	}

	public override void OnOpen () {
		if (!initialized) return;
		SkinsShop skins = SkinsShop.Instance;
		if (skins == null) {
			Debug.LogError ("Магазин скинов не инициализировался!");
		}
		selectedSkin = skins.selectedSkin;
		skin = skins.skins [selectedSkin];
		LoadPlayerPrefs ();
		UpdateScreen ();
	}

	public override void Initialize () {
		if (!initialized) {
			initialized = true;
			instance = this;
			upgradableAbilities = GetComponentsInChildren<UpgradableAbility> (true);

			// A null or empty sheet id turns cloud loading off.
			if(GameManager.balanceSheetId == null || GameManager.balanceSheetId.Equals(string.Empty)) {
				useCloudData = false;
			}

			UpgradableCloudData[] data = null;
			if (useCloudData) {
				// The sheet is named after this GameObject, and row i is applied to ability i by
				// position.
				data = LANRIDORCloud.ReadSheet<UpgradableCloudData> (GameManager.balanceSheetId, name);
			}

			for (int i = 0; i < upgradableAbilities.Length; i++) {
				if (data != null) {
					// If there are fewer rows than abilities, an error is logged and the extra
					// abilities keep their inspector names and prices.
					if (data.Length > i) {
						upgradableAbilities [i].nameText.text = data [i].name;
						upgradableAbilities [i].levelsPrices = data [i].Prices ();
					} else {
						Debug.LogError ("Не хватает цен в облаке! Магазин " + name + " абилка " + upgradableAbilities [i].abilityTypeName);
					}
				}
				upgradableAbilities [i].shop = this;
				upgradableAbilities [i].index = i;
				// Awake is called only after prices are set, so the bar total matches the cloud
				// price count.
				upgradableAbilities [i].Awake ();
			}
			buyableAbilities = GetComponentsInChildren<BuyableAbility> (true);
			// The skin must be known before LoadPlayerPrefs, because the saved keys and the level
			// offset depend on it.
			SkinsShop skins = SkinsShop.Instance;
			selectedSkin = skins.selectedSkin;
			skin = skins.skins [selectedSkin];
			LoadPlayerPrefs ();
		}
	}

	private string AbilityName (UpgradableAbility upgradable, int skin) {
		if (upgradable.ability == null) {
			Debug.LogError ("В магазине лишняя абилка " + upgradable.abilityTypeName + "!");
		}
		// Key example: "Ability_<full type name>_skin1". Entries for the same ability type share
		// one key.
		string result = "Ability_" + upgradable.ability.GetType ().FullName + "_skin" + skin;
		return result;
	}

	private string AbilityName (BuyableAbility buyable, int skin) {
		if (buyable.ability == null) {
			Debug.LogError ("В магазине лишняя абилка " + buyable.abilityTypeName + "!");
		}
		string result = "Ability_" + buyable.ability.GetType ().FullName + "_skin" + skin;
		return result;
	}

	private void LoadPlayerPrefs () {
		// Saved levels exclude this offset. For example, with minValue 2 and a stored 3, the
		// ability gets level 5.
		int upgrade = baseUpgrade ? skin.minValue : 0;

		foreach (UpgradableAbility upgack in upgradableAbilities) {
			if (upgack.ability == null) {
				// Binds the ability if its Awake has not run yet.
				upgack.Awake ();
			}
			// A missing key reads as 0, so a skin with no saved data starts at the offset level.
			int value = PlayerPrefs.GetInt (AbilityName (upgack, selectedSkin) + "_level");
			upgack.ability.level = value + upgrade;
			upgack.ability.UpdateLevel ();
			StatAbility stat = upgack.ability as StatAbility;
			if (stat != null) {
				if (stat.Value > 0)
					stat.UpdateToMaxValue ();
			}
		}

		foreach (BuyableAbility buyback in buyableAbilities) {
			// The shop acts as its own deactivator token: it blocks an unbought ability and
			// unblocks a bought one.
			buyback.bought = PlayerPrefs.GetInt (AbilityName (buyback, selectedSkin) + "_bought") != 0;
			if (!buyback.bought)
				buyback.ability.AddDeactivator (this);
			else
				buyback.ability.RemoveDeactivator (this);
		}
	}

	private void SavePlayerPrefs () {
		// Subtracts the same offset used in LoadPlayerPrefs, so saving and loading match.
		int upgrade = baseUpgrade ? skin.minValue : 0;
		foreach (UpgradableAbility upgack in upgradableAbilities) {
			PlayerPrefs.SetInt (AbilityName (upgack, selectedSkin) + "_level", upgack.ability.level - upgrade);
		}

		foreach (BuyableAbility buyback in buyableAbilities) {
			PlayerPrefs.SetInt (AbilityName (buyback, selectedSkin) + "_bought", buyback.bought ? 1 : 0);
		}
	}

	public void Upgrade (int index) {
		UpgradableAbility abilitack = upgradableAbilities [index];
		Ability ability = abilitack.ability;
		// No purchase is made once the level reaches the cap.
		if (ability.level < (baseUpgrade ? skin.maxValue : abilitack.levelsPrices.Length)) {
			int level = ability.level;
			// The price is indexed by the current level. With baseUpgrade and minValue 2, the
			// first upgrade costs levelsPrices[2].
			if (GameManager.Instance.Buy (abilitack.levelsPrices [level])) {
				GBNHZshow.Instance.Show("upgrade");
				ability.level++;
				ability.UpdateLevel ();
				StatAbility stat = ability as StatAbility;
				if (stat != null)
					stat.UpdateToMaxValue();
				// Reports the level after the increment.
				LANRIDORFlurry.Instance.pSetEventNameKeyVal("Upgrade", ability.name, ability.level.ToString());
				SavePlayerPrefs ();
			}
		}
		// Redraws even when the purchase failed.
		UpdateScreen ();
	}

	/// <summary>
	/// Buys an unbought ability: the price is paid, the shop's block is lifted and the purchase saved.
	/// </summary>
	public void BuyAbility (BuyableAbility buyable) {
		if (!buyable.bought && GameManager.Instance.Buy (buyable.price)) {
			buyable.bought = true;
			buyable.ability.RemoveDeactivator (this);
			SavePlayerPrefs ();
		}
		UpdateScreen ();
	}

	private void Update () {
		UpdateScreen ();
	}

	private void UpdateScreen () {
		foreach (UpgradableAbility upgack in upgradableAbilities) {
			Ability ability = upgack.ability;
			// The bar shows the current level out of the cap. At or above the cap the button and
			// price are hidden; below it the price shown is levelsPrices[level].
			upgack.bar.Fill = ability.level;
			upgack.bar.MaxValue = baseUpgrade ? skin.maxValue : upgack.levelsPrices.Length;
			if (ability.level >= (baseUpgrade ? skin.maxValue : upgack.levelsPrices.Length)) {
				upgack.buyButton.SetActive (false);
				upgack.priceText.gameObject.SetActive (false);
			} else {
				upgack.buyButton.SetActive (true);
				upgack.priceText.gameObject.SetActive (true);
				upgack.priceText.text = upgack.levelsPrices [ability.level].ToString ();
			}
		}
		foreach (BuyableAbility buyback in buyableAbilities) {
			buyback.buyButton.SetActive (!buyback.bought);
			buyback.priceText.gameObject.SetActive (!buyback.bought);
			buyback.priceText.text = buyback.price.ToString ();
		}
	}
}
