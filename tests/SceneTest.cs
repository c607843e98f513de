using Example;
using LANRIDOR;
using UnityEngine;
using Xunit;

// The game and the stand-in keep static state (the scene, PlayerPrefs, singletons): one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Every test starts from an empty scene, fresh PlayerPrefs and no balance sheet.
/// </summary>
public abstract class SceneTest
{
	protected SceneTest()
	{
		Host.Reset();
		PlayerPrefs.DeleteAll();
		GameManager.balanceSheetId = null;
		Random.InitState(1);
	}

	/// The whole scene, its first tutorial already seen, after its first frame.
	protected static GameScene Play(bool angryAnimals = false)
	{
		PlayerPrefs.SetInt("tutorialShown", 1);
		GameScene scene = GameScene.Build();
		scene.gameManager.IsAngryAnimal = angryAnimals;
		Host.Step();
		return scene;
	}
}
