/*
 * Keeps an inspector-filled array of food entries and offers three lookups: by array position,
 * with a range check that logs a warning and returns null, or by a linear scan on the id field
 * that returns the first matching entry or its name, or null when nothing matches.
 */
using UnityEngine;

/// <summary>
/// FoodParam
/// </summary>
[System.Serializable]
public class FoodParam {
	public string name;				//このParamの名前
	public string[] viewName;		//名前の表示
	public int id;					//このParamのさす番号 1-99

	public int price;				//料理の値段

	public int foodId;				//食べ物ID
	public string modelName;		//モデルの名前
}

public class FoodParameter : MonoBehaviour {

	public FoodParam[] list;

	//****************************************
	// IDからパラメータへのShortcut
	public FoodParam GetParam( int elem )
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
	public FoodParam GetParamId( int id )
	{
		for( int i = 0; i < list.Length; ++i )
		{
			if( list[i].id == id )
			{
				return list[i];
			}
		}
		
		return null;
	}

	//****************************************
	// IDから名前へのShortcut
	public string GetParamName( int id )
	{
		for( int i = 0; i < list.Length; ++i )
		{
			if( list[i].id == id )
			{
				return list[i].name;
			}
		}
		
		return null;
	}

}
