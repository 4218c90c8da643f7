/*
 * Picks a random scene object tagged "coin" and retags it "coinLong", which CoinShake shakes with
 * a fifth of the force. It then stretches the object's Y scale up to toScale times over time,
 * pausing while it is tagged "fall".
 */
using UnityEngine;

public class ActionLong : MonoBehaviour {
	private GameObject coin;
	private float deltaTime;
	private Vector3 scale;
	private int toScale;
	public GameObject sound;
	public GameObject particle;
	// Use this for initialization
	void Start () {
		GameObject[] gos = GameObject.FindGameObjectsWithTag("coin");
		if(gos.Length > 0){
			coin = gos[UnityEngine.Random.Range(0, gos.Length)];
			coin.gameObject.tag = "coinLong";
			scale = coin.transform.localScale;
			deltaTime = 0;
			// Int Random.Range excludes the upper bound, so toScale lies between 3 and 14.
			toScale = UnityEngine.Random.Range(3, 15);

			Instantiate(sound);
			Instantiate(particle, coin.transform.position, coin.transform.rotation);
		}else{
			Destroy(this.gameObject);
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
		// At toScale 3 the factor is 3*ms/1500+1 and passes 3 after 1000 ms. The final scale is
		// then clamped to exactly toScale.
		float bairitu = toScale * (deltaTime*1000)/1500f + 1f;
		coin.transform.localScale = new Vector3(scale.x, bairitu * scale.y, scale.z);
		if(bairitu>toScale) {
			coin.transform.localScale = new Vector3(scale.x, toScale * scale.y, scale.z);
			Destroy(this.gameObject);
		}
	}
}
