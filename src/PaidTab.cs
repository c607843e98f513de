/*
 * Locks an ability behind a purchase tracked separately for each skin. Whether the tab is bought
 * is stored in PlayerPrefs under the ability type name plus the selected skin. While the tab is
 * not bought, it registers itself as a deactivator on the matching player ability. `Update` polls
 * the skin selection and reloads that state when the skin changes.
 */
using System.Collections.Generic;
using UnityEngine;

public class PaidTab : MonoBehaviour {
	[ColorBackground(ColorBackground.ColorType.DebugOnly)]
	public string connectedAbilityTypeName;
	public Ability connectedAbility;

	public int price;

	public bool bought;

	public GameObject lockIcon;

	private int selectedSkin;

	private void OnValidate() {
		// In the editor, this keeps the stored type name in step with the ability assigned there.
		if(connectedAbility != null)
			connectedAbilityTypeName = connectedAbility.GetType().Name;
	}

	public void Initialize() {
		// The ability must be found before `UpdateTab` so the deactivator reaches it.
		FindAbility ();
		LoadPlayerPrefs ();
		UpdateTab ();
	}

	void Update() {
		if (selectedSkin != SkinsShop.Instance.selectedSkin) {
			LoadPlayerPrefs ();
			UpdateTab ();
		}
	}

	public void Buy() {
		bought = true;
		SavePlayerPrefs ();
		UpdateTab ();
	}

	void FindAbility() {
		List<Ability> abilitiesList = Player.Instance.abilities;
		foreach (Ability abiltiy in abilitiesList) {
			// If several abilities share the type name, the last one wins. If none match, the
			// existing reference stays.
			if (abiltiy.GetType ().Name.Equals (connectedAbilityTypeName)) {
				connectedAbility = abiltiy;
			}
		}
	}

	void LoadPlayerPrefs() {
		SkinsShop skinsShop = SkinsShop.Instance;
		selectedSkin = skinsShop.selectedSkin;

		// A missing key reads as 0, so the tab starts locked.
		bought = false;
		if (PlayerPrefs.GetInt ("paidTabBough_" + this.connectedAbilityTypeName + "_skin" + selectedSkin) != 0)
			bought = true;
	}

	void SavePlayerPrefs() {
		PlayerPrefs.SetInt ("paidTabBough_" + this.connectedAbilityTypeName + "_skin" + selectedSkin, bought ? 1 : 0);
	}

	void UpdateTab() {
		lockIcon.SetActive (!bought);

		if (connectedAbility != null) {
			if (!bought) {
				connectedAbility.AddDeactivator (this);
			} else {
				connectedAbility.RemoveDeactivator (this);
			}
		}
	}
}
