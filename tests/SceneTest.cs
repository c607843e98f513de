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
}
