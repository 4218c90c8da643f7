/*
 * Shows one GUI coin icon per allowed coin near the top of the screen and parks the rest offscreen
 * at -1000, except while the main camera plays its "Camera" animation.
 */
using UnityEngine;

public class CoinImage : MonoBehaviour {
	GUITexture gt;
	GameObject[] coin;
	int size;
	
	void Awake() {
		// アトラスのコインスプライト
		coin = new GameObject[CoinState.allowMaxNum];
	}
	
	void Start () {
		size = 27;
		for(int i=0; i<coin.Length; i++){
			coin[i] = Util.getImage(0,"coin");
			coin[i].gameObject.guiTexture.pixelInset = new Rect(-1000,-1000,size,size);
		}
	}
	
	
	// Update is called once per frame
	void Update () {
		if( Camera.main.animation.IsPlaying("Camera") ){	
		}else{
			// 初期化
			for(int i=0; i<CoinState.allowMaxNum; i++) {
				if(coin[i] != null)
					coin[i].gameObject.guiTexture.pixelInset = new Rect(-1000,-1000,size,size);
			}
			// 指定個数分表示
			for(int i=0; i<CoinState.allowMaxNum; i++) {
				if(i < CoinState.getAllowCoinNum()){
					// Icons start at half the screen width minus 32 times half of allowMaxNum,
					// then step 34 pixels apart at Screen.height minus 66.
					coin[i].gameObject.guiTexture.pixelInset = new Rect((Screen.width/2) - 32*(CoinState.allowMaxNum/2) + 34*i  ,Screen.height-66,size,size);
				}
			}
			CoinState.getAllowCoinNum();
		}
	}
}
