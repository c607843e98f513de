using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A trigger collider under an animal: keeps the objects inside it and tells its item checkers
/// when one enters or leaves. The animal's own colliders are left out.
/// </summary>
public class PlayerTriggerCollider : MonoBehaviour
{
	///The objects inside the trigger now; destroyed ones may stay in the list
	[HideInInspector]
	public List<GameObject> collidedObjects = new List<GameObject>();
	///Abilities whose CheckItem and UncheckItem hear of objects entering and leaving
	[HideInInspector]
	public List<Ability> itemCheckers = new List<Ability>();

	private Animal animal;

	void Awake()
	{
		animal = GetComponentInParent<Animal>();
	}

	void OnTriggerEnter(Collider col)
	{
		if (IsOwn(col))
		{
			return;
		}
		collidedObjects.Add(col.gameObject);
		// Over a copy, since checkers add and remove themselves while checking.
		foreach (Ability checker in new List<Ability>(itemCheckers))
		{
			checker.CheckItem(col.gameObject);
		}
	}

	void OnTriggerExit(Collider col)
	{
		if (IsOwn(col))
		{
			return;
		}
		collidedObjects.Remove(col.gameObject);
		foreach (Ability checker in new List<Ability>(itemCheckers))
		{
			checker.UncheckItem(col.gameObject);
		}
	}

	bool IsOwn(Collider col)
	{
		Animal owner = col.GetComponentInParent<Animal>();
		return owner != null && owner == animal;
	}
}
