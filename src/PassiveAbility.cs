/// Класс пассивной способности, постоянно имеющей какой либо эффект на протяжении всего геймплея
/// в динамике, такая способность может быть отключена через AddDeactivator, а также она может быть включена через RemoveDeactivator

using UnityEngine;
using System.Collections;

/// <summary>
/// Персональный класс пассивной способности, постоянно имеющей какой либо эффект на протяжении всего геймплея.
/// </summary>
public class PassiveAbility : Ability {
	#region Variables
	[Header("Passive")]
	///Тип обновления
	public RefreshType type;
	///Время паузы при обновлении
	public float refreshTime;
	///Отсчёт задержки на время или кадры
	[ColorBackground(ColorBackground.ColorType.DebugOnly)]
	public float delay;

	private Coroutine mainCoroutine;
	#endregion

	#region Coroutines
	protected override void OnActivate()
	{
		base.OnActivate();
		if (mainCoroutine != null)
			StopCoroutine(mainCoroutine);
		switch (type)
		{
			case RefreshType.Update:
				// Each activation starts a new coroutine and keeps its handle, so OnDeactivate can
				// stop exactly that one; RefreshType.None starts nothing.
				mainCoroutine = StartCoroutine(UpdateCoroutine());
				break;
			case RefreshType.FixedUpdate:
				mainCoroutine = StartCoroutine(FixedUpdateCoroutine());
				break;
			case RefreshType.TimedDelay:
				mainCoroutine = StartCoroutine(TimedCoroutine());
				break;
		}
	}

	protected override void OnDeactivate()
	{
		base.OnDeactivate();
		if (mainCoroutine != null)
		{
			StopCoroutine(mainCoroutine);
			mainCoroutine = null;
		}
	}

	IEnumerator UpdateCoroutine()
	{
		// Each loop also stops on its own once active goes false, even if StopCoroutine is never
		// reached.
		while (active)
		{
			//void for saving one frame
			yield return 0;
			if (delay != 0)
			{
				yield return Delay();
			}
			// refreshTime is overwritten with the frame time, so Act-based movement scales per
			// frame; only TimedDelay reads refreshTime as a wait.
			refreshTime = Time.deltaTime;
			Act();
		}
	}

	IEnumerator FixedUpdateCoroutine()
	{
		while (active)
		{
			//void for saving one frame
			yield return new WaitForFixedUpdate();
			if (delay != 0)
			{
				yield return Delay();
			}
			refreshTime = Time.fixedDeltaTime;
			Act();
		}
	}

	IEnumerator TimedCoroutine()
	{
		while (active)
		{
			yield return new WaitForSeconds(refreshTime);
			if (delay != 0)
			{
				yield return Delay();
			}
			Act();
		}
	}

	IEnumerator Delay()
	{
		if (delay > 0)
		{
			// The value is copied before waiting, so delay added during the wait survives: 2 s
			// requested and 1 s added meanwhile leaves 1 s after the wait.
			float tempDelay = delay;
			yield return new WaitForSeconds(tempDelay);
			delay -= tempDelay;
		}
		else if (delay < 0)
		{
			// A negative delay is simply reset to 0 without waiting.
			delay = 0;
		}
	}
	#endregion

	public enum RefreshType
	{
		Update,
		FixedUpdate,
		TimedDelay,
		None
	}
}
