
using Example;
using LANRIDOR;
using UnityEngine;

/// <summary>
/// The start: does Unity's part for one game scene. It builds the scene, then runs the frame loop
/// with joystick input and a few taps, printing one line a second.
/// </summary>
static class Program
{
	static void Main(string[] args)
	{
		// The first argument, if any, is the balance sheet id.
		if (args.Length > 0)
			GameManager.balanceSheetId = args[0];
		Random.InitState(1);
		GameScene scene = GameScene.Build();
		Host.Step();
		// The first start shows the tutorial; two taps pass its panels.
		scene.tutorial.NextPanel();
		scene.tutorial.NextPanel();

		for (int second = 1; second <= 20; second++)
		{
			// Walk forward to the meat, eat it, turn towards the wolves, wait for them and bite.
			Host.SetAxis("Vertical", second <= 3 || (second > 8 && second <= 11) ? 1 : 0);
			Host.SetAxis("Horizontal", second > 8 && second <= 10 ? 0.5f : 0);
			if (second >= 4 && second <= 7)
				Make.Press(scene.buttons["Eat"]);
			if (second > 12)
				Make.Press(scene.buttons["Attack"]);
			Host.Run(1);
			Print(second, scene.player);
		}
	}

	static void Print(int second, Player player)
	{
		Vector3 p = player.transform.position;
		System.Console.WriteLine("{0,2}s  position ({1:0.0}, {2:0.0}, {3:0.0})  health {4:0}  satiety {5:0}  endurance {6:0}  money {7}  bots alive {8}",
			second, p.x, p.y, p.z, player.GetAbility<Health>().Value, player.GetAbility<Satiety>().Value,
			player.GetAbility<Endurance>().Value, UIController.Instance.moneyCounters[0].text, BotsAlive());
	}

	static int BotsAlive()
	{
		int alive = 0;
		foreach (Bot bot in UnityEngine.Object.FindObjectsOfType<Bot>())
			if (bot.GetAbility<Health>().Value > 0)
				alive++;
		return alive;
	}
}
