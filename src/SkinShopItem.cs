/*
 * Shop card for one skin: on its first Initialize it builds the preview and fills in price, name
 * and description from its Skin. Select passes its index to the shop.
 */
using UnityEngine;
using UnityEngine.UI;

public class SkinShopItem : ShopItem {

	public Text priceText;
	public Text stateText;
	public Text skinName;
	public Text descriptionText;

	public int price;
	public int index;

	/// <summary>
	/// Write-only: true hides the price and shows the state text instead.
	/// </summary>
	public bool Bought {
		set {
			priceText.gameObject.SetActive (!value);
			stateText.gameObject.SetActive (value);
		}
	}

	public SkinsShop.Skin skin;
	public SkinsShop shop;

	private void Start () {
		Initialize ();
	}

	public override void Initialize () {
		if (!initialized) {
			base.Initialize ();
			priceText.text = skin.price.ToString();
			// The skin at index 0 is always shown as bought.
			Bought = index == 0 || skin.bought;
			skinName.text = skin.name;
			descriptionText.text = skin.description;
		}
	}

	public void Select () {
		shop.SelectSkin (index);
	}
}
