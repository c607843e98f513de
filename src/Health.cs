using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The animal's health. Damage lowers it; at zero the animal dies, its body is left as food and
/// the player's death ends the run.
/// </summary>
public class Health : StatAbility
{
	///Seconds the damage fader stays on after the player is hit
	private const float fadeTime = 0.2f;

	private bool dead;
	private Coroutine fadeCoroutine;

	///Lowers Value; true only for the hit that kills. blood puts blood at the animal, fade flashes the player's damage fader.
	public bool ApplyDamage(float damage, bool blood, bool fade)
	{
		if (dead)
		{
			return false;
		}
		Value -= damage;
		if (blood)
		{
			GameObject particles = GamePrefabs.Instance.bloodParticles.RandomItem();
			if (particles != null)
			{
				Instantiate(particles, animal.transform.position, Quaternion.identity);
			}
		}
		if (fade && playerAbility)
		{
			if (fadeCoroutine != null)
			{
				StopCoroutine(fadeCoroutine);
			}
			fadeCoroutine = StartCoroutine(FadeCoroutine());
		}
		if (Value <= 0)
		{
			Die();
			return true;
		}
		return false;
	}

	///A dead body does not regenerate
	public override void Act()
	{
		if (!dead)
		{
			base.Act();
		}
	}

	void Die()
	{
		dead = true;
		// Every other ability is switched off, keyed by this one.
		foreach (Ability ability in animal.abilities)
		{
			if (ability != this)
			{
				ability.AddDeactivator(this);
			}
		}
		if (animal.animator != null)
		{
			animal.animator.SetTrigger("die");
		}
		animal.gameObject.tag = animal.GetAbility<BossAbility>() != null ? "specialFood" : "food";
		// A body already inside someone's trigger is checked again, now that it is food.
		foreach (PlayerTriggerCollider trigger in FindObjectsOfType<PlayerTriggerCollider>())
		{
			if (trigger.collidedObjects.Contains(animal.gameObject))
			{
				foreach (Ability checker in new List<Ability>(trigger.itemCheckers))
				{
					checker.CheckItem(animal.gameObject);
				}
			}
		}
		if (playerAbility)
		{
			LANRIDOR.GameManager.Instance.SetGameState(LANRIDOR.GameManager.GameState.Lose);
		}
	}

	IEnumerator FadeCoroutine()
	{
		GameObject fader = UIController.Instance.damageFader.gameObject;
		fader.SetActive(true);
		// Real time, so the flash also ends while the game is paused.
		float end = Time.realtimeSinceStartup + fadeTime;
		while (Time.realtimeSinceStartup < end)
		{
			yield return 0;
		}
		fader.SetActive(false);
		fadeCoroutine = null;
	}
}
