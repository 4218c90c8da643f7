/*
 * Spawns a batch of coins, one per frame, at coin spawn points and registers each with the
 * spawned-object list, then destroys its own object once the batch is complete.
 */
using UnityEngine;

public class ActionAddCoin : MonoBehaviour {

	public Transform coinPrefab;
	public Transform[] coinPrefabs;
	public int[] dicePer;
	public Transform effObj;
	public bool isBigPoint = false;
	public int addCoinCount;
	private int addedCount;
	
	// Use this for initialization
	void Start () {
		addedCount = 0;
	}
	
	// Update is called once per frame
	void Update () {
		Vector3 addPos;
		addPos.x = 0;
		addPos.y = 0;
		addPos.z = Random.Range( 0f, -2f );
		for ( int i = addedCount ; i < addCoinCount ; ++i ) {
			Vector3 position = addPos;
			// With exactly 1 or more than 4 coins a random point is used; with 2 to 4, coin i goes
			// to point i, e.g. 3 coins use points 0, 1 and 2.
			if ( addCoinCount == 1 || 4 < addCoinCount ) {
				position += CoinPoint.getRandomCoinPoint().transform.position;
			} else {
				position += CoinPoint.getCoinPoint(i).transform.position;
			}
			if ( isBigPoint == true ) {
				// The big point replaces the whole position, dropping the random z offset.
				position = CoinPoint.getCoinPointBig().transform.position;
			}
			
			Transform coin = null ;

			if ( coinPrefabs.Length == 0 ) {
				coin = (Transform)Instantiate( coinPrefab, position, transform.rotation );
			}else{
				coin = (Transform)Instantiate( coinPrefabs[Util.dice(dicePer)], position, transform.rotation );
			}

			if ( effObj != null ) {
				Transform eff = (Transform)Instantiate( effObj );
				eff.parent = coin;
				eff.localPosition = Vector3.zero;
				eff.localScale = Vector3.one;
			}
			SpawnedObjectManager.addCoinList( coin.gameObject );
			++addedCount;
			// Breaking here spreads spawning over frames, and addedCount resumes the loop on the
			// next Update.
			if ( addedCount < addCoinCount ) {
				break;
			}
		}
		if ( addedCount >= addCoinCount ) {
			Destroy( this.gameObject );
		}
	}
}
