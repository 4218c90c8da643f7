/*
 * Builds a grid of food rows inside the scroll view and keeps each row's three food slots, reward
 * line and an unlock gauge in step with SweetsState counts. Start clones p_FoodListObj once per
 * grid cell up to p_FoodListCount, places each clone, fills it through UpdateList and registers it
 * with AddList. Row Index n owns slot numbers n*3, n*3+1 and n*3+2, and UpdateList renames that
 * row's child transforms by slot number. UpdateArticle turns touch or mouse input into
 * m_PushIndex, the Index of a row tapped without much movement, which callers read with
 * GetPushIndex.
 */
using UnityEngine;

public class FoodListView : ListViewBase<FoodListObj>
{

	//--------------------------------------------------
	public FoodListObj		p_FoodListObj;
	public int              p_FoodListCount;

	public GameObject Gauge;
	public exSpriteFont GaugeText;

	//-------------------------------------------------
	private exSpriteFont foodText;
	private exSpriteFont sumText;
	private exSpriteFont rewardText;

	//--------------------------------------------------
	public Vector2			p_ListOffset	= Vector2.zero;
	public Vector2			p_ListSize		= Vector2.zero;
	/// <summary>
	/// Half the gap between cells: Start adds it once as an outer margin and twice per step between
	/// neighbouring cells.
	/// </summary>
	public Vector3			p_ListBlank 	= Vector2.zero;
	/// <summary>
	/// Column count in x and row count in y; Start truncates both to int.
	/// </summary>
	public Vector2			p_ScrollElem	= Vector2.zero;

	private float		m_PressTime;
	private Vector3		m_StPos;
	private Vector3		m_EdPos;
	/// <summary>
	/// Compared with a squared distance, so 30 lets a press move about 5.5 pixels and still count
	/// as a tap.
	/// </summary>
	public float		p_TapMagnitude	= 30.0f;
	/// <summary>
	/// Lowered by one for each locked slot in UpdateList and set back to 60 when the gauge slot is
	/// reached.
	/// </summary>
	private float FoodOpenCount = 60;
	/// <summary>
	/// Slot number FoodSum - 1 (59 by default) is the one whose refresh also updates the gauge.
	/// </summary>
	private float FoodSum = 60;


	/// <summary>
	/// -1 means no row was tapped; UpdateArticle resets it on every call.
	/// </summary>
	private int			m_PushIndex		= -1;

	public FoodListView()
	{

	}

	void Start ()
	{
		m_PressTime = 0;
		m_StPos = Vector3.zero;
		m_EdPos = Vector3.zero;

		exCollisionHelper eCol = null;

		Vector3 pos = Vector3.zero;

		int xcnt = (int)p_ScrollElem.x;
		int ycnt = (int)p_ScrollElem.y;

		int index = 0;
		FoodListObj obj = null;
		// Cells fill row by row and index counts them from 1, so with 3 columns and
		// p_FoodListCount 7, rows 0 and 1 are full and row 2 gets one object. The break only
		// leaves the inner loop, so each later row breaks at once.
		for( int y = 0; y < ycnt; y++ )
		{
			for( int x = 0; x < xcnt; x++ )
			{
				if( p_FoodListObj == null )
				{
					Debug.Log( "ListObj is Null !" );
					break;
				}
				index++;
				if( index > p_FoodListCount )
				{
					obj = null;
					break;
				}

				obj = (FoodListObj)Instantiate( p_FoodListObj );

				if( obj != null )
				{
					pos.x = p_ListOffset.x;
					pos.y = -p_ListOffset.y;
					pos += p_ListBlank;

					// Example with offset (0,0), size (100,50), blank (5,5): cell x=1 gets 5 + 100
					// + 10 = 115, and cell y=1 gets 5 - (50 + 10) = -55.
					pos.x += p_ListSize.x * x + x * p_ListBlank.x * 2;
					pos.y -= p_ListSize.y * y + y * p_ListBlank.y * 2;
					pos.z = -2;

					obj.transform.parent		= m_ListObject;
					obj.transform.localPosition = pos;
					// Index equals the 0-based creation order, and the name ("obj00", "obj01",
					// ...) is what UpdateList uses to build each row's child paths.
					obj.name 					= string.Format( "obj{0:D2}", x + y * xcnt );
					obj.Index 					= x + y * xcnt;

					 
					eCol = obj.GetComponent<exCollisionHelper>();
					if( eCol != null )
					{
						eCol.UpdateCollider();
					}

					// UpdateList looks children up by path from this view's transform using
					// obj.name, so the name and parent must be set before it runs.
					UpdateList( obj );
					AddList( obj );
				}
			}
		}

		// Run after the loop so the clip data covers every row just added.
		m_ClipObject.UpdateClipInfo();
		m_ClipObject.UpdateClipList();

	}

	public override void UpdateArticle()
	{
		FoodListObj obj       = null;
		Vector3     pos       = Vector3.zero;
		TouchPhase  phase     = TouchPhase.Stationary;

		m_PushIndex = -1;

		if( Input.touchCount > 0 )
		{
			pos = Input.GetTouch( 0 ).position;
			phase = Input.GetTouch( 0 ).phase;

			if( m_PressTime == 0 )
			{
				m_PressTime = Time.time;
			}

		}
		else if( Input.GetMouseButtonDown( 0 ) )
		{
			// The mouse is read only when there are no touches, and only on the frames its button
			// goes down or up. Frames where it is just held fall into the final else and return
			// before any hit test.
			phase = TouchPhase.Began;
			pos   = Input.mousePosition;

			if( m_PressTime == 0 )
			{
				m_PressTime = Time.time;
			}

		}
		else if( Input.GetMouseButtonUp( 0 ) )
		{
			phase = TouchPhase.Ended;
			pos   = Input.mousePosition;
		}
		else
		{
			m_PressTime = 0;
			return;
		}

		if( phase == TouchPhase.Began )
		{
			m_StPos = pos;
			// Ending equal to the start keeps the measured distance at zero until the release is
			// seen.
			m_EdPos = m_StPos;
		}

		if( phase == TouchPhase.Ended )
		{
			m_EdPos = pos;
		}

		// Positions are still recorded while a dialog is open, but no row can be picked.
		if( m_DialogFlag )
		{
			return;
		}
		//--------------------------------------------------
		// Collider Check
		//--------------------------------------------------
		GameObject ColliderObject = Common.RaycastNearObject( p_UICamera, pos, 1000.0f, "ListView", p_ScrollLayer.value );

		if( ColliderObject != null )
		{
			obj = ColliderObject.GetComponent<FoodListObj>(); 
				
			// Rows whose renderer is disabled ignore taps.
			if(( obj != null ) && (obj.renderer.enabled) )
			{
				if( phase == TouchPhase.Ended )
				{
					// A tap picks the row under the release point, and only when the press moved
					// less than p_TapMagnitude squared pixels.
					if(( m_EdPos - m_StPos).sqrMagnitude < p_TapMagnitude )
					{
						m_PushIndex = obj.Index;
					}
				}
			}
		}

	}

	public override bool AddList( FoodListObj obj )
	{
		if( obj == null )
		{
			return false;
		}
		m_List.Add( obj );

		return true;
	}

	/// <summary>
	/// Finds obj in m_List, removes it and destroys its GameObject, then returns true.
	/// </summary>
	public override bool ReleaseList( FoodListObj obj )
	{
		FoodListObj		listObj = null;
		
		int	index = m_List.IndexOf( obj );
		
		listObj = m_List[index];
		
		if( listObj != null )
		{
			m_List.Remove( listObj );
			Destroy( listObj.gameObject );
			listObj = null;
		}
		return true;
	}
	/// <summary>
	/// Destroys every row's GameObject before emptying the list.
	/// </summary>
	public override void ClearList()
	{
		foreach (FoodListObj listObj in m_List)
		{
			Destroy( listObj.gameObject );
		}
		m_List.Clear();
	}

	public int GetPushIndex()
	{
		return m_PushIndex;
	}

	/// <summary>
	/// Same tap test UpdateArticle uses, applied to the most recent press.
	/// </summary>
	public bool CheckMagnitude()
	{
		return (m_EdPos - m_StPos).sqrMagnitude < p_TapMagnitude;
	}

	
	public void UpdateListAll()
	{
		for( int i = 0; i < m_List.Count; i++ )
		{
			UpdateList( m_List[i] );
		}
	}
	public void UpdateList( FoodListObj obj )
	{
		if( obj == null )
		{
			return;
		}

		PrizeBaseParam prizeBaseParam = ParamManager.GetPrizeParameter().GetPrizeBaseListId( obj.Index );
		PrizeParam prizeParam = ParamManager.GetPrizeParamId( obj.Index );

		// The name is used as the format string with obj.Index * 4 as its argument, so any {0} in
		// it becomes that number, for example 8 for Index 2.
		obj.SetFoodText( string.Format( ParamManager.GetClotheParamName( obj.Index ) + string.Empty , obj.Index * 4  ) );
		obj.SetFoodTexture();

		// A slot with a zero count is tinted black at half alpha; otherwise it is drawn white.
		obj.m_TextureFood_0.color = SweetsState.getSweetsNum( obj.Index * 3 ) == 0 ? new Color(0,0,0,0.5f ) : Color.white;
		obj.m_TextureFood_1.color = SweetsState.getSweetsNum( obj.Index * 3 + 1 ) == 0 ? new Color(0,0,0,0.5f ) : Color.white;
		obj.m_TextureFood_2.color = SweetsState.getSweetsNum( obj.Index * 3 + 2 ) == 0 ? new Color(0,0,0,0.5f ) : Color.white;

		for( int i = 0; i < prizeBaseParam.prizeId.Length; i++ ) 
		{
			PrizeParam prizeParam2  = ParamManager.GetPrizeParamId( prizeBaseParam.prizeId[ i ] );

			Transform c;
			Transform c_kuro;
			Transform c_naname;
			Transform c_gazou;
			Transform tLock;

			// Children start as "FoodBg_0..2" and are renamed by slot number, for example Index 4,
			// i 1 becomes "FoodBg_obj13". On a later call the old path no longer matches, so the
			// renames are skipped and the lookups below use the new names.
			c     = transform.FindChild( "clip/list/" + obj.name + "/FoodBg_" + i );
			if( c!= null )
				c.name = "FoodBg_" + string.Format( "obj{0:D2}", (obj.Index * 3 + i ) );

			
			c_kuro= transform.FindChild( 
			"clip/list/" + obj.name + "/FoodBg_" + string.Format( "obj{0:D2}", (obj.Index * 3 + i )) + "/FoodFrame_"+ i );
			c = transform.FindChild( "clip/list/" + obj.name + "/FoodBg_" + string.Format( "obj{0:D2}", (obj.Index * 3 + i )) + "/FoodSum_"+ i );
			c_gazou= transform.FindChild(
			"clip/list/" + obj.name + "/FoodBg_" + string.Format( "obj{0:D2}", (obj.Index * 3 + i )) + "/FoodTexture_"+ i );
			tLock = transform.FindChild ("clip/list/" + obj.name + "/FoodBg_" + string.Format( "obj{0:D2}", (obj.Index * 3 + i )) + "/Lock_"+ i);

			if( c_kuro!= null )
				c_kuro.name = "FoodFrame_" + string.Format( "obj{0:D2}", (obj.Index * 3 + i ) );
			if( c !=null  )
				c.name = "FoodSum_" + string.Format( "obj{0:D2}", (obj.Index * 3 + i ) );
			if( c_gazou != null )
				c_gazou.name = "FoodTexture_" + string.Format( "obj{0:D2}", (obj.Index * 3 + i ) );
			if(tLock != null)
				tLock.name = "Lock_" + string.Format( "obj{0:D2}", (obj.Index * 3 + i ) );


			

			// c now points to the name label under the renamed frame, and c_naname points to the
			// count label.
			c = transform.FindChild("clip/list/" + obj.name + "/FoodBg_" + string.Format( "obj{0:D2}", (obj.Index * 3 + i )) + "/FoodFrame_"+ string.Format( "obj{0:D2}", (obj.Index * 3 + i )) + "/FoodText"  );
			c_naname = transform.FindChild("clip/list/" + obj.name + "/FoodBg_" + string.Format( "obj{0:D2}", (obj.Index * 3 + i )) + "/FoodSum_" + string.Format( "obj{0:D2}", (obj.Index * 3 + i )) );

			if( c != null && c_naname != null )
			{
				foodText = c.GetComponent<exSpriteFont>();
				// Slots with zero count show "???". Language 0 gets a line break after eight
				// characters, and other languages break at underscores.
				string foodName = SweetsState.getSweetsNum( obj.Index * 3 + i ) == 0 ? "???" : prizeParam2.viewName[ Property.LanguageIndex ];
				if( Property.LanguageIndex == 0 )
				{
					if( foodName.Length > 8 )
					{
						foodName = foodName.Insert( 8, "\n" );
					}
				}
				else
				{
					foodName = foodName.Replace("_", "\n"); 
				}
				foodText.text = foodName;
				sumText = c_naname.GetComponent<exSpriteFont>();
				sumText.text = GameStrings.GetString("ShopX") + " " + SweetsState.getSweetsNum( obj.Index * 3 + i ) + string.Empty;
			}

			Transform tRet;
			Transform tLockBtn;
			
			tRet = transform.FindChild("clip/list/" + obj.name + "/FoodBg_" + string.Format( "obj{0:D2}", (obj.Index * 3 + i ))); 
			tLockBtn = transform.FindChild ("clip/list/" + obj.name + "/FoodBg_" + string.Format( "obj{0:D2}", (obj.Index * 3 + i )) + "/Lock_" + string.Format( "obj{0:D2}", (obj.Index * 3 + i )));


			// Each slot starts unlocked with its lock hidden and collider on. A zero count then
			// shows the lock and disables the collider so the slot cannot be hit.
			if(tLockBtn!=null)tLockBtn.gameObject.SetActiveRecursively(false);
			if (tRet!=null)
				tRet.gameObject.collider.enabled = true;

			if( SweetsState.getSweetsNum( obj.Index * 3 + i ) == 0 )
			{
				if(tLockBtn != null)tLockBtn.gameObject.SetActiveRecursively(true);
				if (tRet!=null)
					tRet.gameObject.collider.enabled = false;
				FoodOpenCount = FoodOpenCount - 1f;
			}

			// Only the slot numbered FoodSum - 1 refreshes the gauge. The text truncates the rate,
			// so 0.456 shows "45%", and the gauge's x scale is set to the rate itself.
			if( obj.Index * 3 + i == FoodSum - 1f )
			{
				GaugeText.text = (int)(Data.GetFoodUnlockRate() * 100f) + "%";

				Gauge.transform.localScale = new Vector3( Data.GetFoodUnlockRate(), 1 , 1 );
				FoodOpenCount = 60;
			}
		}
		PrizeRewardParam rewardParam = ParamManager.GetPrizeParameter().GetRewardParamId( obj.Index );

		Transform RewardText;
		Transform RewardImage;
		RewardText = transform.FindChild( "clip/list/" + obj.name + "/StarFrame/Text" );
		RewardImage = transform.FindChild( "clip/list/" + obj.name + "/StarBg/FoodStar" );

		if( RewardText != null )
		{
			rewardText = RewardText.GetComponent<exSpriteFont>();
			rewardText.text = rewardParam.rewardDescription[ Property.LanguageIndex ];
		}

		// The reward keeps full alpha and its star image only when all three of the row's slots
		// have a non-zero count. Otherwise it uses the same RGB at half alpha and hides the image.
		RewardImage.gameObject.SetActiveRecursively(true);
		rewardText.topColor = new Color( 0.2578125f , 0 , 0.03125f , 1.0f );
		rewardText.botColor = new Color( 0.2578125f , 0 , 0.03125f , 1.0f );
		if(	( SweetsState.getSweetsNum( obj.Index * 3 ) == 0) ||
			( SweetsState.getSweetsNum( obj.Index * 3 + 1 ) == 0) ||
			( SweetsState.getSweetsNum( obj.Index * 3 + 2 ) == 0)
			)
		{
			rewardText.topColor = new Color( 0.2578125f , 0 , 0.03125f , 0.5f );
			rewardText.botColor = new Color( 0.2578125f , 0 , 0.03125f , 0.5f );
			RewardImage.gameObject.SetActiveRecursively(false);
		}
	}
}
