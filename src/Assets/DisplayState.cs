/*
 * Keeps screen-wide flags and values in static fields that any code can read or change through
 * paired getters and setters. Nothing is tied to an instance, so every caller sees the same touch,
 * make, jewel and anime values. GameStateManager calls init during startup.
 */
using UnityEngine;

public static class DisplayState {
	public const int ORE = 1;
	
	public static int MAIN = 0;
	public static int DAI1 = 2, DAI2 = 3, BLANK = 4, HELP = 5, SHOP = 6;
	
	/// <summary>
	/// Starts at -1 until init runs, which sets it to 0; setState accepts any int without checking
	/// it.
	/// </summary>
	private static int state = -1;
	public enum Scene {
		MAIN,    // 0
		COLLECTION,  // 1 
		SHOP,    // 2
		OPTION,  // 3
		HELP,    // 4
	}

	/// <summary>
	/// 画面タッチ
	/// </summary>
	private static bool touch = false;
	private static int jewel = 0;
	private static bool make = false;
	
	// アニメーションのON/OFF用
	private static bool anime = true;
	
	public static void init () {
		state = 0;
	}
	
	public static int getState () {
		return state;
	}
	public static void setState (int s) {
		state = s;
	}
	/// <summary>
	/// 画面タッチ
	/// </summary>
	public static bool getTouch () {
		return touch;
	}
	public static void setTouch (bool b) {
		touch = b;
	}

	public static bool getMake () {
		return make;
	}
	public static void setMake (bool s) {
		make = s;
	}

	public static void setJewel (int s) {
		jewel = s;
	}
	public static int getJewel() {
		return jewel;
	}
	
	public static bool getAnime () {
		return anime;
	}
	
	public static void setAnime(bool b) {
		anime = b;
	}
}
