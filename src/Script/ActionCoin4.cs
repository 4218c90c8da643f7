/*
 * Drops four coins, one per frame, at coin points 0 to 3, choosing each prefab by a weighted roll,
 * then destroys its own object.
 */
using UnityEngine;

public class ActionCoin4 : MonoBehaviour {

	public Transform coinPrefab;
	public Transform coinSilverPrefab;
	public Transform coinBigPrefab;
	public Transform coinBoxPrefab;
	public Transform coinFeverPrefab;
	public Transform coinBluePrefab;
	public Transform coinRedPrefab;
	public Transform coinSlotPrefab;
	public WallManager wallManager;
	
	public int coinCount;
	// Use this for initialization
	void Start () {
		coinCount = 0;
		wallManager = CoinPoint.getWallManager();
	}
	
	// Update is called once per frame
	void Update () {
		Vector3 addPos;
		addPos.x = 0;
		addPos.y = 0;
		addPos.z = Random.Range( 0f, -2f );
		// Weights line up with the prefab array by index; slot 2 is the slot coin and is zeroed
		// during fever or while the wall has appeared.
		int[] dicePer = new int[]{ 15, 6, 6, 70, 20, 6, 10 };
		Transform[] prefab = new Transform[]{ coinSilverPrefab, coinBigPrefab, coinSlotPrefab, coinPrefab, coinSlotPrefab, coinPrefab, coinPrefab };
		if ( GameStateManager.getInstance().m_MainGameState.IsFever(false) ) {
			dicePer[2] = 0;
		}
		if ( wallManager.IsAppeared() == true ) {
			dicePer[2] = 0;
		}

		for ( int i = coinCount ; i < 4 ; ++i ) {
			GameObject[] coinBoxes = GameObject.FindGameObjectsWithTag( "coinBox" );
			// Any object tagged coinBox also rules out the slot coin, and this is rechecked before
			// each coin.
			if (coinBoxes.Length >= 1) {
				dicePer[2] = 0;
			}

			// The slot 6 weight is read from CoinState each time, so it follows the current fever
			// coin percentage.
			dicePer[6] = CoinState.getFeverCoinPercent();
			Transform coin = (Transform)Instantiate( prefab[Util.dice(dicePer)], CoinPoint.getCoinPoint(i).transform.position + addPos, transform.rotation );
			SpawnedObjectManager.addCoinList( coin.gameObject );
			++coinCount;
			if ( coinCount < 4 ) {
				break;
			}
		}

		if ( coinCount >= 4 ) {
			Destroy( this.gameObject );
		}
	}
}
