/*
 * Animates a bar's width toward `fillAmount` times its original width. When `fader` is set and
 * fill drops below a quarter, it pulses the fader's alpha.
 */
using UnityEngine;
using UnityEngine.UI;

public class StatBar : MonoBehaviour {

	public Image bar;
	public Image fader;
	public Image icon;
	public Text timer;

	public float startTime, endTime;
	private Coroutine faderCoroutine;

	public Vector2 originSize;

	[Range(0, 1)]
	public float fillAmount = 1;
	private float faderTimer;

	void Awake() {
		if (originSize.x == 0 || originSize.y == 0) {
			originSize = bar.rectTransform.sizeDelta;
		}
		if (timer != null) {
			startTime = Time.time;
		}
	}

	void Update() {
		Vector2 newSize = bar.rectTransform.sizeDelta;
		// Unscaled time keeps the bar easing even while timeScale is 0.
		newSize.x = Mathf.Lerp (newSize.x, fillAmount * originSize.x, Time.unscaledDeltaTime * 8);
		bar.rectTransform.sizeDelta = newSize;

		if (fader != null) {
			UpdateFader ();
		}
	}

	void UpdateFader() {
		if (fillAmount < 0.25f) {
			faderTimer += Time.unscaledDeltaTime;
			if (faderTimer >= Mathf.PI) {
				faderTimer -= Mathf.PI;
			}

			Color color = Color.white;
			// `faderTimer` stays in [0, π), so the alpha swings between 0.5 and 1.
			color.a = Mathf.Sin (faderTimer) / 2 + 0.5f;

			fader.color = color;
		} else {
			fader.color = Color.white;
		}
	}

	/// <summary>
	/// Sets the width at once, without easing. It also captures `originSize` if `Awake` has not
	/// done so yet.
	/// </summary>
	public void FillRaw(float fillValue) {
		if (originSize.x == 0 || originSize.y == 0) {
			originSize = bar.rectTransform.sizeDelta;
		}

		Vector2 newSize = bar.rectTransform.sizeDelta;
		newSize.x = fillValue * originSize.x;
		bar.rectTransform.sizeDelta = newSize;
	}
}
