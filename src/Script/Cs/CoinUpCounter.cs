/*
 * Draws CoinState's coin-up seconds near the top of the screen, hidden while the main camera's
 * "Camera" animation plays. The text is moved 20 pixels in on screens 400 pixels wide or less.
 */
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
			string secString	= CoinState.getCoinUpSec ();
			// Each extra character moves the text 6 pixels left.
			int x		= 33 + 30 - secString.Length * 6 -offset;
			guiText.pixelOffset = new Vector2( x, Screen.height - 81 - offset);
			guiText.text = secString;
		}
	}
}
