/*
 * Central UI singleton that handles money counters, record panels, a full-screen fade and one
 * progress bar per sprite. Each bar is cloned from `templateProgressBar`'s parent the first time
 * its sprite is used. Each bar's running coroutine is stored in the `progressBars` table, so a new
 * request for the same sprite stops the old animation before starting another. `Start` must run
 * before any progress call, because it creates that table.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using LANRIDOR;

public class UIController : MonoBehaviour {

	private static UIController instance;

	/// <summary>
	/// The instance is found lazily on first access and then cached.
	/// </summary>
	public static UIController Instance { get { if (instance == null) instance = FindObjectOfType <UIController> (); return instance; } }

	public class ProgressBar {
		public StatBar bar;
		/// <summary>
		/// The coroutine is kept so a later call for the same sprite can stop it.
		/// </summary>
		public Coroutine coroutine;
	}

	public Text[] moneyCounters;

	public LayoutGroup progressBarsContainer;
	public StatBar templateProgressBar;

	public Image fadeScreen;
	public Image damageFader;

	private Coroutine fadeCoroutine;

	private Dictionary <Sprite, ProgressBar> progressBars;

	public void SetMoney(int money) {
		string moneyString = money.ToString ();
		// Every counter receives the same string.
		foreach (Text counter in moneyCounters) {
			counter.text = moneyString;
		}
	}

	[Header("AngryAnimals")]
	public RecordsPanel ingamePanel;
	public RecordsPanel losePanel;

	void Start() {
		progressBars = new Dictionary <Sprite, ProgressBar> ();

		// Outside the first scene, both record panels are shown only in angry-animal mode.
		if (Application.loadedLevel != 0) {
			ingamePanel.gameObject.SetActive (GameManager.Instance.IsAngryAnimal);
			losePanel.gameObject.SetActive (GameManager.Instance.IsAngryAnimal);
		}
	}

	/// <summary>
	/// Sets the bar's target and keeps it visible for `duration`. The actual movement is
	/// `StatBar`'s own easing toward `fillAmount`.
	/// </summary>
	public void ShowProgress(Sprite sprite, float targetValue, float duration, bool ignoreTimeScale) {
		if (progressBars.ContainsKey(sprite)) {
			if (progressBars [sprite].coroutine != null)
				StopCoroutine (progressBars [sprite].coroutine);
		}
		else {
			progressBars.Add (sprite, CreateProgressBar (sprite, targetValue));
			// A new bar snaps straight to the target value. This happens before the clamp below.
			progressBars [sprite].bar.FillRaw (targetValue);
		}

		if (targetValue > 1)
			targetValue = 1;

		progressBars [sprite].coroutine = StartCoroutine (ProgressCoroutine (progressBars[sprite].bar, targetValue, duration, ignoreTimeScale));
	}

	public ProgressBar CreateProgressBar(Sprite sprite, float targetValue) {
		// The template's parent is cloned under the grandparent, so the bar and its container are
		// copied together. Passing `true` finds the `StatBar` even when the clone is inactive.
		StatBar statBar = Instantiate (templateProgressBar.transform.parent, templateProgressBar.transform.parent.parent).
			GetComponentInChildren<StatBar>(true);

		ProgressBar bar = new ProgressBar ();
		bar.bar = statBar;
		statBar.FillRaw (targetValue);
		statBar.icon.sprite = sprite;
		return bar;
	}

	public void ResetProgressBar(Sprite sprite, float value) {
		// This stops any animation and snaps the bar without changing whether it is visible.
		if (!progressBars.ContainsKey(sprite)) {
			progressBars.Add (sprite, CreateProgressBar (sprite, value));
		}
		else {
			if (progressBars [sprite].coroutine != null)
				StopCoroutine (progressBars [sprite].coroutine);
			progressBars [sprite].bar.FillRaw (value);
		}
	}
		
	/// <summary>
	/// Animates linearly from `startValue` to `targetValue`. A target above 1 is clamped.
	/// </summary>
	public void ShowProgressBar(Sprite sprite, float startValue, float targetValue, float duration, bool ignoreTimeScale) {
		if (progressBars.ContainsKey(sprite)) {
			if (progressBars [sprite].coroutine != null)
				StopCoroutine (progressBars [sprite].coroutine);
		}
		else {
			progressBars.Add (sprite, CreateProgressBar (sprite, startValue));
			progressBars [sprite].bar.icon.sprite = sprite;
			progressBars [sprite].bar.FillRaw (startValue);
		}

		if (targetValue > 1)
			targetValue = 1;
		
		progressBars [sprite].coroutine = StartCoroutine (ProgressBarCoroutine (progressBars[sprite].bar, startValue, targetValue, duration, ignoreTimeScale));
	}

	public void UpdateRecords(int meters, int killedAnaimals, int spawnedAnimals) {
		ingamePanel.Set (meters, killedAnaimals, spawnedAnimals);
	}

	public void ShowTotalRecords(int meters, int killedAnaimals, int spawnedAnimals, int reward) {
		losePanel.Set (meters, killedAnaimals, spawnedAnimals, reward);
	}

	IEnumerator ProgressCoroutine(StatBar bar, float targetValue, float duration, bool ignoreTimeScale) {
		// `t` records the start time on the chosen clock.
		float t = ignoreTimeScale ? Time.realtimeSinceStartup : Time.time;

		bar.transform.parent.gameObject.SetActive (true);

		bar.fillAmount = targetValue;

		if (ignoreTimeScale) {
			while (t + duration > Time.realtimeSinceStartup) {
				yield return 0;
			}
		} else {
			// `WaitForSeconds` follows scaled time, so it stalls while timeScale is 0.
			yield return new WaitForSeconds (duration);
		}

		bar.transform.parent.gameObject.SetActive (false);
	}

	IEnumerator ProgressBarCoroutine(StatBar bar, float startValue, float targetValue, float duration, bool ignoreTimeScale) {
		float t = ignoreTimeScale ? Time.realtimeSinceStartup : Time.time;

		bar.transform.parent.gameObject.SetActive (true);

		while (t + duration > (ignoreTimeScale ? Time.realtimeSinceStartup : Time.time) ) {
			float currentTime = ignoreTimeScale ? Time.realtimeSinceStartup : Time.time;
			// With start 0.2, target 0.8 and a 2-second duration, progress at 1 second is 0.2 +
			// 0.6 * 0.5, which gives 0.5.
			float timeProgress = (currentTime - t) / duration;
			float progress = startValue + (targetValue - startValue) * timeProgress;

			bar.fillAmount = progress;

			yield return 0;
		}

		// The bar stays visible one extra second after reaching the target, then hides.
		while (t + duration + 1 > (ignoreTimeScale ? Time.realtimeSinceStartup : Time.time) ) {
			yield return 0;
		}

		bar.transform.parent.gameObject.SetActive (false);
	}

	public void FadeTo(Color color, float duration) {
		if (fadeCoroutine != null)
			StopCoroutine (fadeCoroutine);

		// Restarting the coroutine makes a new fade begin from whatever color is on screen now.
		fadeCoroutine = StartCoroutine(FadeCoroutine(color, duration));
	}

	IEnumerator FadeCoroutine(Color color, float duration) {
		Color originColor = fadeScreen.color;

		float t = Time.realtimeSinceStartup;

		// Real time is used so fades run while the game is paused. The final assignment lands
		// exactly on the target color.
		while (t + duration > Time.realtimeSinceStartup) {
			float progress = (Time.realtimeSinceStartup - t) / duration;

			fadeScreen.color = Color.Lerp (originColor, color, progress);

			yield return 0;
		}

		fadeScreen.color = color;
	}
}
