/*
 * Movement tests that build the player by hand instead of loading the game scene. Animal lays the
 * ground and an inactive body, and helpers such as LongJump, Fly and Swim each attach and wire one
 * ability. Play adds the Player and activates the object last, so every ability is configured
 * before Unity wakes it. The tests drive the Vertical and Horizontal axes through Host, then check
 * position, rotation, which abilities are active and which buttons show.
 */
using Example;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Xunit;

public class MovementTests : SceneTest
{
	/// <summary>
	/// Layer 8 is used for ground and walls and layer 4 for water; the surf and climb masks below
	/// match these layers.
	/// </summary>
	static GameObject Box(string name, int layer, Vector3 position, Vector3 size, bool trigger = false)
	{
		GameObject go = Make.Object(name, null, position);
		go.layer = layer;
		Make.Box(go, size, trigger);
		return go;
	}

	// The player on flat ground, built inactive: a body (a CharacterController or GameScene's) and its walking MoveAbility.
	static GameObject Animal(bool controller, bool walks = true)
	{
		// The ground's top is at y 0. The CharacterController body starts at y 1 and GameScene's
		// body at 0.5, and these are the heights the landing checks compare against.
		Box("Ground", 8, new Vector3(0, -0.5f, 0), new Vector3(400, 1, 400));
		GameObject go = Make.Object("Player", null, new Vector3(0, controller ? 1 : 0.5f, 0));
		// The object stays inactive until Play, so everything added below is in place when it
		// wakes.
		go.SetActive(false);
		if (controller)
		{
			go.AddComponent<CharacterController>();
			Make.Object("Model", go.transform).AddComponent<Animator>();
		}
		else
			GameScene.Body(go, GameScene.PlayerSide);
		if (walks)
			Make.Ability<MoveAbility>(go).moveSpeed = 5;
		Make.Ability<Endurance>(go).statBar = Make.Bar("Endurance", null);
		return go;
	}

	static Player Play(GameObject go)
	{
		Player player = go.AddComponent<Player>();
		// A linear curve from (-1,-1) to (1,1) maps each joystick x value to itself.
		Make.Set(player, "joystickXMoveCurve", AnimationCurve.Linear(-1, -1, 1, 1));
		go.SetActive(true);
		Host.Step();
		return player;
	}

	static GameObject Button(string name, UnityAction action)
	{
		Button button = Make.Button(name, null, null);
		button.onClick.AddListener(action);
		return button.gameObject;
	}

	static void Press(GameObject button)
	{
		Make.Press(button.GetComponent<Button>());
	}

	static LongJumpAbility LongJump(GameObject go, float fatigue)
	{
		LongJumpAbility jump = Make.Ability<LongJumpAbility>(go);
		jump.type = PassiveAbility.RefreshType.FixedUpdate;
		jump.refreshTime = 0.02f;
		Make.Ability<FlightSpeedAbility>(go).currentSpeed = 10;
		Make.Ability<FlightDistanceAbility>(go);
		Make.Ability<FlightVectorAbility>(go);
		// The tests vary fatigue: 10 for the arc and 100 for the endurance limits.
		Make.Ability<FatigueAbility>(go).currentFatigue = fatigue;
		jump.jumpButton = Make.Button("LongJump", null, jump);
		return jump;
	}

	static FlyAbility Fly(GameObject go)
	{
		FlyAbility fly = Make.Ability<FlyAbility>(go);
		// The search includes inactive children because the object is still inactive here.
		fly.trigger = go.GetComponentInChildren<PlayerTriggerCollider>(true);
		fly.flyButton = Button("Fly", fly.Activate);
		fly.landButton = Button("Land", fly.Deactivate);
		fly.controls = Make.Object("FlyControls");
		return fly;
	}

	static SwimAbility Swim(GameObject go)
	{
		// The lake is a layer 4 trigger spanning z 5 to 15 and y -0.5 to 0.5.
		Box("Lake", 4, new Vector3(0, 0, 10), new Vector3(10, 1, 10), true);
		SwimAbility swim = Make.Ability<SwimAbility>(go);
		swim.trigger = go.GetComponentInChildren<PlayerTriggerCollider>(true);
		swim.diveButton = Button("Dive", swim.Activate);
		swim.controls = Make.Object("SwimControls");
		// Because MoveAbility is listed here, walking turns off while diving.
		swim.abilitiesToDeactivate.Add(go.GetComponentInChildren<MoveAbility>(true));
		return swim;
	}

	[Theory]
	[InlineData(true)]
	[InlineData(false)]
	public void LongJumpFliesAnArcAndLands(bool controller)
	{
		GameObject go = Animal(controller);
		LongJumpAbility jump = LongJump(go, 10);
		Player player = Play(go);
		MoveAbility move = player.GetAbility<MoveAbility>();
		float y = go.transform.position.y;
		Make.Press(jump.jumpButton);
		// After 0.5 s the body is mid-arc, more than 2 units up. After a further 1.5 s it is back
		// at its start height, 9 to 12 units ahead, with 80 to 90 endurance left.
		Host.Run(0.5f);
		Assert.True(jump.active && player.animator.GetBool("fly"));
		Assert.False(move.active || jump.jumpButton.gameObject.activeSelf);
		Assert.True(go.transform.position.y > y + 2);
		Host.Run(1.5f);
		Assert.False(jump.active || player.animator.GetBool("fly"));
		Assert.True(move.active && jump.jumpButton.gameObject.activeSelf);
		Assert.Equal(y, go.transform.position.y, 2);
		Assert.InRange(go.transform.position.z, 9, 12);
		Assert.InRange(player.GetAbility<Endurance>().Value, 80, 90);
		float z = go.transform.position.z;
		Host.SetAxis("Vertical", 1);
		Host.Run(1);
		// Walking resumes at moveSpeed 5, so one second covers about 5 units.
		Assert.InRange(go.transform.position.z - z, 4.5f, 5.5f);
		Assert.Empty(Host.exceptions);
	}

	[Fact]
	public void LongJumpNeedsEnduranceAndEndsWithItOrInTime()
	{
		GameObject go = Animal(true);
		LongJumpAbility jump = LongJump(go, 100);
		jump.maxJumpTime = 0.3f;
		Player player = Play(go);
		Endurance endurance = player.GetAbility<Endurance>();
		endurance.Value = 1;
		// With endurance 1 the press starts nothing and z stays 0.
		Make.Press(jump.jumpButton);
		Host.Step();
		Assert.False(jump.active);
		Assert.Equal(0, go.transform.position.z);
		endurance.Value = 20;
		// With endurance 20 the jump starts, but endurance runs out within 0.2 s and the jump ends
		// at 0.
		Make.Press(jump.jumpButton);
		Host.Run(0.2f);
		Assert.False(jump.active);
		Assert.Equal(0, endurance.Value);
		endurance.Value = 100;
		Host.Run(2);
		// With full endurance the jump is over by 0.5 s and leaves 60 to 75, so the 0.3 s
		// maxJumpTime ended it rather than empty endurance.
		Make.Press(jump.jumpButton);
		Host.Run(0.5f);
		Assert.False(jump.active);
		Assert.InRange(endurance.Value, 60, 75);
		Assert.Empty(Host.exceptions);
	}

	[Fact]
	public void HowlRefillsEnduranceHoldsTheWalkAndCoolsDown()
	{
		// The 300 money pays for the howl from shop tab 1. Before that purchase, a press leaves
		// endurance at 10.
		PlayerPrefs.SetInt("money", 300);
		GameScene scene = Play();
		Endurance endurance = scene.player.GetAbility<Endurance>();
		endurance.Value = 10;
		Button howl = scene.buttons["Howl"];
		Make.Press(howl);
		Assert.Equal(10, endurance.Value);
		scene.shop.gameObject.SetActive(true);
		scene.shop.SelectTab(1);
		scene.shop.GetComponentInChildren<BuyableAbility>().Buy();
		scene.shop.gameObject.SetActive(false);
		Make.Press(howl);
		Assert.Equal(100, endurance.Value);
		Assert.Equal(3, scene.player.GetAbility<MoveAbility>().delay);
		Assert.True(scene.player.animator.GetBool("howl"));
		// The button is still blocked at 59 s and usable again by 60.1 s.
		Host.Run(59);
		Assert.False(howl.interactable);
		Host.Run(1.1f);
		Assert.True(howl.interactable);
		Assert.Empty(Host.exceptions);
	}

	[Fact]
	public void FlyUpForwardDownAndLand()
	{
		GameObject go = Animal(false);
		FlyAbility fly = Fly(go);
		Player player = Play(go);
		MoveAbility move = player.GetAbility<MoveAbility>();
		Assert.True(fly.flyButton.activeSelf);
		Assert.False(fly.landButton.activeSelf || fly.controls.activeSelf);
		Press(fly.flyButton);
		Assert.True(fly.active && fly.controls.activeSelf);
		Assert.False(move.active || player.rb.useGravity || fly.flyButton.activeSelf);
		Host.SetAxis("Vertical", 1);
		Host.Run(1);
		Host.SetAxis("Vertical", 0);
		// Holding Up after a second of forward flight lifts the body above y 3 and past z 2.
		fly.Up(true);
		Host.Run(1);
		Assert.True(go.transform.position.y > 3 && go.transform.position.z > 2);
		Assert.False(fly.landButton.activeSelf);
		fly.Up(false);
		// Descending brings it back to rest at 0.5, and only there does the land button appear.
		Host.SetAxis("Vertical", -1);
		Host.Run(2);
		Assert.Equal(0.5f, go.transform.position.y, 2);
		Assert.True(fly.landButton.activeSelf);
		Press(fly.landButton);
		Assert.False(fly.active || fly.controls.activeSelf || fly.landButton.activeSelf);
		Assert.True(move.active && player.rb.useGravity && fly.flyButton.activeSelf);
		Host.SetAxis("Vertical", 0);
		Host.SetAxis("Horizontal", 1);
		Host.Run(1);
		Assert.InRange(go.transform.eulerAngles.y, 85, 95);
		Assert.Empty(Host.exceptions);
	}

	[Fact]
	public void FloatDiveSwimAcrossAndLeaveTheWater()
	{
		GameObject go = Animal(false);
		MoveAbility move = go.GetComponentInChildren<MoveAbility>(true);
		SwimAbility swim = Swim(go);
		WaterSurfAbility surf = Make.Ability<WaterSurfAbility>(go);
		// The mask 1 << 4 matches the lake's layer. While afloat, surfing turns off the jump
		// listed below.
		surf.layerMask = 1 << 4;
		JumpAbility jump = Make.Ability<JumpAbility>(go);
		jump.button = Make.Button("Jump", null, jump);
		surf.abilitiesToDeactivate = new Ability[] { jump };
		Player player = Play(go);
		Host.SetAxis("Vertical", 1);
		// At 0.4 s the body has not reached the lake at z 5. By 1.4 s it floats, with speed scaled
		// to 0.3, no gravity and no jump.
		Host.Run(0.4f);
		Assert.False(swim.diveButton.activeSelf);
		Host.Run(1);
		Assert.True(swim.diveButton.activeSelf);
		Assert.Equal(0.3f, move.speedMultiplyer, 3);
		Assert.False(player.rb.useGravity || jump.active);
		Press(swim.diveButton);
		Assert.True(swim.active && swim.controls.activeSelf);
		Assert.Equal(-1, player.animator.GetInteger("moveType"));
		Assert.False(move.active || swim.diveButton.activeSelf);
		// Swimming up for 4 s carries it past z 16, beyond the lake's far edge at 15. This ends
		// the swim and restores walking, jumping, gravity and full speed.
		swim.Up(true);
		Host.SetAxis("Vertical", 0);
		Host.Run(4);
		Assert.True(go.transform.position.z > 16);
		Assert.False(swim.active || swim.controls.activeSelf || swim.diveButton.activeSelf);
		Assert.True(move.active && jump.active && player.rb.useGravity);
		Assert.Equal(1, move.speedMultiplyer, 3);
		Host.SetAxis("Horizontal", 1);
		Host.Run(1);
		Assert.InRange(go.transform.eulerAngles.y, 85, 95);
		Assert.Empty(Host.exceptions);
	}

	[Fact]
	public void FlyingDownIntoWaterStartsSwimming()
	{
		GameObject go = Animal(false);
		FlyAbility fly = Fly(go);
		SwimAbility swim = Swim(go);
		// Each ability lists the other to deactivate, so dropping into water while flying hands
		// control to swimming.
		fly.abilitiesToDeactivate.Add(swim);
		swim.abilitiesToDeactivate.Add(fly);
		Player player = Play(go);
		Press(fly.flyButton);
		Host.SetAxis("Vertical", 1);
		Host.Run(1);
		Host.SetAxis("Vertical", 0);
		fly.Up(true);
		Host.Run(3);
		fly.Up(false);
		Host.SetAxis("Vertical", -1);
		Host.Run(1);
		Assert.True(swim.active && swim.controls.activeSelf);
		Assert.False(fly.active || fly.controls.activeSelf || fly.flyButton.activeSelf);
		Assert.False(player.rb.useGravity || player.GetAbility<MoveAbility>().active);
		Assert.Empty(Host.exceptions);
	}

	[Fact]
	public void ClimbAWallAndFallOff()
	{
		// The wall is on layer 8, matching raycastMask, and spans z 4.5 to 5.5 and y 0 to 10.
		Box("Wall", 8, new Vector3(0, 5, 5), new Vector3(10, 10, 1));
		// Passing false leaves out MoveAbility, so WallMoveAbility with moveSpeed 3 is the only
		// movement ability.
		GameObject go = Animal(false, false);
		WallMoveAbility climb = Make.Ability<WallMoveAbility>(go);
		climb.moveSpeed = 3;
		climb.raycastMask = 1 << 8;
		climb.buttonFall = Button("Fall", climb.FallOff);
		Player player = Play(go);
		Host.SetAxis("Vertical", 1);
		Host.Run(1);
		Assert.False(climb.buttonFall.activeSelf);
		// After four seconds the body is above y 5 with its up vector along -z, pointing off the
		// wall face, and has used 3 to 5 endurance.
		Host.Run(3);
		Assert.True(go.transform.position.y > 5);
		Assert.Equal(-1, go.transform.up.z, 2);
		Assert.True(climb.buttonFall.activeSelf);
		Assert.InRange(player.GetAbility<Endurance>().Value, 95, 97);
		Host.SetAxis("Vertical", 0);
		Press(climb.buttonFall);
		// Falling off stands the body upright with gravity on, and three seconds later it rests at
		// 0.5.
		Assert.Equal(1, go.transform.up.y, 2);
		Assert.True(player.rb.useGravity);
		Assert.False(climb.buttonFall.activeSelf);
		Host.Run(3);
		Assert.Equal(0.5f, go.transform.position.y, 1);
		Assert.Empty(Host.exceptions);
	}
}
