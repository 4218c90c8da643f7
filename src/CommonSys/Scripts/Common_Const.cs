/*
 * Shared static helpers for pointer input, value easing, vibration, memory cleanup, raycast
 * picking and layer masks. GetTouch merges one finger and the left mouse button into a single
 * CustomTouch. It caches that result in static fields once per frame, so repeated calls in the
 * same frame agree. It also carries the mouse position across frames to measure movement. The
 * Layer enum feeds LayerMask, whose result can be passed to RaycastNearObject as its layerMask.
 */
using UnityEngine;

/// <summary>
/// 外部に公開したい便利そうな静的メソッド達など
/// </summary>
public class Common {
	public struct CustomTouch
    {
        public TouchPhase phase;
        public Vector2 position;
		public Vector2 deltaPosition;
    }   	
	
	public const float	SCENE_SLIDE_SPEED	= 48f;
	public const float	MENU_SLIDE_SPEED	= 48f;
	
	public const float	BACK_BUTTON_POSITION_X = 4;
	public const float	BACK_BUTTON_POSITION_Y = 4;

    static bool sIsTouch;
    static CustomTouch sCustomTouch;
    /// <summary>
    /// Mouse position stored on the last frame that reported input; movement deltas are measured
    /// from it.
    /// </summary>
    static Vector3 sMousePositoin;

	static int sFrameCount = 0;
	public static bool GetTouch(out CustomTouch oTouch)
    {
        if (Time.frameCount != sFrameCount)
        {
            sFrameCount = Time.frameCount;
            sIsTouch = false;
            sCustomTouch.phase = TouchPhase.Canceled;
            sCustomTouch.position = Vector3.zero;
            sCustomTouch.deltaPosition = Vector3.zero;
            // Only exactly one finger counts. Two or more leave a Canceled non-touch unless the
            // mouse reports something below.
            if (Input.touchCount == 1)
            {
                Touch touch = Input.GetTouch(0);
                sCustomTouch.phase = touch.phase;
                sCustomTouch.position = touch.position;
                sCustomTouch.deltaPosition = touch.deltaPosition;
                sIsTouch = true;
            }
            // Mouse state, when present, overrides the phase and delta taken from the touch.
            if (Input.GetMouseButtonDown(0))
            {
                sCustomTouch.phase = TouchPhase.Began;
                sCustomTouch.deltaPosition = new Vector2(0, 0);
                sIsTouch = true;
            }
            else if (Input.GetMouseButtonUp(0)) {
                sCustomTouch.phase = TouchPhase.Ended;
                sCustomTouch.deltaPosition = Input.mousePosition - sMousePositoin;
                sIsTouch = true;
            }
            else if (Input.GetMouseButton(0))
            {
                sCustomTouch.phase = TouchPhase.Moved;
                sCustomTouch.deltaPosition = Input.mousePosition - sMousePositoin;
                // A held button with no movement since the stored position is reported as
                // Stationary.
                if (sCustomTouch.deltaPosition.sqrMagnitude == 0) {
                    sCustomTouch.phase = TouchPhase.Stationary;
                }
                sIsTouch = true;
            }
            // Once any input is reported, position is replaced by Input.mousePosition and kept for
            // next frame's delta.
            if (sIsTouch)
            {
                sMousePositoin = Input.mousePosition;
                sCustomTouch.position = sMousePositoin;
            }
        }
        oTouch = sCustomTouch;
        return sIsTouch;
    }
	
	public static float RateMoveValue( float iCurrent, float iTarget, float iRate, float iMin )
	{
		//ValueUtility.RateMoveValueの単軸版
		float d = iTarget - iCurrent;
		// Snaps to the target when it is closer than iMin; for example, current 9, target 10, iMin
		// 2 returns 10.
		if( Mathf.Abs( d ) < iMin ){
			return iTarget;
		} else {
			float m = d * iRate;
			float a = Mathf.Abs( m );
			// A nonzero step smaller than iMin is raised to iMin with its sign kept: current 0,
			// target 10, rate 0.1, iMin 2 gives m 1, raised to 2.
			if( a > 0f && a < iMin ){
				m = iMin * ( m / a );
			}
			return iCurrent + m;
		}
	}
	
	
		
	/// <summary>
	/// 振動機能
	/// </summary>
	public static void Vibrate(){
        bool vib = Data.GetVibrateEnable();
        if (vib)
        {
            Handheld.Vibrate();
        }
	}
	
	/// <summary>
	/// unity側のガベコレとc#側のガベコレを呼ぶだけ
	/// c#側のガベコレだけ強制的に呼ばないと回収出来なくてメモリが逼迫する端末もある
	/// </summary>
	public static void GarbageCollection(){
		Resources.UnloadUnusedAssets();
		System.GC.Collect();
	}
	
	public static void SystemGCCollect()
	{
		System.GC.Collect();
	}
	
	public static void UnloadUnusedAssets()
	{
		Resources.UnloadUnusedAssets();
	}

	public static GameObject RaycastNearObject( Camera cam, Vector3 pos, float distance, string tagStr, int layerMask )
	{
        int addCount = 0;
		GameObject ret = null;
		
		Ray ray = cam.ScreenPointToRay(pos);

		RaycastHit[] allhit = Physics.RaycastAll(ray, distance, layerMask);
		if( allhit.Length > 0 ){
	        for (int i = 0; i < allhit.Length; i++)
	        {
                // addCount ends just past the first matching hit, so the second loop only checks
                // later hits.
                addCount++;
				if( allhit[i].transform.tag == tagStr || tagStr == string.Empty ){
					ret = allhit[i].transform.gameObject;
					break;
				}		
	        }
		}

		if( ret == null ){
			return ret;
		}
		
		for( int i = addCount; i < allhit.Length; i++ ){
			// Keeps the matching hit with the smallest world z, not the nearest along the ray;
			// matches at z 5, 3, 7 return the z 3 object.
			if( allhit[i].transform.tag == tagStr || tagStr == string.Empty ){
				if( ret.transform.position.z > allhit[i].transform.position.z ){
					ret = allhit[i].transform.gameObject;
				}
			}
		}
		
		
		return ret;
	}
	
	public static void ClearAnim( GameObject obj )
	{
        // Tweens x and y scale to 1 over one second; z is left unset.
        iTween.ScaleTo(obj, iTween.Hash("x", 1.0f, "y", 1.0f, "time", 1.0f));
	}
	
	public enum Layer
	{
		NONE = -1,
		DEFAULT = 0,
		TRANSPARENT_FX = 1,
		IGNORE_RAYCAST = 2,
		WATER = 4,
		SPAWNER = 8,
		UI = 9,
        PRIZEDETAIL = 10,
        BACKGROUND = 11,
        PUSHOBJECT = 12,
	}
	public static LayerMask LayerMask( params Layer[] iLayers )
	{
		int iLayerMask = 0;
		for(int i=0; i<iLayers.Length; ++i){
			// The & 31 keeps the shift within 0..31, so NONE maps to bit 31; UI plus BACKGROUND
			// gives 512 | 2048 = 2560.
			iLayerMask |= (1 << ((int)iLayers[i] & 31));
		}
		return iLayerMask;
	}
}
