/*
 * Derives a bear level from the LvState level using the danceUnlockLv thresholds from
 * ParameterEditor, and uses it to decide which dances can be used. init loads the point and
 * threshold tables and must come before load or updateKumaLv, which index into them. A level-up is
 * reported once through a flag that is cleared when read.
 */
using UnityEngine;

public static class KumaLvState {
	public const int MAX_KUMA_LV = 20;
	
	private static int kumaLv = 0;
	
	private static int nowPoint;
	private static int prePoint;
	private static int nextPoint;
	
	// Play中にレベルが上がったら
	private static bool lvupFlag;

	private static int[] point;
	private static int[] danceUnlockLv;
	
	/// <summary>
	/// 熊LV制度対応
	/// ランプの値が変わったかどうか
	/// これがtrueになったらセーブ時にバイブレーションさせるようにする
	/// </summary>
	private static bool isValueChanged;
	
	public static void init(){
		point = ParameterEditor.getKumaLvPoint ();
		danceUnlockLv = ParameterEditor.getDanceUnlockLevel ();
		
		load();
	}
	
	public static void unlockAllDance(){
		// Jumps to MAX_KUMA_LV and unlocks every dance in Data without recomputing the point
		// bounds.
		kumaLv = MAX_KUMA_LV;
		
		DanceParameter param = ParamManager.GetDanceParameter();
		for( int i=0; i<param.list.Length; i++ )
		{
			Data.SetUnlockDance((int)param.list[i].action, 1);
		}
	}
	
	/// <summary>
	/// All Data Reset
	/// </summary>
	public static void reset () {
		kumaLv = 1;
		nowPoint = 0;		
		save ();
	}

	//======================
	//	SaveGameのため使わない

	public static void save () {
	}

	public static void load () {
		initKumaLv ();
        setPreNextPoint();
		lvupFlag = false;
	}
	
	public static float getLvPer () {
        float per = (float)(nowPoint-prePoint)/(float)(nextPoint-prePoint);
		if (per < 0.0f) {
			per = 0.0f;
		}
		if (100.0f < per) {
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
	
	public static int getKumaLv () {
		return kumaLv;
	}
	
	public static void initKumaLv () {
		updateKumaLv();
		lvupFlag = false;
	}
	
	public static void updateKumaLv () {
		int lv = LvState.getLv();

		int nextKumaLv = 0;
		// Scanning starts at index 1 and keeps the highest i whose threshold is at most lv,
		// stopping at the first miss. With thresholds [0,5,12,20] and lv 13 the result is 2; below
		// the index-1 threshold it is 0.
		for ( int i=1; i<danceUnlockLv.Length; i++ ) {
			if ( lv >= danceUnlockLv[i] ) {
				nextKumaLv = i;
			} else {
				break;
			}
		}

		// Only a rise sets the flags.
		if( nextKumaLv > kumaLv ) {
			lvupFlag = true;
			setRatioValueChanged(true);
		}
		kumaLv = nextKumaLv;
	}
	
	/// <summary>
	/// 踊りIDが使用可能かどうか
	/// </summary>
	/// <returns>
	/// The dance unlockedの結果
	/// </returns>
	/// <param name='danceId'>
	/// Dance identifier.
	/// </param>
	public static bool isDanceUnlocked( int danceId ) {
		bool result = false;
		// Dance ids below kumaLv can be used, so level 3 allows ids 0, 1 and 2.
		if( danceId < kumaLv ) {
			result = true;
		}
		return result;
	}
	
	public static bool getLvupFlag () {
		// Reading clears the flag, so each level-up is reported once.
		if (lvupFlag) {
			lvupFlag = false;
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// 熊レベルの到達率
	/// </summary>
	public static float getAchievementRate () {
		return (float)kumaLv/MAX_KUMA_LV;
	}
	
	private static void setPreNextPoint () {
		prePoint = getPointByLv(kumaLv);
		nextPoint = prePoint+nextLvPoint( kumaLv );		
	}
	
	private static int getPointByLv (int l) {
		int p = 0;
		// Sums point[1] through point[l-1]; setPreNextPoint also reads point[kumaLv], so the table
		// needs more than kumaLv entries.
		for (int i = 1; i < l; i++) {
			p += nextLvPoint(i);
		}
		return p;
	}
				
	private static int nextLvPoint (int l) {
		return point[l];
	}
	
	public static bool getRarioValueChanged()
	{
		return isValueChanged;
	}
	
	public static void setRatioValueChanged(bool flag)
	{
		isValueChanged = flag;
	}
	
	public static bool isUraModeActivatable() {
		// True only at level 20.
		return (MAX_KUMA_LV == kumaLv);
	}
}
