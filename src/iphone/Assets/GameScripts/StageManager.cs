/*
 * Swaps the stage scenery (base, pusher, left wall and right wall) and loads the map-piece texture
 * for the stage after the latest unlocked one. Static ReqChangeStage only stores m_NextId. Update
 * then calls ExecChangeStage, which loads the four prefabs, destroys the old instances, saves the
 * stage through Data, and may restart the BGM and play a change effect. Only one request is held
 * at a time: m_NextId is -1 when idle, and a second request is refused until the first has run. A
 * value of -100 in m_LatestUnlockStage makes the next Update re-read the unlock state and reload
 * the piece texture.
 */
using UnityEngine;

public class StageManager : MonoBehaviour {
	public Transform BackGround;
	public Transform Pusher;
	public Transform WallLeft;
	public Transform WallRight;

	public Material[] PieceMaterials;

	/// <summary>
	/// The request state is static so ReqChangeStage needs no instance; Start overwrites m_NextId
	/// with the saved stage, which drops any earlier request.
	/// </summary>
	static StageManager instance;
	static int m_CurrentId;
	static int m_NextId;
	static int m_MaxId;
	static bool m_pause;
	static bool m_isBgm;

	GameObject m_StageObj;
	GameObject m_PusherObj;
	GameObject m_WallLeftObj;
	GameObject m_WallRightObj;

	static int m_LatestUnlockStage;
	static int m_OldStageNum;

	Texture2D m_PieceTexture;


	bool m_FirstLoad;

	public static StageManager Instance {
		get { return instance; }
	}

	// Use this for initialization
	void Start () {
		instance = this;

		m_CurrentId = -1;
		m_NextId = -1;
		m_pause = false;

		m_StageObj = null;
		m_PusherObj = null;
		m_WallLeftObj = null;
		m_WallRightObj = null;

		// The stage count is used only to build the debug map buttons.
		m_MaxId = ParamManager.GetStageParameter().list.Length;

		m_NextId = Data.GetCurrentStage();

		m_isBgm = true;

		// -100 is the sentinel that makes Update fetch the latest unlocked stage; ChangeMappiece
		// sets it again.
		m_LatestUnlockStage = -100;
		m_PieceTexture = null;
		// Every piece material starts with no texture, and LoadMappieceTexture then fills only the
		// slot after the latest unlocked stage.
		for( int i = 0; i < PieceMaterials.Length; i++ ) {
			PieceMaterials[i].mainTexture = null;
		}

		m_FirstLoad = true;
		// Loads the saved stage at once; m_FirstLoad suppresses the unlock check and the change
		// effect for this call.
		ExecChangeStage();
	}
	
	// Update is called once per frame
	void Update () {
		if( m_NextId >= 0 ) {
			ExecChangeStage();
		}

		// m_OldStageNum is set to the same value, and ReleaseMappieceTexture uses it to choose
		// which material to clear.
		if( m_LatestUnlockStage == -100 ) {
			m_LatestUnlockStage = Data.GetLatestUnlockStageNum();
			m_OldStageNum = m_LatestUnlockStage;
		}

		// This is retried every frame while no piece texture is held, including after
		// LoadMappieceTexture returned early.
		if( m_PieceTexture == null ) {
			LoadMappieceTexture();
		}
	}

	void OnGUI() {
		if (Property.release) {
			return;
		}

		if (!Property.drawOnGui) {
			return;
		}

		if (!ProductionManager.isOnGui) {
			return;
		}
		
		int x = Screen.width-96+8;
		int y = Screen.height/2-192+150;
		const int size = 28;
		
		if( GUI.Button(new Rect(x,0+y-50,96,48), "Wall")) {
			WallManager.Instance.AppearWall(20000);
		}
		if( GUI.Button(new Rect(x,0+y,96,48), "Puase Pusher")) {
			PuaseBG(!m_pause);
		}
		for( int i = 0; i < m_MaxId ; i++ ) {
			if( GUI.Button(new Rect(x,0+y+size*2+(size+2)*i,72,size-2), "-> MAP "+i)) {
				ReqChangeStage(i,true);
			}
		}
	}

	public void PuaseBG(bool isPause) {
		m_pause = isPause;
		Pusher.animation.enabled = !isPause;
	}

	public static bool ReqChangeStage(int num, bool bgmChange) {
		if(!Property.release) {
			Debug.Log(m_NextId+" = "+num);
		}
		// A pending request blocks new ones; the caller gets false and has to ask again after the
		// change runs.
		if( m_NextId != -1 ) {
			return false;
		}

		m_NextId = num;
		m_isBgm = bgmChange;


		return true;
	}

	public static int GetStageNum() {
		return Data.GetCurrentStage();
	}

	public void ExecChangeStage() {
		if( m_NextId == -1 ) {
			return;
		}
		// Requesting the stage already shown clears the request without reloading anything or
		// touching the BGM.
		if( m_CurrentId == m_NextId ) {
			m_NextId = -1;
			return;
		}

		StageParam stp = ParamManager.GetStageParamId(m_NextId);
		if( stp == null ) {
			m_NextId = -1;
			return;
		}

		if(!Property.release) {
			Debug.Log(stp.name);
		}

		// The request is cleared here, before any prefab is loaded.
		m_CurrentId = m_NextId;
		m_NextId = -1;


		// Example: modelId 7 gives "m007", so the prefabs loaded are "Stage/m007/m007base",
		// "m007pusher", "m007lwall" and "m007rwall".
		string modelName = "m"+string.Format("{0:D3}",stp.modelId);
		string path = "Stage/"+modelName;
		
		GameObject obj = null;

		if(!Property.release) {
			Debug.Log("ExecChangeStage : "+path+"/"+modelName+"base");
		}
		obj = (GameObject)Object.Instantiate(Resources.Load(path+"/"+modelName+"base"));
		if( obj != null ) {
			obj.transform.parent = BackGround;
			obj.transform.localPosition = Vector3.zero;
			obj.transform.localRotation = Quaternion.identity;
			obj.transform.localScale = Vector3.one;
			// Each old instance is destroyed only after its replacement has been parented and
			// placed.
			Object.Destroy(m_StageObj);
			m_StageObj = obj;

			if(!Property.release) {
				Debug.Log("Load base");
			}
		}

		obj = (GameObject)Object.Instantiate(Resources.Load(path+"/"+modelName+"pusher"));
		if( obj != null ) {
			obj.transform.parent = Pusher;
			obj.transform.localPosition = new Vector3(0f,0.022f,-0.045f);
			obj.transform.localRotation = Quaternion.identity;
			obj.transform.localScale = Vector3.one;
			Object.Destroy(m_PusherObj);
			m_PusherObj = obj;

			if(!Property.release) {
				Debug.Log("Load pusher");
			}
		}

		obj = (GameObject)Object.Instantiate(Resources.Load(path+"/"+modelName+"lwall"));
		if( obj != null ) {
			obj.transform.parent = WallLeft;
			obj.transform.localPosition = Vector3.zero;
			obj.transform.localRotation = Quaternion.identity;
			obj.transform.localScale = Vector3.one;
			Object.Destroy(m_WallLeftObj);
			m_WallLeftObj = obj;

			if(!Property.release) {
				Debug.Log("Load lwall");
			}
		}

		obj = (GameObject)Object.Instantiate(Resources.Load(path+"/"+modelName+"rwall"));
		if( obj != null ) {
			obj.transform.parent = WallRight;
			obj.transform.localPosition = Vector3.zero;
			obj.transform.localRotation = Quaternion.identity;
			// The right wall is mirrored on x.
			obj.transform.localScale = new Vector3(-1f,1f,1f);
			Object.Destroy(m_WallRightObj);
			m_WallRightObj = obj;

			if(!Property.release) {
				Debug.Log("Load rwall");
			}
		}

		// The unlock check is skipped for the initial load from saved data.
		if( !m_FirstLoad ) {
			ClothState.CheckUnlock();
		}

		Data.SetCurrentStage(m_CurrentId);

		if( GameStateManager.getInstance() != null ) {
			// The BGM restarts only outside fever and ending, and only when the request asked for
			// a BGM change.
			if( !GameStateManager.IsFever(false) && !GameStateManager.getInstance().m_MainGameState.IsEnding()  && m_isBgm ) {
				SoundManager.Instance.StopBGM();
				SoundManager.Instance.PlayBGM(1);
			}

			if( m_FirstLoad ) {
				m_FirstLoad = false;
			} else {
				// エフェクト
				GameObject eff = GameStateManager.getInstance().p_EffMapChange;
				Instantiate(eff);
			}
		}
	}

	public void LoadMappieceTexture() {
		// This needs m_LatestUnlockStage from Update, so the -100 sentinel and any negative value
		// return early. Example: a latest unlocked stage of 2 loads "Piece/Texture/p003" into
		// PieceMaterials[3].
		if( m_LatestUnlockStage < 0 ) {
			return;
		}
		// When the next stage's index is past the last material, nothing is loaded.
		if( m_LatestUnlockStage+1 < 0 || m_LatestUnlockStage+1 >= PieceMaterials.Length ) {
			return;
		}

		if( PieceMaterials[m_LatestUnlockStage+1] != null ) {
			// The previously held texture is unloaded first, and the material at m_OldStageNum+1
			// is cleared.
			ReleaseMappieceTexture();
			Texture2D tex = (Texture2D)Resources.Load("Piece/Texture/p"+string.Format("{0:D3}",m_LatestUnlockStage+1));
			if( tex != null ) {
				m_PieceTexture = tex;
				PieceMaterials[m_LatestUnlockStage+1].mainTexture = tex;
			}
		}
	}

	public void ReleaseMappieceTexture() {
		Resources.UnloadAsset(m_PieceTexture);
		PieceMaterials[m_OldStageNum+1].mainTexture = null;
		m_PieceTexture = null;
	}

	/// <summary>
	/// num is not range-checked and must index PieceMaterials. Only the most recently loaded
	/// texture is kept in m_PieceTexture for release.
	/// </summary>
	public void LoadMappieceTexture(int num) {
		if( PieceMaterials[num] != null ) {
			if(!Property.release) {
				Debug.Log("LoadPieceTex : "+num);
			}
		}
		Texture2D tex = (Texture2D)Resources.Load("Piece/Texture/p"+string.Format("{0:D3}",num));
		if( tex != null ) {
			m_PieceTexture = tex;
			PieceMaterials[num].mainTexture = tex;
		}
	}

	/// <summary>
	/// This unloads whichever texture was loaded last, whatever num is.
	/// </summary>
	public void ReleaseMappieceTexture(int num) {
		Resources.UnloadAsset(m_PieceTexture);
		PieceMaterials[num].mainTexture = null;
		m_PieceTexture = null;
	}

	public static void ChangeMappiece() {
		// The next Update re-reads the latest unlocked stage and reloads the piece texture.
		m_LatestUnlockStage = -100;
	}
}
