/*
 * Pages a horizontal `ScrollRect` by a fixed number of items per step. The move eases toward a
 * target in normalized position, using one coroutine that is restarted on each press.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ScrollViewHelper : MonoBehaviour {

	public ScrollRect scrollRect;
	public int totalItems;
	public int itemsPerScroll = 3;
	public bool contentIsChild = true;

	private float scrollTarget;
	private Coroutine moveScrollCoroutine;

	void Start() {
		if (scrollRect == null)
			scrollRect = GetComponent<ScrollRect> ();
		if (contentIsChild) {
			// With `contentIsChild`, the items are counted under the content's first child rather
			// than the content itself.
			totalItems = scrollRect.content.GetChild (0).childCount;
		} else {
			totalItems = scrollRect.content.childCount;
		}
		scrollTarget = scrollRect.horizontalNormalizedPosition;
	}

	public void ScrollRight() {
		// The step is `itemsPerScroll / totalItems`: 3 / 12 moves 0.25. The result is clamped to
		// 1.
		scrollTarget += (float)itemsPerScroll / (float)totalItems; 
		if (scrollTarget > 1)
			scrollTarget = 1;
		MoveScroll ();
	}

	public void ScrollLeft() {
		scrollTarget -= (float)itemsPerScroll / (float)totalItems; 
		if (scrollTarget < 0)
			scrollTarget = 0;
		MoveScroll ();
	}

	void MoveScroll() {
		// Stopping the previous coroutine keeps two eases from fighting over the position.
		if (moveScrollCoroutine != null)
			StopCoroutine (moveScrollCoroutine);
		moveScrollCoroutine = StartCoroutine (MoveScrollCoroutine ());
	}

	IEnumerator MoveScrollCoroutine() {
		float distance = float.PositiveInfinity;

		// Each frame halves the remaining gap. A 0.25 gap falls below 0.01 after 5 frames, and the
		// loop stops there without snapping.
		while (scrollRect.horizontalNormalizedPosition != scrollTarget && distance > 0.01f) {
			scrollRect.horizontalNormalizedPosition = Mathf.Lerp (scrollRect.horizontalNormalizedPosition, scrollTarget, 0.5f);
			distance = Mathf.Abs (scrollTarget - scrollRect.horizontalNormalizedPosition);
			yield return 0;
		}
	}
}
