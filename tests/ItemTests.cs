/*
 * Checks the collectable items of endless mode: each test spawns or touches item prefabs from
 * ItemSpawnManager at the held ninja, steps time and asserts points, HUD, physics, ninja state and
 * whether objects were destroyed. Destroyed objects are detected with Unity's overloaded == null.
 */
using UnityEngine;
using Xunit;

public class ItemTests
{
	static GameObject Spawn(GameObject prefab, Vector3 position)
	{
		return (GameObject)Object.Instantiate(prefab, position, Quaternion.identity);
	}

	/// <summary>
	/// Reports whether the sprite's renderer is enabled.
	/// </summary>
	static bool Showing(GameObject sprite) { return sprite.renderer.enabled; }

	[Fact]
	public void CoinsGiveTheirPointsWithAFlyingText()
	{
		GameScene.StartEndless();
		GameScene.HeldNinja();
		ItemSpawnManager spawn = GameScene.Spawner;
		GameObject[] coins = { spawn.coinBronzePrefab, spawn.coinSilverPrefab, spawn.coinGoldPrefab, spawn.diamondPrefab };
		// Points per coin in prefab order: bronze 1, silver 2, gold 5, diamond 10.
		int[] points = { 1, 2, 5, 10 };
		for (int i = 0; i < 4; i++)
		{
			int before = GameScene.Points;
			GameObject coin = GameScene.Touch(coins[i]);
			Assert.True(coin == null);
			Assert.Equal(before + points[i], GameScene.Points);
			Assert.Equal("+" + points[i], GameObject.Find("flying_points(Clone)").GetComponent<tk2dTextMesh>().text);
			GameScene.Stay(0.6f);
		}
	}

	/// <summary>
	/// Spawns all coins at once on the ninja's spot, then waits 0.1 seconds so they count as one
	/// quick run.
	/// </summary>
	static void Collect(int coins)
	{
		for (int i = 0; i < coins; i++) Spawn(GameScene.Spawner.coinBronzePrefab, GameScene.Spot);
		GameScene.Stay(0.1f);
	}

	[Fact]
	public void QuickCoinsMakeCombosWithBonusesGoldBarsAndBlooms()
	{
		GameScene.StartEndless();
		GameScene.HeldNinja();
		int before = GameScene.Points;
		// Three quick coins give 3 points plus a combo of 30, so before plus 33; the combo text is
		// compared exactly as stored.
		Collect(3);
		GameObject text = null;
		Assert.True(GameScene.StayUntil(() => (text = GameObject.Find("combo_text(Clone)")) != null, 1.2f));
		ComboTextController combo = text.GetComponent<ComboTextController>();
		Assert.Equal(30, combo.Points);
		Assert.Equal("^7GOD BLESS YOU!", combo.ComboText);
		Assert.Equal(before + 3 + 30, GameScene.Points);
		GameScene.Stay(1.5f);

		// No gold bar appears yet; eight quick coins then give 8 plus a 150 bonus and a gold bar.
		Assert.Null(GameObject.Find("gold_bar(Clone)"));
		before = GameScene.Points;
		Collect(8);
		GameScene.Stay(1.2f);
		Assert.Equal(before + 8 + 150, GameScene.Points);
		Assert.NotNull(GameObject.Find("gold_bar(Clone)"));
		GameScene.Stay(1.5f);

		// Six quick coins lead to a coin bloomer within 2.5 seconds.
		Collect(6);
		Assert.True(GameScene.StayUntil(() => GameObject.Find("coin_bloomer(Clone)") != null, 2.5f));
	}

	[Fact]
	public void PurseMakesCoinBloomsOfACentreCoinAndSixAround()
	{
		GameScene.StartEndless();
		GameScene.HeldNinja();
		GameScene.Touch(GameScene.Spawner.pursePrefab);
		Assert.True(GameScene.Spawner.CoinBloom);
		GameObject bloomer = null;
		Assert.True(GameScene.StayUntil(() => (bloomer = GameObject.Find("coin_bloomer(Clone)")) != null, 6f));
		// The bloomer's position is the centre; 0.2 seconds later it is destroyed and coins stand
		// in its place.
		Vector3 c = bloomer.transform.position;
		Scenes.Step(0.2f);
		Assert.True(bloomer == null);
		// Centre, 60 either side, and four at 26.6 across and 40 up or down; a forward ray from z
		// 0 through each must hit a coin.
		Vector3[] places = { c, c + new Vector3(-60f, 0f, 0f), c + new Vector3(60f, 0f, 0f), c + new Vector3(-26.6f, 40f, 0f), c + new Vector3(26.6f, 40f, 0f), c + new Vector3(-26.6f, -40f, 0f), c + new Vector3(26.6f, -40f, 0f) };
		foreach (Vector3 place in places)
		{
			RaycastHit hit;
			Assert.True(Physics.Raycast(new Ray(new Vector3(place.x, place.y, 0f), Vector3.forward), out hit));
			Assert.NotNull(hit.transform.GetComponent<CoinController>());
		}
	}

	[Fact]
	public void MagnetPullsTheCoinsToTheNinja()
	{
		GameScene.StartEndless();
		GameScene.HeldNinja();
		// The gold coin is placed far from the ninja and registered with AddItem so the magnet can
		// pull it in; within 0.5 seconds it is taken for 5 points.
		GameObject coin = Spawn(GameScene.Spawner.coinGoldPrefab, new Vector3(400f, 700f, 135f));
		GameScene.Spawner.AddItem(coin);
		GameScene.Stay(0.1f);
		int before = GameScene.Points;
		GameScene.Touch(GameScene.Spawner.magnetPrefab);
		GameScene.Stay(0.5f);
		Assert.True(coin == null);
		Assert.Equal(before + 5, GameScene.Points);
	}

	[Fact]
	public void UntakenBubbleItemsVanishAfterTheirLiveTime()
	{
		GameScene.StartEndless();
		GameScene.HeldNinja();
		GameObject magnet = Spawn(GameScene.Spawner.magnetPrefab, new Vector3(100f, 400f, 130f));
		GameObject beer = Spawn(GameScene.Spawner.beerPrefab, new Vector3(380f, 400f, 130f));
		// With no pickup the magnet is still there 0.2 seconds before its live time and gone 0.6
		// after it; the beer lasts the default live time, which totals that plus 0.6 seconds.
		GameScene.Stay(SpawnParams.MAGNET_LIVE_TIME - 0.2f);
		Assert.True(magnet != null);
		GameScene.Stay(0.8f);
		Assert.True(magnet == null && beer != null);
		GameScene.Stay(GameContstants.DEFAULT_ITEM_LIVE_TIME - SpawnParams.MAGNET_LIVE_TIME);
		Assert.True(beer == null);
	}

	[Fact]
	public void TakenBubbleItemsLeaveTheirBubbleToBurst()
	{
		GameScene.StartEndless();
		GameScene.HeldNinja();
		ItemSpawnManager spawn = GameScene.Spawner;
		foreach (GameObject prefab in new[] { spawn.magnetPrefab, spawn.beerPrefab, spawn.heartPrefab })
		{
			// When taken, the bubble leaves its item within 0.1 seconds and is destroyed within
			// 0.2 more.
			GameObject bubble = GameUtils.FindChild(Spawn(prefab, GameScene.Spot), "bubble(Clone)");
			GameScene.Stay(0.1f);
			Assert.True(bubble != null && bubble.transform.parent == null);
			GameScene.Stay(0.2f);
			Assert.True(bubble == null);
		}
	}

	[Fact]
	public void HeartAddsALifeAndFliesToTheLifeIcon()
	{
		GameScene.StartEndless();
		GameScene.HeldNinja();
		// A heart raises lives from 3 to 4, flies within 10 units of the life icon by 0.85
		// seconds, with z ignored, and is gone by 1.15.
		GameObject heart = GameScene.Touch(GameScene.Spawner.heartPrefab);
		Assert.Equal(4, GameScene.Hud.Lifes);
		Assert.Equal("4", GameObject.Find("life_value").GetComponent<tk2dTextMesh>().text);
		GameScene.Stay(0.85f);
		Vector3 life = GameObject.Find("life").transform.position;
		Assert.True((heart.transform.position - new Vector3(life.x, life.y, 0f)).magnitude < 10f);
		GameScene.Stay(0.3f);
		Assert.True(heart == null);
	}

	[Fact]
	public void ArmorTakesFourSpikeHitsBeforeTheNinjaCanBeKilled()
	{
		GameScene.StartEndless();
		GameObject ninja = GameScene.HeldNinja();
		GameScene.Touch(GameScene.Spawner.armorPrefab);
		GameObject spikes = GameObject.Find("village_spikes");
		// Armour pieces are removed in this order, one per spike hit, and the ninja keeps his
		// collider and all 3 lives; the fifth hit kills him, leaving 2.
		string[] pieces = { "armlet_left", "armlet_right", "mask", "helmet" };
		foreach (string piece in pieces)
		{
			Assert.NotNull(GameUtils.FindChild(ninja, piece));
			GameScene.Hit(spikes, 1, 80f);
			Assert.Null(GameUtils.FindChild(ninja, piece));
			Assert.NotNull(ninja.collider);
		}
		Assert.Equal(3, GameScene.Hud.Lifes);
		GameScene.Hit(spikes, 1, 80f);
		Assert.Null(ninja.collider);
		Assert.Equal(2, GameScene.Hud.Lifes);
	}

	[Fact]
	public void BurgerMakesTheNinjaGrowAndLaterShrinkBack()
	{
		GameScene.StartEndless();
		GameObject ninja = GameScene.HeldNinja();
		GameScene.Touch(GameScene.Spawner.burgerPrefab);
		GameScene.Stay(1.2f);
		// The burger grows the ninja to 1.5 within 1.2 seconds and he returns to 1 after
		// NINJA_GET_NORMAL_TIME plus 1.2, both compared to two decimals.
		Assert.Equal(1.5f, ninja.transform.localScale.x, 2);
		GameScene.Stay(GameContstants.NINJA_GET_NORMAL_TIME + 1.2f);
		Assert.Equal(1f, ninja.transform.localScale.x, 2);
	}

	[Fact]
	public void BeerMakesTheNinjaDrunkUntilItBlinksOut()
	{
		GameScene.StartEndless();
		GameObject ninja = GameScene.HeldNinja();
		NinjaManager manager = ninja.GetComponent<NinjaManager>();
		GameObject beer = GameScene.Touch(GameScene.Spawner.beerPrefab);
		// Beer swaps the ninja sprite for the drunk sprite, and within 1.6 seconds the beer
		// reaches its HUD slot.
		Assert.True(manager.Drunk);
		Assert.True(Showing(GameUtils.FindChild(ninja, "ninja_drunk_sprite")));
		Assert.False(Showing(GameUtils.FindChild(ninja, "ninja_sprite")));
		GameScene.Stay(1.6f);
		Assert.True((beer.transform.position - PortingHelper.GetHudPosition(ItemInBubbleWithActionController.ItemType.BEER)).magnitude < 1f);

		// After DRUNK_TIME_NO_BINK_TIME plus 0.5 more the ninja is sober, his sprite is back and
		// the beer is destroyed.
		GameScene.Stay(GameContstants.DRUNK_TIME_NO_BINK_TIME + 0.5f);
		Assert.False(manager.Drunk);
		Assert.True(Showing(GameUtils.FindChild(ninja, "ninja_sprite")));
		Assert.True(beer == null);
	}

	[Fact]
	public void GravityOffAndHeavyLastTheirTimeAndBeerAndGravityOffCancel()
	{
		GameScene.StartEndless();
		GameObject ninja = GameScene.HeldNinja();
		NinjaManager manager = ninja.GetComponent<NinjaManager>();
		Vector3 gravity = Physics.gravity;
		GameScene.Touch(GameScene.Spawner.gravityOffPrefab);
		// Gravity off zeroes gravity and heavy doubles the mass, yet a tap still lifts him; both
		// wear off within the longer of their times plus 2 seconds.
		Assert.Equal(Vector3.zero, Physics.gravity);
		GameScene.Touch(GameScene.Spawner.heavyPrefab);
		Assert.Equal(2f * GameContstants.NINJA_MASS, ninja.rigidbody.mass);
		Scenes.Tap(GameScene.Spot);
		Assert.True(ninja.rigidbody.velocity.y > 0f);
		GameScene.Stay(System.Math.Max(GameContstants.GRAVITY_OFF_TIME, GameContstants.HEAVY_WEIGHT_TIME) + 2f);
		Assert.Equal(gravity, Physics.gravity);
		Assert.Equal(GameContstants.NINJA_MASS, ninja.rigidbody.mass);

		// Beer and gravity off cancel each other: gravity off ends drunkenness and removes the
		// beer, and a new beer makes him drunk and restores gravity.
		GameObject beer = GameScene.Touch(GameScene.Spawner.beerPrefab);
		GameScene.Touch(GameScene.Spawner.gravityOffPrefab);
		Assert.False(manager.Drunk);
		Assert.True(beer == null);
		Assert.Equal(Vector3.zero, Physics.gravity);
		GameScene.Touch(GameScene.Spawner.beerPrefab);
		Assert.True(manager.Drunk);
		Assert.Equal(gravity, Physics.gravity);
	}

	[Fact]
	public void LanternBonusPlacesLanternsWhereTappedAndTheyGivePoints()
	{
		GameScene.StartEndless();
		GameScene.HeldNinja();
		GameObject bonus = Spawn(GameScene.Spawner.lanternBonusPrefab, GameScene.Spot);
		// With three lanterns the bonus moves to its HUD slot, enables lanterns and outlasts the
		// default item live time while unused.
		bonus.GetComponent<LanternBonusController>().LanternNum = 3;
		GameScene.Stay(1.7f);
		Assert.True((bonus.transform.position - PortingHelper.GetHudPosition(ItemInBubbleWithActionController.ItemType.LANTERN)).magnitude < 1f);
		Assert.True(GameScene.Spawner.LanternEnabled);
		GameScene.Stay(GameContstants.DEFAULT_ITEM_LIVE_TIME);
		Assert.True(bonus != null);

		int[] values = new int[3];
		// Each tap places a lantern whose value counts down 3, 2, 1; removing it each time keeps
		// the next Find on the newest lantern.
		for (int i = 0; i < 3; i++)
		{
			Scenes.Tap(new Vector3(60f + 60f * i, 220f, 0f));
			values[i] = GameObject.Find("lantern(Clone)").GetComponent<LanternController>().LanternValue;
			Object.Destroy(GameObject.Find("lantern(Clone)"));
			Engine.Step(Scenes.Frame);
		}
		Assert.Equal(new[] { 3, 2, 1 }, values);
		// With its lanterns used up the bonus is destroyed and further taps place nothing.
		Assert.True(bonus == null);
		Scenes.Tap(new Vector3(60f, 220f, 0f));
		Assert.Null(GameObject.Find("lantern(Clone)"));

		int before = GameScene.Points;
		// Taking a lantern gives 15 points.
		GameScene.Touch(GameScene.Spawner.lanternPrefab);
		Assert.Equal(before + 15, GameScene.Points);
	}
}
