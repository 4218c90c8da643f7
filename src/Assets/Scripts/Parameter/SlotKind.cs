using UnityEngine;

/// <summary>
/// スロットの絵柄の種類 (SlotParameter.panels の添字)
/// </summary>
public enum SLOT_KIND
{
	NONE = -1,
	MISS_0 = 0,		// はずれ
	MISS_1,
	MISS_2,			// リーチはずれ
	MISS_3,
	CHERRY,
	BIG,
	LONG,
	WALL,
	FOOD,
	PIECE,
	FEVER,
	KUMA777,
	NUM7,
}

/// <summary>
/// スロットの当たりで出すアクション (SlotParameter.actionList の添字)
/// </summary>
public enum ACTION_KIND
{
	NONE = -1,
	ADD_COIN = 0,	// ActionAddCoin
	COIN4,			// ActionCoin4
	COIN_CENTER4,	// ActionCoinCenter4
	COIN_BIG,		// ActionCoinBig
	COIN_CH,		// ActionCoinCh
	LONG,			// ActionLong
	WALL,			// ActionWall
	ADD_FOOD,		// ActionAddFood
	ADD_PIECE,		// ActionAddPiece
	FEVER_COIN,		// ActionAddCoin (フィーバーコイン)
	MAX,
}
