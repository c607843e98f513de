/// Абстрактный класс "Способность".
/// Способность - это скрипт на животном, который работает либо постоянно в одном состоянии, либо может включаться/выключаться по условию.
/// в динамике способность можно выключить через AddDeactivator, а также включить через RemoveDeactivator
/// включить способность можно только, если в списке deactivators не осталоась объектов, которые выключили ее

using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Абстрактный класс "Способность".
/// </summary>
public class Ability : MonoBehaviour {
	#region Variables
	///Животное которому пренялежит эта сбоность
	[HideInInspector]
	public Animal animal;
	///Является ли игроком
	[HideInInspector]
	public bool playerAbility;
	///Находится ли способность в меню
	[HideInInspector]
	public bool inMenu;
	///Способность включена или нет
	[ColorBackground(ColorBackground.ColorType.DebugOnly)]
	public bool active;
	///Cписок объектов, из за которых эта способность отключена
	[ColorBackground(ColorBackground.ColorType.DebugOnly)]
	public List<Object> deactivators;
	///Отключить ли скрипт способности по умолчанию, чтобы управлять его вкл/выкл самостоятельно
	[Header("Ability")]
	public bool disableAbilityItself = true;
	///Уровень способности
	[ColorBackground(ColorBackground.ColorType.DebugOnly)]
	public int level;

	/// <summary>
	/// Set only in AbilityStart; until then OnEnable and OnDisable do not touch the state, so
	/// enabling the object before AbilityStart never triggers OnActivate.
	/// </summary>
	bool initialized;
	#endregion

	#region Main methods
	///инициализация
	public virtual void AbilityAwake()
	{
		if (Application.loadedLevel == 0)
		{
			inMenu = true;
		}
		if (animal == Player.Instance)
		{
			playerAbility = true;
		}
		// A new list on every AbilityAwake call, so any deactivators added before it are dropped.
		deactivators = new List<Object>();
	}

	///после инициализации, вызывается всегда метод awake, по возможности его и стоит использовать для инициализации
	public virtual void AbilityStart()
	{
		initialized = true;
		// CheckState must run before ChangeState so that ChangeState acts on the current value of
		// active.
		CheckState();
		ChangeState();
	}

	///при включении игрового объекта
	protected virtual void OnEnable()
	{
		if (initialized)
		{
			CheckState();
			ChangeState();
		}
	}

	///вызывыается при выключении игрового объекта, по файдж эту способность отключить ручками помимо метода RemoveDeactivator, так как игровой объект не выключается
	protected virtual void OnDisable()
	{
		if (initialized)
		{
			// Marks the ability inactive without clearing deactivators, so when the object is
			// enabled again, OnEnable recomputes the state from the lists.
			active = false;
			OnDeactivate();
		}
	}

	///При включении способности, вызывается всегда после CheckState()
	protected virtual void OnActivate()
	{
		if (Application.loadedLevel == 0)
		{
			inMenu = true;
		}
		if (inMenu)
		{
			return;
		}
	}

	///При отключении способности, вызывается всегда после CheckState()
	protected virtual void OnDeactivate()
	{
		if (inMenu)
		{
			return;
		}
	}

	///Вычисления состояний
	protected virtual void CheckState()
	{
		// Active only when no object holds the ability disabled; an empty list means active.
		active = deactivators.Count == 0;
	}

	///Подтягивание состояния
	protected virtual void UpdateState()
	{
		bool prevActive = active;
		CheckState();
		// ChangeState and its OnActivate/OnDeactivate calls run only on a real transition, so
		// adding a second deactivator does not call OnDeactivate again.
		if (active != prevActive)
		{
			ChangeState();
		}
	}

	///Смена состояния    
	protected virtual void ChangeState()
	{
		if (disableAbilityItself)
		{
			// With disableAbilityItself the game object follows the state; deactivating it also
			// calls OnDisable, which runs OnDeactivate as well.
			gameObject.SetActive(active);
		}
		if (active)
		{
			OnActivate();
		}
		else
		{
			OnDeactivate();
		}
	}

	///Добавить деактиватор и обновить состояние
	public void AddDeactivator(Object deactivator)
	{
		// Duplicates are ignored, so one object counts once; a single RemoveDeactivator call is
		// enough to release it.
		if (!deactivators.Contains(deactivator))
		{
			deactivators.Add(deactivator);
			UpdateState();
		}
	}

	///Убрать деактиватор и обновить состояние, вернет true если деактиватор существовал
	public bool RemoveDeactivator(Object deactivator)
	{
		bool b = deactivators.Remove(deactivator);
		// Runs even if the deactivator was not in the list, which is harmless because UpdateState
		// only acts on a change.
		UpdateState();
		return b;
	}

	///Совершить действие, по умолчанию для прокачанных абилок
	public virtual void Act()
	{

	}

	///Получить абилку по типу
	public T GetAbility<T>() where T : Ability
	{
		return animal.GetAbility<T>();
	}

	///Получить все абилки по типу
	public List<T> GetAbilities<T>() where T : Ability
	{
		return animal.GetAbilities<T>();
	}

	public virtual bool CheckItem(GameObject item)
	{
		return true;
	}

	public virtual void UncheckItem(GameObject item)
	{

	}

	///Обновить уровень способностей
	public virtual void UpdateLevel()
	{

	}

	///Добавить параметры из облака
	public virtual void ApplyCloudData(Animal.CloudAbilitiesData data)
	{
		Debug.LogError("Подгрузка данных для абилки " + GetType() + " еще не готова! Может напишешь? ;)");
	}

	protected virtual void OnDestroy()
	{

	}

	///Срабатывает при коллизии с Character Controller
	public virtual void AnimalOnControllerColliderHit(ControllerColliderHit hit)
	{

	}
	///Срабатывает при входе коллизии с коллайдером животного
	public virtual void AnimalOnCollisionEnter(Collision col)
	{

	}
	///Срабатывает при каждой физической обсчитке коллизии с коллайдером животного
	public virtual void AnimalOnCollisionStay(Collision col)
	{

	}
	///Срабатывает при выхода коллизии с коллайдером животного
	public virtual void AnimalOnCollisionExit(Collision col)
	{

	}

	public virtual void AnimalOnTriggerEnter(Collider col)
	{

	}

	public virtual void AnimalOnTriggerStay(Collider col)
	{

	}

	public virtual void AnimalOnTriggerExit(Collider col)
	{

	}
	#endregion
}
