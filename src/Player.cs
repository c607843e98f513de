/*
 * Handles the single player-controlled animal, turning joystick axes into MoveAbility input each
 * frame. Awake claims the static instance, and any second Player disables itself instead. In the
 * scene with build index 0, Start blocks every ability with the player as the deactivator.
 */
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;
using UnityEngine.SceneManagement;

public class Player : Animal
{
    private static Player instance;

    [SerializeField]
    private AnimationCurve joystickXMoveCurve;

    private MoveAbility moveAbility;

    public static Player Instance
    {
        get
        {
            // If no instance is stored yet, the first Player found in the scene is used.
            if (instance == null)
                instance = GameObject.FindObjectOfType<Player>();

            return instance;
        }
    }

    private void Awake()
    {
        if (instance != null &&
            instance != this)
        {
            Debug.Log("There is more than one player in scene! This 'Player' will be disabled.");
            enabled = false;
        }
        else
        {
            instance = this;
            base.Awake();
        }
    }

    private void Start()
    {
        if (SceneManager.GetActiveScene().buildIndex == 0)
            foreach (var ability in abilities)
                ability.AddDeactivator(this);

        moveAbility = GetAbility<MoveAbility>();
    }

    [SerializeField]
    private Vector3 joystick;
    protected override void Update()
    {
        base.Update();

        joystick = new Vector3(CrossPlatformInputManager.GetAxis("Horizontal"), CrossPlatformInputManager.GetAxis("Vertical"));
        // Only the horizontal axis is reshaped by the curve. The vertical axis is used raw.
        joystick.x = joystickXMoveCurve.Evaluate(joystick.x);

        // Vertical input drives z (forward), and the current y of moveDirection is kept.
        moveAbility.moveDirection = new Vector3(joystick.x, moveAbility.moveDirection.y, joystick.y);
    }

}
