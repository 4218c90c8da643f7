using UnityEngine;

/// <summary>
/// スロットの効果音 (SlotManager.SlotSe の添字)
/// </summary>
public enum SLOTSE
{
	REACH = 0,
	ROTATE,
	STOP,
	HIT,
	BIGHIT,
}
