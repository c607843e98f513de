/*
 * A MoveAbility that lets an animal climb along surfaces. While active it turns gravity off, and
 * each Move casts short rays forward and down to find the surface. It then eases the animal's up
 * axis toward that surface normal and pushes it into the surface along its own down axis.
 * Registering in animal.collisionCheckers lets AnimalOnCollisionStay end a fall started by
 * FallOff. Steep surfaces show the fall button.
 */
using System.Collections;
using UnityEngine;

public class WallMoveAbility : MoveAbility
{
    public LayerMask raycastMask;
    public GameObject buttonFall;

    private bool falling;
    private Coroutine fallCoroutine;
    private Endurance endurance;

    // Length for first short raycasts
    public float raycastLength = 1f;
    // Radius of the animal
    public float animalRadius = 0.01f;
    // Endurance decrease multiplier.
    public float enduranceDecrease = 1f;
    // Show fall button when angle between surface and plane is bigger than this value
    public float fallOffButtonShowAngle = 45f;

    public override void AbilityStart()
    {
        base.AbilityStart();

        endurance = GetAbility<Endurance>();
        animal.collisionCheckers.Add(this);
    }

    /// <summary>
    /// This empty override keeps the base FixedUpdate behaviour from running.
    /// </summary>
    protected override void FixedUpdate()
    {

    }

    protected override void UpdateState()
    {
        base.UpdateState();

        // Gravity is on exactly when the ability is inactive.
        animal.rb.useGravity = !active;
    }

    protected override void Update()
    {

    }

    protected override void Move()
    {
        // totalVelocity is set even while falling, but it only reaches the rigidbody when not
        // falling.
        totalVelocity = animal.transform.forward * moveDirection.z * moveSpeed * speedMultiplyer;

        if (falling)
            return;

        if (endurance != null)
            endurance.Value -= enduranceDecrease * refreshTime;

        var ray = new Ray(transform.position, transform.up * -1f);
        var downHit = Physics.Raycast(ray, out var hit, raycastLength, raycastMask, QueryTriggerInteraction.Ignore);

        // The forward probe points backward when moving in reverse (z < 0).
        var direction = transform.forward * (moveDirection.z >= 0f ? 1f : -1f);
        var forwardRay = new Ray(transform.position, direction);
        var forwardHit = Physics.Raycast(forwardRay, out var forwardRaycastHit, raycastLength, raycastMask, QueryTriggerInteraction.Ignore);

        // A hit ahead wins over the floor below, so the animal turns up onto a wall in front
        // before following the floor. With neither hit, it searches at an angle.
        if (forwardHit)
            LerpRotate(forwardRaycastHit);
        else if (downHit)
            LerpRotate(hit);
        else
            SideRaycasts(moveDirection.z >= 0f ? 1f : -1f);

        animal.transform.Rotate(Vector3.up * moveDirection.x * rotateSpeed * refreshTime);

        // Subtracting the unit up vector presses the animal into the surface it is on.
        totalVelocity -= animal.transform.up;

        animal.rb.velocity = totalVelocity;
    }

    private void SideRaycasts(float direction)
    {
        RaycastHit hit = new RaycastHit();
        var ray = new Ray(transform.position, transform.up * -1f);
        // The outer loop lengthens the ray by four radii while it is shorter than 1. With the
        // default raycastLength of 1 it never runs, so the straight-down ray goes to the sphere
        // cast.
        for (var raycastLength = this.raycastLength; raycastLength < 1f && hit.collider == null; raycastLength += animalRadius * 4f)
        {
            for (var i = 1f; !Physics.Raycast(ray, out hit, raycastLength, raycastMask, QueryTriggerInteraction.Ignore) && i >= 0f; i -= 0.2f)
            {
                Debug.DrawRay(ray.origin, ray.direction);
                // Each miss tilts the ray from straight down toward the opposite of the move
                // direction in 0.2 steps. For example, i = 0.8 gives 0.8 down plus 0.2 backward.
                ray.direction = transform.up * -i + transform.forward * (-direction * (1f - i));
            }
        }

        if (hit.collider != null)
            LerpRotate(hit);
        else if (Physics.SphereCast(ray, animalRadius, out hit, 100f, raycastMask))
            LerpRotate(hit);
    }

    private void LerpRotate(RaycastHit raycastHit)
    {
        Vector3 up = Vector3.Lerp(animal.transform.up, raycastHit.normal, Time.deltaTime * 8f);
        // Crossing right with the normal gives a forward direction lying along the surface. Up
        // eases toward the normal at 8× deltaTime, and forward at 12×.
        Vector3 forward = Vector3.Lerp(transform.forward, Vector3.Cross(transform.right, raycastHit.normal), Time.deltaTime * 12f);
        animal.transform.LookAt(animal.transform.position + forward, up);

        if (buttonFall != null)
        {
            // Angle from world up to the surface: a floor is 0° and a vertical wall is 90°. With
            // the default 45° threshold, the button shows on the wall.
            var angleUp = Vector3.Angle(raycastHit.normal, Vector3.up);
            if (angleUp > fallOffButtonShowAngle)
            {
                buttonFall.SetActive(true);
            }
            else
            {
                buttonFall.SetActive(false);
            }
        }
    }

    public void FallOff()
    {
        // Calls made while already falling are ignored.
        if (!falling)
        {
            fallCoroutine = StartCoroutine(FallCoroutine());
        }
    }

    public override void AnimalOnCollisionStay(Collision col)
    {
        // Any ongoing contact ends the fall and stops the coroutine right away, so the coroutine's
        // last line never runs. Gravity is switched off here instead.
        falling = false;
        if (fallCoroutine != null)
            StopCoroutine(fallCoroutine);

        animal.rb.useGravity = false;
    }

    private IEnumerator FallCoroutine()
    {
        buttonFall.SetActive(false);
        falling = true;

        // Translate works in self space by default, so this lifts the animal 0.1 along its own up
        // axis, away from the surface.
        animal.transform.Translate(Vector3.up * 0.1f);
        animal.transform.eulerAngles = animal.transform.eulerAngles.Y();
        animal.rb.useGravity = true;
        animal.rb.velocity = Vector3.zero;

        // Runs once per frame until a collision clears falling.
        while (falling)
        {
            animal.transform.eulerAngles = animal.transform.eulerAngles.YZ();
            yield return 0;
        }

        animal.rb.useGravity = false;
    }
}
