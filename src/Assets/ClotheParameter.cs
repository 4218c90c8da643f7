/*
 * Holds inspector-edited clothing entries and looks them up by array position or by id. Each entry
 * has per-language names and descriptions, a price, a linked dance id, a level-up experience
 * table, a model name and flagged unlock conditions.
 */
using UnityEngine;

/// <summary>
/// ClotheParam
/// </summary>
[System.Serializable]
public class ClotheParam {
	public string name;				//このParamの名前
	public string[] viewName;		//名前の表示
	public string[] description;	//説明文
	public int id;					//このParamのさす番号 1-99

	public int price;				//料理の値段
	public int danceId;				//ダンスIDを紐付け
	public int[] expTable;			//ダンスのレベルアップ経験値テーブル

	public string modelName;		//モデルの名前

	public bool isCoin;				//コインを使用するか
	public int targetCoinCount;		//目的のコイン量

	public bool isFever;			//フィーバーゲージを使用するか
	public int targetFeverCoin;

	public bool isStage;			//指定のステージをクリアするか
	public int targetStage;			//目的のステージ

	public bool isCostume;			//指定のコスチュームを使用するか
	public int targetCosID;			//目的コスチューム
}

public class ClotheParameter : MonoBehaviour {

	public ClotheParam[] list;
	public int maxLevel = 5;

	public static int MaxLevel { 
		get 
		{ 
			// This is static, so it reads maxLevel from the instance ParamManager caches under
			// Parameter/ClotheParam, not from whichever instance it is called on.
			return ParamManager.GetClotheParameter().maxLevel; 
		} 
	}

	//****************************************
	// IDからパラメータへのShortcut
	public ClotheParam GetParam( int elem )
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
	public ClotheParam GetParamId( int id )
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
				// viewName is indexed by Property.LanguageIndex, so every entry's viewName array
				// needs an element for each language index in use.
				return list[i].viewName[Property.LanguageIndex];
			}
		}
		
		return null;
	}

}
