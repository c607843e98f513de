/*
 * Runs a skin shop: it loads skin names, prices and stats from a cloud sheet when enabled,
 * restores bought and selected state from PlayerPrefs, and clones one template item into a shop
 * entry with a mannequin for each skin. Initialize must run first; it resolves the customize
 * ability from the player's abilities, which every later step needs. SelectSkin either applies an
 * owned skin or tries to buy it, then saves state, refreshes the abilities shop and repaints the
 * other shop items' mannequins with the chosen skin index.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using LANRIDOR.GameInternal;

public class SkinsShop : ShopPanel {
    private static SkinsShop instance = null;
	[Header("Подгружать значения из облака (лист по имени gameObject'а")]
	public bool useCloudData = false;
	public bool mainShop = false;
	public string customizeName;
	public CustomizeAbillity customize;
	public SkinShopItem templateSkin;
    public List<ShopItem> otherItems;
    public List<CustomizeAbillity> otherCustomizeAbillities;
    public Skin[] skins;
	[HideInInspector]
	public int selectedSkin = 0;

    private SkinShopItem[] skinsItems;

    /// <summary>
    /// Found lazily in the scene on first access; a shop with mainShop set replaces it during
    /// Initialize.
    /// </summary>
    public static SkinsShop Instance {
        get {
            if (instance == null) {
                instance = FindObjectOfType<SkinsShop>();
            }
            return instance;
        }
    }

    /// <summary>
    /// Keeps customizeName in step with the assigned ability's type, because FindCustomize matches
    /// abilities by this full type name.
    /// </summary>
    private void OnValidate() {
		if (customize != null) {
			customizeName = customize.GetType ().FullName;
		}
	}

	public override void Initialize(){
		if (!initialized) 
		{
            if (mainShop) {
                if (instance != this) {
                    instance = this;
                }
            }
			// The order matters: LoadPlayerPrefs builds its keys from customize's type, and the
			// template's price below is read only after cloud data may have replaced it.
			FindCustomize ();
			LoadCloudData();
			LoadPlayerPrefs ();
			Transform templateParent = templateSkin.transform.parent;
			templateSkin.skin = skins [0];
			templateSkin.price = skins [0].price;
			Mannequin.CreateMannequin (templateSkin);
			CustomizeAbillity[] mannequinCustomizes = templateSkin.GetComponentsInChildren<CustomizeAbillity> (true);
			foreach (CustomizeAbillity c in mannequinCustomizes) {
				// The mannequin's ability of the configured type becomes its main customize and
				// shows skin 0.
				if (c.GetType ().ToString () == customizeName) {
					templateSkin.mannequin.mainCustomize = c;
					c.SetCustom (0);
				}
			}
			skinsItems = new SkinShopItem[skins.Length];
			skinsItems [0] = templateSkin;
			// Skin 0 reuses the template itself, so cloning starts at 1; each clone shows skin i,
			// and its mannequin's main customize is set to i.
			for (int i = 1; i < skins.Length; i++) {
				skinsItems [i] = Instantiate (templateSkin);
				skinsItems [i].transform.parent = templateParent;
				skinsItems [i].transform.localScale = templateSkin.transform.localScale;
				skinsItems [i].skin = skins [i];
                skinsItems[i].index = i;
                Mannequin.CreateMannequin (skinsItems [i]);
				skinsItems [i].mannequin.mainCustomize.SetCustom (i);
			}
			SelectSkin (customize.selected);

            otherItems = new List<ShopItem>(LANRIDOR.GameManager.Instance.GetComponentsInChildren<ShopItem>(true));
            // Shop items belonging to this skin list are removed, leaving only the other items
            // whose mannequins mirror the selected skin.
            otherItems.RemoveAll(o => skinsItems.Contains(o));

            initialized = true;
		}
	}

    private void LoadCloudData() {
		SkinCloudData[] datas = null;
		if (useCloudData) {
			if (LANRIDOR.GameManager.balanceSheetId != null) {
				datas = LANRIDORCloud.ReadSheet<SkinCloudData> (LANRIDOR.GameManager.balanceSheetId, name);
			}
			if (datas != null) {
                // Cloud rows are applied only when their count equals the skin count; otherwise an
                // error is logged and the inspector values stay.
                if (datas.Length == skins.Length) {
                    for (int i = 0; i < datas.Length; i++)
                    {
                        skins[i].name = datas[i].name;
                        skins[i]. minValue = datas[i].bonusStats;
                        skins[i].maxValue = datas[i].maxStats;
                        skins[i].price = datas[i].price;
                        // An empty description is generated from the bonus, e.g. bonusStats 5
                        // gives "Bonus stats +5" and 0 gives "No bonus".
                        if (datas[i].description == string.Empty)
                        {
                            if (datas[i].bonusStats == 0)
                            {
                                skins[i].description = "No bonus";
                            }
                            else
                            {
                                skins[i].description = "Bonus stats +" + datas[i].bonusStats;
                            }
                        }
						else {
							skins [i].description = datas [i].description;
						}
                    }
                }
				else {
					Debug.LogError ("Количество скинов в магазине и в облаке не совпадает! " + skins.Length + " в магазине и " + datas.Length + " в таблице");
				}
			}
		}
	}

	public void SelectSkin(int index){
		if (skins [index].bought) {
			selectedSkin = index;
			customize.SetCustom (selectedSkin);
		} else {
			// After a successful purchase the skin is marked bought, so the recursive call takes
			// the owned branch and ends there.
			if (BuyCustom (index)) {
				skinsItems [index].Bought = true;
                skinsItems[index].priceText.gameObject.SetActive(false);
				selectedSkin = index;
				customize.SetCustom (selectedSkin);
				SelectSkin (index);
			}
		}
		SavePlayerPrefs ();
		// The abilities shop loads this skin's levels; it is null until initialized.
		if (AbilitiesShop.Instance != null)
			AbilitiesShop.Instance.OnOpen ();
        UpdateOtherItems(selectedSkin);
        foreach (SkinShopItem x in skinsItems) {
			x.stateText.text = "Select";
		}
		skinsItems [selectedSkin].stateText.text = "Selected";
	}

    public override void OnOpen() {
        UpdateOtherItems(selectedSkin);
    }

    public override void OnClose() {

    }

    private void UpdateOtherItems(int index) {
        // The list of mirrored abilities is built once and cached; if no item has a matching
        // ability it stays empty and is searched again on the next call.
        if (otherCustomizeAbillities == null || otherCustomizeAbillities.Count == 0)
        {
            otherCustomizeAbillities = new List<CustomizeAbillity>();
            foreach (ShopItem o in otherItems) {
                if (o.mannequin == null) {
                    Mannequin.CreateMannequin(o);
                }
                // Matches by the exact runtime type of the player's customize ability, including
                // inactive children.
                CustomizeAbillity c = o.mannequin.GetComponentInChildren(customize.GetType(), true) as CustomizeAbillity;
                if (c) {
                    otherCustomizeAbillities.Add(c);
                }
            }
        }
        foreach (CustomizeAbillity c in otherCustomizeAbillities) {
            c.SetCustom(index);
        }
    }

    [Serializable]
	public class Skin {
		public string name;
        public int price;
		public bool bought;
        public string description;
        public int minValue;
        public int maxValue;
    }

	public virtual bool BuyCustom(int index){
		Skin s = skins [index];
		if (s.bought == false) {
			// Only a purchase accepted by GameManager.Buy marks the skin bought and records it as
			// the customize ability's selection.
			if (LANRIDOR.GameManager.Instance.Buy (s.price)) {
				s.bought = true;
				customize.selected = index;
                GBNHZshow.Instance.Show("buyitem");
                LANRIDORFlurry.Instance.pSetEventKeyVal("Buy Item", skinsItems[index].name);
                return true;
			} else {
				customize.SetCustom ();
                return false;
			}
		}
        customize.SetCustom();
        return false;
	}

	private void SavePlayerPrefs(){
		PlayerPrefs.SetInt ("Customizable_" + customize.GetType () + "_selected", selectedSkin);
		// Skin 0 is always owned, so only skins from index 1 store a flag, written as 1 or 0 under
		// a key such as "Customizable_<type>_3_bought".
		for (int i = 1; i < skins.Length; i++) {
			PlayerPrefs.SetInt ("Customizable_" + customize.GetType () + "_" + i + "_bought", skins [i].bought ? 1 : 0);
		}
	}

	private void LoadPlayerPrefs(){
		// A missing key reads as 0, so a fresh install selects skin 0 and owns no other skins.
		customize.selected = PlayerPrefs.GetInt ("Customizable_" + customize.GetType () + "_selected" );
		skins [0].bought = true;
		for (int i = 1; i < skins.Length; i++) {
			skins [i].bought = PlayerPrefs.GetInt ("Customizable_" + customize.GetType () + "_" + i + "_bought") == 0 ? false : true;
		}
	}

	private void FindCustomize(){
		// Takes the first player ability whose full type name equals customizeName; if none
		// matches, customize keeps its inspector value.
		foreach (Ability item in Player.Instance.abilities) {
			string name = item.GetType ().FullName;
			if (System.String.Equals (name, customizeName)) {
				customize = item as CustomizeAbillity;
				break;
			}
		}
	}
}
