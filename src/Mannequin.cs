using UnityEngine;

/// <summary>
/// A shop entry's preview of the player's animal: a copy whose abilities are held so they don't
/// act, seen by a camera that renders it into a texture.
/// </summary>
public class Mannequin : Animal {

	/// <summary>
	/// The picture the entry's camera renders; the entry's RawImage shows it.
	/// </summary>
	public RenderTexture texture;

	/// <summary>
	/// The customise ability of the copy that the shop drives.
	/// </summary>
	public CustomizeAbillity mainCustomize;

	/// <summary>
	/// Gathers the abilities as any animal does, then holds each one with the mannequin as a
	/// deactivator. Customise abilities still change the copy's look, since their Set works
	/// whether the ability is active or not.
	/// </summary>
	protected override void Awake ()
	{
		base.Awake ();
		// The copy stays where it was put: no fall and no push.
		if (cc != null) {
			cc.enabled = false;
		}
		if (rb != null) {
			rb.constraints = RigidbodyConstraints.FreezeAll;
		}
		foreach (Ability ability in abilities) {
			// The copy brings the player's running flags; they are cleared, and the abilities are
			// marked in the menu, so the held abilities start as a new animal's would, never drive
			// the player's buttons and bars, and bring back no group.
			ability.playerAbility = false;
			ability.active = false;
			ability.inMenu = true;
			ability.AddDeactivator (this);
		}
	}

	/// <summary>
	/// Makes the entry's preview, replacing the one it had: a copy of the player's animal under
	/// mannequinTarget, seen by the entry's camera (a copy of GamePrefabs.mannequinCamera under
	/// mannequinTarget when it has none), which renders into a new texture. Sets item.mannequin.
	/// mainCustomize is the copy's customise ability of the replaced preview's type, or its first.
	/// </summary>
	public static void CreateMannequin (ShopItem item)
	{
		System.Type customizeType = typeof (CustomizeAbillity);
		if (item.mannequin != null) {
			// An entry copied with its preview (SkinsShop copies its template) gets its own.
			if (item.mannequin.mainCustomize != null) {
				customizeType = item.mannequin.mainCustomize.GetType ();
			}
			Destroy (item.mannequin.gameObject);
		}

		GameObject copy = Instantiate (Player.Instance.gameObject, item.mannequinTarget);
		copy.transform.localPosition = Vector3.zero;
		copy.transform.localRotation = Quaternion.identity;
		// Player.Awake switches off a second player too; the Mannequin takes over the abilities.
		copy.GetComponent<Player> ().enabled = false;
		Mannequin mannequin = copy.AddComponent<Mannequin> ();
		mannequin.mainCustomize = copy.GetComponentInChildren (customizeType, true) as CustomizeAbillity;

		if (item.freezeMannequin) {
			foreach (Animator animator in copy.GetComponentsInChildren<Animator> (true)) {
				animator.enabled = false;
			}
		}

		if (item.camera == null) {
			item.camera = Instantiate (GamePrefabs.Instance.mannequinCamera, item.mannequinTarget).GetComponent<Camera> ();
		}
		mannequin.texture = new RenderTexture (512, 512, 16);
		item.camera.targetTexture = mannequin.texture;

		item.mannequin = mannequin;
	}
}
