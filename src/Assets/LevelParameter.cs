/*
 * Holds the inspector-set experience tables for the kuma and the player.
 */
using UnityEngine;

public class LevelParameter : MonoBehaviour {
	public int[] kumaExpList;		//くまの経験値テーブル
	public int[] playerExpList;		//シェフの経験値テーブル
}
