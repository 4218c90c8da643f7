using UnityEngine;
using System;
using System.Globalization;

/// <summary>
/// All keys are prefixed with Property.SaveVersion(), so changing that value makes every getter
/// here fall back to its default. Setters only stage values in PlayerPrefs; Save() or
/// SetDailyPresentStatus() writes them to disk.
/// </summary>
public static class Data
{
	private const string BOOT_SERVER_TIME = "BootServerTime";
	
	//-- 定数

	//-- 定数　AplicationPlayerPrefs

	private const int	SPEAKER_MAX		= 4;

	/// <summary>
	/// デイリープレゼントの獲得可能状態
	/// </summary>
	private static bool m_DairyPresentEnable = false ;

	/// <summary>
	/// PlayerPrefsの初期化
	/// </summary>
	public static void Initialize()
	{
	}

	/// <summary>
	/// PlayerPrefsのデータを消去
	/// </summary>
	public static void Clear()
	{
	}

	/// <summary>
	/// データ保存
	/// </summary>
	public static bool Save()
	{
		if(Property.release == false) {
			Debug.Log( "!!!!Save!!!!" );
		}
		// Flushes all staged PlayerPrefs writes to disk. The result is always true.
		PlayerPrefs.Save();
		return (true);
	}

	/// <summary>
	/// データ初期化
	/// ゲームに必要なデータ初期化
	/// </summary>
	public static void InitData()
	{
		// GetGameInitialize() is true while the GAME_INIT flag is still 0, so this block runs once
		// per save version. After SetGameInitialize() it is skipped until the version prefix
		// changes.
		if(GetGameInitialize()) {
			SetGameInitialize();

			// Starting unlocks are dance 1, clothe 0 and stage 0.
			SetUnlockDance(1, 1);
			
			SetClotheUnlock(0, 1);
			
			SetStageUnlock(0, 1);

			// These calls write 0 and so clear the new flag for clothe 0 and stage 0. They do not
			// raise it.
			SetNewClothe(0);
			SetNewStage(0);
			
			StageParameter param = ParamManager.GetStageParameter();
			// Each piece is given an explicit 0 or 1 from pieceInit, so a piece that is false
			// there is stored as 0 rather than left unset.
			for (int stage = 0; stage < param.list.Length; stage++) {
				for (int piece = 0; piece < StageParameter.pieceCount; piece++) {
					if (param.list[stage].pieceInit[piece]) {
						SetStagePiecePossession(stage, piece, 1);
					}else{
						SetStagePiecePossession(stage, piece, 0);
					}
				}
			}
		}

	}


	//-- ゲーム初期化

	public static void SetGameInitialize ()
	{
		// Writes the flag only while it is unset. Nothing in this class resets it to 0.
		if(GetGameInitialize()) {
			PlayerPrefs.SetInt( Property.SaveVersion()+"GAME_INIT", 1 );
		}
	}

	/// <summary>
	/// ゲームの初期化をチェック
	/// </summary>
	/// <returns><c>true</c>, if game initialize was gotten, <c>false</c> otherwise.</returns>
	public static bool GetGameInitialize ()
	{
		// The result is inverted: true means initialization has not run yet.
		int bFlag = PlayerPrefs.GetInt(Property.SaveVersion()+"GAME_INIT", 0);

		if (bFlag == 0) {
			return true;
		}
		
		return false;
	}


	//-- 最終終了時間

	/// <summary>
	/// 最終終了時間を保存
	/// </summary>
	/// <param name="time">Time.</param>
	public static void SetLastTime (DateTime time)
	{
		// With no stored value GetLastTime() returns the current time. On the first call, a time
		// earlier than now is therefore dropped.
		DateTime temp = GetLastTime();

		// 時間をさかのぼる場合は保存しない
		if (temp > time) {
			return;
		}

		// The invariant culture keeps the text parseable by GetLastTime() whatever the device
		// locale is. The default "G" form keeps whole seconds only.
		PlayerPrefs.SetString(Property.SaveVersion()+"LAST_TIME", time.ToString(CultureInfo.InvariantCulture));
	}

	public static DateTime GetLastTime ()
	{
		// The fallback is formatted the same way as stored values, so Parse accepts it.
		string strTemp = PlayerPrefs.GetString(Property.SaveVersion()+"LAST_TIME", DateTime.Now.ToString(CultureInfo.InvariantCulture));
		return DateTime.Parse( strTemp, CultureInfo.InvariantCulture );
	}

	/// <summary>
	/// デイリープレゼントの獲得状態を起動時に行う処理 
	/// 保存しているデータから日付が変わるようならデイリープレゼント獲得可能 
	/// 日付が変わっていなければ獲得不可
	/// </summary>
	
	public static void UpdateDailyPresentStatus()
	{
		DateTime currentTime = Native.GetApplicationBootTime();

		// An empty string means no boot time has been stored under this save version yet.
		// SetDailyPresentStatus() is the only writer shown.
		string lastBootTimeStr = PlayerPrefs.GetString(Property.SaveVersion() + BOOT_SERVER_TIME, string.Empty);
		
		if (lastBootTimeStr.Equals(string.Empty)) {
			SetDailyPrenset(true);
		}
		else {
			DateTime lastBootTime = DateTime.Parse(lastBootTimeStr, CultureInfo.InvariantCulture);
			// Fields are compared one by one. Last 31 Jan and now 1 Feb: Day 1 > 31 fails, but
			// Month 2 > 1 passes, so the present is granted. An earlier clock grants nothing. This
			// method only ever sets the flag to true.
			if ((currentTime.Day > lastBootTime.Day) || (currentTime.Month > lastBootTime.Month) || (currentTime.Year > lastBootTime.Year)) {
				SetDailyPrenset(true);	//　プレゼント獲得 ok 
			}
		}
	}
	
	/// <summary>
	 /// デイリープレゼントの状態を記録 今の時間を保存しておく
	 /// 起動時と前回の起動時の年月日と比べ獲得可能なのか不可なのかを決める 
	 /// </summary>
	 
	public static void SetDailyPresentStatus()
	{
		DateTime currentTime = Native.GetApplicationBootTime();
		// Call this after UpdateDailyPresentStatus(). Calling it first would compare the boot time
		// with itself and grant nothing. It saves immediately so the time survives an abrupt quit.
		PlayerPrefs.SetString(Property.SaveVersion() + BOOT_SERVER_TIME, currentTime.ToString(CultureInfo.InvariantCulture));
		PlayerPrefs.Save();
	}
	
	/// <summary>
	/// デイリープレゼントを獲得可能であるか
	/// </summary>
	/// <returns><c>true</c>, if daily present was ised, <c>false</c> otherwise.</returns>
	 
	public static bool IsDailyPresent()
	{
		return m_DairyPresentEnable;
	}
	
	/// <summary>
	/// デイリープレゼントの獲得可能状態を設定する
	/// </summary>
	
	public static void SetDailyPrenset( bool enable ) 
	{
		// Held in memory only, so it starts false on every launch until UpdateDailyPresentStatus()
		// runs.
		m_DairyPresentEnable = enable ;
	}


	//-- レビュー処理

	public static void SetReView ()
	{
		PlayerPrefs.SetInt(Property.SaveVersion()+"REVIEW_CHECK", 1);
	}
	
	public static bool GetReView ()
	{
		int bFlag = PlayerPrefs.GetInt(Property.SaveVersion()+"REVIEW_CHECK", 0);
		
		if (bFlag == 0) {
			return (false) ;
		}
		
		return (true) ;
	}


	//-- 音量関係

	/// <summary>
	/// BGMの有効状態を取得
	/// </summary>
	/// <returns><c>true</c>, if bgm enable was gotten, <c>false</c> otherwise.</returns>
	public static bool GetBgmEnable ()
	{
		// The stored value is a mute flag. 0 (the default) means enabled, and the setter's val is
		// stored as is, so any nonzero val disables.
		int temp = PlayerPrefs.GetInt(Property.SaveVersion()+"SOUND_BGM_MUTE", 0);

		if (temp == 0) {
			return (true) ;
		}
		return (false) ;
	}
	
	/// <summary>
	/// BGMの有効状態を設定
	/// </summary>
	public static void SetBgmEnable (int val)
	{
		PlayerPrefs.SetInt(Property.SaveVersion()+"SOUND_BGM_MUTE", val);
	}
	
	/// <summary>
	/// SEの有効状態を取得
	/// </summary>
	/// <returns><c>true</c>, if se enable was gotten, <c>false</c> otherwise.</returns>
	public static bool GetSEEnable ()
	{
		int temp = PlayerPrefs.GetInt(Property.SaveVersion()+"SOUND_SE_MUTE", 0);

		if (temp == 0) {
			return (true) ;
		}
		return (false) ;
	}
	
	/// <summary>
	/// SEの有効状態を設定
	/// </summary>
	public static void SetSEEnable (int val)
	{
		PlayerPrefs.SetInt(Property.SaveVersion()+"SOUND_SE_MUTE", val);
	}
	
	/// <summary>
	/// 効果音(フィーバー中のBGM)の有効状態を取得
	/// </summary>
	/// <returns><c>true</c>, if feverBGM enable was gotten, <c>false</c> otherwise.</returns>
	public static bool GetFeverBGMEnable ()
	{
		// Unlike the other sound flags, this one defaults to 1, so fever BGM reads as disabled
		// until 0 is stored.
		int temp = PlayerPrefs.GetInt(Property.SaveVersion()+"FEVER_BGM", 1);

		if (temp == 0) {
			return (true) ;
		}
		return (false) ;
	}
	
	/// <summary>
	/// 効果音(フィーバー中のBGM)の有効状態を設定
	/// </summary>
	public static void SetFeverBGMEnable (int val)
	{
		PlayerPrefs.SetInt(Property.SaveVersion()+"FEVER_BGM", val);
	}

	/// <summary>
	/// 端末振動の有効状態を取得
	/// </summary>
	/// <returns><c>true</c>, if vibrate enable was gotten, <c>false</c> otherwise.</returns>
	public static bool GetVibrateEnable ()
	{
		int temp = PlayerPrefs.GetInt(Property.SaveVersion()+"SOUND_VIBE_MUTE", 0);

		if (temp == 0) {
			return (true) ;
		}
		return (false) ;
	}
	
	/// <summary>
	/// 端末振動の有効状態を設定
	/// </summary>
	public static void SetVibrateEnable (int val)
	{
		PlayerPrefs.SetInt(Property.SaveVersion()+"SOUND_VIBE_MUTE", val);
	}

	//-- スクリーンロック

	/// <summary>
	/// スクリーンロックの有効状態を取得
	/// </summary>
	/// <returns><c>true</c>, if screen lock enable was gotten, <c>false</c> otherwise.</returns>
	public static bool GetScreenLockEnable ()
	{
		// As with the sound flags, 0 (the default) reads as enabled.
		int temp = PlayerPrefs.GetInt(Property.SaveVersion()+"WAKE_LOCK", 0);
		
		if (temp == 0) {
			return (true) ;
		}

		return (false) ;
	}
	
	/// <summary>
	/// スクリーンロックの有効状態を設定
	/// </summary>
	public static void SetScreenLockEnable (int val)
	{
		PlayerPrefs.SetInt(Property.SaveVersion()+"WAKE_LOCK", val);
	}

	/// <summary>
	/// フィーバー演出の有効状態を取得
	/// </summary>
	/// <returns><c>true</c>, if fever effect enable was gotten, <c>false</c> otherwise.</returns>
	public static bool GetFeverEffectEnable ()
	{
		// Here the sense is direct. Only 1 counts as enabled, and the default is enabled.
		int temp = PlayerPrefs.GetInt(Property.SaveVersion()+"FEVER_EFFECT", 1);
		
		if (temp == 1) {
			return (true) ;
		}

		return (false) ;
	}
	
	/// <summary>
	/// フィーバー演出の有効状態を設定
	/// </summary>
	public static void SetFeverEffectEnable (int val)
	{
		PlayerPrefs.SetInt(Property.SaveVersion()+"FEVER_EFFECT", val);
	}

	public static bool GetPayUser ()
	{
		// Only exactly 1 counts. The setter only ever writes 1, and nothing here clears it.
		int temp = PlayerPrefs.GetInt(Property.SaveVersion()+"P_USER", 0);
		
		if (temp == 1) {
			return (true) ;
		}
		
		return (false) ;
	}
	
	public static void SetPayUser ()
	{
		PlayerPrefs.SetInt(Property.SaveVersion()+"P_USER", 1);
	}

	//-- コイン関係
	/// <summary>
	/// フィーバー時間設定
	/// </summary>
	public static void SetCandyCount (int val)
	{
		if (val < 0) {
			val = 0;
		}
		PlayerPrefs.SetInt(Property.SaveVersion()+"SHOP_FEVERCANDY", val);
	}

	public static void AddCandyCount (int val)
	{
		// A negative val subtracts. A result below zero is stored as 0, e.g. count 3 with val -5
		// gives 0.
		int work = GetCandyCount();
		if (work < 0) {
			work = 0;
		}
		work += val;

		SetCandyCount (work);
	}

	/// <summary>
	/// フィーバー時間取得
	/// </summary>
	/// <returns>The fever time.</returns>
	public static int GetCandyCount ()
	{
		int temp = PlayerPrefs.GetInt(Property.SaveVersion()+"SHOP_FEVERCANDY", 0);
		
		if (temp < 0) {
			temp = 0;
		}

		return (temp) ;
	}


	/// <summary>
	/// スピーカー解放設定
	/// </summary>
	/// <param name="num">Number.</param>
	/// <param name="val">Value.</param>
	public static void SetSpeakerUnlock (int num, int val)
	{
		// num is clamped into 0..SPEAKER_MAX-1, so num 9 writes slot 3. The getter does not clamp,
		// so GetSpeakerUnlock(9) reads a key this setter never writes and returns false.
		if (num < 0) {
			num = 0;
		}else
		if (num >= SPEAKER_MAX) {
			num = SPEAKER_MAX-1;
		}
		
		PlayerPrefs.SetInt(Property.SaveVersion()+"SHOP_SPEAKER"+num, val);
	}

	/// <summary>
	/// スピーカー解放取得
	/// </summary>
	/// <returns><c>true</c>, if speaker unlock was gotten, <c>false</c> otherwise.</returns>
	public static bool GetSpeakerUnlock (int num)
	{
		int temp = PlayerPrefs.GetInt(Property.SaveVersion()+"SHOP_SPEAKER"+num, 0);
		
		if (temp < 0) {
			temp = 0;
		}
		
		return (temp > 0);
	}

	/// <summary>
	/// コイン枚数設定
	/// </summary>
	public static void SetCoinCount (int val)
	{
		if (val < 0) {
			val = 0;
		}

		PlayerPrefs.SetInt(Property.SaveVersion()+"COIN_COUNT", val);
	}
	
	/// <summary>
	/// コイン枚数取得
	/// </summary>
	/// <returns>The coin count.</returns>
	public static int GetCoinCount ()
	{
		int temp = PlayerPrefs.GetInt(Property.SaveVersion()+"COIN_COUNT", 0);

		if (temp < 0) {
			temp = 0;
		}

		return (temp) ;
	}

	/// <summary>
	/// フィーバーチャンス出現枚数設定
	/// </summary>
	public static void SetMaxFeverCoinCount (int val)
	{
		if (val < 0) {
			val = 0;
		}
		
		// The stored value only ever rises. With 50 stored, a val of 40 leaves it unchanged.
		if (val > GetMaxFeverCoinCount()) {
			PlayerPrefs.SetInt(Property.SaveVersion()+"MAX_FEVER", val);
		}
	}
	
	/// <summary>
	/// フィーバーチャンス出現枚数取得
	/// </summary>
	/// <returns>The Max fever count.</returns>
	public static int GetMaxFeverCoinCount ()
	{
		int temp = PlayerPrefs.GetInt(Property.SaveVersion()+"MAX_FEVER", 0);
		
		if (temp < 0) {
			temp = 0;
		}
		
		return (temp) ;
	}

	/// <summary>
	/// クマレベル設定
	/// </summary>
	public static void SetKumaLevel (int val)
	{
		if (val < 0) {
			val = 0;
		}
		
		PlayerPrefs.SetInt(Property.SaveVersion()+"KUMA_LEVEL", val);
	}
	
	/// <summary>
	/// クマレベル取得
	/// </summary>
	/// <returns>The kuma level.</returns>
	public static int GetKumaLevel ()
	{
		int temp = PlayerPrefs.GetInt(Property.SaveVersion()+"KUMA_LEVEL", 0);
		
		if (temp < 0) {
			temp = 0;
		}
		
		return (temp) ;
	}

	/// <summary>
	/// プレイヤーレベル設定
	/// </summary>
	public static void SetPlayerLevel (int val)
	{
		if (val < 0) {
			val = 0;
		}
		
		PlayerPrefs.SetInt(Property.SaveVersion()+"PLAYER_LEVEL", val);
	}
	
	/// <summary>
	/// プレイヤーレベル取得
	/// </summary>
	/// <returns>The player level.</returns>
	public static int GetPlayerLevel ()
	{
		int temp = PlayerPrefs.GetInt(Property.SaveVersion()+"PLAYER_LEVEL", 0);
		
		if (temp < 0) {
			temp = 0;
		}
		
		return (temp) ;
	}

	/// <summary>
	/// 空腹ポイント
	/// </summary>
	/// <param name="val">Value.</param>
	public static void SetHungryPoint (int val)
	{
		if (val < 0) {
			val = 0;
		}
		
		PlayerPrefs.SetInt(Property.SaveVersion()+"HUNGRY_POINT", val);
	}
	
	/// <summary>
	/// 空腹ポイント取得
	/// </summary>
	/// <returns>The hungry point.</returns>
	public static int GetHungryPoint ()
	{
		int temp = PlayerPrefs.GetInt(Property.SaveVersion()+"HUNGRY_POINT", 0);
		
		if (temp < 0) {
			temp = 0;
		}
		
		return (temp) ;
	}

	/// <summary>
	/// 現在装備中の衣装
	/// </summary>
	/// <param name="val">Value.</param>
	public static void SetCurrentClothe (int val)
	{
		if (val < 0) {
			val = 0;
		}
		
		PlayerPrefs.SetInt(Property.SaveVersion()+"CURRENT_CLOTHE", val);
	}
	
	/// <summary>
	/// 現在装備中の衣装
	/// </summary>
	/// <returns>The current clothe.</returns>
	public static int GetCurrentClothe ()
	{
		int temp = PlayerPrefs.GetInt(Property.SaveVersion()+"CURRENT_CLOTHE", 0);
		
		if (temp < 0) {
			temp = 0;
		}

		return (temp) ;
	}


	/// <summary>
	/// 現在装備中のScene
	/// </summary>
	/// <param name="val">Value.</param>
	public static void SetCurrentStage (int val)
	{
		if (val < 0) {
			val = 0;
		}

		PlayerPrefs.SetInt(Property.SaveVersion()+"CURRENT_STAGE", val);

		// Also marks the stage as having been current. This class never clears that mark.
		SetCurrentedStage (val, 1);
	}

	/// <summary>
	/// 現在装備中のScene
	/// </summary>
	/// <returns>The current stage.</returns>
	public static int GetCurrentStage ()
	{
		int temp = PlayerPrefs.GetInt(Property.SaveVersion()+"CURRENT_STAGE", 0);

		if (temp < 0) {
			temp = 0;
		}
		
		return (temp) ;
	}

	/// <summary>
	/// 衣装解放
	/// </summary>
	/// <param name="num">Number.</param>
	/// <param name="val">Value.</param>
	public static void SetClotheUnlock (int num, int val)
	{
		if (val < 0) {
			val = 0;
		}

		PlayerPrefs.SetInt (Property.SaveVersion() + "UNLOCK_CLOTHE" + num, val);
	}
	
	/// <summary>
	/// 衣装解放取得
	/// -1	ロック中
	/// 0	解放済み
	/// 1	新規解放
	/// </summary>
	/// <returns>The clothe unlock state.</returns>
	public static int GetClotheUnlock (int num)
	{
		// A missing key reads as -1 (locked). Anything lower is lifted to -1.
		int temp = PlayerPrefs.GetInt (Property.SaveVersion() + "UNLOCK_CLOTHE" + num, -1);

		if (temp < -1) {
			temp = -1;
		}

		if (Property.debugMax) {
			temp = 1;
		}

		// This check runs last, so the equipped clothe reports 2 even over debugMax. It therefore
		// always counts as possessed.
		if (GetCurrentClothe() == num) {
			temp = 2;
		}

		return (temp) ;
	}

	public static bool IsClothePossession (int num)
	{
		return GetClotheUnlock(num) > 0 ? true : false;
	}


	/// <summary>
	/// 衣装レベル設定
	/// </summary>
	/// <param name="num">Number.</param>
	/// <param name="val">Value.</param>
	public static void SetClotheLevel (int num, int val)
	{
		if (val < 0) {
			val = 0;
		}
		
		PlayerPrefs.SetInt (Property.SaveVersion() + "UNLOCK_CLOTHE_LEVEL_" + num, val);
	}
	
	/// <summary>
	/// 衣装レベル取得
	/// </summary>
	/// <returns>The clothe level.</returns>
	public static int GetClotheLevel (int num)
	{
		int temp = PlayerPrefs.GetInt (Property.SaveVersion() + "UNLOCK_CLOTHE_LEVEL_" + num, 0);
		
		if (temp < 0) {
			temp = 0;
		}

		return (temp) ;
	}

	/// <summary>
	/// 衣装EXP設定
	/// </summary>
	/// <param name="num">Number.</param>
	/// <param name="val">Value.</param>
	public static void SetClotheExp (int num, int val)
	{
		if (val < 0) {
			val = 0;
		}
		
		PlayerPrefs.SetInt (Property.SaveVersion() + "UNLOCK_CLOTHE_EXP" + num, val);
	}
	
	/// <summary>
	/// 衣装EXP取得
	/// </summary>
	/// <returns>The clothe exp.</returns>
	public static int GetClotheExp (int num)
	{
		int temp = PlayerPrefs.GetInt (Property.SaveVersion() + "UNLOCK_CLOTHE_EXP" + num, 0);
		
		if (temp < 0) {
			temp = 0;
		}

		return (temp) ;
	}


	/// <summary>
	/// ステージ解放
	/// </summary>
	/// <param name="stage">Stage.</param>
	/// <param name="val">Value.</param>
	public static void SetStageUnlock (int stage, int val)
	{
		if (val < 0) {
			val = 0;
		}
		
		PlayerPrefs.SetInt (Property.SaveVersion() + "UNLOCK_STAGE" + stage, val);
	}
	
	/// <summary>
	/// ステージ解放取得
	/// </summary>
	/// <returns><c>true</c>, if stage unlock was gotten, <c>false</c> otherwise.</returns>
	public static bool GetStageUnlock (int stage)
	{
		int temp = PlayerPrefs.GetInt (Property.SaveVersion() + "UNLOCK_STAGE" + stage, 0);
		
		if (temp < 0) {
			temp = 0;
		}

		if (Property.debugMax) {
			temp = 1;
		}
		
		return (temp > 0);
	}
	
	/// <summary>
	/// 解放済みのステージNoを返す
	/// </summary>
	/// <returns>The latest unlock stage number.</returns>
	public static int GetLatestUnlockStageNum ()
	{
		StageParameter param = ParamManager.GetStageParameter();

		// 解放済みの最後のステージナンバーを探す
		for (int num = param.list.Length-1; num >= 0; num--) {
			if (GetStageUnlock (num) == true) {
				return (num);
			}
		}

		return (-1);
	}

	/// <summary>
	/// 現在プレイしていたステージか 設定
	/// </summary>
	public static void SetCurrentedStage (int num, int val)
	{
		PlayerPrefs.SetInt (Property.SaveVersion() + "CURRENTED_STAGE" + num, val);
	}

	/// <summary>
	/// 現在プレイしていたステージか 取得
	/// </summary>
	public static bool IsCurrentedStage (int num)
	{
		int temp = PlayerPrefs.GetInt (Property.SaveVersion() + "CURRENTED_STAGE" + num, 0);
		
		if (temp < 0) {
			temp = 0;
		}
		
		return (temp > 0);
	}


	/// <summary>
	/// ステージピースコンプリート設定
	/// </summary>
	/// <param name="stage">Stage.</param>
	/// <param name="val">Value.</param>
	public static void SetStagePieceComplete (int stage, int val)
	{
		if (val < 0) {
			val = 0;
		}
		
		PlayerPrefs.SetInt (Property.SaveVersion() + "UNLOCK_STAGEPIECECOMP" + stage, val);
	}
	
	/// <summary>
	/// ステージピースコンプリート取得
	/// </summary>
	/// <returns><c>true</c>, if stage piece complete, <c>false</c> otherwise.</returns>
	public static bool IsStagePieceComplete (int stage, int piece)
	{
		int temp = PlayerPrefs.GetInt (Property.SaveVersion() + "UNLOCK_STAGEPIECECOMP" + stage, 0);
		
		if (temp < 0) {
			temp = 0;
		}

		return (temp > 0) ;
	}

	/// <summary>
	/// ステージピース解放設定
	/// </summary>
	/// <param name="stage">Stage.</param>
	/// <param name="piece">Piece.</param>
	/// <param name="val">Value.</param>
	public static void SetStagePiecePossession (int stage, int piece, int val)
	{
		if (val < 0) {
			val = 0;
		}
		
		// The key joins stage and piece digits directly, e.g. stage 2 and piece 3 give the suffix
		// "23".
		PlayerPrefs.SetInt (Property.SaveVersion() + "UNLOCK_STAGEPIECE" + stage + piece, val);
	}
	
	/// <summary>
	/// ステージピース解放取得
	/// </summary>
	/// <returns><c>true</c>, if stage piece is possessed, <c>false</c> otherwise.</returns>
	public static bool IsStagePiecePossession (int stage, int piece)
	{
		int temp = PlayerPrefs.GetInt (Property.SaveVersion() + "UNLOCK_STAGEPIECE" + stage + piece, 0);
		
		if (temp < 0) {
			temp = 0;
		}

		if (Property.debugMax) {
			temp = 1;
		}

		return (temp > 0) ;
	}
	
	public static int GetStagePiecePosCount (int stage)
	{
		int count = 0;

		// With debugMax on, this always returns pieceCount.
		for (int piece = 0; piece < StageParameter.pieceCount; piece++) {
			if (IsStagePiecePossession(stage, piece) == true) {
				count++;
			}
		}

		return (count);
	}


	/// <summary>
	/// ダンス解放設定
	/// </summary>
	/// <param name="dance">Dance.</param>
	/// <param name="val">Value.</param>
	public static void SetUnlockDance (int dance, int val)
	{
		if (val < 0) {
			val = 0;
		}
		
		PlayerPrefs.SetInt (Property.SaveVersion() + "UNLOCK_SDANCE" + dance, val);
	}
	
	/// <summary>
	/// ダンス解放取得
	/// </summary>
	/// <returns><c>true</c>, if dance unlock was gotten, <c>false</c> otherwise.</returns>
	public static bool IsUnlockDance (int dance)
	{
		int temp = PlayerPrefs.GetInt (Property.SaveVersion() + "UNLOCK_SDANCE" + dance, 0);
		
		if (temp < 0) {
			temp = 0;
		}

		if (Property.debugMax) {
			temp = 1;
		}

		if (temp > 0) {
		}
		
		return (temp > 0) ;
	}

	/// <summary>
	/// ごちそう設定
	/// </summary>
	/// <param name="num">Number.</param>
	/// <param name="val">Value.</param>
	public static void SetFoodCount (int num, int val)
	{
		// No clamping here. The getter lifts negatives to 0.
		PlayerPrefs.SetInt(Property.SaveVersion()+"sweets"+num, val);
	}
	
	/// <summary>
	/// ごちそう取得
	/// </summary>
	/// <returns>The food count.</returns>
	public static int GetFoodCount (int num)
	{
		int temp = PlayerPrefs.GetInt(Property.SaveVersion()+"sweets"+num, 0);
		
		if (temp < 0) {
			temp = 0;
		}

		// debugMax forces 1, so every food counts as obtained in GetFoodUnlockRate().
		if (Property.debugMax) {
			temp = 1;
		}

		return (temp) ;
	}


	/// <summary>
	/// 衣装完成率を返す
	/// </summary>
	/// <returns>The unlock rate.</returns>
	public static float GetClotheUnlockRate ()
	{
		float rate = 0.0f;

		// Only values above 0 count. A stored 0 does not count, but the equipped clothe (2) does.
		for (int i = 0; i < ParamManager.GetClotheParameter().list.Length; i++) {
			if (Data.GetClotheUnlock(i) > 0) {
				rate += 1.0f;
			}
		}

		// Result is a 0..1 fraction, e.g. 3 of 4 gives 0.75. An empty list gives 0/0 = NaN, which
		// never passes the >= 1.0f test in IsEndingCheck().
		rate /= ParamManager.GetClotheParameter().list.Length;

		return rate;
	}

	/// <summary>
	/// ダンスの完成率を返す
	/// </summary>
	/// <returns>The unlock rate.</returns>
	public static float GetDanceUnlockRate ()
	{
		float rate = 0.0f;

		DanceParam[] list = ParamManager.GetDanceParameter().list;
		for (int i = 0; i < list.Length; i++) {
			// Unlocks are looked up by each entry's action value, not by its list index.
			if (Data.IsUnlockDance((int)list[i].action)) {
				rate += 1.0f;
			}
		}

		rate /= ParamManager.GetDanceParameter().list.Length;
		
		return rate;
	}

	/// <summary>
	/// ごちそうの完成率を返す
	/// </summary>
	/// <returns>The unlock rate.</returns>
	public static float GetFoodUnlockRate ()
	{
		float rate = 0.0f;
		
		for (int i = 0; i < ParamManager.GetPrizeParameter().prizeList.Length; i++) {
			// Food is checked by prize list index, so indexes passed to SetFoodCount must match
			// prizeList.
			if (Data.GetFoodCount(i) > 0) {
				rate += 1.0f;
			}
		}

		rate /= ParamManager.GetPrizeParameter().prizeList.Length;
		
		return rate;
	}

	/// <summary>
	/// ステージの完成率を返す
	/// </summary>
	/// <returns>The unlock rate.</returns>
	public static float GetStageUnlockRate ()
	{
		float rate = 0.0f;
		
		for (int i = 0; i < ParamManager.GetStageParameter().list.Length; i++) {
			if (Data.GetStageUnlock(i) == true) {
				rate += 1.0f;
			}
		}

		rate /= ParamManager.GetStageParameter().list.Length;
		
		return rate;
	}

	/// <summary>
	/// 新規フラグ取得
	/// </summary>
	/// <returns><c>true</c>, if new clothe, <c>false</c> otherwise.</returns>
	public static bool IsNewClothe (int num)
	{
		int clotheNum = PlayerPrefs.GetInt (Property.SaveVersion() + "NEW_CLOTHE_" + num, 0);

		return (clotheNum > 0);
	}

	/// <summary>
	/// 新規フラグ設定
	/// </summary>
	public static void SetNewClothe (int num)
	{
		// Always writes 0, which clears the flag. Use SetNewClotheNum(num, 1) to raise it.
		SetNewClotheNum (num, 0);
	}

	public static void SetNewClotheNum(int num, int val) 
	{
		PlayerPrefs.SetInt (Property.SaveVersion() + "NEW_CLOTHE_" + num, val);
	}

	/// <summary>
	/// 新規フラグ取得
	/// </summary>
	/// <returns><c>true</c>, if new stage, <c>false</c> otherwise.</returns>
	public static bool IsNewStage (int num)
	{
		int newStage = PlayerPrefs.GetInt (Property.SaveVersion() + "NEW_STAGE_" + num, 0);
		
		return (newStage > 0);
	}

	/// <summary>
	/// 新規フラグ設定
	/// </summary>
	public static void SetNewStage (int num)
	{
		// Always writes 0, which clears the flag. Use SetNewStageNum(num, 1) to raise it.
		SetNewStageNum (num, 0);
	}

	public static void SetNewStageNum(int num, int val) 
	{
		PlayerPrefs.SetInt (Property.SaveVersion() + "NEW_STAGE_" + num, val);
	}

	/// <summary>
	/// キャンディ獲得メッセージ表示済みフラグ取得
	/// </summary>
	/// <returns><c>true</c>, if candy message was shown, <c>false</c> otherwise.</returns>
	public static bool IsCandyMsg (int num)
	{
		int candyMsg = PlayerPrefs.GetInt (Property.SaveVersion() + "GETCANDY_MESSAGE_" + num, 0);
		
		return (candyMsg > 0);
	}

	public static void SetCandyMsg(int num) 
	{
		PlayerPrefs.SetInt (Property.SaveVersion() + "GETCANDY_MESSAGE_" + num, 1);
	}

	/// <summary>
	/// エンディング再生チェック
	/// </summary>
	/// <returns>エンディングチェックの値 (0: まだクリアしていない)</returns>
	public static int IsEndingCheck ()
	{
		// まだ見えてないけど、クリアしてるか？
		if (Data.GetEndingCheck () == 0) {
			// The ending needs all four rates at 100%. Once 1 is stored, the outer check skips
			// this work on later calls.
			bool dance = Data.GetDanceUnlockRate () >= 1.0f;
			bool clothe = Data.GetClotheUnlockRate () >= 1.0f;
			bool food = Data.GetFoodUnlockRate () >= 1.0f;
			bool stage = Data.GetStageUnlockRate () >= 1.0f;

			// 全部100%
			if (dance && clothe && food && stage) {
				// エンディング
				Data.SetEndingCheck (1);	// クリアしました
			}
		}

		// Returns the stored value, so any nonzero value set through SetEndingCheck() passes
		// through unchanged.
		return Data.GetEndingCheck ();
	}
	
	/// <summary>
	/// エンディング再生チェック
	/// </summary>
	/// <returns>The ending check.</returns>
	public static int GetEndingCheck ()
	{
		return PlayerPrefs.GetInt (Property.SaveVersion() + "ENDING_CHECK", 0);
	}
	
	/// <summary>
	/// エンディング再生チェック
	/// </summary>
	public static void SetEndingCheck (int num)
	{
		PlayerPrefs.SetInt (Property.SaveVersion() + "ENDING_CHECK", num);
	}

}
