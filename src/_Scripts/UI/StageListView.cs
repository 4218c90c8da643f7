//=============================================================================
//  File    :   StageListView.cs
//=============================================================================
//=============================================================================
// UsingDecralations                                                          
//=============================================================================
using System.Linq;
using System.Collections.Generic;
using UnityEngine;
using System;
using System.IO;

//=============================================================================
// General Defines                                                            
//=============================================================================

public class StageListView
    : ListViewBase<StageListObj>
{
    //=========================================================================
    // General Defines
    //=========================================================================
    
    //=========================================================================
    // Member Variable
    //=========================================================================
    [SerializeField]
	public StageListObj p_StageListObj = null;             // リストオブジェクト

    [SerializeField]
    public Vector2 p_ListOffset = Vector2.zero;     // リストオフセット
    
    [SerializeField]
    public Vector2 p_ListSize = Vector2.zero;       // リストサイズ

	[SerializeField]
	public int p_StageListCount = 0;				// ステージ数


    [SerializeField]
    public Vector3 p_ListBlank = Vector2.zero;      // リスト間隔

    /// <summary>
    /// Columns (x) and rows (y) of the grid built in Start; the int cast drops any fractional part.
    /// </summary>
    [SerializeField]
    public Vector2 p_ScrollElem = Vector2.zero;     // スクロールブロック数

	/// <summary>
	/// Compared against the squared distance between the press and release points, so the default
	/// of 30 allows a move of under about 5.5 pixels.
	/// </summary>
	[SerializeField]
	public float p_TapMagnitude = 30.0f;			// タップ時の余裕距離

	[SerializeField]
	public GameObject Gauge;
	[SerializeField]
	public exSpriteFont GaugeText;

	[SerializeField]
	public GameObject StageNewIcon;
	[SerializeField]
	public GameObject CollectionNewIcon;

	/// <summary>
	/// The stage with index StageSum - 1, which is 4 with the default of 5, triggers the gauge
	/// update in UpdateList.
	/// </summary>
	float StageSum = 5.0f;							// ＵＩカウンター用のステージ数
	/// <summary>
	/// Counts fully completed stages while UpdateList runs over the items and is reset to 0 once
	/// the stage with index StageSum - 1 is processed.
	/// </summary>
	float StageOpenCount = 0;						// ＵＩカウンター用のオープンステージ数

	private int m_PushIndex = -1;                   // スクロールオブジェクトのプッシュ
	/// <summary>
	/// A value of 0 means no press is being timed; it is set to Time.time on the first frame of a
	/// press and cleared on any frame with no input event.
	/// </summary>
	float m_PressTime = 0.0f;						// タップした時間格納用変数
	//タップ始め座標
	Vector3 m_StPos = Vector3.zero;
	//タップ終わり座標
	Vector3 m_EdPos = Vector3.zero;

	int PieceMax = 12;			//ピースの最大数
	/// <summary>
	/// Stays -1 until the first UpdateList call, which sets it to a fixed base of 14 that is added
	/// to each stage index to pick its thumbnail sprite.
	/// </summary>
	int m_StageTextureIndex = -1;

	int CompleteCount;				//ステージ別ピース取得数カウント用変素

	//=========================================================================
	/*!
	 *	@brief	    開始処理
	 *  @param      なし
	 *	@retval	    なし
	 */
	//=========================================================================
    void Start()
    {
		m_StageTextureIndex = -1;
		

		m_PressTime = 0.0f;
		m_StPos = Vector3.zero;
		m_EdPos = Vector3.zero;

        exCollisionHelper ch           = null;
        Vector3 offset                 = Vector3.zero;
		int listw                      = (int)p_ScrollElem.x;
		int listh                      = (int)p_ScrollElem.y;
		int nListCnt = 0;
		StageListObj ob = null;

        for( int y = 0 ; y < listh ; y++ )
        {
            for( int x = 0 ; x < listw ; x++ )
            {
				// break leaves only the inner loop, so with no prefab the message is logged once
				// per row.
				if( p_StageListObj == null )
				{
					Debug.Log( "ListObj is Null !" );
					break;
				}
				// nListCnt counts cells in creation order; past p_StageListCount the current row
				// stops and each later row breaks on its first cell. E.g. a 3x2 grid with a count
				// of 4 makes items 0 to 3.
				nListCnt++;
				if( nListCnt > p_StageListCount )
				{
					ob = null;
					break;
				}

                ob = (StageListObj)GameObject.Instantiate( p_StageListObj );
                
                if( ob != null )
                {
                    // Position is the offset plus the blank vector, then x cells and 2*x blanks
                    // right and y cells and 2*y blanks down; the z added from p_ListBlank is
                    // overwritten by -2.
                    offset.x = p_ListOffset.x;
                    offset.y = -p_ListOffset.y;
                    offset += p_ListBlank;
                    offset.x += p_ListSize.x * x + ( x * p_ListBlank.x * 2 );
                    offset.y -= p_ListSize.y * y + ( y * p_ListBlank.y * 2 );
                    offset.z = -2;
                if( p_ScrollDir == Direction.eX ) {}
                if( p_ScrollDir == Direction.eY ) {}
                if( p_ScrollDir == Direction.eXY ) {}
                    ob.transform.parent        = m_ListObject;
                    ob.transform.localPosition = offset;
                    ob.name                    = string.Format("obj{0:D2}",x+(y*listw) );
					// The row-major index starts at 0 and serves as the stage id for the
					// parameter, piece-count and save-data lookups.
					ob.Index                   = x + ( y * listw );

					// A stage parameter must exist for every created index, with a viewName entry
					// for the current language index; otherwise this line throws.
					StageParam sp = ParamManager.GetStageParamId(ob.Index);
					ob.SetStageText(sp.viewName[Property.LanguageIndex]);

					ob.SetStageTexture();

					if(Data.GetLatestUnlockStageNum() + 1 <= ob.Index)
					{
					}
					else if(Data.GetLatestUnlockStageNum()+1 >= ob.Index)
					{
					}

					//ｽﾃｰｼﾞ別ﾋﾟｰｽ数のｶｳﾝﾄ
					ob.SetPieceCountText(PieceState.GetPieceCount(ob.Index));

					ch = ob.GetComponent<exCollisionHelper>();
                    if( ch != null )
                    {
                        ch.UpdateCollider();
                    }

					// UpdateList finds the item's parts by a transform path built from its name,
					// so the item must already be parented and named as above. Each item also adds
					// to StageOpenCount as it is created.
					UpdateList(ob);
					AddList( ob );
                }
            }
        }
        
        m_ClipObject.UpdateClipInfo();
        m_ClipObject.UpdateClipList();
    }
    
    //=========================================================================
    /*!
	 *	@brief	    アクティブリスト更新処理
	 *  @param      なし
	 *	@retval	    なし
	 */
    //=========================================================================
    public override void UpdateArticle()
    {
		StageListObj _ls = null;
        Vector3 hitpos         = Vector3.zero;
		// Canceled stands for "no phase" until a touch or mouse event sets one; mouse input only
		// yields Began or Ended.
		TouchPhase tp = TouchPhase.Canceled;
		
        m_PushIndex = -1;

        // Touch takes priority over mouse. A mouse button held between its down and up frames
        // falls into the else branch, which clears m_PressTime and returns.
        if( Input.touchCount > 0 )
        {
            hitpos = Input.GetTouch(0).position;
			tp = Input.GetTouch(0).phase;
			if(m_PressTime == 0.0f ){
				m_PressTime = Time.time;
			}
        }
        else if( Input.GetMouseButtonDown( 0 ) ) 
        {
			tp = TouchPhase.Began;
            hitpos = Input.mousePosition;
			if(m_PressTime == 0.0f ){
				m_PressTime = Time.time;
			}
        }else if( Input.GetMouseButtonUp( 0 ) ) 
        {
			tp = TouchPhase.Ended;
            hitpos = Input.mousePosition;
        }else{
			m_PressTime = 0.0f;
			return;
		}
		
		// Began records the start point and also copies it to the end point, so a press with no
		// Ended yet measures zero distance.
		if(tp == TouchPhase.Began)
		{
			m_StPos = hitpos;
			m_EdPos = m_StPos;
		}
		
		if(tp == TouchPhase.Ended)
		{
			m_EdPos = hitpos;
		}

		// While m_DialogFlag is set, no item is selected, but the press and release points above
		// are still tracked.
		if(m_DialogFlag)
		{
			return;
		}

        GameObject hitobj = Common.RaycastNearObject( p_UICamera, hitpos, 1000.0f, "ListView", p_ScrollLayer.value );
        
        if( hitobj != null )
        {
			_ls = hitobj.GetComponent<StageListObj>();
			// Only items with a visible renderer count, and only on a release within the tap
			// distance; a drag that ends on an item does not select it.
			if( (_ls != null) && (_ls.renderer.enabled) )
            {
				if(tp == TouchPhase.Ended)
				{
				    if((m_EdPos - m_StPos).sqrMagnitude < p_TapMagnitude)
					{
						m_PushIndex = _ls.Index;
					}
				}
            }
        }
    }

	//=========================================================================
	/*!
	 *	@brief	    リスト追加
	 *  @param      なし
	 *	@retval	    なし
	 */
	//=========================================================================
    public override bool AddList( StageListObj obj )
    {
		if ( obj == null )
        {
            return false;
        }
        
        m_List.Add( obj );
        return true;
    }
    
    //=========================================================================
    /*!
	 *	@brief	    リスト開放
	 *  @param      なし
	 *	@retval	    なし
	 */
    //=========================================================================
    public override bool ReleaseList( StageListObj obj )
    {
		StageListObj _ls = null;
        int lid = m_List.IndexOf( obj );
        _ls = m_List[ lid ];

        if( _ls != null )
        {
            m_List.Remove( _ls );
            GameObject.Destroy( _ls.gameObject );
            _ls = null;
        }

        return true;
    }

    //=========================================================================
    /*!
	 *	@brief	    リストクリア
	 *  @param      なし
	 *	@retval	    なし
	 */
    //=========================================================================
    public override void ClearList()
    {
		foreach( StageListObj _ls in m_List )
        {
            GameObject.Destroy( _ls.gameObject );
        }
        
        m_List.Clear();
    }
    
    //=========================================================================
    /*!
	 *	@brief	    プッシュインデックス取得
	 *  @param      なし
	 *	@retval	    int
	 */
    //=========================================================================
    public int GetPushIndex()
    {
        // Returns -1 unless the latest UpdateArticle call saw a short tap released over a visible
        // item; in that case it returns the item's Index, which starts at 0.
        return m_PushIndex;
    }

	//=========================================================================
	/*!
	 *	@brief	    マグニチュード算出処理
	 *  @param      なし
	 *	@retval	    bool
	 */
	//=========================================================================
	public bool CheckMagnitude()
	{
		if( (m_EdPos - m_StPos).sqrMagnitude < p_TapMagnitude )
		{
			return true;
		}else{
			return false;
		}
	}
	//=========================================================================
	/*!
	 *	@brief	   	全更新処理 
	 *  @param      なし
	 *	@retval	    なし
	 */
	//=========================================================================
	public void UpdateListAll()
	{
		// Runs over the list in order, so the gauge step fires on reaching the item with index
		// StageSum - 1, with StageOpenCount counting the completed items before it.
		for(int i = 0; i < m_List.Count; i++)
		{
			UpdateList(m_List[i]);
		}
	}

    //=========================================================================
	/*!
	 *	@brief	   	更新処理 
	 *  @param      なし
	 *	@retval	    なし
	 */
	//=========================================================================
	const int CompleteMax = 12;

	/// <summary>
	/// Rebuilds one item from save data. It counts the collected pieces and shows the name, badge,
	/// new icon and collider only when all CompleteMax pieces are held, shows the lock when none
	/// are held, and sets the thumbnail. Parts are found under clip/list/&lt;item name&gt;/; every
	/// part other than Peace_ and StageNumText must exist, or the lookup throws.
	/// </summary>
	public void UpdateList( StageListObj obj )
	{
		if(obj == null) return;

		CompleteCount = 0;	//カウントをクリア
		
		StageParam Stageparam = ParamManager.GetStageParamId(obj.Index);

		//Text更新
		Transform formObj;
		// A stage that is not complete shows "Stage" plus its number starting at 1, e.g. index 2
		// shows Stage3; the real name replaces this below on completion.
		formObj = base.transform.FindChild("clip/list/"+ obj.name + "/StageText");
		exSpriteFont stageText = formObj.GetComponent<exSpriteFont>();
		stageText.text = "Stage" + (obj.Index + 1);

		//状態更新
		Transform s_formObj;
		// Each collected piece increments CompleteCount and deactivates its Peace_i object, while
		// pieces not yet collected stay active.
		for(int i = 0;i < PieceMax;i++)
		{
			s_formObj = base.transform.FindChild("clip/list/"+ obj.name + "/Peace_" + i);
			if(s_formObj != null)
			{
				exSprite peace = s_formObj.GetComponent<exSprite>();
				peace.gameObject.SetActiveRecursively(true);
				if(Data.IsStagePiecePossession(obj.Index, i))
				{
					CompleteCount++;
					peace.gameObject.SetActiveRecursively(false);
				}
			}
		}
		
		//バッジ取得判定
		Transform stageBadgeObj;
		stageBadgeObj = base.transform.FindChild("clip/list/"+ obj.name + "/StageBadge");
		GameObject stageBadge = stageBadgeObj.gameObject;
		// Badge, collider and new icon start off and are turned back on only in the completion
		// branch, so the result never depends on the state left by an earlier call.
		stageBadge.SetActiveRecursively(false);
		obj.renderer.collider.enabled = false;

		Transform newIcon;
		newIcon = base.transform.FindChild("clip/list/"+ obj.name + "/New");
		newIcon.gameObject.SetActiveRecursively(false);

		{
			Transform stageNumTextObj;
			stageNumTextObj = base.transform.FindChild("clip/list/"+ obj.name + "/StageNumText");
			if(stageNumTextObj != null){
				exSpriteFont stageNumText = stageNumTextObj.GetComponent<exSpriteFont>();
				stageNumText.text = CompleteCount + "/"+CompleteMax;
			}
		}

		// PieceMax and CompleteMax are both 12, so the piece loop can reach the full count.
		if(CompleteCount == CompleteMax)
		{
			formObj = base.transform.FindChild("clip/list/"+ obj.name + "/StageText");
			stageText.text = Stageparam.viewName[Property.LanguageIndex];
			
			obj.renderer.collider.enabled = true;
			stageBadge.SetActiveRecursively(true);
			Data.IsNewStage(obj.Index);
			if(Data.IsNewStage(obj.Index))  //Stageに新着があった場合のサイン表示をする
			{
				newIcon.gameObject.SetActiveRecursively(true);
			}

			StageOpenCount++;
			
		}

		//Lock状態更新
		Transform lockObj;
		lockObj = base.transform.FindChild("clip/list/"+ obj.name + "/Lock");
		GameObject lockImg = lockObj.gameObject;
		lockImg.SetActiveRecursively(false);
		// The lock shows only when no piece of the stage is collected; partial progress leaves it
		// hidden.
		if(CompleteCount == 0)
		{
			lockImg.SetActiveRecursively(true);
		}
		
		// For this item, the percentage text and the bar's x scale both come from
		// Data.GetStageUnlockRate; e.g. 0.6 shows 60% and scales the bar to 0.6. StageOpenCount is
		// then cleared for the next pass.
		if(obj.Index == StageSum - 1)
		{
			//Gauge
			int gagenum = (int)((StageOpenCount/StageSum)*100.0f);
			GaugeText.text = (int)(Data.GetStageUnlockRate()*100.0f)+"%";

			float num;
			num = gagenum;
			Gauge.transform.localScale = new Vector3( Data.GetStageUnlockRate() ,1.0f ,1.0f);

			StageOpenCount = 0.0f;
		}
		
		// Set only on the first call; after that each thumbnail uses sprite 14 + stage index from
		// its atlas, e.g. stage 3 uses sprite 17.
		if(m_StageTextureIndex == -1)
		{
			Transform stageTex;

			stageTex = base.transform.FindChild("clip/list/"+ obj.name + "/StageTexture");
        	exSprite thumbnail = stageTex.GetComponent<exSprite>();

			m_StageTextureIndex = 14;
		}

		Transform stageTexobj;
		stageTexobj = base.transform.FindChild("clip/list/"+ obj.name + "/StageTexture");
        exSprite s_thumbnail = stageTexobj.GetComponent<exSprite>();
		s_thumbnail.SetSprite(s_thumbnail.atlas, m_StageTextureIndex + obj.Index, false);
	}

}
