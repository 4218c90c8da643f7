using UnityEngine;

public class ActionCoinBig : MonoBehaviour {
	public Transform coinBigPrefab;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		// Waits until a throw is allowed. setThrowNG() consumes it, so each grant yields exactly
		// one big coin.
		if ( BigCoinState.isThrow() == true ) {
			Transform coin = (Transform)Instantiate( coinBigPrefab, CoinPoint.getCoinPointBig().transform.position, coinBigPrefab.transform.rotation );
			SpawnedObjectManager.addCoinList( coin.gameObject );
			BigCoinState.setThrowNG();
			Destroy( this.gameObject );
		}
	}
}
