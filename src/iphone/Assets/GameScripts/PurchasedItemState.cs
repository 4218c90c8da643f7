/*
 * Holds the shop's fever candy count and four speaker unlock values in static fields, mirrored to
 * PlayerPrefs under keys prefixed by Property.SaveVersion(). init reads them into memory. The add,
 * sub and set calls change one value and then save writes all of them back. reset writes zeros to
 * storage only, so the fields keep their values until load runs.
 */
using UnityEngine;

public static class PurchasedItemState
{
	public const int			MAX_SPEAKER					=	4;

	static int					feverCandyNum				=	0;

	public enum Speaker
	{
		FR,
		FL,
		BR,
		BL
	}

  	/// <summary>
  	/// Indexed by the Speaker enum's int value, so FR through BL map to slots 0 to 3.
  	/// </summary>
  	static int[]				unlockedSpeaker				=	new int[MAX_SPEAKER];

  	static public void init()
  	{
    	load();
  	}

  	static public void reset()
  	{
    	PlayerPrefs.SetInt(Property.SaveVersion() + "shopFeverCandy", 0);
    	for( int i = 0; i < MAX_SPEAKER; i++ ) {
      		PlayerPrefs.SetInt(Property.SaveVersion() + "shopSpeaker" + i, 0);
    	}
    	PlayerPrefs.Save();
  	}

	/// <summary>
	/// State Save
	/// </summary>
	static public void save()
	{
		PlayerPrefs.SetInt(Property.SaveVersion() + "shopFeverCandy", feverCandyNum);
    	for( int i = 0; i < MAX_SPEAKER; i++ ) {
      		PlayerPrefs.SetInt(Property.SaveVersion() + "shopSpeaker" + i, unlockedSpeaker[i]);
    	}
		PlayerPrefs.Save();
	}

	/// <summary>
	/// State Load
	/// </summary>
	static public void load()
	{
		feverCandyNum = PlayerPrefs.GetInt(Property.SaveVersion() + "shopFeverCandy", 0);
    	for( int i = 0; i < MAX_SPEAKER; i++ ) {
      		unlockedSpeaker[i] = PlayerPrefs.GetInt(Property.SaveVersion() + "shopSpeaker" + i, 0);
    	}
	}

  	static public void addFeverCandyNum(int num) {
		// Zero or negative amounts return early without saving.
		if( num <= 0 ) {
			return;
		}
    	feverCandyNum += num;
    	save();
 	}

  	static public void subFeverCandyNum() {
    	feverCandyNum--;
    	// Clamped so extra subtractions leave the count at zero instead of negative.
    	if( feverCandyNum < 0 ) {
      		feverCandyNum = 0;
    	}
    	save();
  	}

  	static public int getFeverCandyNum() {
    	return feverCandyNum;
  	}

  	static public void setSpeakerState(Speaker spType, int val) {
    	unlockedSpeaker[(int)spType] = val;
    	save();
  	}

	static public int getSpeakerState(Speaker spType) {
    	return unlockedSpeaker[(int)spType];
	}
}
