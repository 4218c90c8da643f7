/*
 * Each frame, draws a hunger bar and "points/max" text near the bottom of the screen, hiding both
 * while the main camera's "Camera" animation plays.
 */
using UnityEngine;

public class Hungry : MonoBehaviour {
	private GameObject bar;

	public Hungry () {
	}

	void Awake () {
		bar = Util.getImage (-5, "lv_bar");
	}

	void Start () {
		guiText.material.color = new Color (0.187F, 0F, 0F);
	}

	void Update () {
		if (Camera.main.animation.IsPlaying("Camera")){
			guiText.text = string.Empty;
			// The off-screen inset hides the bar.
			bar.gameObject.guiTexture.pixelInset = new Rect(-1000, -1000, 122, 122);
		} else {
			// The bar's width scales with the ratio; for example, 0.5 gives 76.5 pixels.
			bar.gameObject.guiTexture.pixelInset = new Rect(Screen.width / 2 - 43, Screen.height - 150, 153 *HungryState.getHungryRatio (), 24);

			var v = HungryState.getHungryPoint ().ToString () + "/" + HungryState.getHungryMax ().ToString ();
			// Shifts the text left 6 pixels per character, so "5/10" starts at Screen.width/2 +
			// 14.
			var x = Screen.width / 2 + 38 - v.Length * 6;
			guiText.pixelOffset = new Vector2 (x, Screen.height - 128);
			guiText.text = v;
		}
	}
}
