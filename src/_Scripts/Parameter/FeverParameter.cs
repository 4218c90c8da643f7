/*
 * Holds the fever gauge drain durations in seconds, one per index, and returns an entry by index.
 * When the index falls outside the array it logs a warning and returns 0.
 */
using UnityEngine;

//=============================================================================
// Feverゲージに必要なﾊﾟﾗﾒｰﾀ
//=============================================================================

public class FeverParameter : MonoBehaviour
{
	[SerializeField]
	public float[] timeList;		//Feverになるとき指定した秒数をかけて消費

	//****************************************
	// IDからパラメータへのShortcut
	public float GetTimeParam( int elem )
	{
		//範囲外チェック
		if( elem < 0 || elem >= timeList.Length )
		{
			Debug.LogWarning( elem + " < 0 || " + elem + " >= " + timeList.Length );
			return 0.0f;
		}
		
		return timeList[ elem ];
	}
}
