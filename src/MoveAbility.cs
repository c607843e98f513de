/// класс способности по перемещению животного.
/// 4 состояния: вкл по умолчанию, движения/бездействия

using UnityEngine;

/// <summary>
/// Класс способности по перемещению животного.
/// </summary>
public class MoveAbility : PassiveAbility {
	#region Variables
	[Header("Move")]
	///Скорость перемещения
	public float moveSpeed = 1;
	///Мулитплаер скорости перемещния (используется в башне для уменьшения скорости)
	public float speedMultiplyer = 1;
	///Скорость поворота
	public float rotateSpeed = 90;
	///Целевое направление
	public Vector3 moveDirection;
    /// <summary>
    /// Factor for backward input, applied in Act, so a z of -1 becomes -0.3 with the default.
    /// </summary>
    public float maxMoveBackSpeed = 0.3f;
    ///Наклон при повороте в угловых градусах
    public float zRotateAngle = 30f;
    ///Смещение при наклоне
    public float zRotateOffset = 2f;
	///Учитывать ли изменение поворота модели
	public bool rotateToGround;
	///Маска слоя для борозды
	public LayerMask layerMask;
	///Обновлять ли модельку по оси Z
	public bool rotateZ;
    ///Увеличивается ли перезарядка способностей при вращении на месте
    public bool rotationSlowsAnimation;
    ///Звук движений
    public AudioClip moveSound;
    protected Vector3 totalVelocity;
    /// <summary>
    /// Upper limit for the y part of the blended forward vector in FixedUpdate, which caps how far
    /// the animal pitches upward.
    /// </summary>
    public float maxUpCoefficient = 0.6f;
    float velocity;                                 //Для отслеживания скорости объекта в момент изменения звука
    /// <summary>
    /// Position seen in the previous Update, used to measure how far the animal moved.
    /// </summary>
    private Vector3 lastPosition;
    private bool moveSoundPlaying;
    #endregion

    #region Main methods
    /// <summary>
    /// Casts a ray from 0.2 units above the animal along its own down axis, up to 10 units. On a
    /// miss it retries straight down, up to 100 units. Each step blends up and forward toward the
    /// ground normal by deltaTime*8 and then passes the angles through XY().
    /// </summary>
    protected virtual void FixedUpdate()
	{
		if (rotateToGround)
		{
			RaycastHit hit;
            Ray ray = new Ray(animal.transform.position + animal.transform.up * 0.2f, -animal.transform.up);
            if (Physics.Raycast(ray, out hit, 10f, layerMask, QueryTriggerInteraction.Ignore))
			{
				Vector3 up = Vector3.Lerp(animal.transform.up, hit.normal, Time.deltaTime * 8);
				// The cross of right with the hit normal gives a forward vector that lies along
				// the surface.
				Vector3 forward = Vector3.Lerp(animal.transform.forward, Vector3.Cross(animal.transform.right, hit.normal), Time.deltaTime * 8);
				if (forward.y > maxUpCoefficient)
				{
					forward.y = maxUpCoefficient;
				}
				animal.transform.LookAt(animal.transform.position + forward, up);
				animal.transform.eulerAngles = animal.transform.eulerAngles.XY();
			}
            else
            {
                ray.direction = Vector3.down;
                if (Physics.Raycast(ray, out hit, 100f, layerMask, QueryTriggerInteraction.Ignore))
                {
                    Vector3 up = Vector3.Lerp(animal.transform.up, hit.normal, Time.deltaTime * 8);
                    Vector3 forward = Vector3.Lerp(animal.transform.forward, Vector3.Cross(animal.transform.right, hit.normal), Time.deltaTime * 8);
                    if (forward.y > maxUpCoefficient)
                    {
                        forward.y = maxUpCoefficient;
                    }
                    animal.transform.LookAt(animal.transform.position + forward, up);
                    animal.transform.eulerAngles = animal.transform.eulerAngles.XY();

                }
            }
		}
	}
    protected virtual void Update()
    {
        if (moveSound != null)
        {
            // Distance since the last frame divided by refreshTime, which the passive loop sets to
            // the fixed step for this ability.
            velocity = Vector3.Distance(lastPosition, animal.transform.position) / refreshTime;
            // The two thresholds form a band: the sound starts above 0.8 and pauses below 0.3.
            // Speeds in between leave the sound as it is, so it does not flicker.
            if (velocity > 0.8f)
            {
                if (!animal.audioSource.isPlaying)
                {
                        animal.audioSource.clip = moveSound;
                        animal.audioSource.volume = 10;
                        animal.audioSource.UnPause();
                }
            }
            else if (velocity < 0.3f)
            {
                animal.audioSource.Pause();
            }
        }
        lastPosition = animal.transform.position;
    }
	///Act - использование способности - она вызывается в PassiveAbility
	public override void Act()
	{
		base.Act();
        if (moveDirection.z<0)
        {
            moveDirection.z = moveDirection.z * maxMoveBackSpeed;
        }
        // Only vectors longer than 1 are normalized. A diagonal (1,0,1) becomes about
        // (0.71,0,0.71), while smaller analog input keeps its size.
        if (moveDirection.magnitude > 1)
        {
            moveDirection.Normalize();
        }
		Move();
		UpdateAnimator();
	}

	///Обновление состояний аниматора
	protected virtual void UpdateAnimator()
	{
        if (animal.animator == null) return;
		// When turning (|x| > 0.3), 0.3 is taken off the stored value before the lerp and added
		// back when storing. The blend therefore works on the unboosted speed, and RotateModel
		// also gets the unboosted value.
		float forward = Mathf.Lerp(animal.animator.GetFloat("moveForward") - (Mathf.Abs(moveDirection.x) > 0.3f ? 0.3f : 0), moveDirection.z * speedMultiplyer, Time.deltaTime * 12);
		animal.animator.SetFloat("moveForward",  forward + (Mathf.Abs(moveDirection.x) > 0.3f ? 0.3f : 0));
		animal.animator.SetFloat("rotate", moveDirection.x);
		RotateModel(forward);
	}

	///Передвижение
	protected virtual void Move()
	{
		float upCoefficient = 1;
		Vector3 dir = animal.transform.forward;
		if (dir.y > 0)
		{
			// Uphill only: for example, a 30° tilt gives 1 - 30/90 ≈ 0.67 of the speed. Facing
			// downhill is not slowed.
			upCoefficient = (1 - Vector3.Angle(Vector3.up, animal.transform.up) / 90);
		}
		totalVelocity = (animal.transform.forward.XZ().normalized * moveDirection.z * moveSpeed * speedMultiplyer * upCoefficient);

		if (animal.cc != null)
		{
			// A CharacterController gets a displacement of velocity times refreshTime. A Rigidbody
			// gets a velocity and keeps its own Y() part.
			animal.cc.Move(totalVelocity * refreshTime);
		}
		else
		{
			animal.rb.velocity = totalVelocity + animal.rb.velocity.Y();
		}

		// Turns by rotateSpeed degrees per second, scaled by the x input.
		animal.transform.eulerAngles += Vector3.up * moveDirection.x * rotateSpeed * refreshTime;
	}

	///Наклон при поворотах
	void RotateModel(float forward)
	{
		if (animal.animator != null && forward > 0 && rotateZ)
		{
			Transform tr = animal.animator.transform;
			// With angle 30, forward 1 and x 1 the target is -30. If the current z reads above
			// 180, the target is shifted by 360 to 330, so the lerp stays near the current angle.
			float z = -zRotateAngle * forward * moveDirection.x;
			Vector3 euler = tr.eulerAngles;
			if (euler.z > 180)
			{
				z += 360;
			}
			tr.eulerAngles = Vector3.Lerp(tr.eulerAngles, tr.eulerAngles.XY(z), Time.deltaTime * 4);
			// Converts the angle back to a signed range and scales it to an offset. For example,
			// -30° with offset 2 and angle 30 gives -2.
			float correctedZ = tr.eulerAngles.z;
			if (correctedZ > 180)
			{
				correctedZ -= 360;
			}
			correctedZ *= zRotateOffset / zRotateAngle;
			tr.localPosition = tr.localPosition.YZ(correctedZ);
		}
	}

	///При включении способности
	protected override void OnActivate()
	{
		base.OnActivate();
		if (animal.animator != null)
		{
			animal.animator.SetInteger("moveType", 0);
		}
	}

	///При отключении способности
	protected override void OnDeactivate()
	{
		base.OnDeactivate();
		if (animal.animator != null)
		{
			Transform tr = animal.animator.transform;
			// Clears the tilt and sideways shift made by RotateModel.
			tr.localRotation = Quaternion.identity;
			tr.localPosition = Vector3.zero;
		}
	}

	///Установка параметров из облака
	public override void ApplyCloudData(Animal.CloudAbilitiesData data)
	{
		moveSpeed = data.baseLevel;
	}

    public override void AbilityAwake()
    {
        // Set before base AbilityAwake, so this ability always refreshes on the fixed step
        // whatever the inspector says.
        type = RefreshType.FixedUpdate;
        base.AbilityAwake();
    }
	#endregion
}
