/*
 * Draws a bar of `total` slots that shows how much is filled and how much is available.
 * `Initialize` clones `startBarTile` until there are `total` backgrounds, then takes the first
 * child image of each as its fill marker. `Fill` either switches those markers on or, in Tiled
 * mode, scales `onTiles` to match. `MaxValue` swaps background sprites between available and
 * unavailable.
 */
using UnityEngine;
using UnityEngine.UI;

public class Bar : MonoBehaviour {

	public enum Type { LayoutGroup, Tiled }
	public Type type = Type.LayoutGroup;

	public int total = 10;

	[SerializeField] private int fill;
	/// <summary>
	/// LayoutGroup mode shows the first `fill` markers: `fill` 3 activates children 0, 1 and 2.
	/// Tiled mode scales width: 200 * 3 / 10 gives 60.
	/// </summary>
	public int Fill { get { return fill; } 
		set { fill = value;

			switch (type) {
			case Type.LayoutGroup:
				for (int i = 0; i < childsBgs.Length; i++) {
					childsBgs [i].gameObject.SetActive (i < fill);
				}
				break;
			case Type.Tiled:
					Vector2 newSize = originSize;
					newSize.x = originSize.x * fill / total;
					onTiles.rectTransform.sizeDelta = newSize;
				break;
			}

		} 
	}

	[SerializeField] private int maxValue;
	public int MaxValue { get { return maxValue; } 
		set { maxValue = value;

			// Sprites are only swapped when an unavailable sprite is assigned. Slots below
			// `maxValue` get the available sprite, and the rest get the unavailable one.
			if (unavailableSprite != null) {
				for (int i = 0; i < maxValue; i++) {
					backgrounds [i].sprite = availableSprite;
				}
				for (int i = maxValue; i < backgrounds.Length; i++) {
					backgrounds [i].sprite = unavailableSprite;
				}
			}
	}
	}
	public Image startBarTile;

	public Image onTiles;
	public Sprite availableSprite;
	public Sprite unavailableSprite;

	private Image[] backgrounds;
	private Image[] childsBgs;
	private Vector2 originSize;
	private Rect originRect;

	void Awake() {
		Initialize ();
	}

	/// <summary>
	/// The guard lets other code call `Initialize` before `Awake` without cloning tiles a second
	/// time.
	/// </summary>
	bool initialized = false;

	public void Initialize () {
		if (!initialized) {
			if (type == Type.Tiled) {
				// The width is captured before `Fill = 0` below shrinks `onTiles` to zero. Taken
				// later, every fill would scale from 0.
				originSize = onTiles.rectTransform.sizeDelta;
			}
			
			backgrounds = new Image[total];
			
			backgrounds [0] = startBarTile;
			for (int i = 1; i < total; i++) {
				backgrounds [i] = Instantiate<Image> (backgrounds [0], backgrounds [0].transform.parent);
			}
			
			childsBgs = new Image[total];
			for (int i = 0; i < childsBgs.Length; i++) {
				childsBgs [i] = backgrounds [i].transform.GetChild (0).GetComponent<Image> ();
			}
			
			// Both setters read the arrays built above, so they must run last.
			Fill = 0;
			MaxValue = childsBgs.Length;
			initialized = true;
		}
	}
}
