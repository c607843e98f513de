/*
 * Base shop panel with empty virtual hooks for setup, opening and closing.
 */
using UnityEngine;

public class ShopPanel : MonoBehaviour {

	protected bool initialized;

	public virtual void Initialize () {

	}

	public virtual void OnOpen () {

	}

	public virtual void OnClose () {

	}

}
