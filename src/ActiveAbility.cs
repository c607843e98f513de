/// Класс активной способности. Она может включаться/выключаться как извне, так и изнутри, но помимо переключения состояния, игрой можно включить активировать(разместить в кнопке)
/// чтобы включить способность извне, можно добавить активатор, который по желанию можно будет отключить
/// изнутри можно включить способность, задав то или иное условие, но она также будет включена, пока в класс не добавить хотя бы 1 деактиватор,
/// который отменит повторное изменение состояния в скрипте

using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

/// <summary>
/// Класс активной способности.
/// </summary>
public class ActiveAbility : Ability {
	#region Variables
	[Header("Active")]
	///Лист активаторов для активных способностей, вкл/выкл через AddActivator и RemoveActivator соответственно
	[SerializeField]
	[ColorBackground(ColorBackground.ColorType.DebugOnly)]
	protected List<Object> activators;
	///Кнопка на канвасе! Ссылка устанавливается в инспекторе, сама кнопка не инициализируется! Только для игрока.
	[ColorBackground(ColorBackground.ColorType.GUI)]
	[Tooltip("Кнопка на канвасе. Только для игрока.")]
	public Button button;
	///Спрайт активной кнопки. Ссылка устанавливается в инспекторе
	[ColorBackground(ColorBackground.ColorType.GUI)]
	public Sprite buttonSprite;
	///Кнуопка перезарядки
	[ColorBackground(ColorBackground.ColorType.GUI)]
	protected btnCd buttonCoolDown;
	///Звук активации способности
	public AudioClip actionSound;
	///Вкл/выкл кнопки при активации     
	[ColorBackground(ColorBackground.ColorType.GUI)]
	public bool disableButtonOnDeactivate = true;
	///Нужно ли изменять взаимодействие с кнопкой или оставить её всегда активной на экране
	[ColorBackground(ColorBackground.ColorType.GUI)]
	public bool changeInteractableValue = true;

	#endregion

	#region Main methods
	///Инициализация списка активаторов
	public override void AbilityAwake()
	{
		base.AbilityAwake();
		activators = new List<Object>();
	}

	///после инициализации, подтягиаем очереди и другие ссылки из inspector
	public override void AbilityStart()
	{
		base.AbilityStart();
		// Only the player's abilities outside the menu have an on-screen button; for every other
		// animal buttonCoolDown stays null.
		if (playerAbility && !inMenu)
		{
			if (button == null)
			{
				Debug.Log(name);
			}
			// The inactive children are searched too, because the cooldown object may be switched
			// off at this point.
			buttonCoolDown = button.GetComponentInChildren<btnCd>(true);
		}
	}

	///проверка на то, что все активаторы активны, так как активаторами зачастую служат игровые объекты, то может случиться ситуация, когда
	///какой-то активатор из следующего списка будет null, это будет проверено тут
	protected virtual void Update()
	{
		// Destroyed Unity objects compare equal to null, so an activator that was destroyed is
		// dropped here and the state is recomputed.
		for (int i = 0; i < activators.Count; i++)
		{
			if (activators[i] == null)
			{
				activators.RemoveAt(i);
				UpdateState();
				// Steps back after RemoveAt so the element that moved into slot i is not skipped.
				i--;
			}
		}
	}

	///На прокачанной способности срабатывает вызов этого метода
	public override void Act()
	{
		base.Act();
		if (animal.audioSource != null && actionSound != null)
		{
			animal.audioSource.PlayOneShot(actionSound);
		}
	}

	///При включении способности
	protected override void OnActivate()
	{
		base.OnActivate();
		if (animal == Player.Instance && !inMenu)
		{
			if (changeInteractableValue)
			{
				// There is no null check here, unlike OnDeactivate, so the button must be assigned
				// for the player's abilities.
				button.interactable = true;
			}
			if (disableButtonOnDeactivate)
			{
				button.gameObject.SetActive(true);
			}
		}
	}

	///При выключении способности
	protected override void OnDeactivate()
	{
		base.OnDeactivate();
		if (animal == Player.Instance && !inMenu)
		{
			if (button != null)
			{
				if (changeInteractableValue)
				{
					button.interactable = false;
				}
				if (disableButtonOnDeactivate)
				{
					button.gameObject.SetActive(false);
				}
			}
			else
			{
				Debug.Log("Button missing! " + name);
			}
		}
	}

	///Узнать, состояние активности
	protected override void CheckState()
	{
		// Needs at least one activator as well as no deactivators, so an active ability starts off
		// until something activates it.
		active = deactivators.Count == 0 && activators.Count > 0;
	}

	///Изменение состояния
	protected override void ChangeState()
	{
		if (disableAbilityItself)
		{
			// Sets the object before the base call, which sets it again; the cooldown object below
			// is toggled after OnActivate/OnDeactivate have run.
			gameObject.SetActive(active);
		}
		base.ChangeState();
		if (buttonCoolDown != null && changeInteractableValue)
		{
			buttonCoolDown.gameObject.SetActive(active);
		}
	}

	///Добавить активатор
	public void AddActivator(Object activator)
	{
		if (!activators.Contains(activator))
		{
			activators.Add(activator);
			UpdateState();
		}
	}

	///Убрать активатор
	public bool RemoveActivator(Object activator)
	{
		bool b = false;
		// Removes every copy, so an activator that somehow appears twice is fully released.
		while (activators.Remove(activator))
		{
			b = true;
		}
		UpdateState();
		return b;
	}

	///Отключить все активаторы
	public virtual void ClearActivators()
	{
		activators.Clear();
		UpdateState();
	}
	#endregion
}
