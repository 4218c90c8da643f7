/*
 * Camera rig driven by a PinchZoom on the same object: Start resets the zoom to its default, and
 * OnZoom moves the child Locator along local Z. On its first Update the rig deactivates its
 * hierarchy.
 */
using UnityEngine;

public class PrizeDetailCamera : MonoBehaviour {

	private Transform mLocator;				// Z軸移動を行い表示範囲を操作する
	private PinchZoom mPinchZoom;

	bool	initialized = false;

	/* --------------------------------------------------------------------------------*/
	void Start () {
		mLocator	= transform.FindChild("Locator");


		mPinchZoom	= GetComponent<PinchZoom>();
		mPinchZoom.SetZoom(mPinchZoom.ZoomDefault);
	}
	/* --------------------------------------------------------------------------------*/
	void Update () {
		if(!initialized) {
			initialized = true;
			gameObject.SetActiveRecursively(false);		
		}
	}
	/* --------------------------------------------------------------------------------*/
	private void OnZoom(float iZoom)
	{
		Vector3 iLocalPos = mLocator.localPosition;
		// Abs keeps the offset non-negative: zoom -3 and 3 both put the Locator at z 3.
		iLocalPos.z = Mathf.Abs(iZoom);
		mLocator.localPosition = iLocalPos;
	}
}
