/*
 * Shows the KumaLvState level as "Lv" text near the top centre, cleared while the main camera
 * plays its "Camera" animation.
 */
using UnityEngine;

public class KumaLv : MonoBehaviour {

	void Awake () {
	
	}

	void Start () {
		guiText.material.color = new Color (0.187f, 0.0f/255.0f, 0.0f/255.0f);
	}
	
	// Update is called once per frame
	void Update () {
		if (Camera.main.animation.IsPlaying("Camera")) {
			guiText.text = string.Empty;
		}
		else{
			guiText.pixelOffset = new Vector2(Screen.width/2-108, Screen.height -88);
	
			int lv = KumaLvState.getKumaLv ();
			// Subtracts 1000 until the level is below 1000, so 2345 shows as 345.
			while (true) {
				if (lv >= 1000) {
					lv -= 1000;
				}
				else{
					break;
				}
			}
	
			string	lvString = string.Empty;
			// Pads single digits, so 7 becomes "Lv07".
			if (lv < 10) {
				lvString = "Lv0";
			}
			else{
				lvString = "Lv";
			}
			guiText.text = lvString + lv; 
		}
	}
}
