/*
 * A passive ability that floats an animal on water. Each Act casts down from 25 units above the
 * animal to find a Water-layer hit. When the animal is no more than amplitude above that point,
 * the ability activates: it flattens pitch and moves the CharacterController onto the surface with
 * a sine bob. Otherwise it deactivates. The activated flag keeps each Activate paired with one
 * Deactivate, so speed, gravity and the blocked abilities are restored exactly once.
 */
using System.Collections.Generic;
using UnityEngine;

public class WaterSurfAbility : PassiveAbility
{
    public LayerMask layerMask;

    /// <summary>
    /// Speed multiplier to speedMultiplyer variable. 
    /// Default - 0.3
    /// </summary>
    public float speedMultiplier = 0.3f;
    /// <summary>
    /// Amplitude of the vertical bobbing on the water surface. 
    /// Default - 0.15
    /// </summary>
    public float amplitude = 0.15f;
    /// <summary>
    /// Abilities which needed to deactivate while surfing
    /// </summary>
    public Ability[] abilitiesToDeactivate;

    private int waterLayer;
    private float time;
    private MoveAbility move;
    private bool rotateToGround;
    private bool activated;
    private float lastSinValue;

    public override void AbilityStart()
    {
        base.AbilityStart();

        waterLayer = LayerMask.NameToLayer("Water");
        move = GetAbility<MoveAbility>();
        if (move != null)
        {
            // The MoveAbility's starting rotateToGround is cached here so Deactivate can put it
            // back.
            rotateToGround = move.rotateToGround;
        }
        else
        {
            // Without a MoveAbility this ability blocks itself, since Activate and Deactivate both
            // use move.
            AddDeactivator(this);
        }
    }

    public override void Act()
    {
        base.Act();

        // The ray spans 25 + 2 × amplitude, reaching 0.3 below the animal by default. Trigger
        // colliders count, so trigger water volumes are detected.
        var raycastHits = Physics.RaycastAll(transform.position + Vector3.up * 25f, Vector3.down, 25f + amplitude * 2f, layerMask, QueryTriggerInteraction.Collide);
        var raycastHitList = new List<RaycastHit>(raycastHits);
        if (raycastHitList.Exists(o => o.collider.gameObject.layer == waterLayer))
        {
            var raycastHit = raycastHitList.Find(o => o.collider.gameObject.layer == waterLayer);
            var point = raycastHit.point;
            // Example: with the surface at y = 0 and amplitude 0.15, surfing holds while the
            // animal's y is at most 0.15.
            if (point.y + amplitude >= transform.position.y)
            {
                Activate();
                var eulerY = animal.transform.eulerAngles;
                // eulerAngles.x runs from 0 to 360. Shifting values above 180 makes it signed, so
                // 350 becomes -10 and the lerp starts from a small tilt instead of a large one.
                if (eulerY.x > 180f)
                    eulerY.x -= 360f;
                animal.transform.rotation = Quaternion.Euler(Vector3.Lerp(eulerY, animal.transform.eulerAngles.YZ(), refreshTime));
                if (animal.cc != null)
                    animal.cc.Move((raycastHit.point.y - transform.position.y + amplitude * Mathf.Sin(Time.time * speedMultiplier)) * Vector3.up);
            }
            else
            {
                if (activated)
                    Debug.Log("Deactivate here");
                Deactivate();
            }
        }
        else
        {
            if (activated)
                Debug.Log("Deactivate here");

            Deactivate();
        }
    }

    private void Activate()
    {
        if (!activated)
        {
            Debug.Log("Activate watersurf");
            move.rotateToGround = false;
            // With 0.3, a multiplier of 5 becomes 1.5, and dividing in Deactivate returns it to 5.
            move.speedMultiplyer *= speedMultiplier;
            foreach (var ab in abilitiesToDeactivate)
                ab.AddDeactivator(this);
            activated = true;
            animal.useGravity = false;
        }
    }

    private void Deactivate()
    {
        if (activated)
        {
            Debug.Log("Deactivate watersurf");
            move.rotateToGround = rotateToGround;
            move.speedMultiplyer /= speedMultiplier;
            foreach (var ab in abilitiesToDeactivate)
                ab.RemoveDeactivator(this);
            animal.useGravity = true;
            activated = false;
        }
    }
}
