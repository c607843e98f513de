using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// An animal: holds the abilities found on its child objects, starts them, pulls a
/// CharacterController down by gravity and hands its physics messages to the abilities that ask.
/// </summary>
public class Animal : MonoBehaviour
{
	/// Every ability on the animal's child objects, inactive ones included; gathered in Awake.
	[HideInInspector]
	public List<Ability> abilities;
	/// Animals of different sides fight; animals of the same side can be recruited.
	public int side;
	/// The food size of the animal's body; it can grab food up to this size.
	public float size;
	/// Read this animal's ability values from the balance sheet named as the animal (a copy's "(Clone)" left out).
	public bool cloud;

	[HideInInspector]
	public CharacterController cc;
	[HideInInspector]
	public Rigidbody rb;
	/// The animal's Animator (the first in its children); CustomizeModelAbility re-points it.
	[HideInInspector]
	public Animator animator;
	[HideInInspector]
	public AudioSource audioSource;

	/// Abilities that get the animal's collision, trigger and controller hit messages.
	[HideInInspector]
	public List<Ability> collisionCheckers = new List<Ability>();
	/// The animal's mark on the map; destroyed with the animal.
	[HideInInspector]
	public GameObject mapMark;

	private bool gravity = true;
	private Vector3 fallVelocity;
	private bool abilitiesStarted;

	/// While true, a CharacterController is pulled down each frame; a Rigidbody's useGravity follows it.
	public bool useGravity
	{
		get { return gravity; }
		set
		{
			gravity = value;
			if (rb != null)
			{
				rb.useGravity = value;
			}
		}
	}

	/// One row of the animal's balance sheet: the values for the ability whose type is named.
	[System.Serializable]
	public class CloudAbilitiesData
	{
		public string name;
		public float baseLevel;
		public float perLevelBonus;
		public float regeneration;
		public float perLevelRegenerationBonus;
	}

	/// Finds the components and abilities, wakes the abilities and gives them their sheet rows.
	protected virtual void Awake()
	{
		cc = GetComponent<CharacterController>();
		rb = GetComponent<Rigidbody>();
		animator = GetComponentInChildren<Animator>(true);
		audioSource = GetComponent<AudioSource>();

		abilities = new List<Ability>(GetComponentsInChildren<Ability>(true));
		foreach (Ability ability in abilities)
		{
			ability.animal = this;
		}
		foreach (Ability ability in abilities)
		{
			ability.AbilityAwake();
		}

		if (cloud && LANRIDOR.GameManager.balanceSheetId != null)
		{
			CloudAbilitiesData[] rows = LANRIDORCloud.ReadSheet<CloudAbilitiesData>(LANRIDOR.GameManager.balanceSheetId, name.Replace("(Clone)", ""));
			if (rows != null)
			{
				foreach (CloudAbilitiesData row in rows)
				{
					foreach (Ability ability in abilities)
					{
						if (ability.GetType().Name == row.name)
						{
							ability.ApplyCloudData(row);
							ability.UpdateLevel();
						}
					}
				}
			}
		}
	}

	/// Starts the abilities on the first call, then applies gravity to a CharacterController.
	protected virtual void Update()
	{
		if (!abilitiesStarted)
		{
			abilitiesStarted = true;
			for (int i = 0; i < abilities.Count; i++)
			{
				abilities[i].AbilityStart();
			}
		}

		if (cc != null && cc.enabled && useGravity)
		{
			fallVelocity += Physics.gravity * Time.deltaTime;
			// The fall starts again from rest whenever the controller stands on something.
			if ((cc.Move(fallVelocity * Time.deltaTime) & CollisionFlags.Below) != 0)
			{
				fallVelocity = Vector3.zero;
			}
		}
	}

	/// Gets the first ability of that type, or null.
	public T GetAbility<T>() where T : Ability
	{
		foreach (Ability ability in abilities)
		{
			if (ability is T found)
			{
				return found;
			}
		}
		return null;
	}

	/// Gets every ability of that type.
	public List<T> GetAbilities<T>() where T : Ability
	{
		List<T> result = new List<T>();
		foreach (Ability ability in abilities)
		{
			if (ability is T found)
			{
				result.Add(found);
			}
		}
		return result;
	}

	// The messages go over a copy, since checkers add and remove themselves while handling them.
	void OnCollisionEnter(Collision col)
	{
		foreach (Ability checker in new List<Ability>(collisionCheckers))
		{
			checker.AnimalOnCollisionEnter(col);
		}
	}

	void OnCollisionStay(Collision col)
	{
		foreach (Ability checker in new List<Ability>(collisionCheckers))
		{
			checker.AnimalOnCollisionStay(col);
		}
	}

	void OnCollisionExit(Collision col)
	{
		foreach (Ability checker in new List<Ability>(collisionCheckers))
		{
			checker.AnimalOnCollisionExit(col);
		}
	}

	void OnTriggerEnter(Collider col)
	{
		foreach (Ability checker in new List<Ability>(collisionCheckers))
		{
			checker.AnimalOnTriggerEnter(col);
		}
	}

	void OnTriggerStay(Collider col)
	{
		foreach (Ability checker in new List<Ability>(collisionCheckers))
		{
			checker.AnimalOnTriggerStay(col);
		}
	}

	void OnTriggerExit(Collider col)
	{
		foreach (Ability checker in new List<Ability>(collisionCheckers))
		{
			checker.AnimalOnTriggerExit(col);
		}
	}

	void OnControllerColliderHit(ControllerColliderHit hit)
	{
		foreach (Ability checker in new List<Ability>(collisionCheckers))
		{
			checker.AnimalOnControllerColliderHit(hit);
		}
	}

	/// The map mark goes with the animal.
	protected virtual void OnDestroy()
	{
		if (mapMark != null)
		{
			Destroy(mapMark);
		}
	}
}
