/*
 * Draws a level bar and a "now/next" points label near the top centre, hiding both during the
 * camera's "Camera" animation.
 */
using UnityEngine;

public class Point : MonoBehaviour {

	private GameObject bar;
	
	// Use this for initialization
	void Awake () {
		bar = Util.getImage (-5, "lv_bar");
	}

	void Start () {
		guiText.material.color = new Color (0.187f, 0.0f/255.0f, 0.0f/255.0f);
	}
	
	// Update is called once per frame
	void Update () {
		if (Camera.main.animation.IsPlaying("Camera")) {
			guiText.text = string.Empty;
			// Hides the bar by moving it offscreen.
			bar.gameObject.guiTexture.pixelInset = new Rect (-1000, -1000, 122, 122);
		}
		else{
			// Bar width is 153 times getLvPer(), so 0.5 gives 76.5.
			bar.gameObject.guiTexture.pixelInset = new Rect (Screen.width/2-43, Screen.height -32, 153 * LvState.getLvPer (), 24);
			string lvString = LvState.getNowPoint () + "/" + LvState.getNextPoint ();
			// Moves left 6 per character: "10/20" starts at width/2+8.
			int x = Screen.width/2 + 38 - lvString.Length*6;
			guiText.pixelOffset = new Vector2(x, Screen.height -11);
			guiText.text = lvString; 
		}
	}
}
