using UnityEngine;
using Xunit;

// The example host's path through the game, as the scene joins it: boot to the main menu, and a run where the
// runner turns and collects coins. Each test starts from a save file of its own.
[Collection("Engine")]
public class BootAndRunTests : SceneTest
{
	[Fact]
	public void BootsThroughLoadingAndTheCutSceneToTheMainMenu()
	{
		Boot();
		Assert.StartsWith("state=ShowingMenu menu=MainMenu score=0 distance=0 runCoins=0 bank=0", ScriptRunner.StateLine());
		Assert.Null(GameObject.Find("AdditiveLoadingObject"));
		Assert.Equal(CutSceneState.ShowingMenu, CutSceneCameraScript.instance.CurrentState);
		Assert.NotNull(GameObject.Find("MainMenu"));
		Assert.Equal(0, EngineHost.ExceptionCount);
	}

	[Fact]
	public void TheRunnerTurnsAtCornersAndCollectsCoins()
	{
		StartRun();
		int turns = 0;
		Vector3 facing = Controller.transform.forward;
		Play(() =>
		{
			turns += Vector3.Dot(facing, Controller.transform.forward) < 0.5f ? 1 : 0;
			facing = Controller.transform.forward;
			return false;
		}, 25f);
		Assert.StartsWith("state=playingGame menu=HUD", ScriptRunner.StateLine());
		Assert.True(turns >= 2, "turns: " + turns);
		Assert.True(Value("runCoins") > 10);
		Assert.True(Value("distance") > 400);
	}
}
