/*
 * Turns two-finger pinches, or an animation sweeping from ZoomMax down to ZoomMin, into a clamped
 * zoom target. Each Update eases mCurrent toward that target with Common.RateMoveValue and sends
 * it as an OnZoom message to this GameObject. FlickRotation is disabled while a pinch is active.
 */
using UnityEngine;

/*
 * StartAnimation()で最大倍率から最小倍率まで移動し続けます
 * */

public class PinchZoom : MonoBehaviour
{
	public bool		Enable;			// このスクリプト使用時は必ずON

	public float	ZoomDefault;	// 最初の倍率
	public float	ZoomMin;
	public float	ZoomMax;
	
	public float	ZoomSpeed;
	public float	ZoomRate;

	public bool		AnimationZoom;
	public float	AnimationDuration = 1.0f;
	
	bool	mIsTouch;
	float	mPreviousLength;

	float	mTarget;
	float	mCurrent;
	
	public FlickRotation flickRotation;
	/* --------------------------------------------------------------------------------*/
	public void Stop() {
		// Freezes the target at the current eased value; AnimationZoom is left as it was.
		mTarget = mCurrent;
	}
	/* --------------------------------------------------------------------------------*/
	public void StartAnimation() {
		AnimationZoom = true;
		SetZoom(ZoomMax);
	}

	/* --------------------------------------------------------------------------------*/
	public void SetZoom(float iZoom) {
		mTarget = Mathf.Clamp(iZoom, ZoomMin, ZoomMax);
	}

	/* --------------------------------------------------------------------------------*/
	void Awake()
	{
		mIsTouch			= false;
		mPreviousLength		= 0.0f;

		mTarget = ZoomDefault;
		mCurrent = ZoomDefault;
	}

	/* --------------------------------------------------------------------------------*/
	void Update()
	{
		if ( Enable && ( Input.touchCount == 2 ) )
		{
			Vector2 t_point0 = Input.GetTouch( 0 ).position;
			Vector2 t_point1 = Input.GetTouch( 1 ).position;
			float t_length = (t_point0 - t_point1).magnitude;

			// The first two-touch frame only records the distance. After that, spreading the
			// fingers from 200 to 220 pixels with ZoomSpeed 0.01 lowers the target by 0.2.
			if ( mIsTouch )
			    SetZoom( mTarget + ( mPreviousLength - t_length ) * ZoomSpeed );
			
			mPreviousLength = t_length;
			mIsTouch        = true;
		}
		else
		{
			mIsTouch        = false;
		}

		// タッチされたらアニメーションを止める
		if ( Input.touchCount > 0 )		AnimationZoom = false;

		// 回転操作とズーム操作の競合回避
		if ( mIsTouch)	flickRotation.enabled = false;
		else			flickRotation.enabled = true;



		// 元の大きさからアニメーションを開始
		if ( AnimationZoom )
		{
			// With ZoomMin 1, ZoomMax 3 and duration 1, a 0.1 s frame lowers the target by 0.2,
			// and clamping then holds it at ZoomMin.
			mTarget -= (ZoomMax - ZoomMin) * Time.deltaTime / AnimationDuration;
			SetZoom( mTarget );
		}

		mCurrent = Common.RateMoveValue(mCurrent, mTarget, ZoomRate, 0);

		SendMessage("OnZoom", mCurrent);
	}
}
