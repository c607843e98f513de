/*
 * Shows a tab's price and tries to pay for it. On close, it reselects the previous tab if the
 * purchase did not happen.
 */
using UnityEngine;
using UnityEngine.UI;
using LANRIDOR;

public class BuyTabScreen : MonoBehaviour {
	public Text priceText;

	private PaidTab currentTab;

	private int returnTabIndex;

	public void Show(PaidTab tab, int _returnTabIndex) {
		currentTab = tab;
		priceText.text = tab.price.ToString ();
		gameObject.SetActive (true);

		returnTabIndex = _returnTabIndex;
	}

	public void Buy() {
		// The tab is unlocked only when `GameManager` accepts the payment. Otherwise the screen
		// stays open.
		if (GameManager.Instance.Buy (currentTab.price)) {
			currentTab.Buy ();
			Close ();
		}
	}

	public void Close() {
		gameObject.SetActive (false);

		if (!currentTab.bought)
			ShopController.Instance.SelectTab (returnTabIndex);
	}
}
