/*
 * Keeps the coin balance, its highest recorded value and a refill timer in PlayerPrefs, and limits
 * how fast coins can be inserted. allowMaxNum insert slots each remember the FPSState counter
 * value of their last use, and a slot becomes free again after allowSpanms counts; the normal and
 * fever modes set that span. setAllowCoinNum recomputes how many inserts are available and applies
 * timed refills toward 50. subAllowCoin then uses up a free slot. init has to run first, because
 * it allocates the slot array and loads the saved values.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.Globalization;


public static class CoinState{

	public static int allowMaxNum = 4; 
	private static double spanOffset = 0.5d;
	/// <summary>
	/// spanOffset halves the base spans: 240 * 0.5 = 120 for normal play and 140 * 0.5 = 70 for
	/// fever.
	/// </summary>
	private static double allowSpanms = 240d * spanOffset;
	private static double allowSpanmsDefault = 240d * spanOffset;
	private static double allowSpanmsFever = 140d * spanOffset;

	/// <summary>
	/// Milliseconds: one coin after 30 s while playing, or one coin per 300 s of elapsed time for
	/// offline catch-up.
	/// </summary>
	private static double coinUpSpanms = 30 * 1000;
	private static double coinUpOfflineSpanms = 300 * 1000;
	private static int coinNum = 50;
    private static int maxCoinNum = 50;

	private static int coinAllowNum;
	private static double[] coinInsertCounter; 
	private static DateTime coinUpDate;
	
	/// <summary>
	/// While true, add() also adds to coinCount, which ClothState's candy check reads.
	/// </summary>
	private static bool memoryCoinCountFlg = false;
	private static int coinCount = 0;

	public static void init () {
		coinInsertCounter = new double[allowMaxNum];
		for (int i = 0; i < allowMaxNum; ++i) {
			// A value of -1000 makes every slot start free, because now minus -1000 exceeds the
			// span.
			coinInsertCounter [i] = -1000d;
		}

        memoryCoinCountFlg = false;
        coinCount = 0;
		coinAllowNum = allowMaxNum;
		
		load();

		SetCoinSpawnModeNormal();
    }

	public static void SetCoinSpawnModeNormal()
	{
		allowSpanms = allowSpanmsDefault;
		if ( Property.autoTest )
		{
			// autoTest divides the span by ten, so 120 becomes 12.
			allowSpanms = allowSpanmsDefault / 10.0d;
		}
	}

	public static void SetCoinSpawnModeFever()
	{
		allowSpanms = allowSpanmsFever;
		if ( Property.autoTest )
		{
			allowSpanms = allowSpanmsFever / 10.0d;
		}
	}


    public static void setAllowSpanms(int newAllow) 
    {
		double now = FPSState.getCounter ();
		double diff;
		for (int i = 0; i < allowMaxNum; i++) {
			diff = now - coinInsertCounter[i];
			// A slot that was free under the old span but would be busy under the new one is moved
			// back by newAllow + 10 so it stays free. With old 120, new 200 and diff 150, the
			// counter moves 210 earlier and diff becomes 360, which is above 200.
			if ( diff > allowSpanms && diff <= newAllow ) {
				coinInsertCounter[i] -= (newAllow + 10);
			}
		}
		
		allowSpanms = newAllow;
	}

	/// <summary>
	/// All Data Reset
	/// </summary>
	public static void reset () {
		coinNum = 50;
		save ();
	}

	public static void load () {
		coinNum = PlayerPrefs.GetInt(Property.SaveVersion()+"coinNum",coinNum);
		
		// When no time is saved, the default is now, so the refill timer starts at the first load.
		string str = PlayerPrefs.GetString(Property.SaveVersion()+"coinUpDate", DateTime.Now.ToString(CultureInfo.InvariantCulture));
		coinUpDate = DateTime.Parse(str, CultureInfo.InvariantCulture);
		
		maxCoinNum = PlayerPrefs.GetInt(Property.SaveVersion()+"maxCoinNum",maxCoinNum);
	}

	public static void save () {
		PlayerPrefs.SetInt (Property.SaveVersion()+"coinNum",coinNum);
		
		PlayerPrefs.SetString (Property.SaveVersion()+"coinUpDate", coinUpDate.ToString (CultureInfo.InvariantCulture));
		
		// The maximum is written only when it is exceeded, so it never goes down.
		if ( coinNum > maxCoinNum ) {
			maxCoinNum = coinNum;
			PlayerPrefs.SetInt(Property.SaveVersion()+"maxCoinNum",maxCoinNum);
		}
	}


	public static void setAllowCoinNum () {
		int cw = 0;                               //　CoinWeight
		double now = FPSState.getCounter ();
		double diff;
		
		for(int i=0; i<allowMaxNum; i++) {
			diff = now - coinInsertCounter[i];
			if ( diff  > allowSpanms) {
				cw++;
			}
		}

		// Outside fever, inserts are limited by both free slots and the balance, and a negative
		// balance gives 0. During fever only free slots count.
		if ( GameStateManager.getInstance().m_MainGameState.IsFever(true) == false ) {
			if (coinNum < cw) {
				coinAllowNum = coinNum; //　available coin num ( body coinNun num)
			} else {
				coinAllowNum = cw; //　available Coin Weight num  coinNum.　
			}		
			if (coinNum < 0) {
				coinAllowNum = 0;
			}
		}else {
			coinAllowNum = cw;
		}

		TimeSpan ts = DateTime.Now - coinUpDate;
		// Offline refill is elapsed ms / 300000; 16 minutes is 960000 ms and gives 3 coins.
		// Shorter gaps give one coin after 30 s. coinUp restarts the timer either way.
		double uptime = ts.TotalMilliseconds / coinUpOfflineSpanms;
		if (uptime >= 1) {
			coinUp ((int)uptime);
		} else if (ts.TotalMilliseconds > coinUpSpanms) {
			coinUp (1);
		}
	}


	private static void coinUp (int num) {
		coinUpDate = DateTime.Now;
		PlayerPrefs.SetString (Property.SaveVersion()+"coinUpDate", coinUpDate.ToString (CultureInfo.InvariantCulture));
		
		// Refills never go past 50, and a balance already at or above 50 is left alone; the timer
		// is still reset.
		if (coinNum < 50) {
			coinNum += num;
			if (coinNum > 50) {
				coinNum = 50;
			}
		}
		
		save ();
	}

	public static string getCoinUpSec () {
		if (coinNum >= 50) {
			return string.Empty;
		}
		
		TimeSpan ts = DateTime.Now - coinUpDate;
		// Seconds left until the 30 s refill, plus one; with 12.4 s left the cast gives 12 and the
		// result is "13". Returns an empty string at 50 or more.
		int num = (int)((coinUpSpanms - ts.TotalMilliseconds) / 1000);
		return (num+1)+string.Empty;
	}

	public static int getAllowCoinNum () {
		return coinAllowNum;
	}

	public static bool hasAllowCoin () {
		if (coinAllowNum == 0) {
			return false;
		}
		return true;
	}

	public static bool subAllowCoin () {
		// At a full balance the refill timer restarts, so the countdown begins from the first
		// spend.
		if (coinNum == 50) {
			coinUpDate = DateTime.Now;
		}

		if (!hasAllowCoin ()) {
			return false;
		}

		double now = FPSState.getCounter ();
		// Stamps the first free slot with the current counter and uses up one allowance.
		for(int i=0; i<allowMaxNum; i++) {
			double now_diff = now - coinInsertCounter[i];
			if ( now_diff  > allowSpanms) {
				coinInsertCounter[i] = now ;
				coinAllowNum--;
				break;
			}
		}

		return true;
	}

	public static void memoryCoinCount( bool enable )
	{
		memoryCoinCountFlg = enable;
		if ( memoryCoinCountFlg == true ) {
			coinCount = 0;
		}
	}

	public static int getCoinCount(){
		return coinCount;
	}
	
	public static void add (int i) {
		coinNum += i;

		if ( memoryCoinCountFlg == true ) {
			coinCount += i;
		}

		// Capped at 999999. Each call also adds one level point, whatever the value of i.
		if (coinNum > 999999) {
			coinNum = 999999;
		}
		//	コインが入れば　ｋｕｍａレベルのポイントも加算
		LvState.addNowPoint ();
		save ();
	}

	public static void sub () {
		coinNum--;
		// The balance can go negative, down to -999999.
		if (coinNum < -999999) {
			coinNum = -999999;
		}
		
		save ();
	}

	public static int get () {
		return coinNum;
	}

	public static void setCoinNum ( int i )
	{
		// Sets the balance without saving.
		coinNum = i;
	}

	public static int getMaxCoinNum () {
		return maxCoinNum;
	}

	public static void buy (int n) {
		coinNum += n;
		if (coinNum > 999999) {
			coinNum = 999999;
		}
		
		save ();
	}

	/// <summary>
	/// Returns 100 outside fever when hunger is full and no "coinFever" object is spawned, 200
	/// during fever when none is spawned, and 0 otherwise.
	/// </summary>
	public static int getFeverCoinPercent () {
		float r = HungryState.getHungryRatio() ;
		int count = 0;
		Dictionary<int,GameObject> list = SpawnedObjectManager.getCoinList();
		foreach (GameObject go in list.Values)
		{
			if ( go.tag == "coinFever" ) {
				count++;
			}
		}
		
		if (GameStateManager.getInstance().m_MainGameState.IsFever(false) == false)
		{
			if( r >= 1.0f && count <= 0 )
			{
				return 100;
			}
		}
		else
		{
			if( count <= 0 )
			{
				return 200;
			}
		}
		return 0;
	}
	
}
