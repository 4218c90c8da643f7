/*
 * Keeps a single persistent instance that finds the four CoinPoint objects, the big coin point and
 * the Wall's WallManager in the scene, and hands them out through static getters.
 */
using UnityEngine;

public class CoinPoint : MonoBehaviour {
	// 変数定義
	public GameObject		bigCoinPoint;
	public GameObject       wallPoint;
	public GameObject[] 	coinPoints = new GameObject[4];
	private WallManager 	wallManager;
	// Use this for initialization
	public static CoinPoint sInstance = null;
	void Awake () {
		// A later copy destroys itself, so sInstance stays the first one, which survives scene
		// loads.
		if (sInstance != null) {
			Destroy(this.gameObject);
			return;
		}
		sInstance = this;
		DontDestroyOnLoad(this.gameObject);
		
	}
	
	void Start() {
		for(int i=0; i<4; i++) {
			coinPoints[i] = GameObject.Find("CoinPoint"+i);
		}
		bigCoinPoint = GameObject.Find("CoinPointBig");
		wallPoint = GameObject.Find("Wall");
		wallManager = wallPoint.GetComponent<WallManager>();
	}
		
		
	// Update is called once per frame
	void Update () {
		
	}
	public static GameObject getRandomCoinPoint () {
		// The int upper bound is exclusive, so i runs from 0 to 3.
		int i = Random.Range(0, 4);
		return sInstance.coinPoints[i];
	}
	public static GameObject getCoinPoint(int index){
		return sInstance.coinPoints[index];
	}
	public static GameObject getCoinPointBig () {
		return sInstance.bigCoinPoint;
	}
	public static WallManager getWallManager() {
		return sInstance.wallManager;
	}
}
