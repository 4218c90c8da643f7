/*
 * Spawns four coins, one per frame, at coin points 0 to 3 and registers each with
 * SpawnedObjectManager, then destroys itself. Each coin's prefab is picked by Util.dice over the
 * percents array, whose last entry is refreshed from CoinState's fever percent.
 */
using UnityEngine;

public class ActionCoinCenter4 : MonoBehaviour {
	public Transform coinPrefab;
	public Transform coinSilverPrefab;
	public Transform coinBigPrefab;
	public Transform coinBoxPrefab;
	public Transform coinFeverPrefab;
	public Transform coinBluePrefab;
	public Transform coinRedPrefab;
	public Transform coinSlotPrefab;
	public WallManager wallManager;
	public Vector3 offset;
	public int coinCount;
	
	// Use this for initialization
	void Start () {
		coinCount = 0;
		wallManager = CoinPoint.getWallManager();
	}
	
	// Update is called once per frame
	void Update () {
		// Each entry of percents lines up with the prefab at the same index in coins.
		int[] percents = new int[]{15,6,16,70,20,6,10};
		Transform[] coins = new Transform[]{coinSilverPrefab, coinBigPrefab, coinSlotPrefab, coinPrefab, coinSlotPrefab, coinPrefab, coinSlotPrefab};
		for(int i=coinCount;i<4;i++) {
			percents[6] = CoinState.getFeverCoinPercent();
			Transform coin = (Transform)Instantiate(coins[Util.dice(percents)], CoinPoint.getCoinPoint(i).transform.position + offset, transform.rotation);
			if(coin!=null){
				SpawnedObjectManager.addCoinList(coin.gameObject);
			}
			coinCount++;
			// Returning here spreads the spawns over frames. coinCount carries the position
			// between frames, so with coinCount 2 this frame spawns at point 2.
			if(coinCount<4){
				return;
			}
		}
		Destroy(this.gameObject);
	}
}
