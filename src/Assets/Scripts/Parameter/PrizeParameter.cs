/*
 * Inspector-filled prize tables kept on a component, with lookups by id. Each of the three getters
 * scans its own array from the start and returns the first entry whose id matches, or null when
 * none does. If two entries share an id, only the earlier one can be reached.
 */
using UnityEngine;

[System.Serializable]
public class PrizeBaseParam
{
	public string			name;
	
	public int				id			= 0;
	public int[]			prizeId		= null;
	public int				rewardID	= 0;
}

[System.Serializable]
public class PrizeRewardParam
{
	public string			name;
	
	public int				id					= 0;
	
	public string[]			rewardDescription	= null;
	
    public SweetsState.BONUS bonusKind;
    public float bonusRate;
}

public class PrizeParameter : MonoBehaviour
{
	public PrizeParam[]     	prizeList		= null;
	public PrizeBaseParam[]		prizeBaseList	= null;
	public PrizeRewardParam[]	rewardList		= null;

	public PrizeRewardParam GetRewardParamId( int id )
	{
		for( int i = 0; i < rewardList.Length; ++i ){
			if( rewardList[i].id == id ){
				return rewardList[i];
			}
		}
		return null;
	}

	public PrizeParam GetParamId( int id )
	{
		for( int i = 0; i < prizeList.Length; ++i ){
            if (prizeList[i].id == id)
            {
				return prizeList[i];
			}
		}
		return null;
	}

	public PrizeBaseParam GetPrizeBaseListId( int id )
	{
		for( int i = 0; i < prizeBaseList.Length; ++i ){
			if( prizeBaseList[i].id == id ){
				return prizeBaseList[i];
			}
		}
		return null;
	}	
}
