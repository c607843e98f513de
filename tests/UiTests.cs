/*
 * Tests build single components or a whole scene and advance Host's clock. They check the
 * variables store, progress bars, stat bars, the scroll helper, URL buttons and the daily reward.
 * Several tests set Time.timeScale to 0 to show that the timers still run while the game is
 * paused.
 */
using System.Linq;
using Example;
using LANRIDOR;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class UiTests : SceneTest, System.IDisposable
{
	/// <summary>
	/// Runs after each test and resets the static policy address, which
	/// PolicyButtonPrefersTheKitAddress changes.
	/// </summary>
	public void Dispose()
	{
		GBNHZinit.urlPolicy = "";
	}

	[Fact]
	public void TuningVariablesKeepOneStoreAndReloadSavedValues()
	{
		LANRIDORVariables vars = Make.Object("Variables").AddComponent<LANRIDORVariables>();
		GameObject copy = Make.Object("Copy");
		copy.AddComponent<LANRIDORVariables>();
		Host.Step();
		// After a frame, the second LANRIDORVariables is destroyed with its object, and the first
		// one remains the instance. Unity's == reports a destroyed object as null.
		Assert.Same(vars, LANRIDORVariables.Instance);
		Assert.True(copy == null);
		// The later duplicate "speed" wins. GetInt turns −2.9 into −2, truncating toward zero
		// rather than rounding to −3.
		vars.SetVariables(new[] { new CustomVariables { name = "speed", value = 1 }, new CustomVariables { name = "speed", value = -2.9f } });
		vars.SaveVariable(LANRIDORVariablesNames.IN_SHOP, 1);
		vars.SetVariable(LANRIDORVariablesNames.IN_SHOP, 0);
		// Save stores 1 and Set changes only the live value to 0. Load brings back the saved 1, so
		// GetBool is true.
		vars.LoadVariable(LANRIDORVariablesNames.IN_SHOP);
		vars.LoadVariable("speed");
		Assert.True(vars.GetBool(LANRIDORVariablesNames.IN_SHOP));
		Assert.Equal(-2, vars.GetInt("speed"));
		Assert.Empty(Host.exceptions);
	}

	[Fact]
	public void MissingOrNoisyVariablesReadAsNothing()
	{
		LANRIDORVariables vars = Make.Object("Variables").AddComponent<LANRIDORVariables>();
		// Even a tiny non-zero value reads as false.
		vars.SetVariable("noise", 0.000001f);
		Assert.False(vars.GetBool("noise"));
		Assert.Equal(0f, vars.GetVariable("none"));
		Assert.False(vars.GetBool("none"));
		Assert.Equal(0, vars.GetInt("none"));
		Assert.Equal("", vars.GetString("none"));
	}

	/// <summary>
	/// Unlike Play, this neither steps a frame nor sets the angry-animals flag. Callers step frames
	/// themselves.
	/// </summary>
	static GameScene Played()
	{
		PlayerPrefs.SetInt("tutorialShown", 1);
		return GameScene.Build();
	}

	static StatBar[] Bars(UIController ui, Sprite sprite)
	{
		// Bars are matched by their icon sprite, including bars that are inactive.
		return ui.progressBarsContainer.GetComponentsInChildren<StatBar>(true).Where(b => b.icon.sprite == sprite).ToArray();
	}

	[Fact]
	public void ProgressBarFillsThenHidesAndTheFadeRunsWhilePaused()
	{
		GameScene scene = Played();
		Host.Step();
		Sprite sprite = new Sprite();
		scene.ui.ShowProgressBar(sprite, 0.2f, 1, 1, false);
		Host.Run(0.5f);
		StatBar bar = Bars(scene.ui, sprite).Single();
		Assert.True(bar.transform.parent.gameObject.activeSelf);
		// After 0.5 s the fill is 0.6, while the bar's width is still easing somewhere between 21
		// and 59.
		Assert.Equal(0.6f, bar.fillAmount, 2);
		Assert.InRange(bar.bar.rectTransform.sizeDelta.x, 21f, 59f);
		Host.Run(1.6f);
		Assert.False(bar.transform.parent.gameObject.activeSelf);
		scene.ui.FadeTo(Color.black, 0.5f);
		// The fade still reaches black with time stopped, so it runs on unscaled time.
		Time.timeScale = 0;
		Host.Run(0.6f);
		Assert.Equal(Color.black, scene.ui.fadeScreen.color);
		Assert.Empty(Host.exceptions);
	}

	[Fact]
	public void ReusedSpriteKeepsOneBarAndOnlyItsLatestTimer()
	{
		GameScene scene = Played();
		Host.Step();
		Sprite sprite = new Sprite();
		scene.ui.ShowProgress(sprite, 1.5f, 1, false);
		StatBar bar = Bars(scene.ui, sprite).Single();
		// A first argument of 1.5 gives a bar width of 150.
		Assert.Equal(150f, bar.bar.rectTransform.sizeDelta.x, 1);
		Assert.Equal(1f, bar.fillAmount);
		Host.Run(0.8f);
		// The same sprite reuses the same bar and replaces its earlier timer, so the bar is still
		// shown 1.3 s after the first call.
		scene.ui.ShowProgress(sprite, 0.5f, 1, false);
		Host.Run(0.5f);
		Assert.True(bar.transform.parent.gameObject.activeSelf);
		scene.ui.ResetProgressBar(sprite, 0.1f);
		Host.Run(1);
		Assert.True(bar.transform.parent.gameObject.activeSelf);
		Assert.Single(Bars(scene.ui, sprite));
		// With the last argument true and time stopped, the bar still hides within 0.6 s.
		scene.ui.ShowProgress(sprite, 0.3f, 0.5f, true);
		Time.timeScale = 0;
		Host.Run(0.6f);
		Assert.False(bar.transform.parent.gameObject.activeSelf);
	}

	[Fact]
	public void LowBarPulsesItsFaderAndEasesWhilePaused()
	{
		// At a fill of 0.2 the fader pulses its alpha and the width eases toward about 20, even
		// while time is stopped. Raising the fill to 0.5 sets the fader back to white.
		StatBar bar = Make.Bar("Health", null);
		bar.fader = Make.Image("Fader", bar.transform);
		bar.fillAmount = 0.2f;
		Time.timeScale = 0;
		Host.Run(0.6f);
		Assert.InRange(bar.fader.color.a, 0.7f, 0.9f);
		Assert.InRange(bar.bar.rectTransform.sizeDelta.x, 20.1f, 25f);
		bar.fillAmount = 0.5f;
		Host.Step();
		Assert.Equal(Color.white, bar.fader.color);
	}

	[Theory]
	[InlineData(true)]
	[InlineData(false)]
	public void ShopListScrollsByStepsWithinItsEnds(bool contentIsChild)
	{
		// Both layouts are tested: items directly under the content, and items under a child of
		// the content. Twelve items give steps of about 0.25. Extra steps stop at 1 going right
		// and at 0 going left.
		GameObject list = Make.Object("List");
		ScrollRect scroll = list.AddComponent<ScrollRect>();
		scroll.content = Make.Object("Content", list.transform).AddComponent<RectTransform>();
		Transform items = contentIsChild ? Make.Object("Items", scroll.content).transform : scroll.content;
		for (int i = 0; i < 12; i++)
			Make.Object("Item", items);
		list.AddComponent<ScrollViewHelper>().contentIsChild = contentIsChild;
		Host.Step();
		ScrollViewHelper helper = list.GetComponent<ScrollViewHelper>();
		helper.ScrollRight();
		Host.Run(0.2f);
		Assert.InRange(scroll.horizontalNormalizedPosition, 0.24f, 0.25f);
		for (int i = 0; i < 4; i++)
			helper.ScrollRight();
		Host.Run(0.2f);
		Assert.InRange(scroll.horizontalNormalizedPosition, 0.99f, 1f);
		for (int i = 0; i < 5; i++)
			helper.ScrollLeft();
		Host.Run(0.2f);
		Assert.InRange(scroll.horizontalNormalizedPosition, 0f, 0.01f);
		Assert.Empty(Host.exceptions);
	}

	[Theory]
	[InlineData(false, "market://details?id=com.pack.game")]
	[InlineData(true, "https://play.google.com/store/apps/developer?id=Publisher11")]
	public void StoreButtonsOpenTheirPage(bool moreGames, string url)
	{
		// A rate button opens the store page for the bundle identifier. A more-games button opens
		// the publisher's page, built from the company name.
		Host.companyName = " Lan Ridor";
		Host.bundleIdentifier = "com.pack.game";
		Button button = Make.Button("Rate", null, null);
		BtnUrl link = button.gameObject.AddComponent<BtnUrl>();
		link.isMoreGames = moreGames;
		button.onClick.AddListener(link.OpenGameURL);
		Host.Step();
		Make.Press(button);
		Assert.Equal(url, Host.lastOpenedUrl);
		Assert.Empty(Host.exceptions);
	}

	[Theory]
	[InlineData("https://policy.example/app", "Lanridor", "https://policy.example/app")]
	[InlineData("", "Lanridor", "http://publisher11.example/privacy-policy")]
	[InlineData("short", "Nobody", "short")]
	public void PolicyButtonPrefersTheKitAddress(string kitUrl, string company, string url)
	{
		// A non-empty kit address is used as it is. An empty one falls back to an address chosen
		// by company name.
		GBNHZinit.urlPolicy = kitUrl;
		Host.companyName = company;
		BtnUrl link = Make.Object("Policy").AddComponent<BtnUrl>();
		Host.Step();
		link.OpenPolicy();
		Assert.Equal(url, Host.lastOpenedUrl);
	}

	[Fact]
	public void DailyRewardShowsTheDaySinceTheFirstStart()
	{
		DailyReward reward = Make.Object("DailyReward").AddComponent<DailyReward>();
		reward.dayImages = new Image[3];
		for (int i = 0; i < 3; i++)
		{
			reward.dayImages[i] = Make.Image("Day", reward.transform);
			reward.dayImages[i].sprite = new Sprite();
		}
		reward.todayImage = Make.Image("Today", reward.transform);
		// The first day is stored as a day count (ticks ÷ ticks per day). Two days ago means day
		// index 2, which is the third image.
		PlayerPrefs.SetInt("firstDay", (int)(System.DateTime.Today.Ticks / System.TimeSpan.TicksPerDay) - 2);
		Host.Step();
		Assert.Same(reward.dayImages[2].sprite, reward.todayImage.sprite);
		Assert.Empty(Host.exceptions);
	}
}
