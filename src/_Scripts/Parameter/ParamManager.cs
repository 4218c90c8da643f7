/*
 * Gives every scene static, cached access to parameter components that live as named children of
 * the scene object called Parameter, and for the rhythm editor, System. Each Get...Parameter
 * getter searches the scene with GameObject.Find and FindChild, stores the component in a private
 * static field and returns that field on later calls. The ID and name shortcuts go through these
 * getters and return null when the component is absent. Awake calls six of the getters so their
 * caches are filled early; the slot shortcuts depend on this because they read the cache without
 * searching.
 */
using UnityEngine;

//=============================================================================
// 主に全シーンで参照されることを考え、パフォーマンス向上のために、
// 予めキャッシュをとり、直で参照している。
//=============================================================================

public class ParamManager : MonoBehaviour {

    /// <summary>
    /// Stays null until a lookup succeeds, so a failed search is repeated on the next call rather
    /// than remembered.
    /// </summary>
    private static DanceParameter DanceParam = null;
	/// <summary>DanceParamを取得</summary>
	/// <returns>The dance parameter</returns>
	public static DanceParameter GetDanceParameter()
	{
		GameObject go = null;

		// Searches only while the cache is empty. Unity's == treats a destroyed component as null,
		// so the search also reruns after the cached object is destroyed.
		if (DanceParam == null)
		{
			//GetSingleton部分
			go = GameObject.Find("Parameter");
			if (go != null)
			{
				// Expects a child named exactly DanceParam under Parameter that carries a
				// DanceParameter component.
				DanceParameter cdp = go.transform.FindChild("DanceParam").GetComponent<DanceParameter>();
				if (cdp != null)
				{
					DanceParam = cdp;
				}
				else
				{
					Debug.LogWarning("DanceParameter is Not Found.");
				}
			}
		}

		return DanceParam;
	}

    
	//****************************************
	// IDからパラメータへのShortcut
	public static DanceParam GetDanceParam( int elem )
    {
        // elem is a position in the DanceParameter list, not an id; GetDanceParamId below matches
        // the id field instead.
        DanceParameter cdp = GetDanceParameter();
		if(cdp == null)
		{ 
			return null;
		}
        
		return cdp.GetParam( elem );
    }

	// 指定IDのParam一気に取る
	public static DanceParam GetDanceParamId( int id )
	{
		DanceParameter cdp = GetDanceParameter();
		if(cdp == null)
		{ 
			return null;
		}

		return cdp.GetParamId( id );
	}

	//****************************************
	// IDから名前へのShortcut
	public static string GetDanceParamName( int id )
	{
		// A null here means the DanceParameter component itself was not found.
		DanceParameter cdp = GetDanceParameter();
		if(cdp == null)
		{ 
			return null;
		}

		return cdp.GetParamName( id );
	}

	//=========================================================================
	//=========================================================================
	
    private static ClotheParameter ClotheParam = null;
    
    //----------------------------------------
    /// <summary>ClotheParamを取得</summary>
    /// <returns>The clothe parameter</returns>
    public static ClotheParameter GetClotheParameter()
    {
        GameObject go = null;

        
        if( ClotheParam == null )
        {
            //GetSingleton部分
            go = GameObject.Find("Parameter");
            if( go != null )
            {
                // Same lookup pattern as the dance cache, against the ClotheParam child;
                // ClotheParameter.MaxLevel reads maxLevel through this getter.
                ClotheParameter cdp = go.transform.FindChild("ClotheParam").GetComponent<ClotheParameter>();
                if( cdp != null )
                {
                    ClotheParam = cdp;
                }else{ 
                    Debug.LogWarning( "ClotheParameter is Not Found." );
                }
            }
        }

        
		return ClotheParam;
    }

	//****************************************
	// IDからパラメータへのShortcut
	public static ClotheParam GetClotheParamId( int id )
	{
		ClotheParameter cdp = GetClotheParameter();
		if(cdp == null)
		{ 
			return null;
		}

		return cdp.GetParamId( id );
	}

	//****************************************
	// IDから名前へのShortcut
	public static string GetClotheParamName( int id )
	{
		ClotheParameter cdp = GetClotheParameter();
		if(cdp == null)
		{ 
			return null;
		}

		// Returns null when no entry has this id; otherwise returns that entry's viewName for the
		// current Property.LanguageIndex.
		return cdp.GetParamName( id );
	}

    //=========================================================================
	//=========================================================================

    private static StageParameter StageParam = null;

	/// <summary>StageParamを取得</summary>
	/// <returns>The Stage parameter</returns>
	public static StageParameter GetStageParameter()
	{
		GameObject go = null;
		
		
		// StageParam, PrizeParam and CandyParam follow the same search-once pattern, each with its
		// own child name.
		if( StageParam == null )
		{
			//GetSingleton部分
			go = GameObject.Find("Parameter");
			if( go != null )
			{
				StageParameter cdp = go.transform.FindChild("StageParam").GetComponent<StageParameter>();
				if( cdp != null )
				{
					StageParam = cdp;
				}else{ 
					Debug.LogWarning( "StageParameter is Not Found." );
				}
			}
		}
		
		
		return StageParam;
	}

	//****************************************
	// IDからパラメータへのShortcut
	public static StageParam GetStageParamId( int id )
	{
		StageParameter cdp = GetStageParameter();
		if(cdp == null)
		{ 
			return null;
		}

		return cdp.GetParamId( id );
	}

    //=========================================================================
	//=========================================================================

	private static PrizeParameter PrizeParam = null;
	
	//----------------------------------------
	/// <summary>PrizeParamを取得</summary>
	/// <returns>The Prize parameter</returns>
	public static PrizeParameter GetPrizeParameter()
	{
		GameObject go = null;
		
		
		if( PrizeParam == null )
		{
			//GetSingleton部分
			go = GameObject.Find("Parameter");
			if( go != null )
			{
				PrizeParameter cdp = go.transform.FindChild("PrizeParam").GetComponent<PrizeParameter>();
				if( cdp != null )
				{
					PrizeParam = cdp;
				}else{ 
					Debug.LogWarning( "PrizeParameter is Not Found." );
				}
			}
		}
		
		
		return PrizeParam;
	}
	
	//****************************************
	// IDからパラメータへのShortcut
	public static PrizeParam GetPrizeParamId( int id )
	{
		PrizeParameter cdp = GetPrizeParameter();
		if(cdp == null)
		{ 
			return null;
		}
		
		return cdp.GetParamId( id );
	}
	//=========================================================================
	//=========================================================================

	private static SlotParameter SlotParam = null;

	public static SlotParameter GetSlotParameter()
	{
		if(SlotParam == null)
		{
			GameObject go = GameObject.Find("Parameter");
			if(go != null)
			{
				SlotParameter sp = go.transform.FindChild("SlotParam").GetComponent<SlotParameter>();
				if(sp != null)
				{
					SlotParam = sp;
				}else
				{
					Debug.LogWarning("SlotParameter is Not Found.");
				}
			}
		}

		return SlotParam;
	}

	public static SlotPanel GetSlotPanel(SLOT_KIND kind)
	{
		// Reads the cache directly without searching, so this returns null until GetSlotParameter
		// has succeeded, which Awake normally does first.
		if(SlotParam == null) return null;
		return SlotParam.GetPanelParam(kind);
	}

	public static GameObject GetSlotAction(ACTION_KIND kind)
	{
		// Same cache-only rule as GetSlotPanel.
		if(SlotParam == null) return null;
		return SlotParam.GetActionObject(kind);
	}


	//=========================================================================
	//
	//=========================================================================
    private static ParameterEditor RythmeParam = null;

	public static ParameterEditor GetRythmeParameter()
	{
		// go is a fresh null local, so the condition below always holds and the System object is
		// searched on every call. RythmeParam is therefore refreshed each time, and if a search
		// fails the previously stored value is still returned.
		GameObject go = null;
		
		if( go == null )
		{
			//GetSingleton部分
			go = GameObject.Find("System");
			if( go != null )
			{
				// Looks under the System object, not Parameter, for a ParameterEditor child.
				ParameterEditor cdp = go.transform.FindChild("ParameterEditor").GetComponent<ParameterEditor>();
				if( cdp != null )
				{
					RythmeParam = cdp; 
				}else{ 
					Debug.LogWarning( "RythmeParameter is Not Found." );
				}
			}
		}
		
		
		return RythmeParam;
	}

		
	//=========================================================================
	//
	//=========================================================================
	private static CandyParameter CandyParam = null;
	public static CandyParameter GetCandyParameter()
	{
		GameObject go = null;
		
		if( CandyParam == null )
		{
			//GetSingleton部分
			go = GameObject.Find("Parameter");
			if( go != null )
			{
				CandyParameter cdp = go.transform.FindChild("CandyParam").GetComponent<CandyParameter>();
				if( cdp != null )
				{
					CandyParam = cdp; 
				}else{ 
					Debug.LogWarning( "CandyParameter is Not Found." );
				}
			}
		}
		
		
		return CandyParam;
	}

	//=========================================================================
	void Awake()
	{
		// Warms the six caches in this order. GetRythmeParameter is not called here, so it is
		// resolved on first use.
		DanceParameter Dp   = ParamManager.GetDanceParameter();
		ClotheParameter  Cp   = ParamManager.GetClotheParameter();
		StageParameter   Sp   = ParamManager.GetStageParameter();
		PrizeParameter   Pp   = ParamManager.GetPrizeParameter();
		SlotParameter    Kp   = ParamManager.GetSlotParameter();
		CandyParameter   Canp = ParamManager.GetCandyParameter();
		
		// Outside release builds, logs each result, which is null when a lookup failed.
		if(!Property.release)
		{
			Debug.Log(Dp);
			Debug.Log(Cp);
			Debug.Log(Sp);
			Debug.Log(Pp);
			Debug.Log(Kp);
			Debug.Log(Canp);
		}
   }
}
