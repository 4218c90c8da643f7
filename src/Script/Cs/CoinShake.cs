using UnityEngine;
using System;
using System.Collections.Generic;

public class CoinShake : MonoBehaviour {
	public GameObject sound;
	public GameObject shakeStand;
	// Use this for initialization
	void Start () {
		shakeStand = GameObject.Find("ShakeStand");
	}

	// Update is called once per frame
	void Update () {
	
	}
	bool isBaseShake = true;
	void OnCollisionEnter(Collision collision) {
		if(isBaseShake)
		{
			Instantiate(sound);
			shakeStand.animation.Play("Shake");

			Dictionary<Int32, GameObject> shakeCoins = SpawnedObjectManager.getCoinList();
			foreach(GameObject go in shakeCoins.Values)
			{
				switch (go.tag)
				{
					case "coinLong":
					shakeCoin(go, 5);
					break;

				case "coinBig":
					break;

				default:
					shakeCoin(go, 1);
					break;
				}
			}
			Dictionary<Int32, GameObject> shakePrizes = SpawnedObjectManager.getPrizeList();
			foreach(GameObject go in shakePrizes.Values)
			{
				shakeCoin(go, 5);
			}

			isBaseShake = false;
			BigCoinState.setThrowOK();
			#if UNITY_IPHONE
			if(PlayerPrefs.GetInt(Property.SaveVersion() + "SOUND_VIBE_MUTE",0) == 0)
			{
				iPhoneUtils.Vibrate();
			}
			#endif
		}
	}

	public void shakeCoin(GameObject[] gos, int bunbo){
		for(int i=0; i<gos.Length ; i++){
			shakeCoin(gos[i], bunbo);
		}
	}
	public void shakeCoin(GameObject go, int bunbo){
		float y = 1.1f;
		Vector3 v1 = new Vector3(0,60000f/bunbo, -10000f/bunbo);
		Vector3 v2 = new Vector3(-190000f/bunbo, 0, 0);
		if(go.transform.position.y > y){
			if(go.transform.position.y < y+0.5f) {
				if(go.rigidbody) {
					go.rigidbody.AddForce(v1);
					go.rigidbody.AddTorque(v2);
				}else {
					Debug.LogWarning("No Rigidbody found " + go.gameObject.tag);
				}
			}
		}
	}
}
