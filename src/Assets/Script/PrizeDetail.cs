/*
 * Shows the render texture of the camera named GUIPrizeDetailCamera on this object's material.
 * Start and Update both look the camera up by name while it is unassigned and reassign the texture
 * each frame, so a camera found later or a changed target texture is picked up.
 */
using UnityEngine;

public class PrizeDetail : MonoBehaviour {
	public Camera PrizeDetailCamera;
	public RenderTexture RenderedTexture;

	// Use this for initialization
	void Start () {
		if (PrizeDetailCamera == null) {
			GameObject CameraObject = GameObject.Find("GUIPrizeDetailCamera");
			if (CameraObject != null) {
				PrizeDetailCamera = CameraObject.GetComponent<Camera>();
			}
		}
		if (PrizeDetailCamera != null) {
			renderer.material.mainTexture = PrizeDetailCamera.targetTexture;
		}
	}
	
	// Update is called once per frame
	void Update () {
		if (PrizeDetailCamera == null) {
			GameObject CameraObject = GameObject.Find("GUIPrizeDetailCamera");
			if (CameraObject != null) {
				PrizeDetailCamera = CameraObject.GetComponent<Camera>();
			}
		}
		if (PrizeDetailCamera != null) {
			renderer.material.mainTexture = PrizeDetailCamera.targetTexture;
		}
	}
}
