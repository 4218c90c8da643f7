/*
 * Replaces one randomly chosen unlocked "coin" with a big, silver or slot coin at the same pose.
 * The replacement grows from half to full scale over 500 ms, and the object then destroys itself.
 * Start counts the spawned coins by tag and picks the replacement. Update runs the growth and
 * pauses it while the coin is tagged "fall". If more than seven silver coins are present, Start
 * instead adds one plain coin at a random point.
 */
using UnityEngine;
using System.Collections;
using System;

public class ActionCoinCh : MonoBehaviour {
	public Transform coinBigPrefab;
	public Transform coinBoxPrefab;
	public Transform coinFeverPrefab;
	public Transform coinSilverPrefab;
	public Transform coinRedPrefab;
	public Transform coinPrefab;
	public Transform coinBluePrefab;
	public Transform coinSlotPrefab;
	public Transform particle;
	private float deltaTime;
	private Vector3 scale;
	private Transform coin;
	public GameObject sound;
	public WallManager wallManager;
	// Use this for initialization
	void Start () {
		System.Collections.Generic.Dictionary<Int32, GameObject> dict = SpawnedObjectManager.getCoinList();
		// An empty list leaves nothing to count or replace.
		if(dict.Count == 0){
			Destroy(this.gameObject);
			return;
		}
		wallManager = CoinPoint.getWallManager();
		int cSilver = 0;
		int cBox = 0;
		int cRed = 0;
		int cFever = 0;
		int cBlue = 0;
		ArrayList cNormal = new ArrayList();
		foreach(GameObject go in dict.Values)
		{
			if(go.tag == "coinSilver")
			{
				cSilver++;
			}
			else if(go.tag == "coinRed")
			{
				cRed++;
			}
			else if(go.tag == "coinBox")
			{
				cBox++;
			}
			else if(go.tag == "coinBlue")
			{
				cBlue++;
			}
			else if(go.tag == "coinFever")
			{
				cFever++;
			}
			else if(go.tag == "coin")
			{
				// Locked coins are left out so they are never swapped.
				if(!SpawnedObjectManager.isLockedCoin(go.gameObject.GetInstanceID())){
					cNormal.Add(go);
				}
			}
		}
		if(cSilver>7 ){
			// This local shadows the coin field, so the field stays null and Update destroys this
			// object on the next frame.
			Transform coin = (Transform)Instantiate(coinPrefab, CoinPoint.getRandomCoinPoint().transform.position, transform.rotation);
			SpawnedObjectManager.addCoinList(coin.gameObject);
			Destroy(this.gameObject);
			return;
		}
		// With no eligible coin, the coin field also stays null and Update ends this object.
		if (cNormal.Count > 0) {
			GameObject go = (GameObject)cNormal[UnityEngine.Random.Range(0,cNormal.Count)];
			Vector3 pos = go.transform.position;
			Quaternion rot = go.transform.rotation;
			SpawnedObjectManager.removeAndDestroyCoin(go.gameObject.GetInstanceID());
			int[] percents = new int[] { 500,1500};
			int[] bigSilverPercents = new int[] { 10,15};
			Transform[] prefabs = new Transform[] { coinBigPrefab, coinSlotPrefab};
			Transform[] bigSilverPrefabs = new Transform[] { coinBigPrefab, coinSilverPrefab};
			int kumalv = KumaLvState.getKumaLv();
			// A higher bear level shifts weight from index 0 to the slot coin. For example, level
			// 5 gives {400,1600}, and big against silver becomes {10,20}.
			percents[0] -= kumalv * 20;
			percents[1] += kumalv * 20;
			bigSilverPercents[1] += kumalv * 1;
			int idx = Util.dice(percents);
			Transform clone;
			if(idx == 0){
				clone = bigSilverPrefabs[Util.dice(bigSilverPercents)];
			}else{
				clone = prefabs[idx];
			}
			coin = Instantiate(clone, pos, rot) as Transform;
			SpawnedObjectManager.addCoinList(coin.gameObject);
			scale = coin.localScale;
			// The original scale is kept in scale so Update can grow the coin back to it.
			coin.localScale *= 0.5f;
			deltaTime = 0;
			Instantiate(particle, pos, rot);
		}
	}
	
	// Update is called once per frame
	void Update () {
		if(coin==null){
			Destroy(this.gameObject);
			return;
		}
		if(coin.gameObject.tag == "fall") {
			return;
		}
		deltaTime += Time.deltaTime;
		// The factor rises from 0.5 to 1 over 500 ms. At 250 ms it is 0.5*250/500+0.5 = 0.75.
		float bairitu = 0.5f * (deltaTime*1000)/500f + 0.5f;
		coin.localScale = scale * bairitu;
		if(bairitu>1) {
			coin.localScale = scale;
			Destroy(this.gameObject);
		}
	}
}
