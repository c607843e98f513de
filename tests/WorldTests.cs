/*
 * Spawns a wolf in the played scene and a standalone box that can break, then advances time. The
 * wolf checks its world-space health bar: parent, camera, fill and facing. The box checks the
 * break rules, the velocity given by a hit and the later removal.
 */
using Example;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class WorldTests : SceneTest
{
	[Fact]
	public void AnimalsShowHealthBars()
	{
		GameScene scene = Play();
		Animal wolf = Object.Instantiate(scene.wolfPrefab, new Vector3(0, 0.5f, -20), Quaternion.identity).GetComponent<Animal>();
		Host.Step();
		Canvas canvas = wolf.GetComponentInChildren<Canvas>();
		Image fill = canvas.GetComponentInChildren<Image>();
		// A 15-point hit leaves the bar about half full once it has caught up.
		wolf.GetAbility<Health>().ApplyDamage(15, false, false);
		Host.Run(1);
		Assert.Same(wolf.GetAbility<HealthBarAbility>().transform, canvas.transform.parent);
		Assert.Same(Camera.main, canvas.worldCamera);
		Assert.InRange(fill.fillAmount, 0.5f, 0.52f);
		Assert.True(Vector3.Angle(canvas.transform.forward, Camera.main.transform.forward) < 1);
		Assert.Empty(Host.exceptions);
	}

	[Fact]
	public void ObjectsBreak()
	{
		GameObject box = Make.Object("Fence", null, new Vector3(0, 0.5f, 3));
		Make.Box(box, Vector3.one);
		Breakeable breakeable = box.AddComponent<Breakeable>();
		Host.Step();
		// The first hit leaves the box without a Rigidbody. The second adds one with mass 100 and
		// velocity 500 ÷ 100 = 5.
		breakeable.Break(new Vector3(500, 0, 0), 0.5f);
		Assert.Null(box.GetComponent<Rigidbody>());
		breakeable.Break(new Vector3(500, 0, 0), 0.5f);
		Rigidbody rb = box.GetComponent<Rigidbody>();
		Assert.Equal(100, rb.mass);
		Assert.Equal(new Vector3(5, 0, 0), rb.velocity);
		// Once broken, a hit only pushes it.
		breakeable.Break(new Vector3(0, 0, 300), 5);
		// The new velocity replaces the old one: 300 ÷ 100 = 3 on z, and x goes back to 0.
		Assert.Equal(new Vector3(0, 0, 3), rb.velocity);
		// The box is removed between 59 and 60.1 seconds after the hits.
		Host.Run(59);
		Assert.True(box != null);
		Host.Run(1.1f);
		Assert.True(box == null);
		Assert.Empty(Host.exceptions);
	}
}
