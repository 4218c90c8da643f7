/*
 * Drives a render-texture camera that films the Kuma model and shows it on a screen object through
 * a five-step sequence: slide the screen in, play a filter-open animation, track the model, play a
 * filter-close animation, slide back out. ReqStart and ReqEnd only queue state changes through
 * SetState, and LateUpdate applies the queued state after running the main step, so a change takes
 * effect on the next frame. Once in MAIN, a second state machine moves the camera between the
 * child anchor transforms. It glides or cuts between them on timers and aims at a bone of the
 * model every frame. ReqComboCamera forces the cut sequence with spotlight colours and an eruption
 * effect.
 */
using UnityEngine;

public class KumaCameraCtrl : MonoBehaviour
{
	public GameObject p_KumaRender; 
	public GameObject p_KumaCamera;
	public GameObject p_Screen;
	public GameObject p_ScreenBlack;

	public float	KumaWidth; 
	public float	KumaHeight; 
	public Vector2	LunchPos;  
	public Vector2	FeverPos;  
	public Vector3	FirstScale; 
	public Vector3	ScreenBackPos;
	public Vector3	ScreenFrontPos;
	public float KumaCutTime ;

	public enum STATE
	{ 
		READY = 0,
		OPEN,	  
		FILTER_OPEN,
		MAIN,	  
		FILTER_CLOSE,
		CLOSE,
		NUM,
	};
	public enum CAMERA_STATE
	{
		WAIT_00 = 0,
		WAIT_01,		 
		NORMAL_00,		 
		NORMAL_01,		 
		NORMAL_02,		 
		NORMAL_03,		 
		NORMAL_04,		 
		CUT_00,
		CUT_01,
		CUT_02,
		CUT_03,
		CUT_FRONT,
		NUM,
	};

	private ProductionManager m_ProductionManager;
	private GameObject	m_Kuma;
	private SkinnedMeshRenderer	m_KumaSkin; 
	private RenderTexture m_RenderTexture;
	private Transform	m_CameraFront;
	private Transform	m_CameraLeftUp;
	private Transform	m_CameraLeftDown;
	private Transform	m_CameraRightUp;
	private Transform	m_CameraRightDown;

	/// <summary>
	/// m_State is the state being run; m_NextState holds a pending change, with NUM meaning none.
	/// m_NextState starts at its default READY, so the first LateUpdate simply reapplies READY and
	/// then clears it to NUM.
	/// </summary>
	private STATE		m_State;
	private STATE		m_NextState;
	
	private GameObject	m_KumaRender; 
	private GameObject	m_KumaCamera;
	private GameObject	m_ScreenFilter;	
	private Vector3		m_Position;
	private Vector3		m_Scale;
	/// <summary>
	/// Shared by the open and close steps as a 0..1 slide factor: ExecOpen counts it up to 1 and
	/// ExecClose counts it back down to 0. A full cycle therefore leaves it at 0 for the next
	/// ReqStart.
	/// </summary>
	private float		m_Time;
	private Rect		m_Rect;
	private CAMERA_STATE	m_CameraState;
	/// <summary>
	/// Seconds left in the current camera state. m_CameraTimeMax keeps the starting value so
	/// gliding states can compute their progress.
	/// </summary>
	private float			m_CameraTime;
	private float			m_CameraTimeMax;
	/// <summary>
	/// Start point of the next glide. It is refreshed to the camera's current local position
	/// whenever a camera state ends, so each glide continues from where the previous one stopped.
	/// </summary>
	private Vector3			m_KumaCameraPosition;

	/// <summary>
	/// Set only by ReqComboCamera. While it is true, the cut states tint the spotlight, CUT_03
	/// triggers an eruption and leads into CUT_FRONT, and CUT_FRONT clears it.
	/// </summary>
	private bool			m_CameraCutGreatFlag;

	/// <summary>
	/// Start this instance.
	/// </summary>
	private void Start()
	{
		m_State = STATE.READY;

		// The camera sequence starts as a 2-second glide toward the front anchor. It only advances
		// once ExecMain runs in MAIN.
		SetCameraState(CAMERA_STATE.NORMAL_00,2);

		if(GameObject.Find("ProductionManager")){
			m_ProductionManager = GameObject.Find("ProductionManager").GetComponent<ProductionManager>();//カメラの表示情報			
		}
		m_Kuma = GameObject.Find("Kuma");

		// レンダー取得
		m_KumaRender = p_KumaRender;
		if(m_KumaRender){
			m_KumaRender.SetActive(false);
		}
		
		// カメラ取得
		m_KumaCamera = p_KumaCamera;
		m_KumaCamera.SetActive(false);
		// The camera's render texture is cached and then detached, so the camera draws nothing
		// into it until ReqStart reattaches it.
		m_RenderTexture = m_KumaCamera.camera.targetTexture;
		m_KumaCamera.camera.targetTexture = null;

		// スクリーン
		m_ScreenFilter = p_Screen.transform.FindChild("pPlane816").gameObject;
		ScreenEnable(false);

		// 行列
		m_CameraFront	= transform.FindChild("CamFront");
		m_CameraLeftUp	= transform.FindChild("CamLeftUp");
		m_CameraLeftDown = transform.FindChild("CamLeftDown");
		m_CameraRightUp = transform.FindChild("CamRightUp");
		m_CameraRightDown	= transform.FindChild("CamRightDown");
		// The first glide starts from the left-up anchor's position.
		m_KumaCameraPosition = m_CameraLeftUp.localPosition;

		// 時間
		m_Position	= Vector2.zero;
		m_Scale		= Vector2.zero;
		m_Time		= 0.0f;

		// くま取得
		if(GameObject.Find("kuma_body")){
			m_KumaSkin = GameObject.Find("kuma_body").GetComponent<SkinnedMeshRenderer>();
		}

		m_CameraCutGreatFlag = false;
	}

	/// <summary>
	/// Gets the kuma position.
	/// </summary>
	/// <returns>The kuma position.</returns>
	Vector3 GetKumaPosition()
	{
		Vector3 pos;
		
		// Takes the world position of bone index 6 of the model's skinned mesh and adds 0.2 to its
		// y. Every camera state aims at this point.
		pos = m_KumaSkin.bones [6].position;
		pos.y += 0.2f;//見るlocalPositionのyが高過ぎて撮ってしまうため下げる

		return pos;
	}
	
	/// <summary>
	/// Gets the kuma rotation.
	/// </summary>
	/// <returns>The kuma rotation.</returns>
	Quaternion GetKumaRotation()
	{
		// Rotation of the same bone. CUT_FRONT uses it to place the camera in front of the model.
		return m_KumaSkin.bones [6].rotation;
	}

	/// <summary>
	/// Update this instance.
	/// </summary>
	private void Update()
	{
		switch(m_State){
		case STATE.READY:
			break;
		case STATE.OPEN:
			ExecOpen();
			break;
		case STATE.FILTER_OPEN:
			ExecFilterOpen();
			break;
		case STATE.MAIN:
			break;
		case STATE.FILTER_CLOSE:
			ExecFilterClose();
			break;
		case STATE.CLOSE:
			ExecClose();
			break;
		}
	}

	/// <summary>
	/// Lates the update.
	/// </summary>
	private void LateUpdate()
	{
		// ExecMain runs here rather than in Update, so it reads bone positions after this frame's
		// Update calls. A state queued by any Exec method is applied at the end of this method.
		switch(m_State){
		case STATE.MAIN:
			ExecMain();
			break;
		}

		if(m_NextState != STATE.NUM){
			m_State = m_NextState;
			m_NextState = STATE.NUM;
		}
	}


	/// <summary>
	/// Sets the state.
	/// </summary>
	/// <param name="state">State.</param>
	private void SetState(STATE state)
	{ 
		m_NextState = state;
	}

	/// <summary>
	/// Sets the state of the camera.
	/// </summary>
	/// <param name="state">State.</param>
	private void SetCameraState(CAMERA_STATE state,float time)
	{ 
		m_CameraState = state;
		m_CameraTime = time;
		m_CameraTimeMax = time;
	}

	/// <summary>
	/// Reqs the start.
	/// </summary>
	public bool ReqStart(int kind)
	{
		// The READY check is skipped while the main game is ending, so a start request during the
		// ending always restarts the sequence.
		if(GameStateManager.getInstance().m_MainGameState.IsEnding() == false){
			if(m_State != STATE.READY){
				return false;
			}
		}
	
		// 座標設定
		if(kind == 0){
			m_Position = LunchPos;
		}
		if(kind == 1){
			m_Position = FeverPos;
		}
		
		// リサイズ
		Vector2 rate_vec = ResolutionAdjustment.GetScreenRate2();

		m_Scale.x = KumaWidth * rate_vec.x;
		m_Scale.y = KumaHeight * rate_vec.y;
	
		// 初期化
		if(m_KumaRender){
			m_KumaRender.transform.localPosition = m_Position;
			// The render object is placed at the chosen position with zero scale before it is made
			// visible.
			m_KumaRender.transform.localScale = new Vector3(0,0,0);
			m_KumaRender.SetActive(true);
		}
		
		m_KumaCamera.SetActive(true);

		// 演出初期化
		m_CameraCutGreatFlag = false;
	
		// ON
		m_KumaCamera.camera.targetTexture = m_RenderTexture;
		m_KumaCamera.SetActive(true);
		ScreenEnable(true);

		// Returns true with OPEN queued. ExecOpen begins running on the next frame.
		SetState(STATE.OPEN);
		return true;
	}

	/// <summary>
	/// Reqs the end.
	/// </summary>
	public bool ReqEnd()
	{
		// Ending is accepted only from OPEN, FILTER_OPEN or MAIN; requests in the other states
		// return false. The camera is detached and hidden at once, before the close animation
		// plays.
		if(m_State == STATE.READY ||
		   m_State == STATE.CLOSE ||
		   m_State == STATE.FILTER_CLOSE){
			return false;
		}

		// カメラオフ
		m_KumaCamera.camera.targetTexture = null;
		m_KumaCamera.SetActive(false);
		m_ScreenFilter.animation.Play("ScreenFilterClose");
		SetState(STATE.FILTER_CLOSE);

		return true;
	}

	/// <summary>
	/// Execs the open.
	/// </summary>
	public void ExecOpen()
	{
		// m_Time rises by the frame time and is capped at 1, so the slide takes about one second.
		// At 60 fps that is roughly 60 frames.
		m_Time += Time.deltaTime;

		if(m_Time >= 1){
			m_Time = 1.0f;
		}

		// During the game's ending, the screen faces the camera upright and slides from
		// ScreenBackPos to ScreenFrontPos with the black backing visible. Otherwise it sits at a
		// fixed spot, rotated 270 degrees on x, with no backing.
		if(GameStateManager.getInstance().m_MainGameState.IsEnding() == true){
			p_Screen.transform.position = Vector3.Lerp(ScreenBackPos, ScreenFrontPos, m_Time);
			p_Screen.transform.rotation = Quaternion.Euler(0, 180, 0);
			p_ScreenBlack.renderer.enabled = true;
		}else{
			p_Screen.transform.position = new Vector3(0, 1, 0);			
			p_Screen.transform.rotation = Quaternion.Euler(270, 180, 0);
			p_ScreenBlack.renderer.enabled = false;
		}

		if(m_Time >= 1.0f){
			m_ScreenFilter.animation.Play("ScreenFilterOpen");
		
			SetState(STATE.FILTER_OPEN);	
		}
	}

	/// <summary>
	/// Execs the filter open.
	/// </summary>
	public void ExecFilterOpen()
	{
		// 終了待ち
		if(m_ScreenFilter.animation.IsPlaying("ScreenFilterOpen")==true){
			return;
		}

		// くまカメラリサイズ
		p_KumaCamera.camera.rect= new Rect(0,0,2,1);

		SetState(STATE.MAIN);
	}

	/// <summary>
	/// Execs the main.
	/// </summary>
	public void ExecMain()
	{
		Vector3 posTarget = Vector3.zero;
		Vector3 posLerp;
		Quaternion rotLerp = Quaternion.identity;
		float timeMove = 0.0f;
	
		// 時間
		m_CameraTime -= Time.deltaTime;
		if(m_CameraTime <= 0.0f){
			m_CameraTime = 0.0f;
		}
		
		// Gliding states (WAIT_00 and NORMAL_00 to 04) move along progress = 1 - remaining/max
		// toward one anchor. For example, with max 2 and 0.5 seconds left the progress is 0.75.
		// Hold states (WAIT_01) and cut states snap to an anchor. Every state re-aims the camera
		// at GetKumaPosition each frame.
		switch(m_CameraState){
		case CAMERA_STATE.WAIT_00:
			timeMove = 1.0f - m_CameraTime/m_CameraTimeMax;
			posTarget = GetKumaPosition();			
			m_KumaCamera.transform.localPosition = Vector3.Lerp(m_KumaCameraPosition,m_CameraFront.localPosition,timeMove);
			m_KumaCamera.transform.localRotation = Quaternion.LookRotation(posTarget - m_KumaCamera.transform.localPosition);
																				
			if(m_CameraTime <= 0){
				// After reaching the front anchor, the camera holds there for a random 2 to 10
				// seconds.
				SetCameraState(CAMERA_STATE.WAIT_01,Random.Range(2.0f,10.0f));
			}
			break;

		case CAMERA_STATE.WAIT_01:		
			posTarget = GetKumaPosition();			
			m_KumaCamera.transform.localPosition = m_CameraFront.localPosition;
			m_KumaCamera.transform.localRotation = Quaternion.LookRotation(posTarget - m_KumaCamera.transform.localPosition);
			
			if(m_CameraTime <= 0){
				m_KumaCameraPosition = m_KumaCamera.transform.localPosition;
				// The integer Random.Range(0,5) gives 0 to 4, so 4 times in 5 a gliding shot is
				// chosen and once in 5 the cut sequence starts.
				if(Random.Range(0,5) <= 3){
					NormalCameraSelect(CAMERA_STATE.NUM);
				}
				else{
					SetCameraState(CAMERA_STATE.CUT_00,KumaCutTime);
				}
			}
			break;
		
		case CAMERA_STATE.NORMAL_00:
			timeMove = 1.0f - m_CameraTime/m_CameraTimeMax;
			posTarget = GetKumaPosition();			
			m_KumaCamera.transform.localPosition = Vector3.Lerp(m_KumaCameraPosition,m_CameraFront.localPosition,timeMove);
			m_KumaCamera.transform.localRotation = Quaternion.LookRotation(posTarget - m_KumaCamera.transform.localPosition);
			
			if(m_CameraTime <= 0){
				m_KumaCameraPosition = m_KumaCamera.transform.localPosition;
				// The state just played is passed in so NormalCameraSelect avoids repeating it. A
				// roll that would repeat it falls back to WAIT_00.
				NormalCameraSelect(CAMERA_STATE.NORMAL_00);
			}
			break;
		case CAMERA_STATE.NORMAL_01:
			timeMove = 1.0f - m_CameraTime/m_CameraTimeMax;
			posTarget = GetKumaPosition();			
			m_KumaCamera.transform.localPosition = Vector3.Lerp(m_KumaCameraPosition,m_CameraLeftDown.localPosition,timeMove);
			m_KumaCamera.transform.localRotation = Quaternion.LookRotation(posTarget - m_KumaCamera.transform.localPosition);
			
			if(m_CameraTime <= 0){
				m_KumaCameraPosition = m_KumaCamera.transform.localPosition;
				NormalCameraSelect(CAMERA_STATE.NORMAL_01);
			}
			break;
		case CAMERA_STATE.NORMAL_02:
			timeMove = 1.0f - m_CameraTime/m_CameraTimeMax;
			posTarget = GetKumaPosition();			
			m_KumaCamera.transform.localPosition = Vector3.Lerp(m_KumaCameraPosition,m_CameraRightUp.localPosition,timeMove);
			m_KumaCamera.transform.localRotation = Quaternion.LookRotation(posTarget - m_KumaCamera.transform.localPosition);
			
			if(m_CameraTime <= 0){
				m_KumaCameraPosition = m_KumaCamera.transform.localPosition;
				NormalCameraSelect(CAMERA_STATE.NORMAL_02);
			}
			break;
		case CAMERA_STATE.NORMAL_03:
			timeMove = 1.0f - m_CameraTime/m_CameraTimeMax;
			posTarget = GetKumaPosition();			
			m_KumaCamera.transform.localPosition = Vector3.Lerp(m_KumaCameraPosition,m_CameraRightDown.localPosition,timeMove);
			m_KumaCamera.transform.localRotation = Quaternion.LookRotation(posTarget - m_KumaCamera.transform.localPosition);
			
			if(m_CameraTime <= 0){
				m_KumaCameraPosition = m_KumaCamera.transform.localPosition;
				NormalCameraSelect(CAMERA_STATE.NORMAL_03);
			}
			break;
		case CAMERA_STATE.NORMAL_04:
			timeMove = 1.0f - m_CameraTime/m_CameraTimeMax;
			posTarget = GetKumaPosition();			
			m_KumaCamera.transform.localPosition = Vector3.Lerp(m_KumaCameraPosition,m_CameraFront.localPosition,timeMove);
			m_KumaCamera.transform.localRotation = Quaternion.LookRotation(posTarget - m_KumaCamera.transform.localPosition);
			
			if(m_CameraTime <= 0){
				m_KumaCameraPosition = m_KumaCamera.transform.localPosition;
				NormalCameraSelect(CAMERA_STATE.NORMAL_04);
			}
			break;
		// Hard cuts last KumaCutTime seconds each: left-down, right-down, left-up, then right-up.
		// In combo mode the spotlight turns red, green, blue, then cyan.
		case CAMERA_STATE.CUT_00:
			if(m_CameraCutGreatFlag){
				m_ProductionManager.SetSpotLightColor(false,Color.red);
			}
					
			posTarget = GetKumaPosition();			
			m_KumaCamera.transform.localPosition = m_CameraLeftDown.localPosition;
			m_KumaCamera.transform.localRotation = Quaternion.LookRotation(posTarget - m_KumaCamera.transform.localPosition);
			
			if(m_CameraTime <= 0){
				m_KumaCameraPosition = m_KumaCamera.transform.localPosition;
				SetCameraState(CAMERA_STATE.CUT_01,KumaCutTime);
			}
			break;
		case CAMERA_STATE.CUT_01:		
			if(m_CameraCutGreatFlag){
				m_ProductionManager.SetSpotLightColor(false,Color.green);
			}
			
			posTarget = GetKumaPosition();			
			m_KumaCamera.transform.localPosition = m_CameraRightDown.localPosition;
			m_KumaCamera.transform.localRotation = Quaternion.LookRotation(posTarget - m_KumaCamera.transform.localPosition);
			
			if(m_CameraTime <= 0){
				m_KumaCameraPosition = m_KumaCamera.transform.localPosition;
				SetCameraState(CAMERA_STATE.CUT_02,KumaCutTime);
			}
			break;
		case CAMERA_STATE.CUT_02:
			if(m_CameraCutGreatFlag){
				m_ProductionManager.SetSpotLightColor(false,Color.blue);
			}
			
			posTarget = GetKumaPosition();			
			m_KumaCamera.transform.localPosition = m_CameraLeftUp.localPosition;
			m_KumaCamera.transform.localRotation = Quaternion.LookRotation(posTarget - m_KumaCamera.transform.localPosition);
			
			if(m_CameraTime <= 0){
				m_KumaCameraPosition = m_KumaCamera.transform.localPosition;
				SetCameraState(CAMERA_STATE.CUT_03,KumaCutTime);
			}
			break;
		case CAMERA_STATE.CUT_03:
			if(m_CameraCutGreatFlag){
				m_ProductionManager.SetSpotLightColor(false,Color.cyan);
			}
			
			posTarget = GetKumaPosition();			
			m_KumaCamera.transform.localPosition = m_CameraRightUp.localPosition;
			m_KumaCamera.transform.localRotation = Quaternion.LookRotation(posTarget - m_KumaCamera.transform.localPosition);
			
			// When the right-up cut ends in combo mode, an eruption starts at the model's position
			// and the front shot follows. Otherwise the sequence returns to the front glide.
			if(m_CameraTime <= 0){
				if(m_CameraCutGreatFlag){
					m_ProductionManager.StartEruption(m_Kuma.transform.position);
				}
				m_KumaCameraPosition = m_KumaCamera.transform.localPosition;
				if(m_CameraCutGreatFlag){
					SetCameraState(CAMERA_STATE.CUT_FRONT,KumaCutTime);					
				}
				else{
					SetCameraState(CAMERA_STATE.WAIT_00,2);
				}
			}
			break;
		case CAMERA_STATE.CUT_FRONT:
			if(m_CameraCutGreatFlag){
				m_ProductionManager.SetSpotLightColor(false,Color.magenta);
			}
			
			posTarget = GetKumaPosition();
			Quaternion quat = GetKumaRotation();
			// The pitch is zeroed so the offset stays horizontal. The camera then sits 4 units
			// along the model's facing direction and looks back at the bone.
			Vector3	evAngle = quat.eulerAngles;
			evAngle.x = 0;
			quat = Quaternion.Euler(evAngle);
			posLerp  = posTarget + quat * Vector3.forward * 4;
			m_KumaCamera.transform.localPosition = posLerp;
			m_KumaCamera.transform.localRotation = Quaternion.LookRotation(posTarget - m_KumaCamera.transform.localPosition);
			
			// At the end of the front shot the spotlight is reset to white, the combo flag is
			// cleared and the 2-second front glide resumes.
			if(m_CameraTime <= 0){
				m_ProductionManager.SetSpotLightColor(true,Color.white);
				m_CameraCutGreatFlag = false;
				m_KumaCameraPosition = m_KumaCamera.transform.localPosition;
				SetCameraState(CAMERA_STATE.WAIT_00,2);
			}
			break;
		}
	}

	/// <summary>
	/// Cameras the move.
	/// </summary>
	/// <returns><c>true</c>, if move was cameraed, <c>false</c> otherwise.</returns>
	/// <param name="n_pos">N position.</param>
	/// <param name="p_pos">P position.</param>
	/// <param name="time">Time.</param>
	/// <param name="m_time">M time.</param>
	bool CameraMove(Vector3 n_pos,Vector3 p_pos,Quaternion n_rot,Quaternion p_rot,float time, float m_time,ref Vector3 pos,ref Quaternion rot)
	{
		float rate; 
		
		// Interpolates position and rotation along 1 - time/m_time. It returns true and records
		// the current camera position once the time has run out.
		rate = 1.0f- time / m_time;
		pos	= Vector3.Lerp(n_pos, p_pos, rate);	
		rot	= Quaternion.Lerp(n_rot, p_rot, rate);	
		
		if(time <= 0.0f){
			m_KumaCameraPosition = m_KumaCamera.transform.localPosition;
			
			return true;		
		}
		return false;
	}

	/// <summary>
	/// Execs the filter.
	/// </summary>
	public void ExecFilterClose()
	{
		// 終了待ち
		if(m_ScreenFilter.animation.IsPlaying("ScreenFilterClose")==true){
			return;
		}

		// If the screen was shown with its black backing, m_Time is reset to 1 so the closing
		// slide always starts from the front position.
		if(p_ScreenBlack.renderer.enabled == true){
			m_Time = 1.0f;
		}

		SetState(STATE.CLOSE);
	}

	/// <summary>
	/// Execs the close.
	/// </summary>
	public void ExecClose()
	{
		// Mirror of ExecOpen: m_Time runs down to 0 over about one second. At 0, the screen,
		// render object and camera are hidden and the controller returns to READY.
		m_Time -= Time.deltaTime;
		if(m_Time <= 0){
			m_Time = 0.0f;
		}

		if(p_ScreenBlack.renderer.enabled == true){
			p_Screen.transform.position = Vector3.Lerp(ScreenBackPos,ScreenFrontPos,m_Time);
			p_Screen.transform.rotation = Quaternion.Euler(0, 180, 0);
		}else{
			p_Screen.transform.position = new Vector3(0, 1, 0);			
			p_Screen.transform.rotation = Quaternion.Euler(270, 180, 0);
		}

		if(m_Time <= 0.0f){
			p_ScreenBlack.renderer.enabled = false;
			ScreenEnable(false);
			if(m_KumaRender){
				m_KumaRender.SetActive(false);
			}
			m_KumaCamera.SetActive(false);
			SetState(STATE.READY);	
		}

	}

	/// <summary>
	/// Determines whether instance is main.
	/// </summary>
	/// <returns><c>true</c> if is main this instance; otherwise, <c>false</c>.</returns>
	public bool IsMain()
	{
		if(m_State == STATE.MAIN) return true;

		return false;
	}


	/// <summary>
	/// Screens the enable.
	/// </summary>
	/// <param name="act">If set to <c>true</c> act.</param>
	public void ScreenEnable(bool act)
	{
		Transform hChildTrans;

		// 子の設定
		for(int ii = 0; ii < p_Screen.transform.GetChildCount(); ii++){
			hChildTrans = p_Screen.transform.GetChild(ii);
			if(hChildTrans){
				hChildTrans.gameObject.SetActive(act);
			}
		}
		p_Screen.SetActive(act);		
	}

	/// <summary>
	/// Normals the camera select.
	/// </summary>
	void NormalCameraSelect(CAMERA_STATE state)
	{
		// rand is 0 to 5. Values 0 to 4 map to NORMAL_00 to NORMAL_04 unless that is the excluded
		// state, and 5 or an excluded match gives WAIT_00. From NORMAL_02, for example, WAIT_00
		// has a 2 in 6 chance.
		int rand = Random.Range(0,6);
		if(rand == 0 && state != CAMERA_STATE.NORMAL_00) 
		{
			SetCameraState(CAMERA_STATE.NORMAL_00,2);
		}
		else
		if(rand == 1 && state != CAMERA_STATE.NORMAL_01) 
		{
			SetCameraState(CAMERA_STATE.NORMAL_01,2);
		}
		else
		if(rand == 2 && state != CAMERA_STATE.NORMAL_02) 
		{
			SetCameraState(CAMERA_STATE.NORMAL_02,2);
		}
		else
		if(rand == 3 && state != CAMERA_STATE.NORMAL_03) 
		{
			SetCameraState(CAMERA_STATE.NORMAL_03,2);
		}
		else
		if(rand == 4 && state != CAMERA_STATE.NORMAL_04) 
		{
			SetCameraState(CAMERA_STATE.NORMAL_04,2);
		}
		else{
			SetCameraState(CAMERA_STATE.WAIT_00,2);
		}
	}

	/// <summary>
	/// Reqs the combo camera.
	/// </summary>
	public void ReqComboCamera()
	{
		// The cut sequence restarts at CUT_00 whatever camera state is current. The spotlight
		// colours apply only while ExecMain is running in MAIN.
		m_CameraCutGreatFlag = true;
		SetCameraState(CAMERA_STATE.CUT_00,KumaCutTime);	
	}
}
