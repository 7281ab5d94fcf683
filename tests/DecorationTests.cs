using UnityEngine;
using Xunit;

public class DecorationTests
{
	[Fact]
	public void CloudsDriftAcrossAndComeBackAtANewHeight()
	{
		GameScene.StartEndless();
		Scenes.Step(0.1f);
		DecoMovingObjectController cloud = GameObject.Find("cloud(Clone)").GetComponent<DecoMovingObjectController>();
		float height = cloud.ObjectY, x = cloud.transform.position.x;
		Scenes.Step(0.5f);
		Assert.NotEqual(x, cloud.transform.position.x);
		// Allows up to 40 seconds for the cloud to cross and be given a new height, with the ninja
		// pinned on the spot throughout.
		Assert.True(GameScene.StayUntil(() => cloud.ObjectY != height, 40f));
		Assert.Equal(cloud.ObjectY, cloud.transform.position.y);
		// Right after the height changes, the cloud must sit at that height and one ObjectWidth
		// beyond the left or right screen edge, as Left says. The x is compared after rounding to
		// whole units.
		float edge = cloud.Left ? -cloud.ObjectWidth : GScreen.width + cloud.ObjectWidth;
		Assert.Equal(edge, cloud.transform.position.x, 0);
	}

	[Fact]
	public void DragonEyesFollowTheNinjaAndReturnWhenHeIsGone()
	{
		GameScene.StartEndless();
		GameObject eyes = GameObject.Find("dragon_eyes");
		Vector3 rest = eyes.transform.localPosition;
		GameObject ninja = GameScene.WaitForNinja();
		// Holding the ninja up and right, then down and left, must move the eyes down and left, so
		// their offset follows him.
		GameScene.Hold(ninja, new Vector3(400f, 700f, 130f));
		Scenes.Step(0.05f);
		Vector3 looking = eyes.transform.localPosition;
		GameScene.Hold(ninja, new Vector3(50f, 300f, 130f));
		Scenes.Step(0.05f);
		Assert.True(eyes.transform.localPosition.x < looking.x && eyes.transform.localPosition.y < looking.y);
		// Once the ninja is gone, the eyes must be back at exactly the local position they had
		// before he spawned.
		Assert.True(Scenes.StepUntil(() => GameScene.Ninja == null, 5f));
		Assert.Equal(rest, eyes.transform.localPosition);
	}

	[Fact]
	public void DragonFlyFollowsItsPath()
	{
		GameScene.StartEndless();
		GameObject fly = null;
		Engine.Load(() =>
		{
			iTweenPath path = new GameObject("path").AddComponent<iTweenPath>();
			path.pathName = "dragon_fly_path_1";
			// The legs are 480 along and 400 down, 880 in all. After 20 seconds the fly must still
			// be on the first, level leg at y 600, and after 61 seconds in all it must be at the
			// last node.
			path.nodes.AddRange(new[] { new Vector3(0f, 600f, 50f), new Vector3(480f, 600f, 50f), new Vector3(480f, 200f, 50f) });
			fly = new GameObject("dragon_fly");
			fly.transform.position = new Vector3(0f, 600f, 50f);
			fly.AddComponent<DragonFlyController>();
		});
		Scenes.Step(20f);
		Assert.Equal(600f, fly.transform.position.y, 1);
		Assert.True(fly.transform.position.x > 0f && fly.transform.position.x < 480f);
		Scenes.Step(41f);
		Assert.Equal(new Vector3(480f, 200f, 50f), fly.transform.position);
	}

	[Fact]
	public void LanternLabelsBob()
	{
		Scenes.Reset();
		GameObject label = new GameObject("lantern_label");
		label.transform.position = new Vector3(240f, 400f, 0f);
		GameScene.Sprite(label, 100f, 120f);
		label.AddComponent<LanternLabelController>();
		float lowest = 400f, highest = 400f;
		for (int i = 0; i < 600; i++)
		{
			Engine.Step(Scenes.Frame);
			lowest = System.Math.Min(lowest, label.transform.position.y);
			highest = System.Math.Max(highest, label.transform.position.y);
		}
		// Over 600 frames the label must pass through its highest and lowest points, and their
		// spread must be 12 to one decimal place.
		Assert.Equal(12f, highest - lowest, 1);
	}

	[Fact]
	public void OneShotAnimationsRemoveTheirObjectWhenDone()
	{
		Scenes.Reset();
		GameObject puff = new GameObject("puff");
		puff.AddComponent<tk2dSpriteAnimator>();
		puff.AddComponent<BaseAnimationController>();
		GameObject bubble = new GameObject("bubble");
		bubble.AddComponent<tk2dSpriteAnimator>();
		BubbleController controller = bubble.AddComponent<BubbleController>();
		Scenes.Step(0.5f);
		// puff == null relies on Unity-style equality, where a destroyed object compares equal to
		// null though the C# reference remains.
		Assert.True(puff == null);
		Assert.False(bubble == null);
		// The bubble survived the first half second, so it is only the call to PlayBubbleAnimation
		// that leads to its removal.
		controller.PlayBubbleAnimation();
		Scenes.Step(0.5f);
		Assert.True(bubble == null);
	}

	/// <summary>The sine of the angle the object has turned about its up axis.</summary>
	static float Facing(GameObject go) { return (go.transform.rotation * Vector3.forward).x; }

	[Fact]
	public void DemoButtonsSpinTheObjectAndReloadTheLevel()
	{
		GameScene.StartEndless();
		GameObject demo = null;
		Engine.Load(() =>
		{
			demo = new GameObject("demo");
			demo.AddComponent<tk2dDemoButtonController>();
			demo.AddComponent<tk2dDemoReloadController>();
		});
		// Facing gives sin 4°, about 0.0698, when the object has turned 4 degrees. SpinLeft for
		// one second must reach that, StopSpinning must hold it, and SpinRight for two seconds
		// must turn back through 8 degrees to -4.
		float sin4 = (float)System.Math.Sin(4.0 * System.Math.PI / 180.0);
		demo.SendMessage("SpinLeft");
		Scenes.Step(1f);
		Assert.Equal(sin4, Facing(demo), 2);
		demo.SendMessage("StopSpinning");
		Scenes.Step(1f);
		Assert.Equal(sin4, Facing(demo), 2);
		demo.SendMessage("SpinRight");
		Scenes.Step(2f);
		Assert.Equal(-sin4, Facing(demo), 2);

		// The manager found before the reload must be destroyed and a new one built. One frame is
		// enough because a requested level loads at the end of the frame.
		GameObject manager = GameObject.Find("game_manager");
		demo.SendMessage("Reload");
		Engine.Step(Scenes.Frame);
		Assert.Equal("village_game", Application.loadedLevelName);
		Assert.True(manager == null);
		Assert.NotNull(GameObject.Find("game_manager"));
	}
}
