/*
 * Holds an inspector-filled array of dance entries and looks them up either by array position or
 * by a linear scan on their id field. An out-of-range position logs a warning and returns null,
 * and an id with no match returns null. Awake builds the unlock-level list from the entries only
 * when that list is null.
 */
using UnityEngine;

/// <summary>
/// DanceParam
/// </summary>
[System.Serializable]
public class DanceParam {
	public string name;				//このParamの名前
	public string[] viewName;		//名前の表示
	public string[] description;	//説明文
	public int id;					//このParamのさす番号 1-99

	public int unlockPlayerLevel;	//アンロック
	public string loadAnimClipName;	//ロードするクリップ名

	public KumaActionManager.DanceActions action;	//ダンスの動作
}

public class DanceParameter : MonoBehaviour {
	public int[] unlockPlayerLevelList;
	public string[] levelDanceList;
	public DanceParam[] list;

	void Awake()
	{
		if (unlockPlayerLevelList == null && list != null)
		{
			unlockPlayerLevelList = new int[list.Length];
			// Copies each entry's unlock level in list order, so unlockPlayerLevelList[i] matches
			// list[i].
			for (int i=0; i<list.Length; ++i)
			{
				unlockPlayerLevelList[i] = list[i].unlockPlayerLevel;
			}
		}
	}
	//****************************************
	// IDからパラメータへのShortcut
	public DanceParam GetParam(int elem)
	{
		//範囲外チェック
		if (elem < 0 || elem >= list.Length)
		{
			Debug.LogWarning(elem + " < 0 || " + elem + " >= " + list.Length);
			return null;
		}

		return list[elem];
	}

	// 指定IDのParam一気に取る
	public DanceParam GetParamId(int id)
	{
		for (int i = 0; i < list.Length; ++i)
		{
			if (list[i].id == id)
			{
				return list[i];
			}
		}

		return null;
	}

	//****************************************
	// IDから名前へのShortcut
	public string GetParamName(int id)
	{
		for (int i = 0; i < list.Length; ++i)
		{
			if (list[i].id == id)
			{
				return list[i].name;
			}
		}

		return null;
	}
}
