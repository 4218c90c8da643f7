/*
 * Builds a grid of ranking entries from p_RankingListObj at Start and turns taps on them into a
 * selected index. Start lays out up to p_RankingListCount copies, p_ScrollElem.x per row over
 * p_ScrollElem.y rows, under m_ListObject, labels them, adds them to m_List and refreshes the clip
 * object. UpdateArticle records press start and end positions and sets m_PushIndex only when a
 * release lands on a visible entry after little movement; callers read it through GetPushIndex.
 */
using UnityEngine;
using System.Collections.Generic;

public class RankingListView : ListViewBase<RankingListObj> {
	// ドロワブルオブジェクト
	public RankingListObj p_RankingListObj = null;
	public int p_RankingListCount = 0;

	private float m_PressTime;			// OnPressの長さで判定するので
	private Vector3 m_StPos;
	private Vector3 m_EdPos;		// CanvasSV参考に実装

	// --- 見た目の設定項目
	public Vector2 p_ListOffset = Vector2.zero;
	public Vector2 p_ListSize = Vector2.zero;
	public Vector3 p_ListBlank = Vector2.zero;

	public Vector2 p_ScrollElem = Vector2.zero;

	/// <summary>
	/// Compared with the squared drag distance in pixels, so 30 allows a drag of about 5.5 pixels.
	/// </summary>
	public float p_TapMagnitude = 30.0f;

	int m_PushIndex = -1;		// -1は未選択


	/* ---------------------------------------------------------------------------------- */
	/* Start() */
	/* ---------------------------------------------------------------------------------- */
	void Start () {
		m_PressTime = 0.0f;
		m_StPos = Vector3.zero;
		m_EdPos = Vector3.zero;

		exCollisionHelper tHelper = null;

		Vector3 tLocalPos = Vector3.zero;

		int iColm = (int)p_ScrollElem.x;// 1行に並ぶ数
		int iRow  = (int)p_ScrollElem.y;// 列数

		int iCount = 0;
		RankingListObj w_Obj = null;

		for( int i = 0 ; i < iRow ; i++ )
		{
			for( int j = 0 ; j < iColm ; j++ )
			{
				if( p_RankingListObj == null ) {
					Debug.Log( "ListObj is Null !" );
					break;
				}

				++iCount;
				// iCount runs across rows, so with 3 columns and a count of 5 row 0 is filled and
				// row 1 gets two cells.
				if ( iCount > p_RankingListCount ) {
					w_Obj = null;
					break;
				}

				w_Obj = (RankingListObj)Instantiate(p_RankingListObj);
				if ( w_Obj != null ) {

					// 座標計算
					tLocalPos.x = p_ListOffset.x;
					tLocalPos.y = -p_ListOffset.y;

					// The blank is added once as an outer margin.
					tLocalPos += p_ListBlank;		// ブランクを入れる

					// Each column shifts by its width plus twice the blank: with offset 10, size
					// 100 and blank 5, column 2 sits at x 235.
					tLocalPos.x += p_ListSize.x * j + j * p_ListBlank.x * 2;
					tLocalPos.y -= p_ListSize.y * i + i * p_ListBlank.y * 2;

					tLocalPos.z = -2.0f;//最初は見えないように

					w_Obj.transform.parent = m_ListObject;
					w_Obj.transform.localPosition = tLocalPos;
					// Index is row-major: with 3 columns, row 1 column 2 is 5 and is named obj05.
					w_Obj.name = string.Format("obj{0:D2}", j + i * iColm);
					w_Obj.Index = j + i * iColm;

					// The name from GetClotheParamName is used as a format string with Index*4 as
					// its argument, so a {0} in it shows that value.
					w_Obj.SetRankingText(string.Format(ParamManager.GetClotheParamName(w_Obj.Index) + "", w_Obj.Index*4));
					w_Obj.SetRankingTexture();

					// The collider is refreshed after the entry is placed.
					tHelper = w_Obj.GetComponent<exCollisionHelper>();
					if( tHelper != null ) {
						tHelper.UpdateCollider();
					}

					AddList(w_Obj);
				}
			}
		}

		// Clip info and list are refreshed once, after every entry exists.
		m_ClipObject.UpdateClipInfo();
		m_ClipObject.UpdateClipList();
	}

	/* ---------------------------------------------------------------------------------- */
	/* UpdateArticle() */
	/* ---------------------------------------------------------------------------------- */
	public override void UpdateArticle()
	{
		RankingListObj tObj = null;
		Vector3 tPos = Vector3.zero;
		TouchPhase tPhase = TouchPhase.Stationary;

		m_PushIndex = -1;//初期化しとく。(無イベント時)

		// Touch と Mouseで違うので

		if(Input.touchCount > 0) {
			tPos = Input.GetTouch(0).position;
			tPhase = Input.GetTouch(0).phase;
			// m_PressTime keeps the first frame's time while a touch continues and is cleared in
			// the no-input branch.
			if( m_PressTime == 0 ) {
				m_PressTime = Time.time;
			}
		}
		else if( Input.GetMouseButtonDown(0) ) {//押した時
			tPhase = TouchPhase.Began;
			tPos = Input.mousePosition;
			if( m_PressTime == 0 ) {
				m_PressTime = Time.time;
			}
		}
		else if( Input.GetMouseButtonUp( 0 ) ) {
			tPhase = TouchPhase.Ended;
			tPos = Input.mousePosition;
		}
		else {
			m_PressTime = 0;
			return;
		}

		if( tPhase == TouchPhase.Began ) {
			m_StPos = tPos;
			m_EdPos = m_StPos;
		}
		if( tPhase == TouchPhase.Ended ) {
			m_EdPos = tPos;
		}

		// The hit test runs for any phase, but only an Ended phase can select.
		GameObject resuObj = Common.RaycastNearObject( p_UICamera , tPos , 1000.0f , "ListView" , p_ScrollLayer.value);
		if( resuObj != null ) {
			tObj = resuObj.GetComponent<RankingListObj>();
			if( tObj != null && tObj.renderer.enabled ) {
				if( tPhase == TouchPhase.Ended ) {
					// A drag of (3,4) gives 25 < 30 and selects; (4,4) gives 32 and does not.
					if( ( m_EdPos - m_StPos ).sqrMagnitude < p_TapMagnitude ) {
						m_PushIndex = tObj.Index;
					}
				}
			}
		}
	}

	/* ---------------------------------------------------------------------------------- */
	public override bool AddList(RankingListObj obj)
	{
		if(obj == null)
		{
			return false;
		}
		
		m_List.Add(obj);
		return true;
	}
	
	/* ---------------------------------------------------------------------------------- */
	/* ReleaseList() */
	/* ---------------------------------------------------------------------------------- */

	public override bool ReleaseList(RankingListObj obj)
	{
		RankingListObj tBase = null;
		// Removes the entry from m_List and destroys its GameObject.
		int iIndex = m_List.IndexOf(obj);
		tBase = m_List[ iIndex ];

		if(tBase != null)
		{
			m_List.Remove(tBase);
			GameObject.Destroy(tBase.gameObject);
			tBase = null;
		}
		return true;
	}
	
	/* ---------------------------------------------------------------------------------- */
	/* ClearList() */
	/* ---------------------------------------------------------------------------------- */
	public override void ClearList()
	{
		// Destroy takes effect at the end of the frame, so the entries vanish after the list is
		// already empty.
		foreach(RankingListObj item in m_List)
		{
			GameObject.Destroy(item.gameObject);
		}
		
		m_List.Clear();
	}

	/* ---------------------------------------------------------------------------------- */
	public int GetPushIndex()
	{
		return m_PushIndex;
	}
	/* ---------------------------------------------------------------------------------- */
	public bool CheckMagnitude()
	{
		// Applies the same tap test as UpdateArticle to the last recorded press and release.
		return ( m_EdPos - m_StPos ).sqrMagnitude < p_TapMagnitude;
	}
}
