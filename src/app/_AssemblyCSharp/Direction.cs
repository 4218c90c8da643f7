using UnityEngine;

/// <summary>
/// スクロール方向 (ListViewBase.p_ScrollDir と比べる値, SCROLL_DIR と同じ)
/// </summary>
public class Direction
{
	public const int eX = 0;	// 横
	public const int eY = 1;	// 縦
	public const int eXY = 2;	// 両方
}
