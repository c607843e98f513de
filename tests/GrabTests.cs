/*
 * Scene tests for GrabAbility. WalkToFood starts the game scene, stores the grab ability and its
 * button, and walks the player up to the meat ahead. Each test then presses the button and checks
 * where the food ends up. The fields are set only by WalkToFood, so every test calls it first.
 */
using Example;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GrabTests : SceneTest
{
	GameScene scene;
	GrabAbility grab;
	Button button;

	// The scene's player walks up to the meat ahead of it.
	void WalkToFood()
	{
		scene = Play();
		grab = scene.player.GetAbility<GrabAbility>();
		button = scene.buttons["Grab"];
		Assert.False(button.gameObject.activeSelf);
		// The button has to start hidden, or the later check that reach shows it would prove
		// nothing.
		Walk(1, 0.7f);
	}

	static void Walk(float axis, float seconds)
	{
		Host.SetAxis("Vertical", axis);
		Host.Run(seconds);
		Host.SetAxis("Vertical", 0);
		Host.Step();
	}

	[Fact]
	public void GrabCarryAndDropFood()
	{
		WalkToFood();
		AttackAbility attack = scene.player.GetAbility<AttackAbility>();
		Make.Press(button);
		Food food = grab.foodInMouth;
		Assert.Equal("Meat(Clone)", food.name);
		Assert.Same(grab.mouth, food.transform.parent);
		Assert.True(food.GetComponent<Collider>().isTrigger);
		Assert.False(attack.active || scene.buttons["Attack"].gameObject.activeSelf);
		// Carried past another meat and away from it.
		Object.Instantiate(scene.meatPrefab, food.transform.position + new Vector3(1, 0, 2), Quaternion.identity).tag = "food";
		Walk(1, 1);
		// The carried meat stays one unit ahead of the player in z, to three decimals, so walking
		// past the second meat neither swapped nor dropped it.
		Assert.Equal(scene.player.transform.position.z + 1, food.transform.position.z, 3);
		Assert.Same(grab.releaseSprite, grab.buttonImage.sprite);
		Make.Press(button);
		Assert.NotSame(grab.releaseSprite, grab.buttonImage.sprite);
		// The sprite changes at the press, but the meat is let go only after one more step.
		Host.Step();
		Assert.Null(grab.foodInMouth);
		Assert.Null(food.transform.parent);
		Assert.False(food.GetComponent<Collider>().isTrigger);
		Assert.True(attack.active);
		Make.Press(button);
		Assert.Same(food, grab.foodInMouth);
		Assert.Empty(Host.exceptions);
	}

	[Fact]
	public void OnlyFoodInReachAndNoBiggerThanTheAnimalCanBeGrabbed()
	{
		WalkToFood();
		Assert.True(button.gameObject.activeSelf);
		// A meat destroyed in reach stays in the reach's list.
		GameObject meat = Object.Instantiate(scene.meatPrefab, scene.player.transform.position + Vector3.right, Quaternion.identity);
		meat.tag = "food";
		Host.Step();
		Object.Destroy(meat);
		// Walking back takes the live meat out of reach while the destroyed one is still listed,
		// and the button must hide without an exception.
		Walk(-1, 0.5f);
		Assert.False(button.gameObject.activeSelf);
		scene.player.size = 0.5f;
		// At size 0.5 the meat can still be eaten, but the grab button stays hidden and a press
		// grabs nothing.
		Walk(1, 0.5f);
		Assert.True(scene.buttons["Eat"].gameObject.activeSelf);
		Assert.False(button.gameObject.activeSelf);
		Make.Press(button);
		Assert.Null(grab.foodInMouth);
		Assert.Empty(Host.exceptions);
	}
}
