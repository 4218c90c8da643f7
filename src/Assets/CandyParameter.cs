/*
 * Holds inspector-edited candy unlock conditions, each a flag with its coin, fever, stage or
 * costume target. It returns an entry either by array position or by its id field, and
 * ParamManager caches this component from the CandyParam child.
 */
using UnityEngine;

/// <summary>
/// CandyがGetするときのParameter
/// </summary>
[System.Serializable]
public class CandyParam {
	public int id;					//このParamのさす番号 1-99

	public bool isCoin;			//コインを使用するか
	public int targetCoinCount;		//目的のコイン量

	public bool isFever;
	public int targetFeverCoin;

	public bool isStage;			//指定のステージをクリアするか
	public int targetStage;			//目的のステージ

	public bool isCostume;
	public int targetCosID;
}

public class CandyParameter : MonoBehaviour {

	public CandyParam[] list;

	//****************************************
	// IDからパラメータへのShortcut
	public CandyParam GetParam( int elem )
	{
		//範囲外チェック
		if( elem < 0 || elem >= list.Length )
		{
			Debug.LogWarning( elem + " < 0 || " + elem + " >= " + list.Length );
			return null;
		}
		
		return list[ elem ];
	}

	// 指定IDのParam一気に取る
	public CandyParam GetParamId( int id )
	{
		for( int i = 0; i < list.Length; ++i )
		{
			// The first match wins, so a duplicated id hides any later entry with the same id.
			if( list[i].id == id )
			{
				return list[i];
			}
		}
		
		return null;
	}
}
