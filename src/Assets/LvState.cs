/*
 * Tracks player level and points in PlayerPrefs; CoinState.add calls addNowPoint, which adds one
 * point per call. A level-up recomputes the point bounds, updates KumaLvState, scales the hunger
 * point when its maximum grows, and raises the ura-mode level from a ParameterEditor table.
 * Level-up and ura level-up flags are cleared when read. init loads the saved values, computes the
 * bounds and reads the ura table, which getUraModeLv needs.
 */
using UnityEngine;

public static class LvState {

    /// <summary>
    /// At the max level all three point values are set to this, so getLvPer returns 1 through its
    /// equal-bounds check.
    /// </summary>
    private const int maxPoint = 9999999;

    private static int lv;
	private static int nowPoint;
	private static int prePoint;
	private static int nextPoint;
	
	// Play中にレベルが上がったら
	private static bool lvupFlag;
	
	// 裏モード
	private static int uraLv;
	private static bool uraLvupFlag;
	private static int[] uraLvTable;
	
	private static int lvMax = 999;
	
	// 裏モードオンオフ
	private static bool uraModeEnabled = true;

	public static void init(){
		
		load ();
        setPreNextPoint ();
		lvupFlag = false;
		
		// 裏モード
		initUraMode ();
 	}

    public static void reset(){
        lv = 1;
        nowPoint = 0;

        save();
    }

	public static void save () {
		PlayerPrefs.SetInt (Property.SaveVersion() + "point", nowPoint);
		PlayerPrefs.SetInt (Property.SaveVersion() + "lv", lv);
	}
	public static void load () {
		lv = PlayerPrefs.GetInt (Property.SaveVersion() + "lv", 1);
		nowPoint = PlayerPrefs.GetInt (Property.SaveVersion() + "point", 0);
	}

	public static float getLvPer () {
		// Equal bounds would mean dividing by zero, so the bar is shown full.
		if (nextPoint == prePoint) {
			return 1.0f;
		}
		float per = (float)(nowPoint-prePoint) / (float)(nextPoint - prePoint);
		if (per < 0.0f) {
			per = 0.0f;
		}
		if ( 1.0f < per) {
			per = 1.0f;
		}

		return per;
	}
	
	public static int getNowPoint () {
		return nowPoint;
	}

	public static int getPrePoint () {
		return prePoint;
	}
	
	public static int getNextPoint () {
		return nextPoint;
	}
	
	public static int getLv () {
		return lv;
	}

	public static void addNowPoint () {
        if (lv < lvMax)
        {
            nowPoint += 1;
            // One point per call, so a call raises the level by at most one.
            if (nowPoint >= nextPoint)
            {
                float nowHungryMax = 0.0f;
                float preHungryMax = HungryState.getHungryMax();

                lv += 1;

                //最大レベルになったら加算しないようにしとく		
                if (lvMax <= lv)
                {
                    nowPoint = maxPoint;

                    prePoint = maxPoint;
                    nextPoint = maxPoint;
                }
                else
                {
                    setPreNextPoint();
                }
                lvupFlag = true;

                KumaLvState.updateKumaLv();

                nowHungryMax = HungryState.getHungryMax();
                if (nowHungryMax > preHungryMax)
                {
                    // Keeps the fill ratio: when the max goes from 4 to 8 and the point is 3, 3 *
                    // 2 - 3 = 3 is added, giving 6.
                    float hungryteiki = nowHungryMax / preHungryMax;
                    float nowHungryPoint = HungryState.getHungryPoint();
                    HungryState.addHungryPoint(nowHungryPoint * hungryteiki - nowHungryPoint);
                }

				// 熊LVに応じた裏モードレベル更新
				if(uraModeEnabled)
				{
					// The ura level only goes up.
					int urav = getUraModeLv(lv);
					if(urav > uraLv)
					{
						uraLv = urav;
						uraLvupFlag = true;
					}
				}
				
                debugLog();
            }
        }

		PlayerPrefs.SetInt (Property.SaveVersion() + "point", nowPoint);
		PlayerPrefs.SetInt (Property.SaveVersion() + "lv", lv);
	}
    public static void debugLog() {
    }

	public static bool getLvupFlag () {
		if (lvupFlag) {
			lvupFlag = false;
			return true;
		}
		return false;
	}
	
	private static void setPreNextPoint () {
		prePoint = getPointByLv(lv);
		nextPoint = prePoint+nextLvPoint( lv );

        //最大レベルになったら加算しないようにしとく		
        if (lv >= lvMax) {
            prePoint = maxPoint;
            nextPoint = maxPoint;
        }
	}
	
	private static int getPointByLv (int l) {
		int p = 0;

		// Levels below 2 start at 0 points.
		if (l < 2) {
			return 0;
		}
		for (int i = 1; i < l; i++) {
			p += nextLvPoint(i);
		}

		return p;
	}
				
	private static int nextLvPoint (int l) {
        //10ずつ上昇
        if (l < 5) {
			return 10;
		} else if (l < 10) {
			return 20;
		} else if (l < 300) {
			return (l/10) * 10 + 30;
		} else if (l < 700) {
			return (l/10) * 20 + 30;
		} else if (l < 900) {
			return (l/10) * 40 + 30;
		} else if (l < 980) {
			return (l/10) * 100 + 30;
		} else {
			return (l/10) * 2000 + 30;
		}
	}
	
	public static void initUraMode()
	{
		uraLvTable = ParameterEditor.getUraModeLevelTable ();
		uraLv = getUraModeLv(lv);
		// Read from the key "URA_MODE" without the SaveVersion prefix; 1 means enabled.
		uraModeEnabled = (PlayerPrefs.GetInt ( "URA_MODE", 0) == 1)?true:false;
    }
	
	public static bool getUraModeEnable()
	{
		return uraModeEnabled;	
	}
	
	public static void setUraModeEnable( bool enable)
	{
		uraModeEnabled = enable;
	}

	
	public static int getUraModeLv(int l)
	{
		// Returns -1 below the first threshold, and otherwise the highest index reached, assuming
		// the table is ascending.
		if(l < uraLvTable[0]) return -1;
	
		int lv = 0;
		
		for(int i=0; i<uraLvTable.Length; i++)
		{
			if( l >= uraLvTable[i] )
			{
				lv = i;
			}else{
				break;
			}
		}
		
		return lv;
	}
	
	public static bool getUraModeLvupFlag()
	{
		if(uraLvupFlag)
		{
			uraLvupFlag = false;
			return true;
		}
		
		return false;
	}
	
	public static bool isUraModeCompleted()
	{
		// Counts as completed only while enabled and at ura level 9.
		return (uraModeEnabled && uraLv == 9);
	}
}
