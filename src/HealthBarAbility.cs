/*
 * Spawns a health bar canvas as a child of the animal. Each Act turns the bar to face the main
 * camera and eases its fill toward current health over max health.
 */
using UnityEngine;
using UnityEngine.UI;

public class HealthBarAbility : PassiveAbility
{
    private Canvas healthBarCanvas;
    private Image barFill;
    Health health;

    public override void AbilityStart()
    {
        base.AbilityStart();
        health = GetAbility<Health>();

        healthBarCanvas = Instantiate(GamePrefabs.Instance.canvasHealthBar, transform.position, transform.rotation, transform);
        healthBarCanvas.worldCamera = Camera.main;

        barFill = healthBarCanvas.transform.GetChild(0).GetChild(0).GetComponentInChildren<Image>();
    }

    public override void Act()
    {
        healthBarCanvas.transform.LookAt(transform.position + healthBarCanvas.worldCamera.transform.rotation * Vector3.forward, healthBarCanvas.worldCamera.transform.rotation * Vector3.up);
        // Each Act closes refreshTime * 4 of the gap. For example, a refreshTime of 0.1 moves the
        // bar 40% of the way, so it slides rather than jumps.
        barFill.fillAmount = Mathf.Lerp(barFill.fillAmount, health.Value / health.maxValue, refreshTime * 4);
    }
}
