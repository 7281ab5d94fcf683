using UnityEngine;
using Xunit;

public class GameTests
{
	static GameObject StartEndless(GameManager.Steer steer = GameManager.Steer.TOUCH)
	{
		GameManager.GameType = GameManager.Type.TYPE_ENDLESS;
		GameManager.SteerMode = steer;
		GameScene.Load("village_game");
		return GameScene.WaitForNinja();
	}

	/// <summary>Holds the ninja on the spikes until he is impaled, then lets him fall off the screen.</summary>
	static void DieOnTheSpikes()
	{
		GameObject ninja = GameScene.Ninja;
		Vector3 spikes = GameObject.Find("village_spikes").transform.position;
		Assert.True(Scenes.StepUntil(() => { GameScene.Hold(ninja, new Vector3(240f, spikes.y + 80f, 130f)); return ninja.collider == null; }, 3f));
		Assert.True(Scenes.StepUntil(() => ninja == null, 5f));
	}

	static string Text(string name) { return GameObject.Find(name).GetComponent<tk2dTextMesh>().text; }

	[Fact]
	public void EndlessGameJumpsCollectsLosesLivesAndReplays()
	{
		GameObject ninja = StartEndless();
		Assert.Equal(3, GameScene.Hud.Lifes);

		GameScene.Hold(ninja, new Vector3(240f, 400f, 130f));
		float gravity = Physics.gravity.y, force = GameContstants.FORCE_VALUE_;
		Scenes.Tap(new Vector3(260f, 400f, 0f));
		Assert.True(ninja.rigidbody.velocity.y > 500f);
		Assert.True(ninja.rigidbody.velocity.x < 0f);
		Assert.Equal(gravity - GameContstants.GRAVITY_INCREMENT_VALUE, Physics.gravity.y);
		Assert.Equal(force + GameContstants.FORCE_INCREMENT_VALUE, GameContstants.FORCE_VALUE_);

		GameObject coin = null;
		Assert.True(Scenes.StepUntil(() => { GameScene.Hold(ninja, new Vector3(240f, 600f, 130f)); coin = GameObject.FindWithTag("attractive"); return coin != null; }, 10f));
		int points = coin.GetComponent<CoinController>().CoinPoints, before = GameScene.Hud.Points + GameScene.Hud.PointsToAppend;
		Engine.Step(Scenes.Frame);
		GameScene.Hold(ninja, coin.transform.position);
		Engine.Step(Scenes.Frame);
		Assert.True(coin == null);
		Assert.Equal(before + points, GameScene.Hud.Points + GameScene.Hud.PointsToAppend);

		DieOnTheSpikes();
		Assert.Equal(2, GameScene.Hud.Lifes);
		GameScene.WaitForNinja();
		DieOnTheSpikes();
		GameScene.WaitForNinja();
		DieOnTheSpikes();
		Assert.Equal(0, GameScene.Hud.Lifes);

		Scenes.Step(4f);
		int score = GameScene.Hud.Points;
		Assert.True(score > 0);
		Assert.EndsWith(" " + score, Text("score_value"));
		Assert.Equal(score, PersistentManager.GetBestValue(PersistentManager.ENDLESS_VILLAGE_BEST_SCORE_PARAM));
		Assert.Equal(GameScene.Hud.GravityLevel, PersistentManager.GetBestValue(PersistentManager.ENDLESS_VILLAGE_BEST_GRAVITY_PARAM));

		Scenes.TapAt(GameObject.Find("btn_Replay").transform.position);
		Assert.NotNull(GameScene.WaitForNinja());
		Assert.Equal(3, GameScene.Hud.Lifes);
		Assert.Equal(0, GameScene.Hud.Points);
	}
}
