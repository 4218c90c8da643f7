//=============================================================================
//  File    :   TestListView.cs
//  Content :   リストビュー
//=============================================================================

//=============================================================================
// UsingDecralations                                                          
//=============================================================================
using System.Collections.Generic;
using UnityEngine;
using System;
using System.IO;

//=============================================================================
// General Defines                                                            
//=============================================================================

public class TestListObj
    : MonoBehaviour
{
    //=========================================================================
    // Member Variable
    //=========================================================================
    exSpriteFont    m_SpriteFont    = null;         // 描画Font

    /// <summary>
    /// Set by TestListView when the item is created, starting at 1, and read back as the push index
    /// when the item is tapped; stays -1 if never set.
    /// </summary>
    public int      g_Index         = -1;           // 保持されるインデックス
    
    
    //=========================================================================
    /*!
	 *	@brief	    起動処理
	 *  @param      なし
	 *	@retval	    なし
	 */
    //=========================================================================
    void Awake()
    {
        Transform text  = null;
               
        // Looks up a direct child named Text; if it is absent the font stays null and SetText does
        // nothing.
        text = this.transform.FindChild( "Text" );
        
        if( text != null )
        {
            m_SpriteFont = text.GetComponent<exSpriteFont>();
        }
    }

    //=========================================================================
    /*!
	 *	@brief	    描画文設定処理
	 *  @param      なし
	 *	@retval	    なし
	 */
    //=========================================================================
    public void SetText( string str )
    {
        if( m_SpriteFont != null )
        {
            m_SpriteFont.text = str;
        }
    }
}

/// <summary>
/// On Start, fills its scroll area with a grid of copies of p_TestListObj. Each UpdateArticle call
/// records which item, if any, was released under the pointer, and callers read it through
/// GetPushIndex.
/// </summary>
public class TestListView
    : ListViewBase<TestListObj>
{
    //=========================================================================
    // Member Variable
    //=========================================================================
    [SerializeField]
    public TestListObj p_TestListObj    = null;             // リストオブジェクト
    
    [SerializeField]
    public Vector2 p_ListOffset = Vector2.zero;     // リストオフセット
    
    [SerializeField]
    public Vector2 p_ListSize = Vector2.zero;       // リストサイズ
    
    [SerializeField]
    public Vector3 p_ListBlank = Vector2.zero;      // リスト間隔
    
    /// <summary>
    /// Reset to -1 at the start of every UpdateArticle call, so any other value lasts only until
    /// the next call.
    /// </summary>
    private int m_PushIndex = -1;                   // スクロールオブジェクトのプッシュ
    
    //=========================================================================
    /*!
	 *	@brief	    開始処理
	 *  @param      なし
	 *	@retval	    なし
	 */
    //=========================================================================
    void Start()
    {
        exCollisionHelper   ch           = null;
        Vector3             offset       = Vector3.zero;
        // Number of cells that fit, where each cell takes its size plus a blank on both sides;
        // e.g. width 400 with size 80 and blank 10 gives (int)(400 / 100) = 4 columns.
        int                 listw        = (int)( p_ScrollWidth / ( p_ListSize.x + p_ListBlank.x * 2 ) );
        int                 listh        = (int)( p_ScrollHeight / ( p_ListSize.y + p_ListBlank.y * 2 ) );
        
        for( int x = 0 ; x < listw ; x++ )
        {
            for( int y = 0 ; y < listh ; y++ )
            {
                TestListObj ob = (TestListObj)GameObject.Instantiate( p_TestListObj );
                
                if( ob != null )
                {
                    // Cell position is the offset plus one blank, then x cells and 2*x blanks to
                    // the right and y cells down on a negated y axis; e.g. offset 0, size 80,
                    // blank 10 and x=2 give 10 + 160 + 40 = 210.
                    offset.x = p_ListOffset.x + p_ListBlank.x;
                    offset.y = -p_ListOffset.y + p_ListBlank.y;
                    offset.x += p_ListSize.x * x + x * p_ListBlank.x * 2;
                    offset.y -= p_ListSize.y * y + y * p_ListBlank.y * 2;
                    offset.z = -2;
                    
                    if( p_ScrollDir == Direction.eX ) {}
                    if( p_ScrollDir == Direction.eY ) {}
                    if( p_ScrollDir == Direction.eXY ) {}
                    
                    ob.transform.parent        = m_ListObject;
                    ob.transform.localPosition = offset;
                    
                    // Items are numbered row by row as x + y*listw even though the loops run
                    // column by column; e.g. with 4 columns, cell (1,2) is named obj09.
                    ob.name = string.Format("obj{0:D2}",x+(y*listw) );
                    
                    // The stored index is the name number plus one, so the first item shows and
                    // reports 1.
                    ob.g_Index = x+(y*listw) + 1;
                    
                    ob.SetText( string.Empty + ob.g_Index  );
                    
                    ch = ob.GetComponent<exCollisionHelper>();
                    if( ch != null )
                    {
                        // Called only after the item has its final parent and position.
                        ch.UpdateCollider();
                    }
                    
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
        TestListObj _ls = null;
        Vector3     hitpos  = Vector3.zero;
        

        m_PushIndex = -1;

        // A touch counts only in its Ended phase. Without touches, only the frame the left mouse
        // button is released counts. Anything else returns with m_PushIndex left at -1.
        if( Input.touchCount > 0 )
        {
            hitpos = Input.GetTouch(0).position;
            if( Input.GetTouch(0).phase != TouchPhase.Ended )
            {
                return;
            }
        }
        else if( Input.GetMouseButtonUp( 0 ) ) 
        {
            hitpos = Input.mousePosition;
        }
        else
        {
            return;
        }




        
        GameObject hitobj = Common.RaycastNearObject( p_UICamera, hitpos, 1000.0f, "ListView", p_ScrollLayer.value );
        
        if( hitobj != null )
        {
            // A hit object without a TestListObj component leaves m_PushIndex at -1.
            _ls = hitobj.GetComponent<TestListObj>();
            
            if( _ls != null )
            {
                m_PushIndex                     = _ls.g_Index;
                
                Debug.Log( "m_PushIndex " + m_PushIndex );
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
    public override bool AddList( TestListObj obj )
    {
        
        // Null items are refused and reported with false; duplicates are not checked, so the same
        // item can be added twice.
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
    public override bool ReleaseList( TestListObj obj )
    {
        TestListObj     _ls         = null;
        // obj must already be in the list, because IndexOf returns -1 otherwise and indexing with
        // -1 throws.
        int             lid         = m_List.IndexOf( obj );
        

        _ls = m_List[ lid ];
        
        if( _ls != null )
        {
            // Removes the entry from the list before destroying its GameObject; the method returns
            // true once the lookup succeeds.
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
        // Destroys every item's GameObject and empties the list only after the loop, so the
        // enumeration is not disturbed.
        foreach( TestListObj _ls in m_List )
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
        // Returns -1 unless the most recent UpdateArticle call saw a release over an item; in that
        // case it returns the item's g_Index, which starts at 1.
        return m_PushIndex;
    }
}
