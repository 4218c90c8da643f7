/*
 * Holds tuning tables edited in the inspector, such as level point thresholds, dance unlock
 * levels, ura-mode levels and speeds, fever times and hunger settings. They are exposed through
 * static getters that read sInstance. Awake keeps the first instance alive across scene loads and
 * destroys the GameObject of any later copy. The getters therefore need one instance to have
 * awoken first, and before that sInstance is null. The array getters return the stored arrays
 * themselves, so a caller's changes alter the shared table.
 */
using System;
using UnityEngine;

public class ParameterEditor : MonoBehaviour
{
	//エディタにJSONのパラメーターをインスペクターに表示するように入れ直した。
	public double			hungryReduceInrervalHour;
	public double			hungryReducePoint;
	public Prize[]			PrizeList;
	public Dance[]			DanceList;
	/// <summary>
	/// These sizes are only defaults, and values serialized in the inspector replace them.
	/// </summary>
	public int[]			kumaLvPoint						= new int[25];
	public string[]			PrizeRewardDescription			= new string[20];
	public string[]			PrizeRewardEnDescription		= new string[20];
	public int[]			danceUnlockPLv					= new int[25];
	public int[]			uraModeLv						= new int[10];
	public float[]			uraModeDanceSpeed				= new float[10];
	public int[]			playerLvRange					= new int[6];
	public int[]			playerLvPoint					= new int[6];
	public int[]			hungryPointRange				= new int[6];
	public int[]			hungryPoint						= new int[6];
	public int				sweetsSpawningFrequency			= 20;		//あめのでる確立の頻度(いじょうものイベント終了直後仕様変更20140626)
	public int[]			feverTime						= new int[25];

	//いちど設定したら覚えている用・普通はいらない処理？
	public static ParameterEditor	sInstance						= null;

	void Awake()
	{
		initEditor();
	}

	void Start()
	{
	}

	public void initEditor()
	{
		if (sInstance != null)
		{
			UnityEngine.Object.Destroy(base.gameObject);
			return;
		}

		sInstance = this;
		UnityEngine.Object.DontDestroyOnLoad(base.gameObject);
	}

	public Prize getPrizeList(int i)
	{
		// Out-of-range indexes return null instead of throwing.
		if (i < 0 || i >= PrizeList.Length) {
			return null;
		}
		return PrizeList[i];
	}

	public static int[] getKumaLvPoint()
	{
		return sInstance.kumaLvPoint;
	}

	public static int[] getDanceUnlockLevel()
	{
		return sInstance.danceUnlockPLv;
	}

	public static int[] getPlayerLvRange()
	{
		return sInstance.playerLvRange;
	}
		
	public static int[] getPlayerLvPoint()
	{
		return sInstance.playerLvPoint;
	}

	public static int[] getHungryPointRange()
	{
		return sInstance.hungryPointRange;
	}

	public static int[] getHungryPoint()
	{
		return sInstance.hungryPoint;
	}

	public static double getHungryReduceInterval()
	{
		return sInstance.hungryReduceInrervalHour;
	}
	
	public static double gethungryReducePoint()
	{
		return sInstance.hungryReducePoint;
	}

	/// <summary>
	/// Unlike getPrizeList(int), this reads ParamManager's prize parameters, not this component's
	/// PrizeList.
	/// </summary>
	public static PrizeParam[]	getPrizeList()
	{
		return ParamManager.GetPrizeParameter().prizeList;
	}

	public static int getSweetsSpawningFrequency()
	{
		return sInstance.sweetsSpawningFrequency;
	}

	public static int[] getFeverTimeTable()
	{
		return sInstance.feverTime;
	}

	public static int[] getUraModeLevelTable()
	{
		return sInstance.uraModeLv;
	}

	public static float[] getUraModeDanceSpeed()
	{
		return sInstance.uraModeDanceSpeed;
	}
}
