/*
 * Shared throw flag; starts true, and CoinShake sets it back on collision.
 */
using UnityEngine;

public static class BigCoinState {
	static bool flag = true;
	
	public static bool isThrow(){
		return flag;
	}
	public static void setThrowOK(){
		flag = true;
	}
	public static void setThrowNG(){
		flag = false;
	}
}
