/*
 * Runs the game's top-level state machine from a single persistent MonoBehaviour. Start passes
 * scene references to a cMainGameState, then initializeGame loads data and initializes the static
 * state classes. Each frame, Update steps from INITIALIZE to either MAIN or an opening camera
 * sequence that ends in MAIN. Once in MAIN, both Update and LateUpdate forward to the main game
 * state. Other members pause or resume time, save the state classes, and pass fever and preview
 * requests on through the shared instance.
 */
using UnityEngine;

public class GameStateManager : MonoBehaviour {
	public   GameObject          p_ParticleBigHit;
	public   GameObject          p_SoundBigHit;	
	public   GameObject          p_SoundRegister;
	public	 GameObject			 p_ActionFCoin;
	
	public	 Camera				 p_MainCamera;
	public	 KumaActionManager  p_KumaActionManager;

	public   GameObject          p_EffMapChange;
	public   GameObject          p_EffClothChange;
	public   GameObject          p_EffFever;
	public	 GameObject 		 p_EffSlot;
	               
	private STATE				m_State;	

    // サウンド用オブジェ
    private SoundManager         m_SoundMan;

	public	cMainGameState		m_MainGameState = new cMainGameState();
	public enum STATE {
		INITIALIZE,
		MAIN,
		MENU,
		HELP,
		OPTION,
		PRIZE,
		SHOP,
		FRIEND,
		NUM,
		OPENING,
		COSTUME,
		DANCE,
		FOOD,
		STAGE,
		RANKING,
		DANCEDIALOG,
		COSTUMEDIALOG,
		FOODDIALOG,
        STAGEDIALOG,
		MENUDIALOG,
		FEVERCANDYDIALOG,
		COSTUMELOCKDIALOG,
		GUIDIALOG
	};


	public static GameStateManager sInstance = null;
	
	/// <summary>
	/// Only the first GameStateManager is kept, and it survives scene loads. Later copies destroy
	/// their own GameObject and return before replacing sInstance.
	/// </summary>
	void Awake () {
		if(sInstance != null){
			Destroy(this.gameObject);
			return;
		}
		
		sInstance = this;
		DontDestroyOnLoad(this.gameObject);
	}

	/// <summary>
	/// The references must be copied before initializeGame runs m_MainGameState.Initialize. A scene
	/// object named "SoundManager" must exist, because the result of Find is used without a null
	/// check.
	/// </summary>
	void Start () {
		m_MainGameState.p_ParticleBigHit = p_ParticleBigHit; 
		m_MainGameState.p_SoundBigHit = p_SoundBigHit;
		m_MainGameState.p_SoundRegister = p_SoundRegister;
		m_MainGameState.p_ActionFCoin = p_ActionFCoin;
		
		m_MainGameState.p_EffFever = p_EffFever;
		// サウンド取得
		GameObject	obj = GameObject.Find( "SoundManager");
		m_SoundMan = obj.GetComponent<SoundManager>();
		sInstance.initializeGame ();
	}
	/// <summary>
	/// 更新処理.
	/// </summary>
	void Update () {
		FPSState.countUp();
		ResolutionAdjustment.CalculateScreenRate();
		// INITIALIZE lasts exactly one frame: skipop sends it straight to MAIN, and otherwise it
		// starts the opening. States without a case here do nothing per frame.
		switch ( m_State ) {
		case STATE.INITIALIZE:
				if (Property.skipop)
				{
					SetNextState ( STATE.MAIN );
				}
				else
				{
					SetNextState ( STATE.OPENING );
					openingGame ();
				}
			break;
		case STATE.OPENING:
			// finishOpeningGame switches the state to MAIN, so it runs only once, on the first
			// frame the camera animation is no longer playing.
			if (p_MainCamera.animation.isPlaying == false) {
				finishOpeningGame();
			}
			break;      
		case STATE.MAIN:
			UpdateMain();
            break;
		case STATE.HELP:
			break;
		case STATE.OPTION:
			break;
		case STATE.PRIZE:
			break;		
		case STATE.SHOP:
			break;
		}		
	}
	void LateUpdate()
	{
		switch( m_State )
		{
		case STATE.INITIALIZE:
			break;
		case STATE.MAIN:
			LateUpdateMain();
			break;
		case STATE.HELP:
			break;
		case STATE.OPTION:
			break;
		case STATE.PRIZE:
			break;
		case STATE.SHOP:
			break;
		}		
	}


	//----------- public functions ---------//
	/// <summary>
	/// Game state manager のインスタンス取得
	/// </summary>
	/// <returns>
	/// The GameStateManager instance.
	/// </returns>
	public static GameStateManager getInstance()
	{
		return GameStateManager.sInstance;
	}
	/// <summary>
	/// Pausing goes through the quit path, so PlayerPrefs are also flushed when the app is paused,
	/// not only when it quits.
	/// </summary>
	void OnApplicationPause (bool iPause) {
		if (iPause) {
			OnApplicationQuit();
		}
	}
	void OnApplicationQuit () {
		PlayerPrefs.Save ();
	}
	
	//　BGMを切ったりする
	public void SoundPause( string iPause )
	{
		// Only the exact string "true" stops the BGM; any other value does nothing.
		if( iPause == "true" ){
			m_SoundMan.StopBGM();
		}else{
		}
	}
	//----------------------------------//
	void initializeGame () {
		// The key is prefixed with the save version. On the first run under a given version the
		// flag goes from 0 to 1 and is written to disk at once.
		if (PlayerPrefs.GetInt (Property.SaveVersion()+"install") == 0) {
			PlayerPrefs.SetInt (Property.SaveVersion()+"install", 1);
			PlayerPrefs.Save ();
		}
		
		Data.InitData ();

        // A missing or zero WAKE_LOCK value turns screen lock mode on, and any non-zero value
        // turns it off.
        if (PlayerPrefs.GetInt(Property.SaveVersion() + "WAKE_LOCK", 0) == 0){
            Native.setScreenLockMode(true);
        }else{
            Native.setScreenLockMode(false);			
        }
	

		// タッチしてよいかどうか
		DisplayState.init();
		// 城内のコイン数
		CoinState.init ();
		SweetsState.init ();
		LvState.init ();
		KumaLvState.init ();
		HungryState.init ();
		PurchasedItemState.init ();
        
        // The main game state is initialized last, after all the static state classes it may read.
        m_MainGameState.Initialize(); // Game Timer Counter

		return;
	}
	void openingGame () {
		Time.timeScale = 1.0f;
		if(GUIManager.Instance != null)
		{
			GUIManager.HideFaceGUI();
			GUIManager.HideTutorial();
		}
		
		p_KumaActionManager.setMotion (KumaActionManager.Actions.Happy, 1.0f);
		p_MainCamera.animation.Play("OpeningCamera");
	}
	void finishOpeningGame() {
		// ゲームスタート
		SetNextState( STATE.MAIN );
		GUIManager.ShowFaceGUI();
		GUIManager.ShowTouchHere ();
		p_KumaActionManager.setMotion (KumaActionManager.Actions.Walk, 0.5f);
	}
    /// <summary>
    /// Saves the same six state classes that initializeGame initializes, in the same order.
    /// </summary>
    public void saveGame(){
		CoinState.save ();
		SweetsState.save ();
		LvState.save ();
		KumaLvState.save ();
		HungryState.save ();
		PurchasedItemState.save();
    }
    public void loadGame(){
    }
	/// <summary>
	/// A timeScale of 0 stops scaled time. openingGame and resumeGame both set it back to 1.
	/// </summary>
	public void pauseGame () {
		Time.timeScale = 0.0f;
	}
	public void resumeGame () {
		Time.timeScale = 1.0f;
	}
	
	public bool IsPreview()
	{
		return m_MainGameState.IsPreView();
	}
	public STATE GetState()
	{
		return m_State;
	}
	public bool SetFeverCoin ( Vector3 pos, bool force ) {
		return m_MainGameState.SetFeverCoin ( pos, force );
	}

	/// <summary>
	/// Returns false and leaves m_State unchanged when the target equals the current state.
	/// </summary>
	public bool SetNextState ( STATE state ) {
		if ( state == m_State )
		{
			return false;
		}

		m_State = state;
		return true;
	}

	public void ReqPreView( KumaActionManager.DanceActions danceID ) {
		m_MainGameState.ReqPreView(danceID );
	}

	public void ReqEnding ( ) {
		m_MainGameState.StartEnding ();
	}

	public void UpdateMain () {
		m_MainGameState.Update ();
    }

	public void LateUpdateMain () {
		m_MainGameState.LateUpdate ();
	}

	public int GetFeverCount()
	{
		return m_MainGameState.GetFeverCount();
	}

    public SoundManager GetSoundMan() {
        return m_SoundMan;
    }
    /// <summary>
    /// Reads through the static instance, so it needs Awake to have run first.
    /// </summary>
    public static bool IsFever(bool state){
        return GameStateManager.getInstance().m_MainGameState.IsFever(state);
    }
	public static bool IsFeverCoinFirst () {
		return GameStateManager.getInstance ().m_MainGameState.FeverCoinFirst;
	}
}
