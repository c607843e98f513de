/*
 * Keeps a stat between 0 and maxValue and calls hooks when it crosses lowValue. For the player's
 * ability it also shows the stat on a bar. The passive refresh loop calls Act, which adds
 * regeneration scaled by refreshTime. ApplyCloudData stores base numbers, and UpdateLevel turns
 * them into maxValue and regeneration for the current level.
 */
using UnityEngine;

public class StatAbility : PassiveAbility {
    public StatBar statBar;
    [SerializeField]
    private float value;
    public float lowValue = 0.25f;

    //Максимальное значение статуса, при котором регенерация даётся с полной силой. При меньшем значении, регенерация уменьшается 
    public float baseStats = 100;
    public float maxValue = 100;

    public float maxValueMultiplier = 1;
    public float regeneration;

    public float perLevelBonus;
    public float baseRegeneration;
    public float perLevelRegenerationBonus;

    public float Value
    {
        get { return value; }
        set
        {
            if (!inMenu)
            {
                // Crossing checks compare the incoming raw value with the stored one before
                // clamping. With lowValue 0.25, going from 0.3 to 0.2 calls OnLowValue. Setting
                // exactly 0.25 calls neither hook.
                if (value < lowValue && this.value >= lowValue)
                {
                    OnLowValue();
                }
                else if (value > lowValue && this.value <= lowValue)
                {
                    OnNormalValue();
                }
                // Clamps into 0..maxValue: -5 becomes 0 and 120 becomes 100 when maxValue is 100.
                if (value <= maxValue)
                {
                    if (value > 0)
                    {
                        this.value = value;
                    }
                    else
                    {
                        this.value = 0;
                    }
                }
                else
                {
                    this.value = maxValue;
                }
                if (playerAbility)
                {
                    statBar.fillAmount = this.value / maxValue;
                }
            }
        }
    }

    #region Main methods

    public override void AbilityAwake()
    {
        // Sets the field directly, before the bar exists. AbilityStart then goes through the
        // setter so the bar gets filled.
        value = maxValue;
        base.AbilityAwake();
    }

	public override void AbilityStart()
	{
		base.AbilityStart();
        Value = maxValue;
    }

	protected virtual void OnNormalValue()
    {

    }

    protected virtual void OnLowValue()
    {

    }

    public override void UpdateLevel()
    {
        base.UpdateLevel();
        // For example, baseStats 100, perLevelBonus 10, level 2 and multiplier 1.5 give 180. The
        // current Value is not clamped again here.
        maxValue = (baseStats + perLevelBonus * level) * maxValueMultiplier;
        regeneration = baseRegeneration + (perLevelRegenerationBonus * level);
    }

    public virtual void UpdateToMaxValue()
    {
        Value = maxValue;
    }

    ///Each refresh of the passive loop changes Value by regeneration per second (a drain where negative)
    public override void Act()
    {
        base.Act();
        Value += regeneration * refreshTime;
    }

	public override void ApplyCloudData (Animal.CloudAbilitiesData data)
	{
		// Only stores base numbers; UpdateLevel must run before maxValue and regeneration change.
		baseStats = data.baseLevel;
		perLevelBonus = data.perLevelBonus;
		baseRegeneration = data.regeneration;
		perLevelRegenerationBonus = data.perLevelRegenerationBonus;
	}
    #endregion
}
