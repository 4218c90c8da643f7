using UnityEngine;

public class CoinUpCounter : MonoBehaviour {
	int offset;
	void Awake() {
		if (Screen.width <= 400) {
				offset = 20;
		}
	}
	void Start () {
		guiText.material.color = new Color(0.187f, 0f, 0f );
	}
	
	void Update () {
		if( Camera.main.animation.IsPlaying("Camera") ){
			guiText.text = string.Empty;
		}else{
			string S	= CoinState.getCoinUpSec ();
			int D		= 33 + 30 - S.Length * 6 -offset;
			guiText.pixelOffset = new Vector2( D, Screen.height - 81 - offset);
			guiText.text = S;
		}
	}
}
