using UnityEngine;
using Xunit;

public class MenuTests
{
	static GameObject BuildModeSelection()
	{
		GameObject camera = new GameObject("main_camera");
		camera.AddComponent<Camera>();
		camera.AddComponent<GameModeManager>();
		foreach (string name in new[] { "background", "lantern_label", "village_lantern" }) new GameObject(name);
		Scenes.Button(new GameObject("campaign_mode"), "campaign_button", camera, "CampaignMode");
		Scenes.Button(new GameObject("endless_mode"), "endless_button", camera, "EndlessMode");
		return camera;
	}

	[Fact]
	public void ModeSelectionStartsCampaignOrEndless()
	{
		Scenes.Reset();
		Scenes.Boot();
		GameManager.GameType = GameManager.Type.TYPE_ENDLESS;
		Engine.Load(() => BuildModeSelection());
		Engine.Step(Scenes.Frame);

		Scenes.TapAt(GameObject.Find("campaign_button").transform.position);

		Assert.Equal("campaign_selection", Application.loadedLevelName);
		Assert.Equal(GameManager.Type.TYPE_LEVEL, GameManager.GameType);

		GameManager.SteerMode = GameManager.Steer.TOUCH;
		Engine.Load(() => BuildModeSelection());
		Engine.Step(Scenes.Frame);
		Scenes.TapAt(GameObject.Find("endless_button").transform.position);

		Assert.Equal("episode_selection", Application.loadedLevelName);
		Assert.Equal(GameManager.Type.TYPE_ENDLESS, GameManager.GameType);
		Assert.Equal(GameManager.Steer.PADDLE, GameManager.SteerMode);
	}
}
