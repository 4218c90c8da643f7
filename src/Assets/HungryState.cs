/*
 * Holds a hunger point saved in PlayerPrefs, capped by a maximum that grows with the LvState
 * level. load lowers the point according to the hours since the last save, using an interval and
 * an amount from ParameterEditor. Callers read it as a ratio from 0 to 1. Every change sets
 * isValueChanged, which other code reads with getRarioValueChanged and clears with
 * setRatioValueChanged.
 */
using UnityEngine;
using System;
using System.Globalization;

public class HungryState {

	private static float hungryPoint = 0;
	private static DateTime hungryUpDate;
	
	/// <summary>
	/// 熊LV制度対応
	/// ランプの値が変わったかどうか
	/// これがtrueになったらセーブ時にバイブレーションさせるようにする
	/// </summary>
	private static bool isValueChanged;
	
	public static void init () {
		load ();
	}
	
	public static void reset () {
		hungryPoint = 0;
		save ();
	}

	public static void save () {
		// Stamping the time here makes decay at the next load count from the last save;
		// addHungryPoint writes the point but not the time.
		hungryUpDate = DateTime.Now;
		PlayerPrefs.SetFloat (Property.SaveVersion()+"hungryPoint", hungryPoint);
		PlayerPrefs.SetString (Property.SaveVersion()+"hungryUpDate", DateTime.Now.ToString (CultureInfo.InvariantCulture));
	}

	public static void load () {
		hungryPoint = PlayerPrefs.GetFloat(Property.SaveVersion()+"hungryPoint",0);
		
		string str = PlayerPrefs.GetString(Property.SaveVersion()+"hungryUpDate", DateTime.Now.ToString(CultureInfo.InvariantCulture));
		hungryUpDate = DateTime.Parse(str, CultureInfo.InvariantCulture);
		
		double redInterval = ParameterEditor.getHungryReduceInterval ();
		double redPoint = ParameterEditor.gethungryReducePoint ();
		
		TimeSpan ts = DateTime.Now - hungryUpDate;
		if ( ts.TotalHours >= redInterval )
		{
			// Decay is proportional to all elapsed hours, not to whole intervals: with a 2 h
			// interval, 1 point and 5 h elapsed, 2.5 is removed. It is capped at the current point
			// so the value stops at zero. Nothing decays before one full interval has passed.
			double num = ts.TotalHours / redInterval * redPoint;
			if ( num >= 0 )
			{
				if ( num > getHungryPoint() )
				{
					num = getHungryPoint();
				}
				addHungryPoint ( (float)(-num) );
			}
		}
		
		// The flag is set even when nothing decayed.
		setRatioValueChanged(true);
	}
	
	public static float getHungryPoint () {
		return hungryPoint;
	}
	public static DateTime getHungryDateTime () {
		return hungryUpDate;
	}
	
	public static float getHungryRatio () {
		// Clamped to the range 0 to 1.
		float ratio = hungryPoint / getHungryMax ();
		if (ratio < 0) {
			ratio = 0;
		}
		if (ratio > 1.0f) {
			ratio = 1.0f;
		}
		return ratio;
	}
	public static void setHungryRatio (float ratio) {
		float max = getHungryMax ();
		
		setRatioValueChanged(true);
		
		// Ratios at or below 0, or at or above 1, set the exact bounds. This method does not write
		// to PlayerPrefs.
		if ( ratio <= 0 )
		{
			ratio = 0;
			hungryPoint = 0;
			return;
		}
		
		if ( ratio >= 1.0f )
		{
			ratio = 1.0f;
			hungryPoint = max;
			return;
		}

		hungryPoint = max * ratio;

		if (hungryPoint < 0) {
			hungryPoint = 0;
		}
		if (hungryPoint > max) {
			hungryPoint = max;
		}
	}

	public static void addHungryPoint (float pt) {
		setRatioValueChanged (true);
		
		hungryPoint += pt;
		float max = getHungryMax ();
		if (hungryPoint >= max) {
			hungryPoint = max;
		}
		if (hungryPoint < 0) {
			hungryPoint = 0;
		}
		// Saves the point at once, after clamping it to the range from 0 to the maximum.
		PlayerPrefs.SetFloat (Property.SaveVersion()+"hungryPoint", hungryPoint);
	}

	public static bool getFullFlag () {
		bool flag = false;
		
		if (hungryPoint >= getHungryMax ()) {
			flag = true;
		}
		return flag;
	}
	
	public static float getHungryMax () {
		int lv = LvState.getLv ();
		// The maximum is 4 below level 10 and rises by 4 every ten levels to 16 for levels 30–69.
		// It then rises by 2 per wider band, up to 34, and is 35 from level 500 on.
		if (lv < 10) {
			return 4.0f;
		} else if (lv < 20) {
			return 8.0f;
		} else if (lv < 30) {
			return 12.0f;
		} else if (lv < 40) {
			return 16.0f;
		} else if (lv < 50) {
			return 16.0f;
		} else if (lv < 60) {
			return 16.0f;
		} else if (lv < 70) {
			return 16.0f;
		} else if (lv < 100) {
			return 18.0f;
		} else if (lv < 140) {
			return 20.0f;
		} else if (lv < 180) {
			return 22.0f;
		} else if (lv < 220) {
			return 24.0f;
		} else if (lv < 260) {
			return 26.0f;
		} else if (lv < 310) {
			return 28.0f;
		} else if (lv < 370) {
			return 30.0f;
		} else if (lv < 440) {
			return 32.0f;
		} else if (lv < 500) {
			return 34.0f;
		} else {
			return 35.0f;
		}
	}

	public static bool getRarioValueChanged()
	{
		return isValueChanged;
	}
	
	public static void setRatioValueChanged(bool flag)
	{
		isValueChanged = flag;
	}
}
