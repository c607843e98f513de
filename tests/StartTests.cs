/*
 * Writes two CSV balance sheets into a uniquely named temp folder under sheet id "b" and points
 * LANRIDORCloud at it. It then plays the scene and checks that the spawned objects, abilities, UI
 * and sheet values are all in place after the first frame.
 */
using System;
using System.IO;
using Example;
using LANRIDOR;
using UnityEngine;
using Xunit;

public class StartTests : SceneTest
{
	[Fact]
	public void TheSceneStarts()
	{
		// The GUID makes a new folder on each run, so files from earlier runs are not read.
		string dir = Path.Combine(Path.GetTempPath(), "sheets" + Guid.NewGuid());
		Directory.CreateDirectory(Path.Combine(dir, "b"));
		File.WriteAllText(Path.Combine(dir, "b", "ShopParameters.csv"), "name,value\nREWARD,7\n");
		File.WriteAllText(Path.Combine(dir, "b", "Rewards.csv"), "name,value\nkill,3\n");
		LANRIDORCloud.folder = dir;
		GameManager.balanceSheetId = "b";
		PlayerPrefs.SetInt("money", 120);
		GameScene scene = Play();

		Assert.Empty(Host.exceptions);
		Assert.Contains(UnityEngine.Object.FindObjectsOfType<Transform>(), t => t.name == "Sky(Clone)");
		Food[] food = UnityEngine.Object.FindObjectsOfType<Food>();
		Assert.Equal(2, food.Length);
		Assert.All(food, f => Assert.Equal("food", f.tag));
		Assert.True(scene.player.GetAbility<MoveAbility>().active);
		Assert.True(scene.buttons["Attack"].gameObject.activeSelf);
		// Howl is not bought in the shop, so the shop holds it off.
		Assert.NotEmpty(scene.player.GetAbility<HowlAbility>().deactivators);
		Assert.Equal(1, scene.bars["Health"].fillAmount);
		// The 7 comes from the REWARD row of ShopParameters.csv, and the 3 below from the kill row
		// of Rewards.csv.
		Assert.Equal(7, scene.gameManager.standartReward);
		Assert.Equal(3, GameRewardsController.Instance.rewards.Find(r => r.name == "kill").value);
		// Every counter shows the 120 that was stored before the scene was built.
		Assert.All(scene.ui.moneyCounters, t => Assert.Equal("120", t.text));
	}
}
