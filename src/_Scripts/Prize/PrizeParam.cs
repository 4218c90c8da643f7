using UnityEngine;

/// <summary>
/// PrizeParam
/// </summary>
[System.Serializable]
public class PrizeParam {

	/// <summary>
	/// Plain serialized record. Nothing here enforces the ranges given in the field notes.
	/// </summary>
	public string name;				//このParamの名前
	public int id;					//このParamのさす番号 1-99

	public string[] viewName;		//名前の表示
	public string[] description;	//説明文
	public int rarelity;			//レア度(1,2,3,4)
	public int appearranceLevel;	//出現レベル
	public int appearrancePer;		//出現確率
	public int sweetsPoint;			//所持ポイント
	public Vector3 detailOffset;	//位置
	public Vector3 detailRotation;	//回転
}
