/*
 * Base for shop cards that preview a mannequin. Initialize creates the mannequin once if none is
 * assigned and shows its texture; Start then applies the optional animator bool and trigger.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShopItem : MonoBehaviour {

	public RawImage skinImage;
	public new Camera camera;
	public Transform mannequinTarget;
	public bool setAnimationBool;
	public string animationBoolToSet;
	public bool setAnimationTrigger;
	public string animationTriggerToSet;
	public bool freezeMannequin;

	/// <summary>
	/// Guards Initialize so repeated calls do nothing.
	/// </summary>
	protected bool initialized;

	[ColorBackground(ColorBackground.ColorType.DebugOnly)]
	public Mannequin mannequin;

	public virtual void Initialize () {
		if (!initialized) {
			initialized = true;
			if (mannequin == null) Mannequin.CreateMannequin (this);
			skinImage.texture = mannequin.texture;
		}
	}

	public void Start () {
		Initialize ();
		if (setAnimationBool) {
			mannequin.animator.SetBool (animationBoolToSet, true);
		}
		if (setAnimationTrigger) {
			mannequin.animator.SetTrigger (animationTriggerToSet);
		}
	}
}
