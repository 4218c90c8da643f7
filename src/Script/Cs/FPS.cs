/*
 * Every emuCount frames, measures the elapsed wall-clock time, computes frames per second, shows
 * it when enabled and stores it in FPSState. In the main state, it raises Time.timeScale as the
 * frame rate drops, unless the camera animation is playing. In the prize state it freezes time.
 */
using UnityEngine;

public class FPS : MonoBehaviour {
	public exSpriteFont fpsText;
	int counter;
	int emuCount = 4;
	System.DateTime dt;
	// Use this for initialization
	
	void Start () {
		dt = System.DateTime.Now;
		counter = 0;
		fpsText = GetComponent<exSpriteFont>();
		if(Property.release || !Property.fps) {
			fpsText.text = string.Empty;
		}
	}
	
	// Update is called once per frame
	void Update () {
			FPSState.countUp();

		

		if(counter==emuCount) {
			System.TimeSpan ts = System.DateTime.Now - dt;
			// Four frames taking 200 ms give 1000/(200/4) = 20 fps.
			int fps = (int)(1000 / ( ts.TotalMilliseconds / emuCount));
			if(Property.fps){
				fpsText.text = fps + "";
			}
			dt = System.DateTime.Now;
			counter = 1;	// this frame opens the next span
			FPSState.fps = fps;
			if(!Camera.main.animation.isPlaying){
				if(GameStateManager.getInstance ().GetState() == GameStateManager.STATE.MAIN) {
					if(fps > 30) {
						Time.timeScale = 1.0f;
					}else if(fps > 23){
						Time.timeScale = 1.2f;
					}else if(fps > 15){
						Time.timeScale = 1.4f;
					}else if(fps < 5){
						Time.timeScale = 2.4f;
					}else {
						// This covers 5 to 15 fps and meets the neighbouring steps: 15 gives 1.4,
						// 10 gives 1.9 and 5 gives 2.4.
						Time.timeScale = 1f*(15-fps)/10f + 1.4f;
					}
					if(Property.autoTest){
						// An auto-test run overrides the adaptive scale with a fixed one.
						Time.timeScale = Property.autoTimeScale;
					}
					EZAnimator.timeScale = Time.timeScale;
				}else if(GameStateManager.getInstance ().GetState() == GameStateManager.STATE.PRIZE) {
					Time.timeScale = 0.0f;
				}
			}
		}else {
			counter++;
		}
	}
}
