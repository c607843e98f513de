/*
 * Drives camera and touch control through pointer events and touches fed by Host. A look panel
 * turns the player and the camera by dragged pixels. A map camera zooms with two-finger pinches
 * and pans with one finger inside clamp corners. A camera rig eases its pitch, and a path draws
 * and renames waypoint cubes. Each fact checks exact angles, sizes or positions that follow from
 * its inputs.
 */
using System.Reflection;
using Example;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

public class CameraTests : SceneTest
{
	static PointerEventData Pointer(float x, float y)
	{
		return new PointerEventData { position = new Vector2(x, y) };
	}

	static GameScene Played()
	{
		PlayerPrefs.SetInt("tutorialShown", 1);
		return GameScene.Build();
	}

	/// <summary>
	/// The map camera sits 50 above the origin with size 20. Its panel stays inactive until a test
	/// shows it, and panning is clamped to -30..30 in x and z.
	/// </summary>
	static PinchZoom Map(GameScene scene)
	{
		Camera camera = Make.Object("MapCamera", null, new Vector3(0, 50, 0)).AddComponent<Camera>();
		camera.orthographicSize = 20;
		GameObject panel = Make.Object("Map", scene.canvas);
		panel.SetActive(false);
		panel.AddComponent<RectTransform>();
		PinchZoom map = panel.AddComponent<PinchZoom>();
		map.mapCamera = camera;
		map.clampCamFirst = new Vector3(-30, 0, -30);
		map.clampCamSecond = new Vector3(30, 0, 30);
		return map;
	}

	/// One frame with two fingers 200 px apart that each moved spread px outwards.
	static void Pinch(float spread)
	{
		Host.SetTouches(new Touch { position = new Vector2(900, 500), deltaPosition = new Vector2(-spread, 0) },
			new Touch { position = new Vector2(1100, 500), deltaPosition = new Vector2(spread, 0) });
		Host.Step();
		// Clearing the touches after the step keeps the pinch to a single frame.
		Host.SetTouches();
	}

	[Fact]
	public void LookRigAndMapFollowTheFingersAndThePlayer()
	{
		GameScene scene = Played();
		ControlsPanel look = Make.Object("Look", scene.canvas).AddComponent<ControlsPanel>();
		PinchZoom map = Map(scene);
		Host.Step();
		Transform rig = Object.FindObjectOfType<CameraRig>().transform;
		Host.SetAxis("Vertical", 1);
		Host.Run(1);
		Host.SetAxis("Vertical", 0);
		Host.Run(0.2f);
		Vector3 player = scene.player.transform.position;
		Assert.True(player.z > 1);
		Assert.Null(rig.parent);
		// The rig is unparented and sits 4 above and 6 behind the player.
		Assert.True(rig.position == player + new Vector3(0, 4, -6));

		look.moveTargetX = scene.player.transform;
		look.moveTarget = Camera.main.transform;
		look.PointerDown(Pointer(500, 500));
		look.Drag(Pointer(1040, 716));
		Host.Step();
		Assert.True(look.active);
		Assert.True(look.currentVector == new Vector3(-2.5f, -1, 0));
		// The expected angles come from currentVector: a yaw of 360 - 2.5 on the player and a
		// pitch of 360 - 1 on the camera.
		Assert.Equal(357.5f, scene.player.transform.eulerAngles.y, 3);
		Assert.Equal(359f, look.moveTarget.eulerAngles.x, 3);

		map.gameObject.SetActive(true);
		Transform camera = map.mapCamera.transform;
		// Showing the map puts its camera over the player at height 50.
		Assert.True(camera.position == new Vector3(player.x, 50, player.z));
		Pinch(10);
		// The sizes fit a change of half the change in the finger gap. Spread 10 widens the gap by
		// 20, taking 20 to 10; in the next fact 50 would pass 7 and -100 would pass 20, so those
		// are the limits.
		Assert.Equal(10f, map.mapCamera.orthographicSize, 3);
		Host.SetTouches(new Touch { deltaPosition = new Vector2(0, -1080) });
		Host.Step();
		// A downward drag of 1080 pixels moves the camera 0.5 along +z.
		Assert.Equal(player.z + 0.5f, camera.position.z, 3);
		Assert.Empty(Host.exceptions);
	}

	[Fact]
	public void DragsInAFrameAddUpAndStopWithTheFinger()
	{
		Host.screenHeight = 540;
		ControlsPanel look = Make.Object("Look").AddComponent<ControlsPanel>();
		look.PointerDown(Pointer(0, 0));
		look.Drag(Pointer(-54, 0));
		look.Drag(Pointer(-54, 108));
		Host.Step();
		// The two drags add up to (-54, 108), which on a 540-pixel screen is (-0.1, 0.2); times -5
		// that gives (0.5, -1).
		Assert.True(look.currentVector == new Vector3(0.5f, -1, 0));
		look.PointerExit(Pointer(0, 0));
		Assert.False(look.active);
		Assert.True(look.currentVector == Vector3.zero);
	}

	[Theory]
	[InlineData(350f, 20f, false, 0f)]
	[InlineData(0f, -20f, true, 340f)]
	public void RigEasesPitchHalfwayTheShortWay(float startPitch, float tilt, bool hardRig, float pitch)
	{
		Transform animal = Make.Object("Animal").transform;
		GameObject camera = Make.Object("Camera", animal);
		camera.transform.rotation = Quaternion.Euler(startPitch, 0, 0);
		camera.AddComponent<CameraRig>().hardRig = hardRig;
		animal.rotation = Quaternion.Euler(tilt, 0, 0);
		Host.Step();
		Quaternion expected = Quaternion.Euler(pitch, 0, 0);
		// Forward and up are compared instead of Euler angles, because 340 and -20 are the same
		// pitch.
		Assert.InRange(Vector3.Distance(camera.transform.forward, expected * Vector3.forward), 0f, 0.001f);
		Assert.InRange(Vector3.Distance(camera.transform.up, expected * Vector3.up), 0f, 0.001f);
	}

	[Fact]
	public void MapZoomAndPanStayWithinLimits()
	{
		GameScene scene = Played();
		PinchZoom map = Map(scene);
		Host.Step();
		map.gameObject.SetActive(true);
		Pinch(50);
		Assert.Equal(7f, map.mapCamera.orthographicSize);
		Pinch(-100);
		Assert.Equal(20f, map.mapCamera.orthographicSize);
		Host.SetTouches(new Touch { deltaPosition = new Vector2(-108000, 108000) });
		Host.Step();
		Assert.True(map.mapCamera.transform.position == new Vector3(30, 50, -30));
	}

	[Fact]
	public void WaypointCubesAreDrawnAndRenamed()
	{
		DrawWP path = Make.Object("Path").AddComponent<DrawWP>();
		Transform a = Make.Object("A", path.transform, new Vector3(1, 0, 0)).transform;
		Transform c = Make.Object("C", a, new Vector3(3, 0, 0)).transform;
		Transform b = Make.Object("B", path.transform, new Vector3(2, 0, 0)).transform;
		path.rename = true;
		// OnDrawGizmos is not public, so reflection calls it.
		MethodInfo draw = typeof(DrawWP).GetMethod("OnDrawGizmos", BindingFlags.Instance | BindingFlags.NonPublic);
		draw.Invoke(path, null);
		// The cubes come depth first: C, a child of A, before B. The same order numbers the names
		// from 001, and the root keeps its name.
		Assert.Equal(new[] { a.position, c.position, b.position }, Gizmos.cubes);
		Assert.Equal(new[] { "Path", "botWayPoint_001", "botWayPoint_002", "botWayPoint_003" }, new[] { path.name, a.name, c.name, b.name });
		path.enableDraw = false;
		Gizmos.cubes.Clear();
		draw.Invoke(path, null);
		Assert.Empty(Gizmos.cubes);
	}
}
