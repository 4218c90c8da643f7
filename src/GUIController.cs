/*
 * Turns raw touches into per-button start, move and end events for UI objects and tracks a
 * horizontal swipe of the first touch. Each Update does nothing while SetActive(false) holds the
 * lock. Otherwise it first refreshes the swipe state, then hands new fingers to free
 * TouchParameter slots (TouchMax, one) and updates each slot. After that it plays the matching
 * press animation. The IsButton queries read the same slots Update refreshes, and the slots are
 * built in Awake from UICamera and GUILayerMask as they stand then.
 */
using UnityEngine;

public class GUIController : MonoBehaviour
{
	//--------------------------------------------------
	public const int				TouchMax	= 1;
	public const int				TouchMouseID = 123214123;
	//--------------------------------------------------
	public Camera UICamera;
	public LayerMask GUILayerMask;
	//--------------------------------------------------
	public AnimationClip	p_UIDefaultAnim;	//!< 待機アニメーション
	public AnimationClip	p_UIStartAnim;		//!< 押下アニメーション
	public AnimationClip	p_UIEndAnim;		//!< 離し
	public AnimationClip	p_UIMoveAnim;		//!< 移動
	public GameObject		p_Debug;			//!< デバッグメニュー
	//--------------------------------------------------
	private bool			m_Lock;
	private GameObject		m_Debug;
	private GameObject		m_MoveObj;					//!< 移動オブジェクト
	/// <summary>
	/// One slot per tracked finger; a finger ID of -1 marks a free slot.
	/// </summary>
	private TouchParameter[]	m_TouchParam = new TouchParameter[ TouchMax ]; 
	private Vector3 m_fp = Vector3.zero;
	private Vector3 m_ep = Vector3.zero;
	/// <summary>
	/// Ended means a finished swipe whose distance GetSwipeX may report; Canceled means cleared.
	/// </summary>
	private TouchPhase m_swPhase = TouchPhase.Ended;

	/////////////////////////////////////
	/// Unity Components
	public GUIController()
	{
		
	}

	public void Awake()
	{
		Input.multiTouchEnabled = true;
		for( int i = 0; i < TouchMax; i++ )
		{
			m_TouchParam[i] = new TouchParameter(UICamera, GUILayerMask);
		}
	}

	public void Clear()
	{
		for( int i = 0; i < TouchMax; i++ )
		{
			// Skipping null slots lets Clear run even before Awake has built them.
			if (m_TouchParam[i] == null) continue;
			m_TouchParam[i].Clear();
		}
	}
	public GameObject GetDebugMenu()
	{
		return m_Debug;
	}
	public void DebugMenuEnable( bool act )
	{
		// The menu is created lazily at most once and only outside release builds; later calls
		// only toggle it.
		if( Property.release == false && m_Debug == null && p_Debug != null )
		{
			m_Debug = (GameObject)Instantiate( p_Debug );
		}
		if( Property.release == false && m_Debug != null )
		{
			m_Debug.SetActiveRecursively( act );
		}
	}
	public void SetActive(bool act)
	{
		if( act )
		{
			m_Lock = false;
		}
		else
		{
			m_Lock = true;
		}
		// Both locking and unlocking clear the slots, so a press from before the switch does not
		// carry over.
		Clear();
	}

	/// <summary>
	/// Only TYPE_A objects get an animation per action. Every other kind gets DEFAULT, and kinds
	/// other than TYPE_A and TYPE_B also log a warning outside release builds. Nothing plays when
	/// the slot has no object or CheckUIAnim rejects the kind.
	/// </summary>
	private void PlayAnim( TouchParameter.UI_ACTION action, TouchParameter touch )
	{
		TouchParameter.UI_KIND kind = TouchParameter.UI_KIND.NONE;
		GameObject	obj  = null;
		TouchParameter.ANIM_KIND anim = TouchParameter.ANIM_KIND.DEFAULT;

		if( touch == null )
		{
			return;
		}
		obj  = touch.GetOject();

		if( obj == null )
		{
			return;
		}
		kind = touch.GetUIKind();
		if( touch.CheckUIAnim(kind) == false)
		{
			return;
		}

		if( kind == TouchParameter.UI_KIND.TYPE_A )
		{
			if( action == TouchParameter.UI_ACTION.START )
			{
				anim = TouchParameter.ANIM_KIND.START;
			}
			if( action == TouchParameter.UI_ACTION.MOVE )
			{
				anim = TouchParameter.ANIM_KIND.MOVE;
			}
			if( action == TouchParameter.UI_ACTION.END )
			{
				anim = TouchParameter.ANIM_KIND.END;
			}

		}
		else if( kind != TouchParameter.UI_KIND.TYPE_B )
		{
			if( !Property.release )
				Debug.LogWarning( "GUIController PlayAnim Warning!!" );
		}


		touch.SetAnim( anim );
		
	}

	public void Update()
	{
		string name = string.Empty;
		TouchParameter work = null;

		//--------------------------------------------------
		// ロック
		//--------------------------------------------------
		if( m_Lock )
		{
			return;	// 何もしない
		}

		// スワイプ
		UpdateSwipe();

		//--------------------------------------------------
		// 入力情報の取得
		//--------------------------------------------------
		for( int i = 0; i < Input.touchCount; i++ )
		{
			Touch t = Input.GetTouch( i );
			AddTouch( t.fingerId, t.phase , t.position );
		}

		//--------------------------------------------------
		// 押下チェック
		//--------------------------------------------------
		for( int i = 0; i < TouchMax; i++ )
		{
			work = m_TouchParam[i];
			work.Update();

			// At most one event per slot each frame, in the order start, move, end.
			if( work.IsStart(ref name) )
			{
				PlayAnim( TouchParameter.UI_ACTION.START, work );
			}
			else if( work.IsMove(ref name) ) {


				PlayAnim( TouchParameter.UI_ACTION.MOVE, work );
			}
			else if( work.IsEnd(ref name) )
			{
				PlayAnim( TouchParameter.UI_ACTION.END, work );
				
			}
		}

	}

	//--------------------------------------------------
	// ボタンチェック
	//--------------------------------------------------
	public bool IsButtonPressed(string buttonName) {
		string name = string.Empty;

		for( int i = 0; i < TouchMax; i++ )
		{
			// Uses the slot's IsPressed state; the three methods below use IsStart, IsMove and
			// IsEnd in the same way.
			if( m_TouchParam[i].IsPressed(ref name) )
			{
				if( name == buttonName )
				{
					return true;
				}
			}
		}
		return false;
	}
	public bool IsButtonPush(string buttonName) {
		string name = string.Empty;
		for( int i = 0; i < TouchMax; i++ )
		{
			if( m_TouchParam[i].IsStart(ref name) )
			{
				if( name == buttonName )
				{
					return true;
				}
			}
		}
		return false;
	}
	public bool IsButtonPress(string buttonName) {
		string name = string.Empty;
		for( int i = 0; i < TouchMax; i++ )
		{
			if( m_TouchParam[i].IsMove(ref name) )
			{
				if( name == buttonName )
				{
					return true;
				}
			}
		}
		return false;
	}
	public bool IsButtonRelease( string buttonName )
	{
		string name = string.Empty;
		
		for( int i = 0; i < TouchMax; i++ )
		{
			if( m_TouchParam[i].IsEnd(ref name) )
			{
				if( name == buttonName )
				{
					return true;
				}
			}
		}
		return false;
	}
	
	//////////////////////////////////////
	/// Events
	
	public virtual void OnButtonPressed(string iButtonName) {
		GUIManager.SetButtonPress(iButtonName);
	}

	/// <summary>
	/// True only when no slot already holds this finger.
	/// </summary>
	private bool CheckTouch(int fingerID )
	{
		for( int i = 0; i < TouchMax; i++ )
		{
			if( m_TouchParam[i].GetFingerID() == fingerID )
			{
				return false;
			}
		}
		return true;
	}

	/// <summary>
	/// Returns the first free slot, or null when all are taken, in which case AddTouch drops the
	/// finger.
	/// </summary>
	private TouchParameter GetTouchBlank()
	{
		for( int i = 0; i < TouchMax; i++ )
		{
			if( m_TouchParam[i].GetFingerID() == -1 )
			{
				return m_TouchParam[i];
			}
		}

		return null;
	}
	
	private void AddTouch( int fingerId, TouchPhase phase, Vector2 position )
	{
		TouchParameter work = null;

		// A finger already held by a slot is not passed to it again here.
		if( CheckTouch( fingerId ) == false )
		{
			return;
		}

		work = GetTouchBlank( );
		if( work == null )
		{
			return;
		}
		// Clearing first drops any state left by the slot's previous finger.
		work.Clear();
		work.SetFingerID( fingerId );
		work.SetPhase( phase );
		work.SetPosition( position );
	}
	public int GetPushIndex()
	{
		// Always returns 0.
		return 0;
	}

	//--------------------------------------------------
	// アニメーション実行
	//--------------------------------------------------
	public void SetMoveObject( GameObject obj )
	{
		m_MoveObj = obj;
	}
	public void SetAnimMove()
	{
		GameObject obj = m_MoveObj;

		if( m_MoveObj == null )
		{
			return;
		}

		Debug.Log( "SetAnimMove()" );

		// Stop cancels running tweens. MoveFrom with zero time places the object 500 units to the
		// right, then MoveTo brings it to Vector3.zero over 5 seconds.
		iTween.Init( obj );
		iTween.Stop( obj );
		iTween.MoveFrom( obj, Vector3.right * 500, 0.0f );
		iTween.MoveTo( obj, Vector3.zero, 5.0f );
		
	}
	public void UpdateSwipe()
	{
		// A swipe that ended last frame is cleared here, so GetSwipeX reports it for only one
		// Update.
		if( m_swPhase == TouchPhase.Ended )
		{
			ClearSwipe( );
		}

		if( Input.touchCount > 0 )
		{
			Touch work = Input.GetTouch(0);

			m_swPhase = work.phase;
			if( work.phase == TouchPhase.Began )
			{
				m_fp = work.position;
			}
			else if( work.phase == TouchPhase.Ended  )
			{
				m_ep = work.position;
			}

		}
	}

	public float GetSwipeX()
	{
		// End minus start x, so a swipe from 100 to 400 returns 300 and a leftward swipe is
		// negative.
		float distance = m_ep.x - m_fp.x;
		if( m_swPhase == TouchPhase.Ended )
		{
			return distance;
		}
		return 0;
	}

	public void ClearSwipe()
	{
		m_fp = Vector3.zero;
		m_ep = Vector3.zero;

		m_swPhase = TouchPhase.Canceled;
	}

}
