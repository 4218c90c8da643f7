/*
 * Tracks experience and levels for the costume currently worn, and checks unlock conditions for
 * costumes and candy messages, all stored through Data. AddClothExp adds one point to the current
 * costume and raises its level when the exp table threshold for that level is met. At the top
 * level it unlocks the costume's dance and calls CheckUnlock. CheckUnlock tests every locked
 * costume against its stage, costume-level, coin and fever conditions, then runs ChackCandy, which
 * shows at most one candy message per call.
 */
using UnityEngine;

public static class ClothState
{
	/// <summary>
	/// Loaded on first use in ChackCandy and kept for later calls.
	/// </summary>
	private static CandyParameter candyParam = null;

	public static int CurrentCloth
	{
		get
		{
			return Data.GetCurrentClothe();
		}
	}


	public static void AddClothExp ()
	{
		int currentLevel = Data.GetClotheLevel ( CurrentCloth );
		// The level cap is MaxLevel - 1, and exp stops growing once it is reached; if MaxLevel
		// were 5, leveling would stop at 4.
		if ( currentLevel >= ClotheParameter.MaxLevel - 1 )
		{
			return;
		}

		Data.SetClotheExp( CurrentCloth, Data.GetClotheExp( CurrentCloth )+1 );

		ClotheParam param= ParamManager.GetClotheParamId( CurrentCloth );
		DanceParam danceParam= ParamManager.GetDanceParamId( param.danceId );
		// expTable is indexed by the level before the increase, and exp is reset to 0 on level-up,
		// so each level counts from zero.
		if ( Data.GetClotheExp( CurrentCloth ) >= param.expTable[currentLevel] )
		{
			Data.SetClotheLevel( CurrentCloth, currentLevel+1 );
			Data.SetClotheExp( CurrentCloth, 0 );

			// Reaching the cap shows two messages and unlocks the dance. It then rechecks costume
			// unlocks, because other costumes can require a level of 4 or more on this one.
			if ( currentLevel+1 >= ClotheParameter.MaxLevel - 1 )
			{
				GUIManager.SetMessage( MESSAGETYPE.COSTUME_MAX );
				GUIManager.SetMessage( MESSAGETYPE.NEWDANCE_COSTUME );
				Data.SetUnlockDance( (int)danceParam.action,1);
				CheckUnlock ();
			}
			
		}
	}

	public static int GetClothLevel()
	{
		return Data.GetClotheLevel( CurrentCloth );
	}

	public static int GetClothExp()
	{
		return Data.GetClotheExp( CurrentCloth );
	}

	public static void CheckUnlock()
	{
		ClotheParam	[]clothes = ParamManager.GetClotheParameter().list;
		bool msgFlag00 = false;
		// flag holds one decimal digit per condition: stage 1, costume 10, coin 100, fever 1000. A
		// condition that is not used counts as met, so 1111 means all are met; an unmet coin
		// condition gives 1011.
		int flag = 0;	

		for (int i=0; i < clothes.Length; i++)
		{
			//　既に解放済みかチェック
			if(Data.GetClotheUnlock(i) > -1)
			{
				continue;
			}

			flag = 0;
			ClotheParam param = clothes[ i ];
			if ( param.isStage == true ) {
				if ( Data.GetStageUnlock( param.targetStage ) == true && Data.IsCurrentedStage( param.targetStage ) == true ) {
					flag++;
				}
			
			}else {
				flag++;
			}
			
			if ( param.isCostume == true ) {
				if ( Data.GetClotheLevel( param.targetCosID ) >= 4 ) {
					flag+=10;
				}
			}else {
				flag+=10;
			}
			
			if ( param.isCoin == true ) {
				if ( CoinState.getMaxCoinNum() >= param.targetCoinCount ) {
					flag+=100;
				}
			}else {
				flag+=100;
			}
			
			if ( param.isFever == true ) {
				if ( Data.GetMaxFeverCoinCount() >= param.targetFeverCoin ) {
					flag+=1000;
				}
			}else {
				flag+=1000;
			}

			if ( flag == 1111 ) {
				Data.SetClotheUnlock(i,1);
				Data.SetNewClotheNum(i,1);
				Native.TrackCostumeNum(i);
				// msgFlag00 limits the call to one NEW_COSTUME message even when several costumes
				// unlock.
				if ( msgFlag00 == false ) {
					msgFlag00 = true;
                    GUIManager.SetMessage( MESSAGETYPE.NEW_COSTUME ); // 衣装着替え
				}
			}
		}
		ChackCandy ();
	}

	public static void UnlockAllClothe()
	{
		// Returns without any change when Property.release is true.
		if ( Property.release == true )
		{
			return;
		}

		ClotheParam	[]clothes = ParamManager.GetClotheParameter().list;
		for (int i=0; i < clothes.Length; i++)
		{
			//　既に解放済みかチェック
			if(Data.GetClotheUnlock(i) > -1)
			{
				continue;
			}
			Data.SetClotheUnlock(i,1);
			Data.SetNewClotheNum(i,1);
		}
	}


	public static string GetLevelString ( int lv )
	{
		// Levels at or above MaxLevel show the max label with a leading space; lower levels show
		// the number.
		if ( lv >= ClotheParameter.MaxLevel )
		{
			//文字列を取得してここで状態を格納
			return " " + GameStrings.GetString( "CostumeLvMax" );
		}
		return lv.ToString();
	}

	private static void ChackCandy ()
	{
		if ( candyParam == null )
		{
			candyParam = ParamManager.GetCandyParameter();
		}
		CandyParam param = null;
		int flag = 0;	
		// The digit order differs from CheckUnlock: coin is 1 and uses LvState points, fever is 10
		// and uses CoinState.getCoinCount, stage is 100, costume is 1000.
		for (int i=0; i < candyParam.list.Length; i++)
		{								
			if ( Data.IsCandyMsg( i ) == true ) {
				continue;
			}
			
			flag = 0;
			param = candyParam.list[ i ];
			if ( param.isCoin == true ) {
				if ( LvState.getNowPoint() >= param.targetCoinCount ) {
					flag+=1;
				}
			}else {
				flag+=1;
			}
			
			if ( param.isFever == true ) {
				if ( CoinState.getCoinCount() >= param.targetFeverCoin ) {
					flag+=10;
				}
			}else {
				flag+=10;
			}
			
			if ( param.isStage == true ) {
				if ( Data.GetStageUnlock( param.targetStage ) == true && Data.IsCurrentedStage( param.targetStage ) == true ) {
					flag+=100;
				}
			}else {
				flag+=100;
			}
			
			if ( param.isCostume == true ) {
				if ( Data.GetClotheLevel( param.targetCosID ) >= 4 ) {
					flag+=1000;
				}
			}else {
				flag+=1000;
			}
			
			if ( flag == 1111 ) {
                GUIManager.SetMessage(MESSAGETYPE.CANDY); // キャンディ
                Data.SetCandyMsg(i);
				// Stops at the first candy that qualifies, so later ones wait for another call;
				// SetCandyMsg makes IsCandyMsg skip this one from now on.
				break;
			}
		}
	}
}
