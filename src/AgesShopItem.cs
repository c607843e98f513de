/*
 * Preview card for one age: SetAge picks that age on the mannequin's AgeAbility, fetched lazily,
 * and shows its name.
 */
using UnityEngine;
using UnityEngine.UI;

public class AgesShopItem : ShopItem {

	public Text ageName;
	public Text descriptionText;

	public AgeAbility ageAbility;

	public AgesShop shop;


	public void SetAge (AgesShop.AgeItem ageItem) {
		if (ageAbility == null) {
			ageAbility = mannequin.GetAbility<AgeAbility> ();
		}
		ageAbility.SetCustom (ageAbility.ages.IndexOf (ageItem.age));
		ageName.text = ageItem.age.name;
	}
}
