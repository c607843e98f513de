/*
 * Each test seeds the balance in PlayerPrefs, builds the scene and steps a frame. It then drives
 * the shop's buy, select and upgrade calls and checks the UI, the player's abilities and the saved
 * balance. Persistence is checked by calling Host.Reset and building again with the remaining
 * money. The base constructor is the only place PlayerPrefs are cleared, so saved purchases
 * survive that rebuild.
 */
using Example;
using LANRIDOR;
using UnityEngine;
using Xunit;

public class ShopTests : SceneTest
{
	GameScene scene;

	/// <summary>
	/// The money is written before GameScene.Build so the scene reads it on its first frame. The
	/// scene is kept in a field for Open, Skins and Money. Unlike Play, it does not mark the
	/// tutorial as shown.
	/// </summary>
	GameScene Build(int money)
	{
		PlayerPrefs.SetInt("money", money);
		scene = GameScene.Build();
		Host.Step();
		return scene;
	}

	/// <summary>
	/// The shop must be active before SelectTab. The extra frame lets the newly shown panel start
	/// before any assertion.
	/// </summary>
	void Open(int tab)
	{
		scene.shop.gameObject.SetActive(true);
		scene.shop.SelectTab(tab);
		Host.Step();
	}

	/// <summary>
	/// Reads the saved balance, so the assertions check what was stored, not what a label shows.
	/// </summary>
	int Money { get { return PlayerPrefs.GetInt("money"); } }

	/// <summary>
	/// Passing true also finds skin items on inactive panels.
	/// </summary>
	SkinShopItem[] Skins { get { return scene.shop.GetComponentsInChildren<SkinShopItem>(true); } }

	[Fact]
	public void PaidTabIsBoughtOnItsBuyScreen()
	{
		Build(1200);
		Open(0);
		ShopController shop = scene.shop;
		AgeAbility age = scene.player.GetAbility<AgeAbility>();
		PaidTab paid = shop.GetComponentInChildren<PaidTab>(true);
		Assert.True(shop.tabs[0].panel.gameObject.activeSelf);
		Assert.False(age.active);
		// Tab 2 is not yet bought, so selecting it opens the buy screen instead of switching
		// panels.
		shop.SelectTab(2);
		Assert.True(shop.buyTabScreen.gameObject.activeSelf);
		Assert.Equal("1000", shop.buyTabScreen.priceText.text);
		shop.buyTabScreen.Buy();
		Assert.False(shop.buyTabScreen.gameObject.activeSelf);
		Assert.Equal(2, shop.selectedTab);
		Assert.True(shop.tabs[2].panel.gameObject.activeSelf);
		Assert.False(shop.tabs[0].panel.gameObject.activeSelf);
		Assert.False(paid.lockIcon.activeSelf);
		Assert.True(age.active);
		// 1200 minus the tab's price of 1000 leaves 200, and the money counter shows the same
		// value.
		Assert.Equal(200, Money);
		Assert.Equal("200", scene.ui.moneyCounters[1].text);
		Host.Step();
		Assert.Empty(Host.exceptions);
	}

	[Fact]
	public void PaidTabWithoutMoneyReturnsToThePreviousTabAndIsLockedPerSkin()
	{
		Build(1000);
		ShopController shop = scene.shop;
		shop.gameObject.SetActive(true);
		// Selecting skin 1 buys it for 100, leaving 900, which is below the tab's price of 1000.
		SkinsShop.Instance.SelectSkin(1);
		Host.Step();
		shop.SelectTab(1);
		shop.SelectTab(2);
		shop.buyTabScreen.Buy();
		// With 900 the purchase fails and the buy screen stays open.
		Assert.True(shop.buyTabScreen.gameObject.activeSelf);
		Assert.Equal(900, Money);
		// Closing returns to tab 1, the tab selected before the paid one.
		shop.buyTabScreen.Close();
		Assert.Equal(1, shop.selectedTab);
		Assert.True(shop.tabs[1].panel.gameObject.activeSelf);
		Assert.False(shop.tabs[2].panel.gameObject.activeSelf);
		// 900 + 100 = 1000, exactly the price, so the next Buy succeeds and leaves 0.
		scene.gameManager.AddMoney(100);
		shop.SelectTab(2);
		shop.buyTabScreen.Buy();
		Assert.Equal(0, Money);
		// The tab was bought while skin 1 was selected, so on skin 0 it is locked again and
		// AgeAbility is off.
		SkinsShop.Instance.SelectSkin(0);
		Host.Step();
		PaidTab paid = shop.GetComponentInChildren<PaidTab>(true);
		Assert.False(paid.bought);
		Assert.True(paid.lockIcon.activeSelf);
		Assert.False(scene.player.GetAbility<AgeAbility>().active);
		Assert.Empty(Host.exceptions);
	}

	[Fact]
	public void BoughtSkinIsSelectedSavedAndShownOnThePreviews()
	{
		Build(300);
		Open(0);
		SkinShopItem[] items = Skins;
		// Each item's mannequin shows the skin at its own index.
		Assert.Equal(2, items[2].mannequin.mainCustomize.selected);
		items[1].Select();
		Assert.Equal(200, Money);
		Assert.Equal(1, SkinsShop.Instance.selectedSkin);
		Assert.Equal(1, scene.player.GetAbility<CustomizeMaterialAbility>().selected);
		Assert.Equal("Selected", items[1].stateText.text);
		Assert.Equal("Select", items[0].stateText.text);
		Assert.False(items[1].priceText.gameObject.activeSelf);
		// The mannequins on the age items follow the selected skin.
		foreach (AgesShopItem age in scene.shop.GetComponentsInChildren<AgesShopItem>(true))
			Assert.Equal(1, age.mannequin.GetComponentInChildren<CustomizeMaterialAbility>(true).selected);

		Host.Reset();
		Build(Money);
		Assert.Equal(1, SkinsShop.Instance.selectedSkin);
		Assert.True(SkinsShop.Instance.skins[1].bought);
		Assert.Equal(1, scene.player.GetAbility<CustomizeMaterialAbility>().selected);
		Assert.False(Skins[1].priceText.gameObject.activeSelf);
		Assert.Empty(Host.exceptions);
	}

	[Fact]
	public void SkinWithoutMoneyIsNotBoughtAndABoughtOneIsFree()
	{
		Build(200);
		Open(0);
		SkinShopItem[] items = Skins;
		// Skin 2 costs more than 200, so the selection, price label and balance stay unchanged.
		items[2].Select();
		Assert.Equal(0, SkinsShop.Instance.selectedSkin);
		Assert.False(SkinsShop.Instance.skins[2].bought);
		Assert.True(items[2].priceText.gameObject.activeSelf);
		Assert.Equal("Selected", items[0].stateText.text);
		Assert.Equal(200, Money);
		items[1].Select();
		items[0].Select();
		items[1].Select();
		// Only the first purchase of skin 1 is charged (200 − 100). Selecting skin 0 and then skin
		// 1 again is free.
		Assert.Equal(100, Money);
		Assert.Equal(1, SkinsShop.Instance.selectedSkin);
		Assert.Empty(Host.exceptions);
	}

	[Fact]
	public void UpgradesAndBoughtAbilitiesAreKeptPerSkin()
	{
		Build(1000);
		Open(1);
		UpgradableAbility health = scene.shop.GetComponentsInChildren<UpgradableAbility>(true)[0];
		BuyableAbility howl = scene.shop.GetComponentInChildren<BuyableAbility>(true);
		Health stat = scene.player.GetAbility<Health>();
		// Set before the upgrade, so one level adds 10. A result of 110 means a base of 100.
		stat.perLevelBonus = 10;
		Assert.Contains(AbilitiesShop.Instance, howl.ability.deactivators);
		Assert.Equal("300", howl.priceText.text);
		health.Upgrade();
		howl.Buy();
		Assert.False(howl.buyButton.activeSelf || howl.priceText.gameObject.activeSelf);
		Assert.Equal(1, stat.level);
		Assert.Equal(110, stat.maxValue);
		Assert.Equal(1, health.bar.Fill);
		Assert.Equal("100", health.priceText.text);
		Assert.Empty(howl.ability.deactivators);
		// 1000 − 300 for howl − 50 for the first health level = 650. The next level's price is
		// 100.
		Assert.Equal(650, Money);

		// Skins are switched from tab 0. Reopening tab 1 shows that skin's own levels and
		// purchases.
		scene.shop.SelectTab(0);
		SkinsShop.Instance.SelectSkin(1);
		scene.shop.SelectTab(1);
		Assert.Equal(0, stat.level);
		Assert.Contains(AbilitiesShop.Instance, howl.ability.deactivators);
		scene.shop.SelectTab(0);
		SkinsShop.Instance.SelectSkin(0);
		scene.shop.SelectTab(1);
		Assert.Equal(1, stat.level);
		Assert.Empty(howl.ability.deactivators);

		// After the rebuild, skin 1 still has level 0, so upgrades are saved per skin.
		Host.Reset();
		Build(Money);
		Open(0);
		Skins[1].Select();
		Assert.Equal(0, scene.player.GetAbility<Health>().level);
		Assert.Empty(Host.exceptions);
	}

	[Fact]
	public void UpgradeStopsAtTheLastLevelAndNeedsMoney()
	{
		Build(299);
		Open(1);
		UpgradableAbility attack = scene.shop.GetComponentsInChildren<UpgradableAbility>(true)[1];
		BuyableAbility howl = scene.shop.GetComponentInChildren<BuyableAbility>(true);
		// 299 is one short of howl's price of 300, so the shop keeps the ability deactivated.
		howl.Buy();
		Assert.Contains(AbilitiesShop.Instance, howl.ability.deactivators);
		attack.Upgrade();
		attack.Upgrade();
		attack.Upgrade();
		// 299 − 59 = 240 for two levels. The third call lacks the money and changes nothing.
		Assert.Equal(2, attack.ability.level);
		Assert.Equal(20, ((AttackAbility)attack.ability).damage);
		Assert.Equal(59, Money);
		scene.gameManager.AddMoney(1000);
		// 1059 − 819 = 240 for level 3. The second call is made at the last level, where nothing
		// is charged and the buy button is hidden.
		attack.Upgrade();
		attack.Upgrade();
		Assert.Equal(3, attack.ability.level);
		Assert.Equal(819, Money);
		Assert.Equal(25, ((AttackAbility)attack.ability).damage);
		Assert.False(attack.buyButton.activeSelf);
		Assert.Empty(Host.exceptions);
	}

	[Fact]
	public void AgeIsBoughtGrownAndSaved()
	{
		Build(600);
		Open(2);
		AgesShop ages = AgesShop.Instance;
		// 600 − 500 = 100. The scale grows to 1.3. Item 0 now shows the current age and item 1 the
		// next one, which wraps back to Young.
		ages.UpgradeAge();
		Assert.Equal(100, Money);
		Assert.Equal(1, ages.selectedAge);
		Assert.Equal(1.3f, scene.player.transform.localScale.x, 3);
		Assert.Equal("Adult", ages.ageShopItems[0].ageName.text);
		Assert.Equal(1.3f, ages.ageShopItems[0].mannequin.transform.localScale.x, 3);
		Assert.Equal("Young", ages.ageShopItems[1].ageName.text);
		Assert.True(ages.buttonGrow.activeSelf);

		Host.Reset();
		Build(Money);
		Assert.Equal(1, AgesShop.Instance.selectedAge);
		Assert.Equal(1.3f, scene.player.transform.localScale.x, 3);
		Assert.Empty(Host.exceptions);
	}

	[Fact]
	public void AgeWithoutMoneyStaysAndTheLastAgeWrapsForFree()
	{
		Build(499);
		Open(2);
		AgesShop ages = AgesShop.Instance;
		// 499 is one short of 500, so the age, the scale and the buy button stay as they were.
		ages.UpgradeAge();
		Assert.Equal(0, ages.selectedAge);
		Assert.Equal(1f, scene.player.transform.localScale.x, 3);
		Assert.True(ages.buttonBuy.activeSelf);
		Assert.Equal("500", ages.priceText.text);
		scene.gameManager.AddMoney(1);
		// The first call spends 500 to reach the last age. The second wraps back to age 0 for
		// free, so the money stays at 0 and the scale returns to 1.
		ages.UpgradeAge();
		ages.UpgradeAge();
		Assert.Equal(0, ages.selectedAge);
		Assert.Equal(1f, scene.player.transform.localScale.x, 3);
		Assert.Equal(0, Money);
		Assert.Empty(Host.exceptions);
	}
}
