using Example;
using UnityEngine;
using Xunit;

public class StartTests : SceneTest
{
	[Fact]
	public void TheSceneStarts()
	{
		GameScene scene = GameScene.Build();
		Host.Step();
		Assert.Empty(Host.exceptions);
	}
}
