using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The cooldown overlay under an ability's button. A click on the button starts a cooldown of
/// coolDown * CD_multiplier seconds; while it runs the button can't be clicked and the overlay's
/// Image fill shows the part still to wait.
/// </summary>
public class btnCd : MonoBehaviour
{
	///Seconds of cooldown after a click, before CD_multiplier
	public float coolDown = 1;
	///Scales the cooldown a click starts
	public float CD_multiplier = 1;

	private Button button;
	private Image image;
	private float duration;
	private float timeLeft;

	void Awake()
	{
		button = GetComponentInParent<Button>();
		image = GetComponent<Image>();
		image.fillAmount = 0;
		button.onClick.AddListener(OnClick);
	}

	void Update()
	{
		if (timeLeft > 0)
		{
			timeLeft -= Time.deltaTime;
			Show();
		}
	}

	// A cooldown the ability set with SetTimer during this click is kept.
	void OnClick()
	{
		if (timeLeft <= 0)
		{
			SetTimer(coolDown * CD_multiplier);
		}
	}

	///Starts a cooldown of exactly that many seconds now, replacing any running one (CD_multiplier is not applied; 0 ends it)
	public void SetTimer(float seconds)
	{
		duration = seconds;
		timeLeft = seconds;
		Show();
	}

	// While the cooldown runs the button is off and the fill shows the part left; at its end the button is on again.
	void Show()
	{
		if (timeLeft > 0)
		{
			button.interactable = false;
			image.fillAmount = timeLeft / duration;
		}
		else
		{
			timeLeft = 0;
			image.fillAmount = 0;
			button.interactable = true;
		}
	}
}
