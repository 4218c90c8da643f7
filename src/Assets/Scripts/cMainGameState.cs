/*
 * Runs the main game loop as a state machine. Update() handles the gameplay states: normal play,
 * lunch, the fever-coin slot steps and the fever sequence. LateUpdate() handles the preview and
 * ending states, which blend the main camera between the game camera and another pose.
 * Initialize() must run once after construction: it looks up the scene managers and moves from
 * WAIT to NORMAL, and until then neither loop does anything. Fever is entered when SetFeverCoin()
 * raises a flag that the normal or lunch handler reads. It is extended by stored coins while the
 * hungry point runs out. A requested preview can cut into normal play, lunch or any fever step.
 */
using System;
using UnityEngine;

public class cMainGameState
{
	/// <summary>
	/// Update() handles WAIT through FEVER and ENDING, and LateUpdate() handles the PREVIEW_*
	/// states plus ENDING_READY and ENDING_END. WAIT, INITIALIZE, FEVER_END and NUM have no handler
	/// in either loop, so the machine idles while in them.
	/// </summary>
	public enum STATE
	{
		WAIT,
		INITIALIZE,
		NORMAL,
		LUNCH,
		FEVER_COIN_READY,
		FEVER_COIN_SLOT,
		FEVER_COIN_FALL,
		FEVER_COIN_END,
		FEVER_READY,
		FEVER_KUMA,
		FEVER_PRODUCT,
		FEVER_CAMERA,
		FEVER,
		FEVER_END,
		PREVIEW_READY,
		PREVIEW,
		PREVIEW_END,
		ENDING_READY,
		ENDING,
		ENDING_END,
		NUM
	}

	public GameObject p_ParticleBigHit;

	public GameObject p_SoundBigHit;

	public GameObject p_SoundRegister;

	public GameObject p_ActionFCoin;

	public GameObject p_EffFever;

	private cMainGameState.STATE m_State;

	private KumaActionManager m_KumaAction;

	private ProductionManager m_ProductionManager;

	private WallManager m_WallManager;

	private HungryTimer m_HungryTimer;

	private KumaCameraCtrl m_KumaCameraCtrl;

	private FeelingManager m_FeelingMan;

	private SoundManager m_SoundMan;

	/// <summary>
	/// Raised by SetFeverCoin() outside fever. The normal and lunch handlers consume it through
	/// CheckFever() or clear it on the same frame.
	/// </summary>
	private bool m_FeverCoinFlg;

	/// <summary>
	/// Set when the fever slot is attached and cleared only by EndFever(). While it is set,
	/// CheckFeverCoin() cannot fire again.
	/// </summary>
	private bool m_FeverCoinFirst;

	/// <summary>
	/// Extra fever coins collected during fever. ExecFever() spends one each time the hungry point
	/// reaches zero.
	/// </summary>
	private int m_FeverCoin;

	/// <summary>
	/// Number of fever rounds in the current fever, starting at 1 in InitFever() and capped at 999.
	/// It is zero outside fever.
	/// </summary>
	private int m_FeverCount;

	/// <summary>
	/// Divisor used by GetFeverContinue(). It starts at 1 with the fever and grows both on each
	/// call and on each coin spent.
	/// </summary>
	private int m_FeverSelectCount;

	/// <summary>
	/// Blend factor in seconds, from 0 to 1, between the game camera pose and PreViewCamera.
	/// ExecPreViewReady() raises it and ExecPreViewEnd() lowers it.
	/// </summary>
	private float m_PreViewCameraTime;

	private GameObject m_MainCamera;

	private GameObject m_GameCamera;

	private GameObject m_ParticleBigHit;

	private GameObject m_PreViewCamera;

	private Vector3 m_EndingCameraPosition;

	private Vector3 m_EndingCameraRotation;

	/// <summary>
	/// Blend time from 0 to 2 seconds toward the fixed ending camera pose. ExecEndingReady() counts
	/// it up and ExecEndingEnd() counts it back down, so the two moves are symmetric.
	/// </summary>
	private float m_EndingCameraTime;

	private float m_EndingNowTime;

	/// <summary>
	/// Cycles 0 to 59 and picks which prize and which periodic effects each ending spawn uses.
	/// </summary>
	private int m_EndingPrizeIndex;

	/// <summary>
	/// Seconds accumulated since the last ending spawn; a spawn happens at 1 second.
	/// </summary>
	private float m_EndingSpawn;

	/// <summary>
	/// Set by EndFever(). Both the review prompt and the forced-seven slot wait 10 seconds from
	/// this moment.
	/// </summary>
	private DateTime m_ReviewTime;

	private bool m_ReviewFlag;

	private bool m_AttachSevenFlag;

	/// <summary>
	/// Time the hidden-mode conditions were first seen together. Activation follows 5 seconds
	/// later.
	/// </summary>
	private DateTime m_UraModeOpenTime;

	private bool m_UraModeOpenFlag;

	private bool m_ReqPreViewFlg;

	private KumaActionManager.DanceActions m_ReqDanceID;

	private SpeakerCtrl m_SpeakerCtrl;

	private Spawner m_Spawner;

	private ParticleEmitter m_EffFever;

	public bool FeverCoinFirst
	{
		get
		{
			return this.m_FeverCoinFirst;
		}
	}

	public bool AttachSevenFl
	{
		get
		{
			return this.m_AttachSevenFlag;
		}
		set
		{
			this.m_AttachSevenFlag = value;
		}
	}

	/// <summary>
	/// Starts in WAIT with no manager references. Update() and LateUpdate() do nothing until
	/// Initialize() runs.
	/// </summary>
	public cMainGameState()
	{
		this.SetState(cMainGameState.STATE.WAIT);
		this.m_KumaAction = null;
		this.m_ProductionManager = null;
		this.m_WallManager = null;
		this.m_HungryTimer = null;
		this.m_KumaCameraCtrl = null;
		this.m_FeelingMan = null;
		this.m_FeverCoin = 0;
		this.m_FeverCount = 0;
		this.m_FeverSelectCount = 0;
		this.m_FeverCoinFlg = false;
		this.m_FeverCoinFirst = false;
		this.m_PreViewCameraTime = 0f;
		this.m_ReviewFlag = false;
		this.AttachSevenFl = false;
		this.m_UraModeOpenFlag = false;
		this.m_ReqPreViewFlg = false;
		this.m_ReqDanceID = KumaActionManager.DanceActions.Full;
		this.m_EffFever = null;
	}

	/// <summary>
	/// Most lookups are guarded and leave the field null when the object is absent. "Wall" and
	/// "FeelingManager" are dereferenced directly, so those objects must exist in the scene. Later
	/// handlers call most managers without null checks.
	/// </summary>
	public void Initialize()
	{
		GameObject gameObject = GameObject.Find("Spawner");
		if (gameObject != null)
		{
			this.m_Spawner = gameObject.GetComponent<Spawner>();
		}
		gameObject = GameObject.Find("KumaAction");
		if (gameObject != null)
		{
			this.m_KumaAction = gameObject.GetComponent<KumaActionManager>();
		}
		gameObject = GameObject.Find("ProductionManager");
		if (gameObject != null)
		{
			this.m_ProductionManager = gameObject.GetComponent<ProductionManager>();
		}
		this.m_WallManager = GameObject.Find("Wall").GetComponent<WallManager>();
		gameObject = GameObject.Find("HungryIntervalTimer");
		if (gameObject != null)
		{
			this.m_HungryTimer = gameObject.GetComponent<HungryTimer>();
		}
		gameObject = GameObject.Find("KumaCameraCtrl");
		if (gameObject != null)
		{
			this.m_KumaCameraCtrl = gameObject.GetComponent<KumaCameraCtrl>();
		}
		gameObject = GameObject.Find("Speakers");
		if (gameObject != null)
		{
			this.m_SpeakerCtrl = gameObject.GetComponent<SpeakerCtrl>();
		}
		gameObject = GameObject.Find("SoundManager");
		if (gameObject != null)
		{
			this.m_SoundMan = gameObject.GetComponent<SoundManager>();
		}
		this.m_FeelingMan = GameObject.Find("FeelingManager").GetComponent<FeelingManager>();
		// Keeps its own instance of the big-hit particle prefab.
		this.m_ParticleBigHit = (GameObject)UnityEngine.Object.Instantiate(this.p_ParticleBigHit);
		this.m_PreViewCamera = GameObject.Find("PreViewCamera");
		// Fixed camera pose used by the ending; the blend moves toward it over 2 seconds.
		this.m_EndingCameraPosition = new Vector3(2f, 8f, 6f);
		this.m_EndingCameraRotation = new Vector3(-12f, -28f, 0f);
		this.m_GameCamera = GameObject.Find("GameCamera");
		this.m_MainCamera = GameObject.Find("Main Camera");
		if (this.m_KumaAction != null)
		{
			this.m_KumaAction.StartNormalMode();
		}
		if (this.m_SpeakerCtrl != null)
		{
			this.m_SpeakerCtrl.ShowSpeaker();
		}
		this.SetState(cMainGameState.STATE.NORMAL);
	}

	/// <summary>
	/// Rolls 0..99 against a threshold of 55 minus twice the bear level. During a fever the
	/// threshold is divided by m_FeverSelectCount, with 1 as the lowest value. Example: level 5
	/// gives 45, and a select count of 3 gives 15, so the chance is 15 in 100. Each call raises the
	/// select count, so repeated calls within one fever get less likely.
	/// </summary>
	public bool GetFeverContinue()
	{
		int roll = UnityEngine.Random.Range(0, 100);
		int threshold = 55 - KumaLvState.getKumaLv() * 2;
		if (this.m_FeverCount > 0)
		{
			// InitFever() sets the select count to 1 whenever m_FeverCount becomes positive, so
			// the divisor is at least 1 here.
			threshold /= this.m_FeverSelectCount;
			if (threshold <= 0)
			{
				threshold = 1;
			}
		}
		this.m_FeverSelectCount++;
		return roll < threshold;
	}

	/// <summary>
	/// Returns false only during PREVIEW. Inside any fever step it vibrates (unless muted in
	/// PlayerPrefs), shows a message and stores one coin for later extension. Otherwise it only
	/// logs and raises m_FeverCoinFlg, which ExecNormal() or ExecLunch() turn into a fever on their
	/// next frame.
	/// </summary>
	public bool SetFeverCoin(Vector3 pos, bool force)
	{
		if (this.m_State == cMainGameState.STATE.PREVIEW)
		{
			return false;
		}
		if (this.IsFever(false))
		{
			if (PlayerPrefs.GetInt(Property.SaveVersion() + "SOUND_VIBE_MUTE", 0) == 0)
			{
				iPhoneUtils.Vibrate();
			}
			GUIManager.SetMessage(MESSAGETYPE.FEVERSU);
			this.m_FeverCoin++;
			return true;
		}
		Util.logger(string.Concat(new object[]
		{
			"Fever Start Lv ,",
			LvState.getLv(),
			", Coin ,",
			CoinState.get(),
			", Total ,",
			LvState.getNowPoint(),
			", Slot ,",
			SlotManager.m_RotCount
		}));
		this.m_FeverCoinFlg = true;
		return true;
	}

	public int GetFeverCount()
	{
		return this.m_FeverCount;
	}

	public void Update()
	{
		switch (this.m_State)
		{
		case cMainGameState.STATE.INITIALIZE:
			break;
		case cMainGameState.STATE.NORMAL:
			this.ExecNormal();
			break;
		case cMainGameState.STATE.LUNCH:
			this.ExecLunch();
			break;
		case cMainGameState.STATE.FEVER_COIN_READY:
			this.ExecFCoinReady();
			break;
		case cMainGameState.STATE.FEVER_COIN_SLOT:
			this.ExecFCoinSlot();
			break;
		case cMainGameState.STATE.FEVER_COIN_FALL:
			this.ExecFCoinFall();
			break;
		case cMainGameState.STATE.FEVER_COIN_END:
			this.ExecFCoinEnd();
			break;
		case cMainGameState.STATE.FEVER_READY:
			this.ExecFeverReady();
			break;
		case cMainGameState.STATE.FEVER_KUMA:
			this.ExecFeverKuma();
			break;
		case cMainGameState.STATE.FEVER_PRODUCT:
			this.ExecFeverProduct();
			break;
		case cMainGameState.STATE.FEVER_CAMERA:
			this.ExecFeverCamera();
			break;
		case cMainGameState.STATE.FEVER:
			this.ExecFever();
			break;
		case cMainGameState.STATE.ENDING:
			this.ExecEnding();
			break;
		}
	}

	public void LateUpdate()
	{
		switch (this.m_State)
		{
		case cMainGameState.STATE.PREVIEW_READY:
			this.ExecPreViewReady();
			break;
		case cMainGameState.STATE.PREVIEW:
			this.ExecPreView();
			break;
		case cMainGameState.STATE.PREVIEW_END:
			this.ExecPreViewEnd();
			break;
		case cMainGameState.STATE.ENDING_READY:
			this.ExecEndingReady();
			break;
		case cMainGameState.STATE.ENDING_END:
			this.ExecEndingEnd();
			break;
		}
	}

	public void SetState(cMainGameState.STATE state)
	{
		this.m_State = state;
	}

	/// <summary>
	/// Only records the request. ExecNormal(), ExecLunch() and the fever handlers start the preview
	/// once the bear action manager allows it.
	/// </summary>
	public void ReqPreView(KumaActionManager.DanceActions danceID)
	{
		this.m_ReqPreViewFlg = true;
		this.m_ReqDanceID = danceID;
	}

	/// <summary>
	/// Checks run in priority order and each success returns at once: pending preview, then first
	/// fever slot, then fever start. If neither fever check passes, m_FeverCoinFlg is cleared, so a
	/// fever coin counts only on the frame it is read. The remaining checks are the timed review
	/// and seven-slot triggers, hidden-mode unlock and lunch.
	/// </summary>
	public void ExecNormal()
	{
		// StarPreView() is tried only while a request is pending; if the bear cannot enter preview
		// yet, the request stays and the frame goes on.
		if (this.m_ReqPreViewFlg && this.StarPreView())
		{
			return;
		}
		if (this.CheckFeverCoin())
		{
			this.m_FeverCoinFirst = true;
			this.SetFeverSlot();
			return;
		}
		if (this.CheckFever())
		{
			this.InitFever();
			return;
		}
		this.m_FeverCoinFlg = false;
		// DateTime.Now is wall-clock time, so these delays keep counting while the game is paused.
		if (this.m_ReviewFlag && (DateTime.Now - this.m_ReviewTime).TotalSeconds >= 10)
		{
			this.m_ReviewFlag = false;
			this.GoReview();
		}
		if (this.AttachSevenFl && (DateTime.Now - this.m_ReviewTime).TotalSeconds >= 10)
		{
			this.AttachSevenFl = false;
			this.AttachSeven();
		}
		// Records the moment all unlock conditions first hold together. m_UraModeOpenFlag keeps
		// the timestamp from being reset every frame. After activation LvState reports the mode as
		// enabled, so it does not re-arm.
		if (!this.m_UraModeOpenFlag && !LvState.getUraModeEnable() && KumaLvState.isUraModeActivatable() && SweetsState.isUraModeActivatable())
		{
			this.m_UraModeOpenFlag = true;
			this.m_UraModeOpenTime = DateTime.Now;
		}
		if (this.m_UraModeOpenFlag && (DateTime.Now - this.m_UraModeOpenTime).TotalSeconds >= 5)
		{
			this.m_UraModeOpenFlag = false;
			this.ActivateUraMode();
		}
		if (SweetsState.hasPrize() && this.m_KumaAction.CheckEatMode())
		{
			this.m_FeelingMan.ReqStart(FeelingObjectCtrl.KIND.LOVE);
			this.m_KumaAction.StartEatMode();
			this.SetState(cMainGameState.STATE.LUNCH);
		}
	}

	/// <summary>
	/// Works only if the bear can enter preview mode. It disables touch rays, hides the face GUI
	/// and starts the full dance. It also starts camera control and the fever production, and
	/// begins the 2-second camera move in ENDING_READY.
	/// </summary>
	public bool StartEnding()
	{
		if (this.m_KumaAction.CheckPreviewMode())
		{
			this.m_Spawner.RayEnabled = false;
			GUIManager.HideFaceGUI();
			this.m_KumaAction.StartPreviewMode(KumaActionManager.DanceActions.Full, 0);
			this.m_FeelingMan.ReqEnd();
			this.SetState(cMainGameState.STATE.ENDING_READY);
			this.m_SpeakerCtrl.HideSpeaker();
			this.m_KumaCameraCtrl.ReqStart(0);
			this.m_ProductionManager.ReqStart(ProductionManager.STATE.FEVER01);
			this.m_SoundMan.PlayBGM(0);
			return true;
		}
		return false;
	}

	public void ExecEndingReady()
	{
		this.m_State = cMainGameState.STATE.ENDING_READY;
		this.m_EndingCameraTime += Time.deltaTime;
		if (this.m_EndingCameraTime >= 2f)
		{
			this.m_EndingCameraTime = 2f;
		}
		// Lerp factor is elapsed/2, so at 1 second the camera sits halfway between the game camera
		// and the ending pose. Rotation is blended in Euler angles.
		this.m_MainCamera.transform.localRotation = Quaternion.Euler(Vector3.Lerp(this.m_GameCamera.transform.localRotation.eulerAngles, this.m_EndingCameraRotation, this.m_EndingCameraTime / 2f));
		this.m_MainCamera.transform.localPosition = Vector3.Lerp(this.m_GameCamera.transform.localPosition, this.m_EndingCameraPosition, this.m_EndingCameraTime / 2f);
		// Stays in ENDING_READY at full blend until camera control reports the main view. Then it
		// switches to ENDING, lowers gravity to -5.27 and turns on the fever effect.
		if (this.m_EndingCameraTime >= 2f)
		{
			this.m_EndingCameraTime = 2f;
			if (this.m_KumaCameraCtrl.IsMain())
			{
				this.m_SpeakerCtrl.SetSmoke();
				this.SetState(cMainGameState.STATE.ENDING);
				GUIManager.ShowEndingGUI();
				Physics.gravity = new Vector3(0f, -5.27f, 0f);
				this.SetEffFever();
			}
		}
	}

	/// <summary>
	/// Mirror of ExecEndingReady(), counting the blend back from 2 to 0. On reaching the game
	/// camera it restores touch rays, managers, the face GUI, normal music and gravity of -15.81,
	/// then returns to NORMAL.
	/// </summary>
	public void ExecEndingEnd()
	{
		this.m_EndingCameraTime -= Time.deltaTime;
		if (this.m_EndingCameraTime <= 0f)
		{
			this.m_EndingCameraTime = 0f;
		}
		this.m_MainCamera.transform.localRotation = Quaternion.Euler(Vector3.Lerp(this.m_GameCamera.transform.localRotation.eulerAngles, this.m_EndingCameraRotation, this.m_EndingCameraTime / 2f));
		this.m_MainCamera.transform.localPosition = Vector3.Lerp(this.m_GameCamera.transform.localPosition, this.m_EndingCameraPosition, this.m_EndingCameraTime / 2f);
		if (this.m_EndingCameraTime <= 0f)
		{
			this.m_EndingCameraTime = 0f;
			this.m_Spawner.RayEnabled = true;
			this.m_ProductionManager.ReqEnd();
			this.m_KumaCameraCtrl.ReqEnd();
			this.m_KumaAction.FinishPreviewMode();
			this.m_SpeakerCtrl.ShowSpeaker();
			this.m_EndingSpawn = 0f;
			GUIManager.ShowFaceGUI();
			this.m_SoundMan.PlayBGM(1);
			this.SetState(cMainGameState.STATE.NORMAL);
			Physics.gravity = new Vector3(0f, -15.81f, 0f);
			if (this.m_EffFever != null)
			{
				this.m_EffFever.emit = false;
			}
		}
	}

	/// <summary>
	/// Either ending button ends it at once. Otherwise it spawns one object per second above the
	/// production light. 8 rolls out of 10 spawn the prize at the current index. The remaining
	/// rolls spawn a silver coin when the index is divisible by 3, a fever coin when it is
	/// divisible by 5, and a plain coin otherwise.
	/// </summary>
	public void ExecEnding()
	{
		if (GUIManager.IsButtonPressed("GUIConguratulationEx") || GUIManager.IsButtonPressed("GUIThankYouEx"))
		{
			this.FinishEnding();
			return;
		}
		this.m_EndingSpawn += Time.deltaTime;
		if (this.m_EndingSpawn >= 1f)
		{
			Vector3 position = this.m_ProductionManager.GetLightPosition() + new Vector3(0.5f, -5f, 2.2f);
			Quaternion rotation = Quaternion.Euler(new Vector3(UnityEngine.Random.Range(0f, 360f), UnityEngine.Random.Range(0f, 360f), UnityEngine.Random.Range(0f, 360f)));
			if (UnityEngine.Random.Range(0, 10) < 8)
			{
				// Indexes 0..59 go into PrizeList, so the list needs at least 60 entries.
				UnityEngine.Object.Instantiate(ParameterEditor.sInstance.PrizeList[this.m_EndingPrizeIndex].PrizeObject, position, rotation);
			}
			else if (this.m_EndingPrizeIndex % 3 == 0)
			{
				UnityEngine.Object.Instantiate(this.m_Spawner.coinSilverPrefab, position, Quaternion.Euler(new Vector3(0f, -90f, -90f)));
			}
			else if (this.m_EndingPrizeIndex % 5 == 0)
			{
				UnityEngine.Object.Instantiate(this.m_Spawner.coinFeverPrefab, position, Quaternion.Euler(new Vector3(0f, -90f, -90f)));
			}
			else
			{
				UnityEngine.Object.Instantiate(this.m_Spawner.coinPrefab, position, Quaternion.Euler(new Vector3(0f, -90f, -90f)));
			}
			// Periodic extras keyed on the index. Every 20 gives smoke and a slot, every 3 gives a
			// random spotlight colour, and every 12 gives a stage change. The stage number is the
			// index divided by 5, so indexes 0, 12, 24, 36 and 48 request stages 0, 2, 4, 7 and 9.
			if (this.m_EndingPrizeIndex % 20 == 0)
			{
				this.m_SpeakerCtrl.SetSmoke();
				SlotManager.AttachSlot();
			}
			if (this.m_EndingPrizeIndex % 3 == 0)
			{
				int colorIndex = UnityEngine.Random.Range(0, 5);
				Color color;
				switch (colorIndex)
				{
				case 0:
					color = Color.red;
					break;
				case 1:
					color = Color.blue;
					break;
				case 2:
					color = Color.magenta;
					break;
				case 3:
					color = Color.green;
					break;
				default:
					color = Color.white;
					break;
				}
				this.m_ProductionManager.SetSpotLightColor(false, color);
			}
			if (this.m_EndingPrizeIndex % 12 == 0)
			{
				StageManager.ReqChangeStage(this.m_EndingPrizeIndex / 5, false);
			}
			this.m_EndingSpawn = 0f;
			this.m_EndingPrizeIndex++;
			// Wraps so the index stays below 60.
			if (this.m_EndingPrizeIndex == 60)
			{
				this.m_EndingPrizeIndex = 0;
			}
		}
	}

	/// <summary>
	/// Only switches state. LateUpdate() then runs ExecEndingEnd() to blend the camera back and
	/// restore play.
	/// </summary>
	public void FinishEnding()
	{
		GUIManager.HideDanceName();
		GUIManager.HideEndingGUI();
		this.SetState(cMainGameState.STATE.ENDING_END);
	}

	/// <summary>
	/// Same priority order as ExecNormal(), but a preview ends lunch first through
	/// CheckPreView(false). Lunch returns to NORMAL only when no prize is left and the eating
	/// animation is done.
	/// </summary>
	public void ExecLunch()
	{
		if (this.CheckPreView(false))
		{
			return;
		}
		if (this.CheckFeverCoin())
		{
			this.m_FeverCoinFirst = true;
			this.SetFeverSlot();
			return;
		}
		if (this.CheckFever())
		{
			this.InitFever();
			return;
		}
		this.m_FeverCoinFlg = false;
		if (!SweetsState.hasPrize() && this.m_KumaAction.IsEatFinished())
		{
			this.EndLunch();
			this.SetState(cMainGameState.STATE.NORMAL);
		}
	}

	/// <summary>
	/// Chain of one-frame steps: attach the fever slot, wait until it stops spinning, then pass
	/// through FALL and END back to NORMAL.
	/// </summary>
	public void ExecFCoinReady()
	{
		SlotManager.AttachSlotForce(SLOT_KIND.FEVER);
		this.SetState(cMainGameState.STATE.FEVER_COIN_SLOT);
	}

	public void ExecFCoinSlot()
	{
		if (!SlotManager.IsRot)
		{
			this.SetState(cMainGameState.STATE.FEVER_COIN_FALL);
		}
	}

	public void ExecFCoinFall()
	{
		this.SetState(cMainGameState.STATE.FEVER_COIN_END);
	}

	public void ExecFCoinEnd()
	{
		this.SetState(cMainGameState.STATE.NORMAL);
	}

	/// <summary>
	/// When a preview is pending and allowed, it first ends whichever mode is running (fever or
	/// lunch). Then it starts the preview. It returns true only when the preview actually began.
	/// </summary>
	private bool CheckPreView(bool inFever)
	{
		if (this.m_ReqPreViewFlg && this.m_KumaAction.CheckPreviewMode())
		{
			if (inFever)
			{
				this.EndFever();
			}
			else
			{
				this.EndLunch();
			}
			if (this.StarPreView())
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Waits for the wall to finish appearing before ending feelings and starting the bear's fever
	/// mode.
	/// </summary>
	public void ExecFeverReady()
	{
		if (this.CheckPreView(true))
		{
			return;
		}
		if (!this.m_WallManager.IsFinish())
		{
			return;
		}
		this.m_FeelingMan.ReqEnd();
		this.m_KumaAction.StartFeverMode();
		this.SetState(cMainGameState.STATE.FEVER_KUMA);
	}

	/// <summary>
	/// Advances only once the bear is dancing and both the camera control and the production accept
	/// their start requests. If either refuses, it retries the next frame.
	/// </summary>
	public void ExecFeverKuma()
	{
		if (this.CheckPreView(true))
		{
			return;
		}
		if (this.m_KumaAction.getState() != KumaActionManager.State.Dancing)
		{
			return;
		}
		if (!this.m_KumaCameraCtrl.ReqStart(0))
		{
			return;
		}
		if (!this.m_ProductionManager.ReqStart(ProductionManager.STATE.FEVER01))
		{
			return;
		}
		this.m_SoundMan.PlayBGM(0);
		this.m_SpeakerCtrl.AnimateSpeaker(true);
		this.SetState(cMainGameState.STATE.FEVER_PRODUCT);
	}

	public void ExecFeverProduct()
	{
		if (this.CheckPreView(true))
		{
			return;
		}
		if (!this.m_ProductionManager.IsFever())
		{
			return;
		}
		this.SetState(cMainGameState.STATE.FEVER_CAMERA);
	}

	/// <summary>
	/// Enters FEVER only after the camera is back on the main view and the hungry timer accepts
	/// fever timing. It records the coin count at fever start.
	/// </summary>
	public void ExecFeverCamera()
	{
		if (this.CheckPreView(true))
		{
			return;
		}
		if (!this.m_KumaCameraCtrl.IsMain())
		{
			return;
		}
		if (!this.m_HungryTimer.ReqFeverTime())
		{
			return;
		}
		CoinState.memoryCoinCount(true);
		LvState.debugLog();
		this.SetEffFever();
		this.SetState(cMainGameState.STATE.FEVER);
	}

	/// <summary>
	/// Acts only when the hungry point is exactly 0. With a stored coin it starts another round: it
	/// refills the hungry point with a huge value, re-requests fever timing and raises the count.
	/// Without one it waits until the bear accepts normal mode, then ends the fever.
	/// </summary>
	public void ExecFever()
	{
		if (this.CheckPreView(true))
		{
			return;
		}
		if (HungryState.getHungryPoint() == 0f)
		{
			if (this.m_FeverCoin > 0)
			{
				this.m_FeverCoin--;
				this.m_FeverCount++;
				this.m_FeverSelectCount++;
				if (this.m_FeverCount >= 1000)
				{
					this.m_FeverCount = 999;
				}
				HungryState.addHungryPoint(1000000000f);
				this.m_HungryTimer.ReqFeverTime();
				UnityEngine.Object.Instantiate(this.p_SoundRegister);
				GUIManager.FeverCountUp();
			}
			else if (this.m_KumaAction.StartNormalMode())
			{
				this.EndFever();
				this.SetState(cMainGameState.STATE.NORMAL);
			}
		}
	}

	/// <summary>
	/// Blends over 1 second from the game camera to the PreViewCamera object. At full blend it
	/// disables touch rays, shows the dance name and waits in PREVIEW.
	/// </summary>
	public void ExecPreViewReady()
	{
		this.m_PreViewCameraTime += Time.deltaTime;
		if (this.m_PreViewCameraTime >= 1f)
		{
			this.m_PreViewCameraTime = 1f;
		}
		this.m_MainCamera.transform.localRotation = Quaternion.Euler(Vector3.Lerp(this.m_GameCamera.transform.localRotation.eulerAngles, this.m_PreViewCamera.transform.rotation.eulerAngles, this.m_PreViewCameraTime));
		this.m_MainCamera.transform.localPosition = Vector3.Lerp(this.m_GameCamera.transform.localPosition, this.m_PreViewCamera.transform.position, this.m_PreViewCameraTime);
		if (this.m_PreViewCameraTime >= 1f)
		{
			this.m_Spawner.RayEnabled = false;
			this.m_PreViewCameraTime = 1f;
			GUIManager.ShowDanceName();
			this.SetState(cMainGameState.STATE.PREVIEW);
		}
	}

	/// <summary>
	/// Any touch ends the preview and starts the blend back.
	/// </summary>
	public void ExecPreView()
	{
		Common.CustomTouch customTouch;
		if (Common.GetTouch(out customTouch))
		{
			GUIManager.HideDanceName();
			this.m_KumaAction.FinishFeverMode();
			this.SetState(cMainGameState.STATE.PREVIEW_END);
		}
	}

	/// <summary>
	/// Counts the blend back from 1 to 0. At 0 it clears the request, resets the dance to Full,
	/// restores rays and the face GUI and returns to NORMAL.
	/// </summary>
	public void ExecPreViewEnd()
	{
		this.m_PreViewCameraTime -= Time.deltaTime;
		if (this.m_PreViewCameraTime <= 0f)
		{
			this.m_PreViewCameraTime = 0f;
		}
		this.m_MainCamera.transform.localRotation = Quaternion.Euler(Vector3.Lerp(this.m_GameCamera.transform.localRotation.eulerAngles, this.m_PreViewCamera.transform.rotation.eulerAngles, this.m_PreViewCameraTime));
		this.m_MainCamera.transform.localPosition = Vector3.Lerp(this.m_GameCamera.transform.localPosition, this.m_PreViewCamera.transform.position, this.m_PreViewCameraTime);
		if (this.m_PreViewCameraTime <= 0f)
		{
			this.m_ReqPreViewFlg = false;
			this.m_ReqDanceID = KumaActionManager.DanceActions.Full;
			this.m_PreViewCameraTime = 0f;
			this.m_KumaAction.FinishPreviewMode();
			this.SetState(cMainGameState.STATE.NORMAL);
			this.m_Spawner.RayEnabled = true;
			GUIManager.ShowFaceGUI();
		}
	}

	/// <summary>
	/// Needs a fever coin on this frame, a full hungry state and the bear's consent.
	/// CheckFeverCoin() needs the opposite flag and no prior slot, so at most one of the two passes
	/// on a given frame.
	/// </summary>
	public bool CheckFever()
	{
		return this.m_FeverCoinFlg && HungryState.getFullFlag() && this.m_KumaAction.CheckFeverMode();
	}

	public bool CheckFeverCoin()
	{
		return !this.m_FeverCoinFlg && !this.m_FeverCoinFirst && HungryState.getFullFlag() && this.m_KumaAction.CheckFeverMode();
	}

	public void EndLunch()
	{
		this.m_KumaAction.FinishEatMode();
		this.m_KumaAction.StartNormalMode();
	}

	/// <summary>
	/// Clears the request only when the bear accepts preview. Otherwise the request stays pending
	/// for a later frame.
	/// </summary>
	public bool StarPreView()
	{
		if (this.m_KumaAction.CheckPreviewMode())
		{
			this.m_ReqPreViewFlg = false;
			this.m_KumaAction.StartPreviewMode(this.m_ReqDanceID, 0);
			this.m_FeelingMan.ReqEnd();
			this.SetState(cMainGameState.STATE.PREVIEW_READY);
			return true;
		}
		return false;
	}

	private void SetFeverSlot()
	{
		SlotManager.AttachSlotForce(SLOT_KIND.FEVER);
	}

	/// <summary>
	/// Sets both counters to 1 so GetFeverContinue() divides by a positive number. It raises the
	/// wall that ExecFeverReady() waits for.
	/// </summary>
	private void InitFever()
	{
		GUIManager.SetMessage(MESSAGETYPE.FEVER);
		this.m_WallManager.AppearWall(-1);
		this.m_FeverCoinFlg = false;
		this.m_FeverCount = 1;
		this.m_FeverSelectCount = 1;
		CoinState.SetCoinSpawnModeFever();
		this.SetState(cMainGameState.STATE.FEVER_READY);
	}

	/// <summary>
	/// Saves the fever result and resets all fever counters. It hands every manager back to normal
	/// mode and arms the 10-second review timer checked in ExecNormal().
	/// </summary>
	public void EndFever()
	{
		Data.SetMaxFeverCoinCount(CoinState.getCoinCount());
		GUIManager.ShowFeverEnd(CoinState.getCoinCount());
		ClothState.CheckUnlock();
		this.m_FeverCoin = 0;
		this.m_FeverCount = 0;
		this.m_FeverSelectCount = 0;
		this.m_FeverCoinFirst = false;
		this.m_HungryTimer.ReqNormal();
		this.m_KumaAction.FinishFeverMode();
		this.m_ProductionManager.ReqEnd();
		this.m_WallManager.DisappearWall();
		this.m_KumaCameraCtrl.ReqEnd();
		this.m_SpeakerCtrl.AnimateSpeaker(false);
		CoinState.SetCoinSpawnModeNormal();
		CoinState.memoryCoinCount(false);
		this.m_ReviewFlag = true;
		this.m_ReviewTime = DateTime.Now;
		if (this.m_EffFever != null)
		{
			this.m_EffFever.emit = false;
		}
		Common.GarbageCollection();
	}

	/// <summary>
	/// Shows the review prompt at most once per install, and only from level 20. The PlayerPrefs
	/// key records that it was shown.
	/// </summary>
	private void GoReview()
	{
		if (PlayerPrefs.GetInt("GoReview", 0) == 0 && LvState.getLv() >= 20)
		{
			Native.goReview();
			PlayerPrefs.SetInt("GoReview", 1);
		}
	}

	/// <summary>
	/// Forces a seven slot once per save version from level 8, recorded in PlayerPrefs under a key
	/// prefixed by the save version.
	/// </summary>
	private void AttachSeven()
	{
		if (PlayerPrefs.GetInt(Property.SaveVersion() + "Fource777", 0) == 0 && LvState.getLv() >= 8)
		{
			SlotManager.AttachSlotForceSeven();
			PlayerPrefs.SetInt(Property.SaveVersion() + "Fource777", 1);
		}
	}

	private void ActivateUraMode()
	{
		if (!Property.release)
		{
			Debug.Log("URA Activate URA mode");
		}
		GUIManager.LoadUraModeMaterial();
		PlayerPrefs.SetInt("URA_MODE", 1);
		LvState.setUraModeEnable(true);
		GUIManager.SetMessage(MESSAGETYPE.URAMODERULE);
	}

	/// <summary>
	/// Also true during any ending state, since the ending uses preview mode.
	/// </summary>
	public bool IsPreView()
	{
		return this.IsEnding() || this.m_State == cMainGameState.STATE.PREVIEW_READY || this.m_State == cMainGameState.STATE.PREVIEW || this.m_State == cMainGameState.STATE.PREVIEW_END;
	}

	public bool IsEnding()
	{
		return this.m_State == cMainGameState.STATE.ENDING_END || this.m_State == cMainGameState.STATE.ENDING || this.m_State == cMainGameState.STATE.ENDING_READY;
	}

	/// <summary>
	/// With flg true it matches only the running FEVER state. With false it matches every fever
	/// step from FEVER_READY to FEVER_END, which SetFeverCoin() uses to decide whether to store a
	/// coin.
	/// </summary>
	public bool IsFever(bool flg)
	{
		if (flg)
		{
			return this.m_State == cMainGameState.STATE.FEVER;
		}
		return this.m_State == cMainGameState.STATE.FEVER_READY || this.m_State == cMainGameState.STATE.FEVER_KUMA || this.m_State == cMainGameState.STATE.FEVER_PRODUCT || this.m_State == cMainGameState.STATE.FEVER_CAMERA || this.m_State == cMainGameState.STATE.FEVER || this.m_State == cMainGameState.STATE.FEVER_END;
	}

	/// <summary>
	/// Creates the emitter lazily, and only if the fever effect is enabled in Data. Later calls
	/// just switch emission to the current setting, so turning the option off mutes an existing
	/// emitter. It parents to the main camera's EffLocator child when that child exists.
	/// </summary>
	public void SetEffFever()
	{
		if (this.m_EffFever != null)
		{
			this.m_EffFever.emit = Data.GetFeverEffectEnable();
			return;
		}
		if (!Data.GetFeverEffectEnable())
		{
			return;
		}
		GameObject gameObject = (GameObject)UnityEngine.Object.Instantiate(this.p_EffFever);
		this.m_EffFever = gameObject.GetComponent<ParticleEmitter>();
		Transform locator = Camera.mainCamera.transform.FindChild("EffLocator");
		if (locator != null)
		{
			this.m_EffFever.transform.parent = locator;
		}
	}
}
