using UnityEngine;

/// <summary>
/// GUI状態
/// </summary>
public enum GUISTATE
{
	FACE = 0,
	COLLECTION,
	HELP,
	OPTION,
	DETAIL,
}
