using UnityEngine;

/// <summary>
/// メッセージの種類 (GUIManager.MessageItems の添字)
/// </summary>
public enum MESSAGETYPE
{
	BIG = 0,
	LONG,
	WALL,
	COIN3,
	CANDY,
	NEWDANCE,
	NEWDANCE_COSTUME,
	NEW_COSTUME,
	NEW_STAGE,
	COSTUME_MAX,
	LVUPWALL,
	MANY,
	LVUPCHANGE,
	LVUPBIG,
	URAMODERULE,
	URAMODELVUP,
	// 16: 裏モードLV MAX (MessageItems[16])
	PIECE = 17,
	PRIZEGET,
	FEVER,
	FEVERSU,
	FEVERFA,
}
