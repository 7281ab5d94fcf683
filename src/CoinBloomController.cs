/*
 * Spawns a burst of seven coins from one spot and then removes itself. A centre coin appears at
 * once, worth masterCoinPoints. Six coins worth coinPoints then appear one per
 * COIN_BLOOM_APPEAR_INTERVAL around it. Every coin is registered with the ItemSpawnManager.
 * SetBloom must be called before Start runs, that is, right after instantiating, because Start
 * reads both point values.
 */
using UnityEngine;
using System.Collections;

public class CoinBloomController : MonoBehaviour {
	
	private ItemSpawnManager spawnManager;

	public GameObject coinBronzePrefab;
	public GameObject coinSilverPrefab;
	public GameObject coinGoldPrefab;
	public GameObject diamondPrefab;
	
	private int masterCoinPoints;
	private int coinPoints;
	
	private float baseWidth;
	private float baseHeight;
	
	public void SetBloom(int _masterCoinPoints, int _coinPoints)
	{
		masterCoinPoints = _masterCoinPoints;
		coinPoints = _coinPoints;
	}

	/// <summary>
	/// Point values other than 1, 2, 5 and 10 fall back to the silver coin; the caller still sets
	/// the real points on the coin.
	/// </summary>
	public GameObject GetCoinPrefabByPoints(int points)
	{
		if (points == 1)
		{
			return coinBronzePrefab;
		}
		else if (points == 2)
		{
			return coinSilverPrefab;
		}
		else if (points == 5)
		{
			return coinGoldPrefab;
		}
		else if (points == 10)
		{
			return diamondPrefab;
		}
		else 
		{
			return coinSilverPrefab;
		}
	}
	
	void Awake() {
		this.spawnManager = GameObject.Find("game_manager").GetComponent<ItemSpawnManager>();
	}

	void Start() {
		// The chosen prefab must carry a CoinController, because its points are overwritten right
		// after spawning.
		GameObject centerCoin = Instantiate(GetCoinPrefabByPoints(masterCoinPoints), transform.position, Quaternion.identity) as GameObject;
		spawnManager.AddItem(centerCoin);
		centerCoin.GetComponent<CoinController>().CoinPoints = masterCoinPoints;
		
		tk2dSprite sprite = centerCoin.GetComponent<tk2dSprite>();
		Vector3 size = sprite.GetBounds().size;
		// Spacing is based on the centre coin's sprite bounds times the armor-in-bubble scale, and
		// the same spacing is used for every surrounding coin.
		this.baseWidth = size.x * PortingHelper.GetArmorInBubbleScale();
		this.baseHeight = size.y * PortingHelper.GetArmorInBubbleScale();
		
		StartCoroutine(BloomCoins(transform.position));
	}
	

	/// <summary>
	/// parentPosition is captured when the coroutine starts, so the ring stays put even if this
	/// object moves.
	/// </summary>
	IEnumerator BloomCoins(Vector3 parentPosition) 
	{
		GameObject coinPrefab = GetCoinPrefabByPoints(coinPoints);
		  											
		yield return new WaitForSeconds(GameContstants.COIN_BLOOM_APPEAR_INTERVAL);					
		// Side coins are offset by 1.5 coin widths; with baseWidth 40 they land at x minus 60 and
		// x plus 60, on the centre row.
		Vector3 lPos = new Vector3(parentPosition.x - (baseWidth * 3/2), parentPosition.y, parentPosition.z);
		GameObject leftCoin = Instantiate(coinPrefab, lPos, Quaternion.identity) as GameObject;
		leftCoin.GetComponent<CoinController>().CoinPoints = coinPoints;
		spawnManager.AddItem(leftCoin);
		
		yield return new WaitForSeconds(GameContstants.COIN_BLOOM_APPEAR_INTERVAL);
		Vector3 rPos = new Vector3(parentPosition.x + (baseWidth * 3/2), parentPosition.y, parentPosition.z);
		GameObject rightCoin = Instantiate(coinPrefab, rPos, Quaternion.identity) as GameObject;
		rightCoin.GetComponent<CoinController>().CoinPoints = coinPoints;
		spawnManager.AddItem(rightCoin);
		
		yield return new WaitForSeconds(GameContstants.COIN_BLOOM_APPEAR_INTERVAL);
		// Upper and lower coins sit one coin height away and 2/3 of a width to each side, for
		// example 26.7 units with baseWidth 40, giving a six-coin ring around the centre.
		Vector3 ulPos = new Vector3(parentPosition.x - (baseWidth * 2/3), parentPosition.y + baseHeight, parentPosition.z);
		GameObject upperLeftCoin = Instantiate(coinPrefab, ulPos, Quaternion.identity) as GameObject;
		upperLeftCoin.GetComponent<CoinController>().CoinPoints = coinPoints;
		spawnManager.AddItem(upperLeftCoin);

		yield return new WaitForSeconds(GameContstants.COIN_BLOOM_APPEAR_INTERVAL);
		Vector3 urPos = new Vector3(parentPosition.x + (baseWidth * 2/3), parentPosition.y + baseHeight, parentPosition.z);
		GameObject upperRightCoin = Instantiate(coinPrefab, urPos, Quaternion.identity) as GameObject;
		upperRightCoin.GetComponent<CoinController>().CoinPoints = coinPoints;
		spawnManager.AddItem(upperRightCoin);
		
		yield return new WaitForSeconds(GameContstants.COIN_BLOOM_APPEAR_INTERVAL);
		Vector3 blPos = new Vector3(parentPosition.x - (baseWidth * 2/3), parentPosition.y - baseHeight, parentPosition.z);
		GameObject botLeftCoin = Instantiate(coinPrefab, blPos, Quaternion.identity) as GameObject;
		botLeftCoin.GetComponent<CoinController>().CoinPoints = coinPoints;
		spawnManager.AddItem(botLeftCoin);
		
		yield return new WaitForSeconds(GameContstants.COIN_BLOOM_APPEAR_INTERVAL);
		Vector3 brPos = new Vector3(parentPosition.x + (baseWidth * 2/3), parentPosition.y - baseHeight, parentPosition.z);
		GameObject botRightCoin = Instantiate(coinPrefab, brPos, Quaternion.identity) as GameObject;
		botRightCoin.GetComponent<CoinController>().CoinPoints = coinPoints;
		spawnManager.AddItem(botRightCoin);
		
		// The spawner object is unregistered and destroyed only after the last coin appears;
		// destroying it earlier would stop the coroutine.
		spawnManager.RemoveItem(gameObject);
		Destroy(gameObject);
	}
}
