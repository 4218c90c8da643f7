/*
 * Tracks how many of each of 60 sweets the player holds, stored per index through Data, and
 * derives collection progress and bonus ratios from those counts. init must run first: it finds
 * the spawn point and ParameterEditor, loads the counts and creates the queue that the prize queue
 * methods use. Changes to the counts go through updateTakenCount, which recounts the distinct
 * sweets held and raises the ratio-changed flag. CreateSweets draws a weighted random prize
 * allowed at the current level and spawns it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public static class SweetsState {
	public enum BONUS {
		BIG_COIN,
		LONG_COIN,
		WALL_COIN,
		FOOD_RATE,
		FEVER_TIME,
		NUM
	};

	/// <summary>
	/// The getters and adders ignore indices outside 0 to 59.
	/// </summary>
	public const int MAX_SWEETS_NUM = 60;

	static int[] sweetsNum       = new int[MAX_SWEETS_NUM];

	static private PrizeParam[] prizeList = null;

	/// <summary>
	/// This is the number of sweet indices whose count is above zero.
	/// </summary>
	static private int takenCount = 0;

	/// <summary>
	/// The queue is null until init runs, so the queue methods need init first.
	/// </summary>
	static private Queue prizeQueue = null;
	static private GameObject sweetSpawnPoint = null;

	private static ParameterEditor parameter = null;

	private static List<Prize> list = new List<Prize>();
	
	public static GameObject SweetSpawnPoint { get { return sweetSpawnPoint; } }

	public static void init() {
		sweetSpawnPoint = GameObject.Find("SweetsSpawnPoint");
		parameter = GameObject.Find("ParameterEditor").GetComponent<ParameterEditor>();
		load();
		prizeQueue = new Queue();
	}

	public static void reset() {
		for( int i = 0; i < MAX_SWEETS_NUM; i++ ) {
			sweetsNum[i] = 0;
			save();
		}
	}

	static public void save() {
		for( int i = 0; i < MAX_SWEETS_NUM; i++ ) {
			Data.SetFoodCount(i, sweetsNum[i]);
		}
	}

	static public void load() {
		for( int i = 0; i < MAX_SWEETS_NUM; i++ ) {
			sweetsNum[i] = Data.GetFoodCount(i);
		}
		prizeList = ParameterEditor.getPrizeList();
		updateTakenCount();
	}

	static public int getSweetsNum(int i) {
		if( i < 0 || i >= MAX_SWEETS_NUM ) {
			return 0;
		}

		return sweetsNum[i];
	}

	static public void addSweetsNum(int i, int n) {
		if( i < 0 || i >= MAX_SWEETS_NUM ) {
			return;
		}

		sweetsNum[i] += n;
		Data.SetFoodCount(i, sweetsNum[i]);
		updateTakenCount();
		
		// The saved value is read back; a count of exactly 1, for example going from 0 to 1,
		// reports the new distinct count.
		if( Data.GetFoodCount(i) == 1 ) {
			Native.TrackPrizeCount(getAchievement());
		}
	}

	static public int getPrizePointByIndex(int i) {
        // Every valid index is worth 1 point, and an out-of-range index gives -1.
        return (i < 0 || i >= MAX_SWEETS_NUM) ? -1 : 1;
	}

	static private bool isValueChanged = false;

	/// <returns><c>true</c>, if ratio value changed was gotten, <c>false</c> otherwise.</returns>
	static public bool getRatioValueChanged() {
		return isValueChanged;
	}

	static public void setRatioValueChanged(bool flag) {
		isValueChanged = flag;
	}

	static public bool hasPrize() {
		return getPrizeCount() > 0;
	}

	static public int getPrizeCount() {
		return prizeQueue.Count;
	}

	static public void enqueuePrize(int prizeNo) {
		prizeQueue.Enqueue(prizeNo);
	}

	static public int dequeuePrize() {
		return (int)prizeQueue.Dequeue();
	}

	static private void updateTakenCount() {
		int count = 0;

		for( int i = 0; i < MAX_SWEETS_NUM; i++ ) {
			if( sweetsNum[i] > 0 ) {
				count++;
			}
		}

		takenCount = count;			
		// The flag is set on every recount even if the count did not change; consumers can reset
		// it with setRatioValueChanged(false).
		setRatioValueChanged(true);
	}

	static public float getAchievementRate() {
		// Example: 15 distinct sweets out of 60 gives 0.25.
		return (float)takenCount / MAX_SWEETS_NUM;
	}

	static public int getAchievement() {
		return takenCount;
	}



	static public float getBonusRatio(BONUS bonus) {
		return getBonusCountToRatio(bonus);
	}


	static public float getBonusCountToRatio(BONUS bonus) {
		float ratio = 0;

		PrizeParameter pp = ParamManager.GetPrizeParameter();
		PrizeBaseParam[] pbps = pp.prizeBaseList;
		PrizeRewardParam prp = null;

		// The bonus entries are scanned from last to first. The first entry of the requested kind
		// whose three prize ids are all held adds its rate and stops the scan, so at most one rate
		// counts; if entries 4 and 2 both match, only entry 4's rate is returned.
		for( int l = pbps.Length-1; l >= 0 ; l-- ) {
			prp = pp.GetRewardParamId(pbps[l].rewardID);
			if( (prp.bonusKind == bonus) &&
			    sweetsNum[pbps[l].prizeId[0]] > 0 &&
				sweetsNum[pbps[l].prizeId[1]] > 0 &&
				sweetsNum[pbps[l].prizeId[2]] > 0 ) {
				ratio += prp.bonusRate;
				break;
			}
		}

		// prp stays null only when prizeBaseList is empty; otherwise ratio remains 0 when no entry
		// matched.
		if( prp == null ) {
			return 0.0f;
		}

		return ratio;
	}

	static public int checkBonus(BONUS bonus) {
		int prizeId = -1;
		
		return prizeId;
	}

	public static GameObject CreateSweets() {
		int[] rows = null;
		int random = -1;
		Prize prize = null;

		// Get the current level
		int level = LvState.getLv();

		// Collect the prizes that can appear at the current level
		list.Clear();
		// This keeps the prizes whose AppearanceLevel is at or below the current level, in list
		// order.
		for (int i = 0; i < parameter.PrizeList.Length; i++) {
			prize = parameter.PrizeList[i];

			if( prize.AppearanceLevel <= level ) {
				list.Add(prize);
			}
		}

		if( list.Count <= 0 ) {
			return null;
		}

		// Lottery to get the prize
		rows = new int[list.Count];
		for (int i = 0; i<list.Count; i++) {
			rows[i] = list[i].AppearancePer;
		}
		// The weights are the AppearancePer values, and the index that Util.dice returns is
		// range-checked before use.
		random = Util.dice(rows);		
		if( random < 0 || random >= list.Count ) {
			return null;
		}
		
		prize = list[random];
		if( prize == null ) {
			return null;
		}
		
		// Create prize
		GameObject prizeObj = (GameObject)Object.Instantiate(prize.PrizeObject, sweetSpawnPoint.transform.position, prize.PrizeObject.transform.rotation);
		// The index is zero-padded to two digits: 7 gives "Food07" and 12 gives "Food12".
		prizeObj.name = "Food" + (prize.Index < 10 ? ("0" + prize.Index.ToString()) : prize.Index.ToString());
		prizeObj.layer = (int)Common.Layer.PUSHOBJECT;
		
		// Give the prize a random rotation
		prizeObj.transform.localRotation = Quaternion.Euler(Random.Range(0, 360), Random.Range(0, 360), Random.Range(0, 360));
		
		// Add the prize object list
		SpawnedObjectManager.addPrizeList(prizeObj.gameObject);
		return prizeObj;
	}

	public static bool isUraModeActivatable() {
		// This is true only when all 60 indices have a count above zero.
		return (MAX_SWEETS_NUM == takenCount);
	}
}
