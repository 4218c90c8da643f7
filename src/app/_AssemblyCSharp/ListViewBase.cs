/*
 * Base class for scrollable list views. It drags a "list" transform inside a "clip" child with
 * touch or the mouse, then lets it coast with friction after release. Each frame Update first
 * calls the UpdateArticle hook and then UpdateView, which handles both coasting and the drag. When
 * the list goes past its bounds, GetAddSpeed damps the drag or pulls the list back, and
 * CullingPosition hard-clamps it at the bound plus p_ScrollPullLength. LateUpdate then asks the
 * clip component to refresh its masking.
 */
using UnityEngine;
using System.Collections.Generic;

//リストの基底クラス
public class ListViewBase<Type> : MonoBehaviour 
{
	public enum SCROLL_DIR
	{
		HORIZON = 0,//横読み
		VERTICAL,   //縦読み
		ALL,		//両方
	};

	public Camera		p_UICamera;
	public LayerMask	p_ScrollLayer;
	public float		p_ScrollWidth;
	public float		p_ScrollHeight;

	/// <summary>
	/// Compared against SCROLL_DIR values cast to int. It limits which axes move and which bounds
	/// GetAddSpeed checks.
	/// </summary>
	public int		p_ScrollDir	=	(int)SCROLL_DIR.VERTICAL; //リストのスクロール方向(設定)
	public float	p_ScrollFriction = 0.7f;		//摩擦 
	public float	p_ScrollPullLength = 60.0f;		//引っ張る最大値
	public float	p_ScrollPullFriction = 0.5f;	//引っ張る摩擦力
	public float	p_ScrollPullSpeed = 10.0f;		//引っ張る力

	private bool		m_TouchFlag = false;
	private Vector3		m_TouchStartPos = Vector3.zero;
	private Vector3		m_TouchParentPos = Vector3.zero;
	private Vector3		m_ScrollSpeed = Vector3.zero;
	/// <summary>
	/// Set once a drag moves 8 pixels or more from its start point. IsCancelFlag exposes it so
	/// derived views can tell a drag from a tap.
	/// </summary>
	private bool		m_CancelFlag = false;

	protected exSoftClip 					m_ClipObject;
	protected List<Type>					m_List = new List<Type>();		//リスト
	protected Transform						m_ListObject;
	public float	m_ClipWidth;
	public float	m_ClipHeight;

	public bool			m_DialogFlag;

	//起動時処理
	public virtual void Awake()
	{
		InitAwake();
	}

	//リストに追加
	public virtual bool AddList(Type obj)
	{
		return true;
	}

	//リストから削除
	public virtual bool ReleaseList(Type obj)
	{
		return true;
	}

	//リストをクリア
	public virtual void ClearList()
	{

	}

	//更新処理
	private void Update()
	{
		UpdateArticle();
		UpdateView();
	}

	//クリップデータが出来る
	public void InitAwake()
	{
		// Width and height are copied from the clip component and used as the visible size in
		// every bound. m_ListObject is left null when there is no "clip" child.
		Transform objClipTrans = transform.FindChild ("clip");

		if(objClipTrans != null){
			m_ClipObject = objClipTrans.GetComponent<exSoftClip>();
			if(m_ClipObject != null){
				m_ClipWidth  = m_ClipObject.width;
				m_ClipHeight = m_ClipObject.height;
			}
		}
		if(objClipTrans != null){
			m_ListObject = objClipTrans.transform.FindChild ("list");
		}
	}

	//キャンセルフラグが立っている
	public bool IsCancelFlag()
	{
		return m_CancelFlag;
	}

	public virtual void UpdateArticle()
	{
	}

	//座標計算
	private void GetAddSpeed(bool touch,ref Vector3 speed)
	{
		bool flag = false;
		float xMin = 0.0f;//最小値
		// The list rests with x between -(p_ScrollWidth - m_ClipWidth) and 0, and y between 0 and
		// p_ScrollHeight - m_ClipHeight. With a height of 500 and a clip of 300, for example, y
		// runs from 0 to 200.
		float xMax = -(p_ScrollWidth - m_ClipWidth); //最大値
		float yMin = 0.0f;//最小値
		float yMax = p_ScrollHeight - m_ClipHeight; //最大値
		float xSpeed = 0.0f;
		float ySpeed = 0.0f;

		if(m_ListObject.localPosition.x > xMin){
			if(p_ScrollDir == (int)SCROLL_DIR.HORIZON || p_ScrollDir == (int)SCROLL_DIR.ALL){//横スクロール
				flag = true;
				xSpeed = -(m_ListObject.localPosition.x - xMin) / p_ScrollPullLength;
			}
		}
		if(m_ListObject.localPosition.y < yMin){
			if(p_ScrollDir == (int)SCROLL_DIR.VERTICAL || p_ScrollDir == (int)SCROLL_DIR.ALL){//縦スクロール
				flag = true;
				ySpeed = -(m_ListObject.localPosition.y - yMin) / p_ScrollPullLength;
			}
		}
		if(m_ListObject.localPosition.x < xMax){
			if(p_ScrollDir == (int)SCROLL_DIR.HORIZON || p_ScrollDir == (int)SCROLL_DIR.ALL){//横スクロール
				flag = true;
				xSpeed = (xMax - m_ListObject.localPosition.x) / p_ScrollPullLength;
			}
		}
		if(m_ListObject.localPosition.y > yMax){
			if(p_ScrollDir == (int)SCROLL_DIR.VERTICAL || p_ScrollDir == (int)SCROLL_DIR.ALL){//縦スクロール
				flag = true;
				// The pull-back speed is proportional to the overshoot. At y 230 against a max of
				// 200: (200 - 230) / 60 = -0.5, times the pull speed 10 gives -5 per frame.
				ySpeed = (yMax - m_ListObject.localPosition.y) / p_ScrollPullLength;
			}
		}
		if(flag == true){
			//touchの場合は減速をかける
			if(touch == true){
				// While dragging past a bound, each move is scaled by p_ScrollPullFriction, 0.5 by
				// default. When not dragging, both components are replaced by the pull-back
				// values, so an axis within range gets 0.
				speed = speed * p_ScrollPullFriction;
			}else{
				speed.x = xSpeed * p_ScrollPullSpeed;
				speed.y = ySpeed * p_ScrollPullSpeed;
			}
		}
	}

	//位置情報作成
	private void UpdateView()
	{
		Vector3   touchPos = Vector3.zero;
		TouchPhase touchPhase = TouchPhase.Stationary;

		//減速
		m_ScrollSpeed = m_ScrollSpeed * p_ScrollFriction;

		//タッチ処理以外
		if(m_TouchFlag == false){
			Vector3 pos = m_ListObject.localPosition;
			Vector3 speed = m_ScrollSpeed;
			
			//引っ張っている場合は減速
			GetAddSpeed(false,ref speed);
			
			if(p_ScrollDir == (int)SCROLL_DIR.HORIZON){//横スクロール
				pos.x += speed.x;
			}
			if(p_ScrollDir == (int)SCROLL_DIR.VERTICAL){//縦スクロール
				pos.y += speed.y;
			}
			if(p_ScrollDir == (int)SCROLL_DIR.ALL){//両方
				pos += speed;
			}
			
			m_ListObject.localPosition = pos;//値の設定
			
			if(CullingPosition() == true){//範囲内か
				m_ScrollSpeed = Vector3.zero;
			}			
		}

		// The first touch takes priority over the mouse. With no input at all, nothing below runs.
		if(Input.touchCount > 0){
			touchPos   = Input.GetTouch (0).position;
			touchPhase = Input.GetTouch (0).phase;
		}else if(Input.GetMouseButtonDown (0)){
			touchPhase = TouchPhase.Began;
			touchPos   = Input.mousePosition;
		}else if(Input.GetMouseButtonUp (0)){
			touchPhase = TouchPhase.Ended;
			touchPos   = Input.mousePosition;
		}else if(Input.GetMouseButton (0)){
			touchPhase = TouchPhase.Moved;
			touchPos   = Input.mousePosition;
		}else{
			return ;
		}

		//表示終了
		if(m_DialogFlag == true){
			return;
		}

		//開始
		if(touchPhase == TouchPhase.Began){
			// A drag begins only when the press hits an object through RaycastNearObject. Momentum
			// is reset, and the start point seeds both the tap-distance and delta references.
			GameObject raycastObj = Common.RaycastNearObject(p_UICamera,touchPos, 1000.0f, "ListViewScroll", p_ScrollLayer.value);
			if(raycastObj != null){
				m_TouchFlag    = true;
				m_CancelFlag   = false;
				m_ScrollSpeed  = Vector3.zero;//速度を0に
				m_TouchStartPos = touchPos;
				m_TouchParentPos = m_TouchStartPos;
			}
		}
		//移動中
		if(touchPhase == TouchPhase.Moved || touchPhase == TouchPhase.Stationary){
			TouchMove(touchPos);
		}
		if(touchPhase == TouchPhase.Ended || touchPhase == TouchPhase.Canceled){
			TouchMove(touchPos);
			m_TouchFlag  = false;
			m_CancelFlag = false;
		}
	}

	//タッチ処理
	private void TouchMove(Vector3 touchPos)
	{
		// The movement since the last sample is converted by Property.screen.y / Screen.height.
		// For example, 960/1920 = 0.5 halves it.
		Vector3 speed = touchPos - m_TouchParentPos;
		float screenPer = Property.screen.y/Screen.height;

		if(m_TouchFlag == false){
			return;
		}

		//キャンセルフラグが立っていない場合はフラグを立てる
		if(m_CancelFlag == false){
			float distance = Vector3.Distance(m_TouchStartPos,touchPos);

			if(distance >= 8.0f){//8.0fを超えたらキャンセル
				m_CancelFlag = true;
			}
		}
		
		//位置情報補正
		m_TouchParentPos = touchPos;
		speed.x = speed.x * screenPer;
		speed.y = speed.y * screenPer;
		if(p_ScrollDir == (int)SCROLL_DIR.HORIZON){//横スクロール
			speed.y = 0.0f;
		}
		if(p_ScrollDir == (int)SCROLL_DIR.VERTICAL){//縦スクロール
			speed.x = 0.0f;
		}
		if(p_ScrollDir == (int)SCROLL_DIR.ALL){//両方
			
		}
		
		//引っ張っている場合は減速
		GetAddSpeed(true,ref speed);
		//速度更新
		m_ListObject.localPosition = m_ListObject.localPosition + speed;
		// Each drag delta also adds to m_ScrollSpeed, which gives the list momentum when the
		// finger lifts.
		m_ScrollSpeed = m_ScrollSpeed + speed;
		
		if(CullingPosition() == true){
			m_ScrollSpeed = Vector3.zero;//速度を0にしないとブルブル震えるため
		}	
	}
	
	//座標補正関数
	private bool CullingPosition()
	{
		bool flag  = false;
		Vector3 pos = m_ListObject.localPosition;
		// The hard limits are the resting bounds widened by p_ScrollPullLength. For example, a y
		// max of 200 allows up to 260. Both axes are clamped whatever the scroll direction, and
		// returning true makes callers zero the momentum.
		float xMin = 0.0f + p_ScrollPullLength;//最小値
		float xMax = -(p_ScrollWidth - m_ClipWidth + p_ScrollPullLength); //最大値
		float yMin = 0.0f - p_ScrollPullLength;//最小値
		float yMax = p_ScrollHeight - m_ClipHeight + p_ScrollPullLength; //最大値
		
		if(p_ScrollDir == (int)SCROLL_DIR.HORIZON){//横スクロール
			
		}
		if(p_ScrollDir == (int)SCROLL_DIR.VERTICAL){//縦スクロール
			
		}
		if(p_ScrollDir == (int)SCROLL_DIR.ALL){//両方
			
		}

		if(m_ListObject.localPosition.x > xMin){
			pos.x = xMin;
			flag = true;
		}
		if(m_ListObject.localPosition.y < yMin){
			pos.y = yMin;
			flag = true;
		}
		if(m_ListObject.localPosition.x < xMax){
			pos.x = xMax;
			flag = true;
		}
		if(m_ListObject.localPosition.y > yMax){
			pos.y = yMax;
			flag = true;
		}
		if(flag == true){
			m_ListObject.localPosition = pos;
			return true;
		}
		return false;
	}

	//スクロールの割合を0〜1.0fで取得
	public float GetScrollPer()
	{
		if(p_ScrollDir == (int)SCROLL_DIR.HORIZON){//横スクロール
			// Scroll position as a fraction of the scrollable range, for example y 100 of 200
			// gives 0.5. It can leave 0..1 during overscroll, and it returns 0 for ALL.
			return -m_ListObject.localPosition.x/(p_ScrollWidth - m_ClipWidth);
		}
		if(p_ScrollDir == (int)SCROLL_DIR.VERTICAL){//縦スクロール
			return m_ListObject.localPosition.y/(p_ScrollHeight - m_ClipHeight);
		}
		return 0.0f;
	}

	//後処理
	private void LateUpdate()
	{
		//マスク処理
		if(m_ClipObject != null){
			m_ClipObject.UpdateClipInfo();
			m_ClipObject.UpdateClipList();
		}

	}
}
