/*
 * Drives one character's behaviour every frame as a set of state machines over an animated body.
 * In normal mode it walks or jumps between up to seven checkpoint positions, plays idle motions,
 * and rolls weighted tables to pick the next walk, motion, dance or coin throw. Interrupt modes
 * (preview, fever, eat, balloon, dance, throw, motion) are ranked by their enum order. Starting
 * one saves the current state, motion and action into the inter* fields, and finishInterrupt later
 * restores them. Update sends each frame to one per-mode checker, which advances timers by
 * Time.deltaTime, moves kumaObj, and swaps clips on danceObj by copying them out of kumaObj's
 * animation library.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class KumaActionManager : MonoBehaviour {

    /// <summary>
    /// Each value is an integer key into table and pingPongFlag, which Awake fills for 0 through
    /// 27. The values must stay contiguous, and MAX must stay one past the last action, because
    /// Awake's flag loop runs up to MAX.
    /// </summary>
    public enum Actions {
        Idle = 0,
        Rest = 1,
        Walk = 2,
        Run = 3,
        Eat = 4,
        Stuffed = 5,
        HungryAppeal = 6,
        Float = 7,
        TempSnooze = 8,
        AwakeFromSnooze = 9,
        Sleep = 10,
        AwakeFromSleep = 11,
        Trip = 12,
        Getup = 13,
        PickupCoin = 14,
        WalkWithCoin = 15,
        ThrowCoin = 16,
        RideCoin = 17,
        Pain = 18,
        Happy = 19,
        Clap = 20,
        Cry = 21,
        Angry = 22,
        Fall = 23,
        Climb = 24,
        ClimbLoop = 25,
        TripGetup = 26,
        GrabBaloon = 27,

        MAX = 28,
    }

	/// <summary>
	/// Awake maps these keys to clip names. Full becomes "ALL", P1..P24 become "P01".."P24",
	/// Lv1..Lv24 (keys 25..48) become "L01".."L24", and Dance_22..Dance_39 become "dance
	/// 22".."dance 39". startDance(mode) indexes this table with the character level plus 24, so
	/// level 3 gives key 27, which is Lv3 and the name "L03".
	/// </summary>
	public enum DanceActions {
		Full = 0,
		P1 = 1,
		P2 = 2,
		P3 = 3,
		P4 = 4,
		P5 = 5,
		P6 = 6,
		P7 = 7,
		P8 = 8,
		P9 = 9,
		P10 = 10,
		P11 = 11,
		P12 = 12,
		P13 = 13,
		P14 = 14,
		P15 = 15,
		P16 = 16,
		P17 = 17,
		P18 = 18,
		P19 = 19,
		P20 = 20,
		P21 = 21,
		P22 = 22,
		P23 = 23,
		P24 = 24,
		
		Lv1 = 25,
		Lv2 = 26,
		Lv3 = 27,
		Lv4 = 28,
		Lv5 = 29,
		Lv6 = 30,
		Lv7 = 31,
		Lv8 = 32,
		Lv9 = 33,
		Lv10 = 34,
		Lv11 = 35,
		Lv12 = 36,
		Lv13 = 37,
		Lv14 = 38,
		Lv15 = 39,
		Lv16 = 40,
		Lv17 = 41,
		Lv18 = 42,
		Lv19 = 43,
		Lv20 = 44,
		Lv21 = 45,
		Lv22 = 46,
		Lv23 = 47,
		Lv24 = 48,

		Dance_22 = 49,
		Dance_23 = 50,
		Dance_24 = 51,
		Dance_25 = 52,
		Dance_26 = 53,
		Dance_27 = 54,
		Dance_28 = 55,
		Dance_29 = 56,
		Dance_30 = 57,
		Dance_31 = 58,
		Dance_32 = 59,
		Dance_33 = 60,
		Dance_34 = 61,
		Dance_35 = 62,
		Dance_36 = 63,
		Dance_37 = 64,
		Dance_38 = 65,
		Dance_39 = 66,

		MAX = 67,
	}
	
	/// <summary>
	/// Interrupted (-1) is set while a Motion interrupt plays, and checkNormalModeState does
	/// nothing in that state. The other values group into normal moving, dancing, eating, balloon
	/// and coin-throw phases, each advanced by its own check method.
	/// </summary>
	public enum State {
		Interrupted = -1,
		Stay = 0, 
		PreMove,
		Move, 
		PostMove, 
		PreDance,
		Dancing,
		PostDance,
		PreEat,
		Eat,
		EatHappy,
		PostEat,
		EatFinished,
		Baloon,
		PreThrow,
		PreThrowRotate,
		Throwing,
		PostThrow,
	}

	/// <summary>
	/// CheckPrioriry accepts a requested mode when its value is less than or equal to the current
	/// one, so a lower value wins. For example, with Dance (4) active, Eat (2) is accepted but
	/// Throw (5) is refused. Equal values pass, so each Check*Mode method refuses its own mode
	/// separately.
	/// </summary>
	public enum InterruptMode {
		Preview,	// 最優先
		Fever,
		Eat,
		Baloon,
		Dance,
		Throw,
		Motion,
		Normal, // 最後尾
	}

    /// <summary>
    /// Size of positions. Start looks up objects named CheckPoint0 through CheckPoint6, and
    /// StartBaloonMode uses index 6.
    /// </summary>
    public const int POSITION_NUM = 7;
    public int reduceInterval = 5000;
	/// <summary>
	/// Milliseconds allowed for reaching the dance spot, the eat spot or the return point. After
	/// that the position is snapped to the target.
	/// </summary>
	public int moveLimit = 3500;
	/// <summary>
	/// Milliseconds a non-fever, limited dance lasts before the jump back. Both startDance
	/// overloads overwrite it.
	/// </summary>
	public int danceLimit = 10000;

	/// <summary>
	/// Set when startDance gets a time of zero or less, so checkFinishDance never ends that dance
	/// on a timer.
	/// </summary>
	private bool isUnlimitedDance;

    /// <summary>
    /// kumaObj carries the transform, the rigidbody and the library of clips. The clips actually
    /// play on danceObj.
    /// </summary>
    public GameObject kumaObj;
	public GameObject danceObj;
	/// <summary>
	/// Awake replaces any inspector value with the renderer found on "kuma_body". The coin-throw
	/// code reads bones 11 and 16 from it.
	/// </summary>
	public SkinnedMeshRenderer kumaSkin;
	public GameObject baloonObj;
	public GameObject baloonLead;

	/// <summary>
	/// Seconds since the last setMotion or selectAction call, because both reset it. Normal mode
	/// compares it in milliseconds against the phase thresholds.
	/// </summary>
	private float passedTimeUpdated = 0.0f;
	/// <summary>
	/// Seconds spent in PreDance or Dancing. It is compared with moveLimit during the approach and
	/// with danceLimit while dancing.
	/// </summary>
	private float passedDanceStarted = 0.0f;
	/// <summary>
	/// Seconds spent in PostDance, compared with moveLimit to snap the return jump.
	/// </summary>
	private float passedDanceFinished = 0.0f;

	/// <summary>
	/// table maps an Actions value to a clip name, and danceTable maps a DanceActions value to a
	/// dance clip name. Both are filled in Awake.
	/// </summary>
	private Hashtable table = new Hashtable();
	private Hashtable danceTable = new Hashtable();
	/// <summary>
	/// Per-action flag that makes setMotion choose WrapMode.PingPong instead of Loop for repeating
	/// clips.
	/// </summary>
	private Hashtable pingPongFlag = new Hashtable();
	public  Hashtable NormalTable {
		get { return table; }
	}
	public  Hashtable DanceTable {
		get { return danceTable; }
	}

    /// <summary>
    /// World positions of the checkpoints. A slot whose object is not found in Start stays at
    /// Vector3.zero.
    /// </summary>
    private Vector3[] positions = new Vector3[POSITION_NUM];
	private Vector3  dancePosition;
	private Vector3  eatPosition;
    /// <summary>
    /// ActionInfo is a reference type here, because it can be assigned null. After selectAction
    /// assigns nextAct to currentAct, both names refer to one object until selectNextPosition
    /// replaces nextAct, so a write to nextAct also shows in currentAct.
    /// </summary>
    private ActionInfo currentAct;
    private ActionInfo nextAct;
    /// <summary>
    /// Set by selectNextMotion. The next normal-mode frame plays nextAct.Motion and clears the
    /// flag.
    /// </summary>
    private bool changeMotion;
    private State state;

	/// <summary>
	/// Seconds added, as 1000 ms each, to the pre-move and post-move windows in
	/// checkNormalModeState.
	/// </summary>
	private float fixedRotateTime = 1.0f;

	/// <summary>
	/// Name chosen by startDance. changeToDanceMode branches on whether it contains "L", "P" or
	/// "dance", and checkAnimationQueue watches the clip of this name.
	/// </summary>
	private string currentDanceName = string.Empty;

	// curve test
	private bool isJumping;
	/// <summary>
	/// Velocity carried between frames by Vector3.SmoothDamp for walks with InterpolateType 1.
	/// resetVelocity and Respawn zero it so a new walk does not inherit the old speed.
	/// </summary>
	private Vector3 curveVelocity = Vector3.zero;
	/// <summary>
	/// End points and end tangents of the current Ferguson curve, set by setCurve. curveTime is the
	/// seconds elapsed on that curve and drives the easing.
	/// </summary>
	private Vector3 curveStartPos;
	private Vector3 curveEndPos;
	private Vector3 curveStartVel;
	private Vector3 curveEndVel;
	private float curveTime;

	// eat
	private int eatSweetsNo;
	private float eatPassedTime = 0.0f;
	/// <summary>
	/// Milliseconds each prize is eaten before its particle plays and it is destroyed.
	/// </summary>
	private int eatTime = 2000;
	/// <summary>
	/// The spawned prize object, destroyed by deleteEatingObject.
	/// </summary>
	private GameObject eatingObj;

	// interrupt mode test
	private InterruptMode interMode = InterruptMode.Normal;
	/// <summary>
	/// Parameters of the active interrupt plus the context saved by saveActionContext.
	/// restoreActionContext brings the state, motion and action back from these fields when the
	/// interrupt ends.
	/// </summary>
	private int interAction;
	private float interPassedTime;
	private int interLimitTime;
	private State interLastState;
	private Actions interLastMotion;
	private ActionInfo interLastAct;
	private bool interLoopAnime;

	// trip motion
	private	bool doTripAtRun;
	private bool doTripTriggered;

    // 感情メーター
    private FeelingManager feelingManager;

	public GameObject shadow;
	public GameObject shadowCasterObj;
	public Vector3 shadowOffset;
	
	/// <summary>
	/// Used when not jumping and when the ray hit is at zero distance. The 10 in the scale matches
	/// the numerator of CastShadow's scale formula.
	/// </summary>
	private Vector3 shadowFixOffset = new Vector3( 0.0f, 0.05f, 0.0f );
	private Vector3 shadowFixScale = new Vector3( 10.0f, 0.2f, 10.0f );

	/// <summary>
	/// Targets for the coin throw. throwPointOK is used when throwToOK is true, and throwPointNG
	/// otherwise.
	/// </summary>
	public GameObject throwPointOK;
	public GameObject throwPointNG;
	/// <summary>
	/// Only the world positions of these objects are used, and they are passed to
	/// Quaternion.LookRotation as facing directions.
	/// </summary>
	public GameObject lookAtFront;
	public GameObject lookAtBack;
	public GameObject lookAtRight;
	public GameObject lookAtLeft;
	public GameObject lookAtBR;
	public GameObject lookAtBL;
	public GameObject lookAtFL;
	public GameObject lookAtFR;
	public GameObject eatSpawnPoint;
	public GameObject kumaRespawn;
	public GameObject kumaRespawnStar;
	public GameObject kumaVanishParticle;
	public GameObject SoundBalloon;

	/// <summary>
	/// Per-level default dance speeds from ParameterEditor, indexed by GetMotionSpeed.
	/// </summary>
	private float[] uraModeDanceSpeed;

	float death = 0.0f;

	/// <summary>
	/// Prevents checkAnimationQueue from queuing the repeat of a dance more than once per
	/// playthrough. It is reset once the queued Rest clip starts.
	/// </summary>
	private bool triggeredQueue;

    /// <summary>
    /// Forwards to the instance held by GameStateManager. The static GetMotionSpeed relies on this
    /// instance.
    /// </summary>
    public static KumaActionManager Instance {
        get { return GameStateManager.getInstance().p_KumaActionManager; }
    }

	/// <summary>
	/// Milliseconds of the happy phase after eating. Halfway through (4000 ms by default) the Happy
	/// clip replaces Stuffed.
	/// </summary>
	private int happyTime = 8000;
	private bool happyTimeFlag;

	// coin throw
	private GameObject targetCoin;
	/// <summary>
	/// Timer for the throw phases. It is reset at each phase change and compared in milliseconds.
	/// </summary>
	private float passedThrowStart;
	/// <summary>
	/// Result of the success roll in startCoinThrow. It picks the target point, the reaction motion
	/// and the feeling.
	/// </summary>
	private bool throwToOK;
	/// <summary>
	/// Velocity used by SmoothDamp for the flying coin. It is seeded in startCoinThrow with a
	/// strong upward component.
	/// </summary>
	private Vector3 coinVelocity = Vector3.zero;
	private Quaternion throwStartRotation;
	/// <summary>
	/// Coin pose captured each frame while the pickup clip plays, so the coin can be pinned to the
	/// last hand pose when the clip ends.
	/// </summary>
	private Vector3 throwCoinAngle;
	private Vector3 throwCoinPosition;
	public Vector3 ThrowCoinPos;
	private float throwTime;

	/// <summary>
	/// Builds all name tables before any Start runs, because Start already calls setMotion, which
	/// reads table and pingPongFlag.
	/// </summary>
	void Awake() {
		table[(int)Actions.Idle] = "00_idle";
		table[(int)Actions.Rest] = "01_rest";
		table[(int)Actions.Walk] = "02_walk";
		table[(int)Actions.Run] = "03_run";
		table[(int)Actions.Eat] = "04_eat";
		table[(int)Actions.Stuffed] = "05_stuffed";
		table[(int)Actions.HungryAppeal] = "06_hungryAppeal";
		table[(int)Actions.Float] = "07_float";
		table[(int)Actions.TempSnooze] = "08_tempSnooze";
		table[(int)Actions.AwakeFromSnooze] = "09_awakeFromSnooze";
		table[(int)Actions.Sleep] = "10_sleep";
		table[(int)Actions.AwakeFromSleep] = "11_awakeFromSleep";
		table[(int)Actions.Trip] = "12_trip";
		table[(int)Actions.Getup] = "13_getup";
		table[(int)Actions.PickupCoin] = "14_pickupCoin";
		table[(int)Actions.WalkWithCoin] = "15_walkWithCoin";
		table[(int)Actions.ThrowCoin] = "16_throwCoin";
		table[(int)Actions.RideCoin] = "17_rideCoin";
		table[(int)Actions.Pain] = "18_pain";
		table[(int)Actions.Happy] = "19_happy";
		table[(int)Actions.Clap] = "20_clap";
		table[(int)Actions.Cry] = "21_cry";
		table[(int)Actions.Angry] = "22_angry";
		table[(int)Actions.Fall] = "23_fall";
		table[(int)Actions.Climb] = "24_climb";
		table[(int)Actions.ClimbLoop] = "25_climbLoop";
		table[(int)Actions.TripGetup] = "26_tripGetup";
		table[(int)Actions.GrabBaloon] = "27_grab";

        // Every action key gets a boolean first, because setMotion casts the entry to bool and
        // unboxing a missing (null) entry would throw.
        for (int i = 0; i < (int)Actions.MAX; i++) {
            pingPongFlag[i] = false;
        }
        pingPongFlag[(int)Actions.Eat] = true;
        pingPongFlag[(int)Actions.Stuffed] = true;
        pingPongFlag[(int)Actions.HungryAppeal] = true;
        pingPongFlag[(int)Actions.WalkWithCoin] = true;
        pingPongFlag[(int)Actions.Pain] = true;
        pingPongFlag[(int)Actions.Happy] = true;
        pingPongFlag[(int)Actions.Cry] = true;
        pingPongFlag[(int)Actions.Angry] = true;
        pingPongFlag[(int)Actions.Fall] = true;
        pingPongFlag[(int)Actions.ClimbLoop] = true;

		danceTable[(int)DanceActions.Full] = "ALL";

		// Keys 1..24 become "P01".."P24". For example, i = 7 gives "P07" and i = 12 gives "P12".
		for (int i = (int)DanceActions.Full + 1; i <= (int)DanceActions.P24; i++) {
			string namePrefix = i < 10 ? "P0" : "P";
			danceTable[i] = namePrefix + i;
		}
		// Keys 25..48 become "L01".."L24" by offsetting from P24. For example, i = 1 writes key 25
		// as "L01".
		for (int i = 1; i <= 24; i++) {
			string namePrefix = i < 10 ? "L0" : "L";
			danceTable[i + (int)DanceActions.P24] = namePrefix + i;
		}
		
		danceTable[(int)DanceActions.Dance_22] = "dance 22";
		danceTable[(int)DanceActions.Dance_23] = "dance 23";
		danceTable[(int)DanceActions.Dance_24] = "dance 24";
		danceTable[(int)DanceActions.Dance_25] = "dance 25";
		danceTable[(int)DanceActions.Dance_26] = "dance 26";
		danceTable[(int)DanceActions.Dance_27] = "dance 27";
		danceTable[(int)DanceActions.Dance_28] = "dance 28";
		danceTable[(int)DanceActions.Dance_29] = "dance 29";
		danceTable[(int)DanceActions.Dance_30] = "dance 30";
		danceTable[(int)DanceActions.Dance_31] = "dance 31";
		danceTable[(int)DanceActions.Dance_32] = "dance 32";
		danceTable[(int)DanceActions.Dance_33] = "dance 33";
		danceTable[(int)DanceActions.Dance_34] = "dance 34";
		danceTable[(int)DanceActions.Dance_35] = "dance 35";
		danceTable[(int)DanceActions.Dance_36] = "dance 36";
		danceTable[(int)DanceActions.Dance_37] = "dance 37";
		danceTable[(int)DanceActions.Dance_38] = "dance 38";
		danceTable[(int)DanceActions.Dance_39] = "dance 39";

        // Created here so that Start and Respawn can read and write their fields.
        currentAct = new ActionInfo();
        nextAct = new ActionInfo();

		kumaSkin = GameObject.Find("kuma_body").GetComponent<SkinnedMeshRenderer>();

		// Point 0 means the character starts at CheckPoint0.
		nextAct.Point = 0;
	}

    // Use this for initialization
    void Start () {
        passedTimeUpdated = 0.0f;

		// Missing checkpoint objects are skipped, which leaves that slot at the origin.
		for (int i = 0; i < POSITION_NUM; i++) {
            GameObject position = GameObject.Find("CheckPoint" + i);
            if (position != null)
				positions[i] = position.transform.position;
		}

		dancePosition = GameObject.Find("DancePoint").transform.position;
		eatPosition = GameObject.Find("EatPoint").transform.position;

        interMode = InterruptMode.Normal;
        // Place the body at the starting checkpoint before the first motion plays.
        kumaObj.transform.position = positions[nextAct.Point];
        setMotion(Actions.Walk, 0.5f);

        // The balloon and its lead are shown only during balloon mode.
        baloonObj.active = false;
        baloonLead.active = false;

        feelingManager = GameObject.Find("FeelingManager").GetComponent<FeelingManager>();

		uraModeDanceSpeed = ParameterEditor.getUraModeDanceSpeed();
	}
	
	// Update is called once per frame
	void Update () {
		// Dance, Fever and Preview all use the dance state machine. Normal and Motion interrupts
		// both fall through to checkNormalModeState.
		if (isPlayDance()) {
			checkDanceModeState(state);
        }
		else if (interMode == InterruptMode.Eat) {
            checkEatModeState(state);
		}
        else if (interMode == InterruptMode.Baloon) {
            // Balloon mode is advanced inline here. The body rises 0.06 units per frame rather
            // than per second, so at 60 fps it climbs 3.6 units per second.
            interPassedTime += Time.deltaTime;

            Vector3 position = kumaObj.transform.position;
            position.y += 0.06f;
            kumaObj.transform.position = position;

            // The balloon ends at height 16 or after interLimitTime (7000 ms from
            // StartBaloonMode). The body then returns to CheckPoint0 through Respawn.
            if (kumaObj.transform.position.y >= 16.0f || Mathf.RoundToInt(interPassedTime * 1000.0f) > interLimitTime) {
                FinishBaloonMode();
                Respawn();
            }
        }
		else if (interMode == InterruptMode.Throw) {
			checkThrowModeState(state);	
		}
		else {
			checkNormalModeState(state);
		}

		if (isJumping)			CastShadow();
		else					CastShadowNoRay();
	}

	/// <summary>
	/// Keeps the shadow at a fixed offset and size under the caster, used when no jump is in
	/// progress.
	/// </summary>
	void CastShadowNoRay() {
		if (shadowCasterObj == null)	return;

		shadow.transform.position = shadowCasterObj.transform.position + shadowFixOffset;
		shadow.transform.localScale = shadowFixScale;
	}

	/// <summary>
	/// Ray-casts down to the background to place and shrink the shadow during jumps. The shadow is
	/// hidden while in the Baloon state.
	/// </summary>
	void CastShadow() {
		if (shadowCasterObj == null)	return;

		if (getState() == State.Baloon) {
			if (shadow.active)
				shadow.active = false;
			return;
		}
		if (!shadow.active)
			shadow.active = true;

		RaycastHit hit;
		Vector3 origin = shadowCasterObj.transform.position + shadowOffset;

		// Casts up to 100 units straight down from the caster plus shadowOffset, hitting only the
		// BACKGROUND layer. With no hit, the shadow keeps its previous transform.
		if (Physics.Raycast(origin, -Vector3.up, out hit, 100, Common.LayerMask(Common.Layer.BACKGROUND))) {
			if (Mathf.Abs(hit.distance) > 0.0f) {
				shadow.transform.position = hit.point + shadowFixOffset;
				// The scale shrinks with height. A hit 2 units below gives 10 / (1 + 1) = 5, and
				// one 6 units below gives 10 / 4 = 2.5.
				shadow.transform.localScale = new Vector3(10.0f / (hit.distance /2 + 1), 0.2f, 10.0f / (hit.distance / 2 + 1));
			}
			else {
				shadow.transform.position = kumaObj.transform.position + shadowFixOffset;
				shadow.transform.localScale = shadowFixScale;
			}
		}
	}

	public State getState() {
		return state;
	}
	
	public void setState( State s ) {
		state = s;
	}

	/// <summary>
	/// Idle always reports false. For any other motion, this asks danceObj whether the clip for the
	/// current motion is playing.
	/// </summary>
	public bool isPlayMotion() {
		if (currentAct.Motion == Actions.Idle)	return false;
		return danceObj.animation.IsPlaying(table[(int)currentAct.Motion].ToString());
    }

    public Actions getMotion() {
        return currentAct.Motion;
    }

    /// <summary>
    /// Removes every clip from danceObj except the outgoing one, so the crossfade has a source. It
    /// then copies the new clip from kumaObj's library, crossfades to it at once, and picks the
    /// wrap mode. Finally it updates gravity, restarts passedTimeUpdated, and records the motion in
    /// currentAct. If danceObj is null, nothing changes, not even currentAct.
    /// </summary>
    public void setMotion( Actions motionName, float fadeTime, bool once ) {
		if (danceObj == null)	return;

		GameObject kuma = danceObj;
        // If the current motion's clip is missing from kumaObj, no clips are removed.
        AnimationClip clip = kumaObj.animation.GetClip(table[(int)currentAct.Motion].ToString());
        if (clip != null) {
            foreach (AnimationState state in kuma.animation) {
                if (state == null) {
                    continue;
                }
                if (clip.name != state.name) {
                    kuma.animation.RemoveClip(state.clip);
                }
            }
        }
        clip = kumaObj.animation.GetClip(table[(int)motionName].ToString());
        if (kuma != null) {
            kuma.animation.AddClip(clip, table[(int)motionName].ToString());
        }

		kuma.animation.CrossFadeQueued(table[(int)motionName].ToString(), fadeTime, QueueMode.PlayNow);

		// The wrap mode is set on the whole Animation component. once forces Once; otherwise the
		// pingPongFlag entry chooses PingPong, else Loop.
		if (once)										kuma.animation.wrapMode = WrapMode.Once;
		else if ((bool)pingPongFlag[(int)motionName])	kuma.animation.wrapMode = WrapMode.PingPong;
		else											kuma.animation.wrapMode = WrapMode.Loop;
		setKumaGravity(motionName);

		// Normal-mode phase thresholds are measured from this reset, so every motion change
		// restarts the clock.
		passedTimeUpdated = 0.0f;

		currentAct.Motion = motionName;
    }

    public void setMotion( Actions motionName, float fadeTime ) {
        setMotion(motionName, fadeTime, false);
    }

    /// <summary>
    /// Only Float switches gravity off. Every other motion switches it back on.
    /// </summary>
    private void setKumaGravity( Actions motionName ) {
        if (motionName == Actions.Float)
            kumaObj.rigidbody.useGravity = false;
        else
            kumaObj.rigidbody.useGravity = true;
    }

	/// <summary>
	/// True whenever the mode is Dance, Fever or Preview, whatever the state.
	/// </summary>
	private bool isPlayDance() {
		bool cond1 = (state == State.Interrupted && interMode == InterruptMode.Dance);
		bool cond2 = (interMode == InterruptMode.Dance);
		bool cond3 = (interMode == InterruptMode.Fever);
		bool cond4 = (interMode == InterruptMode.Preview);
		return cond2 || cond3 || cond1 || cond4;
	}

	// curve
	private void setCurve( Vector3 sPos, Vector3 dPos, Vector3 sVel, Vector3 dVel ) {
		curveStartPos = sPos;
		curveEndPos = dPos;
		curveStartVel = sVel;
		curveEndVel = dVel;
		curveTime = 0.0f;
	}

	/// <summary>
	/// Returns the unit direction scaled horizontally, with an upward bias added to y, chosen by
	/// squared distance. For example, from (0,0,0) to (6,0,8) the squared distance is 100, which
	/// falls in the under-225 band, giving (0.6, 10, 0.8). Callers build the landing tangent as (0,
	/// -2y, 0), so here (0, -20, 0).
	/// </summary>
	private Vector3 calculateVelocity( Vector3 start, Vector3 dest ) {
		Vector3 dir = dest - start;
		float distance = dir.sqrMagnitude;
		float horizMultiplier = 1.0f;
		float vertMultiplier = 0.0f;

		// The bands compare squared distances. Thresholds 5, 45, 100, 225 and 400 correspond to
		// about 2.2, 6.7, 10, 15 and 20 units.
		if (distance < 5) {
			horizMultiplier = 1.0f;
			vertMultiplier = 0.0f;
		}
		else if (distance < 45) {
			horizMultiplier = 1.0f;
			vertMultiplier = 8.0f;
		}
		else if (distance < 100) {
			horizMultiplier = 1.0f;
			vertMultiplier = 8.0f;
		}
		else if (distance < 225) {
			horizMultiplier = 1.0f;
			vertMultiplier = 10.0f;
		}
		else if (distance < 400) {
			horizMultiplier = 1.0f;
			vertMultiplier = 13.0f;
		}
		else {
			// Beyond 20 units the horizontal part is also multiplied by 20, not just lifted.
			horizMultiplier = 20.0f;
			vertMultiplier = 15.0f;
		}

		dir = dir.normalized;
		dir.x = dir.x * horizMultiplier;
		dir.y = dir.y * horizMultiplier + vertMultiplier;
		dir.z = dir.z * horizMultiplier;

		return dir;
	}

	private void setVelocity( Vector3 v ) {
		curveVelocity = v;
	}

	private void resetVelocity() {
		curveVelocity = Vector3.zero;
	}

    private void toggleBaloon( bool showBaloon )
    {
        baloonObj.active = showBaloon;
        baloonLead.active = showBaloon;
    }

    /// <summary>
    /// Records the interrupt parameters, then saves the context before prepareInterrupt changes the
    /// state or motion, so the saved values are the pre-interrupt ones. Always returns true.
    /// </summary>
    private bool startInterrupt( InterruptMode type, int action, int time, bool loop ) {
		interMode = type;
		interAction = action;
		interLimitTime = time;
		interPassedTime = 0.0f;
		interLoopAnime = loop;
		saveActionContext();
		prepareInterrupt();
		return true;
	}

	/// <summary>
	/// A Motion interrupt parks the normal state machine in Interrupted and plays the action, once
	/// unless looping was asked for. A Dance interrupt hands over to startDance. Other modes do
	/// nothing here.
	/// </summary>
	private void prepareInterrupt() {
		if (interMode == InterruptMode.Motion) {
			interLastMotion = getMotion();
			setState(State.Interrupted);
			setMotion((Actions)interAction, 0.5f, !interLoopAnime);
		} else if (interMode == InterruptMode.Dance) {
			// prepareStartDance saves the context again, but nothing has changed since
			// startInterrupt saved it, so the values match.
			startDance(interMode, (DanceActions)interAction, interLimitTime);
		}
	}

	private void checkFinishInterrupt() {
		interPassedTime += Time.deltaTime;
		// Elapsed seconds are rounded to milliseconds and must exceed the limit. With
		// interLimitTime 1300, the interrupt ends on the first frame past about 1.3 s.
		if (Mathf.RoundToInt(interPassedTime * 1000.0f) > interLimitTime) {
			finishInterrupt();
		}
	}

	private void saveActionContext() {
		interLastState = state;
		interLastMotion = getMotion();
		// The saved action is a new ActionInfo built from currentAct rather than the same
		// reference.
		interLastAct = new ActionInfo(currentAct);
	}

	/// <summary>
	/// The state is restored first. setMotion then writes currentAct.Motion, and the saved action
	/// object replaces currentAct last, so its fields are what remain.
	/// </summary>
	private void restoreActionContext() {
		state = interLastState;
		setMotion(interLastMotion, 0.5f, !interLastAct.LoopClip);
		currentAct = interLastAct;
	}

	/// <summary>
	/// Clears kinematic mode left by jumps or the balloon, restores the saved context, and returns
	/// to Normal.
	/// </summary>
	private void finishInterrupt() {
		if (kumaObj.rigidbody.isKinematic)		kumaObj.rigidbody.isKinematic = false;
		restoreActionContext();
		interMode = InterruptMode.Normal;
	}

	/// <summary>
	/// Acts only when the requested mode has equal or higher priority and some interrupt is active.
	/// It ends the current mode through that mode's own finish routine. Eat and Motion use the
	/// plain finishInterrupt. Any leftover prize object is destroyed in every case.
	/// </summary>
	private bool cancelInterrupt( InterruptMode mode ) {
		bool ret = false;
		if (CheckPrioriry(mode) && IsInterrupted()) {
			if (interMode == InterruptMode.Dance) {
				finishFeverDance();
			} else if (interMode == InterruptMode.Fever) {
				finishFeverDance();
			} else if (interMode == InterruptMode.Baloon) {
    			FinishBaloonMode();
				Reset();
			} else if (interMode == InterruptMode.Throw) {
				finishCoinThrow();
			}else {
				finishInterrupt();
			}
			deleteEatingObject();
			ret = true;
		}
		return ret;
	}

    /// <summary>
    /// Hard reset to CheckPoint0 in Rest. It hides the balloon, clears motion and dance data, sets
    /// the next action to a 2-second Rest at point 0, faces front, and emits 15 star particles.
    /// </summary>
    public void Respawn() {
        toggleBaloon(false);
        kumaObj.transform.position = positions[0];
        curveVelocity = Vector3.zero;
        currentDanceName = string.Empty;
        currentAct.Point = 0;

        nextAct.Point = 0;
        nextAct.InterpolateType = 1;
        nextAct.LookAt = lookAtFront.transform.position;
        nextAct.Motion = Actions.Rest;
        nextAct.LoopClip = false;
        nextAct.MoveTime = 2;

        interMode = InterruptMode.Normal;

        setState(State.Stay);
        setMotion(nextAct.Motion, 0.5f);
        kumaObj.transform.rotation = Quaternion.LookRotation(lookAtFront.transform.position);
        kumaRespawnStar.particleEmitter.Emit(15);

    }

    /// <summary>
    /// Lighter reset than Respawn. It keeps nextAct, the rotation and the balloon visibility, and
    /// plays no particles.
    /// </summary>
    public void Reset() {
        setState(State.Stay);
        curveVelocity = Vector3.zero;
        currentDanceName = string.Empty;
        currentAct.Point = 0;
        interMode = InterruptMode.Normal;
        kumaObj.transform.position = positions[0];
        setMotion(Actions.Rest, 0.5f);
    }

    #region [モード・モーション変更:フィーバー]

	/// <summary>
	/// Lower enum value means higher priority, and an equal value passes. With Normal active, every
	/// mode passes.
	/// </summary>
	public bool CheckPrioriry( InterruptMode targetMode ) {
		if ((int)targetMode <= (int)interMode)	return true;
		return false;
	}

	/// <summary>
	/// Refuses when fever is already running or when a higher-priority mode (only Preview) is
	/// active.
	/// </summary>
	public bool CheckFeverMode() {
		if (interMode == InterruptMode.Fever) {
			return false;
		}
		if (CheckPrioriry(InterruptMode.Fever) == false) {
			return false;
		}
		return true;
	}

    // フィーバーモード開始
    public bool StartFeverMode() {
        if (CheckFeverMode() == false)	return false;
        
        // The active interrupt is finished first, so the context saved in startDance is the
        // post-cancel one. startDance then overrides whatever state that finish routine set.
        cancelInterrupt(InterruptMode.Fever);

        interMode = InterruptMode.Fever;
        // The dance name and length come from the character level and the fever time table.
        startDance(InterruptMode.Fever);
        return true;
    }

    // フィーバーモード終了
    public bool FinishFeverMode() {
		// Ends the dance without checking that fever is the active mode.
		finishFeverDance();
        return true;
    }
	#endregion

	#region [モード・モーション変更:比喩]

	/// <summary>
	/// Refuses while eating, during the balloon, under a higher-priority mode, or with no prize
	/// waiting, and logs which check failed. The balloon needs its own check because Eat (2) would
	/// outrank Baloon (3).
	/// </summary>
	public bool CheckEatMode() {
		if (interMode == InterruptMode.Eat) {
			Debug.Log("this.interMode == InterruptMode.Eat");
			return false;
		}
		if (interMode == InterruptMode.Baloon) {
			Debug.Log("this.interMode == InterruptMode.Baloon");
			return false;
		}
		if (CheckPrioriry(InterruptMode.Eat) == false) {
			Debug.Log("CheckPrioriry( InterruptMode.Eat )");
			return false;
		}
		if (SweetsState.hasPrize() == false) {
			Debug.Log("SweetsState.hasPrize()");
			return false;
		}
		return true;
	}

	public bool StartEatMode() {
		if (CheckEatMode() == false)	return false;
		GUIManager.ShowTutorialPrize();
		// Finishes the current interrupt before the eat jump so the saved context reflects the
		// state after cancelling.
		cancelInterrupt(InterruptMode.Eat);
		prepareEatMode();
		return true;
	}

	/// <summary>
	/// True only in Eat mode while the body is returning (PostEat) or done (EatFinished).
	/// </summary>
	public bool IsEatFinished() {
		bool cond1 = (interMode == InterruptMode.Eat);
		bool cond2 = (state == State.EatFinished || state == State.PostEat);
		return (cond1 && cond2);
	}

	/// <summary>
	/// Checks the state alone, not interMode.
	/// </summary>
	public bool IsEating() {
		if (state == State.PreEat || state == State.Eat || state == State.EatFinished || 
		    state == State.EatHappy || state == State.PostEat) {
			return true;
		}
		return false;
	}
	/// <summary>
	/// finishInterrupt restores the saved context. This then overrides it with a 1.8-second looping
	/// walk back to point 0, starting from PreMove.
	/// </summary>
	public bool FinishEatMode() {
		finishInterrupt();
		
		nextAct.Point = 0;
		nextAct.InterpolateType = 1;
		nextAct.LookAt = lookAtFront.transform.position;
		nextAct.Motion = Actions.Walk;
		nextAct.LoopClip = true;
		nextAct.MoveTime = 1.8f;
		setState(State.PreMove);

		return true;
	}
	#endregion

	#region [モード・モーション変更:プレビューモード]

	/**
     * プレビューモーション開始
     */
	public bool CheckPreviewMode() {
		if (interMode == InterruptMode.Preview)
			return false;
		if (CheckPrioriry(InterruptMode.Preview) == false) {
			return false;
		}
		return true;
	}
	/// <summary>
	/// A time of zero or less makes the preview dance play until FinishPreviewMode or a cancel.
	/// </summary>
	public bool StartPreviewMode( DanceActions dance, int playTimeMsec ) {
		if (CheckPreviewMode() == false)	return false;

		cancelInterrupt(InterruptMode.Preview);
		startDance(InterruptMode.Preview, dance, playTimeMsec);
		return true;
	}

    /**
     * プレビューモーション終了
     */
	public bool FinishPreviewMode() {
		finishFeverDance();
		return true;
	}
	#endregion

	#region [モード・モーション変更:気球モード]
	public bool CheckBaloonMode() {
		if (interMode == InterruptMode.Baloon) {
			return false;
		}
		if (CheckPrioriry(InterruptMode.Baloon) == false) {
			return false;
		}
		return true;
	}
	/// <summary>
	/// Floats the body up from CheckPoint6 for at most 7000 ms. Update moves it, and
	/// FinishBaloonMode plus Respawn end it.
	/// </summary>
	public bool StartBaloonMode() {
		if (CheckBaloonMode() == false)	return false;

		cancelInterrupt(InterruptMode.Baloon);
		interMode = InterruptMode.Baloon;
		interPassedTime = 0.0f;
		interLimitTime = 7000;

		saveActionContext();

		// The grab clip plays once at a tenth of its speed, so a 1-second clip would take 10
		// seconds.
		setMotion(Actions.GrabBaloon, 0.0f, true);
		danceObj.animation["27_grab"].speed = 0.1f;
				
		GameObject particle = (GameObject)GameObject.Instantiate(kumaVanishParticle, kumaObj.transform.position, new Quaternion(0, 0, 0, 0));
        particle.particleEmitter.Emit();
		// The vanish particle and the balloon sound are instantiated here and are not destroyed by
		// this class.
		GameObject.Instantiate(SoundBalloon);
		setState(State.Baloon);
        toggleBaloon(true);
		kumaObj.rigidbody.useGravity = false;
		// Kinematic with no gravity, so the per-frame upward move in Update is not fought by
		// physics.
		kumaObj.rigidbody.isKinematic = true;

        kumaObj.transform.position = positions[6];
        kumaObj.transform.rotation = Quaternion.LookRotation(lookAtFront.transform.position);
        Quaternion rot = kumaObj.transform.rotation;
        // Adds 0.2 to the rotation's x component. FinishBaloonMode sets that component back to
        // zero.
        rot.x += 0.2f;
        kumaObj.transform.rotation = rot;

        feelingManager.ReqStart(FeelingObjectCtrl.KIND.LOVE);

		return true;
	}

	/// <summary>
	/// Restores physics and rotation and ends the interrupt, then forces Stay regardless of the
	/// restored state. Update follows this with Respawn.
	/// </summary>
	public bool FinishBaloonMode() {
        toggleBaloon(false);

        kumaObj.rigidbody.useGravity = true;
		kumaObj.rigidbody.isKinematic = false;

        Quaternion rot = kumaObj.transform.rotation;
        rot.x = 0.0f;
        kumaObj.transform.rotation = rot;

		finishInterrupt();
		setState(State.Stay);

        return true;
	}
	#endregion

	#region [モード・モーション変更:コイン投げ]
	public bool CheckThrowMode() {
		if (interMode == InterruptMode.Throw) {
			return false;
		}
		if (CheckPrioriry(InterruptMode.Throw) == false) {
			return false;
		}
		return true;
	}
	/// <summary>
	/// Needs kumaSkin, because the coin is attached to and positioned from its bones.
	/// </summary>
	public bool StartThrowMode() {
		if (CheckThrowMode() == false)	return false;
		if (kumaSkin == null)			return false;
		
		cancelInterrupt(InterruptMode.Throw);
		startCoinThrow();
		
		return true;
	}

	public bool FinishThrowMode() {
		finishCoinThrow();
		return true;
	}
	#endregion

	#region [モード・モーション変更:通常モード]
	/// <summary>
	/// Ends any active interrupt with the plain finishInterrupt only, without the mode-specific
	/// cleanup. Returns whether one was active.
	/// </summary>
	public bool StartNormalMode() {
		if (interMode != InterruptMode.Normal) {
			finishInterrupt();
			return true;
		}
		return false;
	}

	/// <summary>
	/// Motion (6) outranks only Normal and Motion, so a motion never cuts into a dance, eat,
	/// balloon or throw.
	/// </summary>
	public bool InterruptAction( Actions action, int timeMsec, bool loopAnimation ) {		
		if (CheckPrioriry(InterruptMode.Motion) == false) {
			return false;
		}
		return startInterrupt(InterruptMode.Motion, (int)action, timeMsec, loopAnimation);
	}

	public bool InterruptAction( DanceActions action, int timeMsec, bool loopAnimation ) {		
		if (CheckPrioriry(InterruptMode.Dance) == false) {
			return false;
		}
		return startInterrupt(InterruptMode.Dance, (int)action, timeMsec, loopAnimation);
	}

	/// <summary>
	/// Only Fever and Eat can be started this way. Any other mode returns false.
	/// </summary>
	public bool InterruptAction( InterruptMode mode ) {
		if (mode == InterruptMode.Fever) {
			return StartFeverMode();
		} else if (mode == InterruptMode.Eat) {
			return StartEatMode();
		}
		return false;
	}

	public bool IsInterrupted() {
		return (interMode != InterruptMode.Normal);
	}
	#endregion

    /// <summary>
    /// Public counterpart of toggleBaloon for the balloon and its lead.
    /// </summary>
    public void SetActiveBalloon( bool state ) {
        baloonObj.active = state;
        baloonLead.active = state;
    }

	#region [ダンスモード用実装:ステート制御]
	/// <summary>
	/// The position update runs after the state check, so a state change made by the check is
	/// positioned in the same frame.
	/// </summary>
	public void checkDanceModeState(State state) {
		switch (state) {
		case State.PreDance:
			checkDancePosition();
			break;
		case State.Dancing:
			checkFinishDance();
			break;
		case State.PostDance:
			checkFinishPostDance();
			break;
		default:
			break;
		}
		updatePositionAtDance();
	}

	/**
     * キラキラダンスのスピードを返します。
     * 
     * @return usingLvPointInDance は float 型で返却します。
     */
	public static float GetMotionSpeed(){
		
		float usingLvPointInDance = 1.0f;
		
		if(LvState.getUraModeEnable()){
			
			int lv = LvState.getUraModeLv( LvState.getLv() );
			
			if(lv < 0){
				lv = 0;
			}
			
			usingLvPointInDance = PlayerPrefs.GetFloat("URA_DANCE_SPEED", Instance.uraModeDanceSpeed[ lv ] );
		}
		
		return usingLvPointInDance;
	}
	
	/// <summary>
	/// The fever table value is in seconds; for example, 15 becomes 15000 ms. The dance name is the
	/// level entry at key level + 24.
	/// </summary>
	public void startDance(InterruptMode mode) {
		danceLimit = ParameterEditor.getFeverTimeTable()[KumaLvState.getKumaLv()] * 1000;
		isUnlimitedDance = false;
		currentDanceName = danceTable[KumaLvState.getKumaLv() + (int)DanceActions.P24].ToString();
		prepareStartDance(mode);
	}

	public void startDance(InterruptMode mode, DanceActions name, int timeMsec) {
		danceLimit = timeMsec;
		isUnlimitedDance = (timeMsec <= 0);
		currentDanceName = danceTable[(int)name].ToString();
		prepareStartDance(mode);
	}

	/// <summary>
	/// Saves the context, makes the body kinematic so the curve alone moves it, and builds a jump
	/// from the current position to dancePosition. The landing tangent points down at twice the
	/// launch lift, then Float plays once in PreDance.
	/// </summary>
	private void prepareStartDance(InterruptMode mode) {
		saveActionContext();
		nextAct.Motion = Actions.Float;
		interMode = mode;
		passedDanceStarted = 0.0f;
		isJumping = true;
		
		kumaObj.rigidbody.isKinematic = true;
		Vector3 velocity = calculateVelocity	( kumaObj.transform.position, dancePosition);
		Vector3 endVelocity = new Vector3(0, -velocity.y * 2, 0);
		setCurve(kumaObj.transform.position, dancePosition, velocity, endVelocity);

		setMotion(Actions.Float, 0.5f, true);
		setState(State.PreDance);
	}
	
	/// <summary>
	/// Runs on arrival at the dance spot and again whenever the queued clips run out. It rebuilds
	/// the whole clip queue, ending with Rest in Once mode so the queue drains. If this is not
	/// fever and prizes are waiting, it tries eat mode first and stops if that starts.
	/// </summary>
	private void changeToDanceMode() {
		isJumping = false;
		passedDanceStarted = 0.0f;

        float danceSpeed = GetMotionSpeed();

        if (GameStateManager.IsFever(false) == false && SweetsState.getPrizeCount() > 0) {
            if (!Property.release) {
                Debug.LogWarning("No Dance !!!");
            }
			if (StartEatMode()) {
				return;
			}
		}

		AnimationState anim;
		string name = currentDanceName;
		// "L" matches the level names "L01".."L24" and also "ALL". "P" matches "P01".."P24". The
		// "dance NN" names contain neither letter, because the match is case-sensitive.
		bool dScene = (name.IndexOf("L") >= 0);
		bool pScene = (name.IndexOf("P") >= 0);

		string checkAnimationName = string.Empty;
		AnimationClip clip = null;

		DanceParameter param = ParamManager.GetDanceParameter();
		DanceParam clothesDanceParam = null;

		DanceParam currentKumaDanceLvParam = ParamManager.GetDanceParamId(ParamManager.GetClotheParamId(Data.GetCurrentClothe()).danceId);

		// Outside preview and fever, the current motion's clip is queued ahead of the dance so the
		// body finishes it first.
		if (!GameStateManager.getInstance().IsPreview() && !GameStateManager.IsFever(false)) {
			AnimationClip ac = kumaObj.animation.GetClip(table[(int)currentAct.Motion].ToString());
			if (ac != null) {
				danceObj.animation.AddClip(ac, ac.name);
				anim = danceObj.animation.CrossFadeQueued(ac.name, 0.5f, QueueMode.CompleteOthers);
				anim.speed = danceSpeed;
			}
		}
		
		// Queues the dance tied to the current clothes, then every unlocked dance in param.list in
		// list order. CompleteOthers makes each one wait for the one before it.
		if (dScene) {
			
			checkAnimationName = danceTable[(int)currentKumaDanceLvParam.action].ToString();
			clip = kumaObj.animation.GetClip(checkAnimationName);
			if (clip != null) {
				danceObj.animation.AddClip(clip, checkAnimationName);
				anim = danceObj.animation.CrossFadeQueued(checkAnimationName, 0.5f, QueueMode.CompleteOthers);
				anim.speed = danceSpeed;
			}

			for ( int i = 0 ; i < param.list.Length ; i++ ){
				
				clothesDanceParam = param.list[i];
				
				if( !Data.IsUnlockDance( (int)clothesDanceParam.action ) ){
					continue;
				}
				
				checkAnimationName = danceTable[(int)clothesDanceParam.action].ToString();
				clip = kumaObj.animation.GetClip(checkAnimationName);
				if (clip != null) {
					danceObj.animation.AddClip(clip, checkAnimationName);
					anim = danceObj.animation.CrossFadeQueued(checkAnimationName, 0.5f, QueueMode.CompleteOthers);
					anim.speed = danceSpeed;
				}
			}

		} else {
			
			if (pScene) {
                // Strips the "P" and reformats the number to two digits. For example, "P07" parses
                // to 7 and becomes "P07" again.
                int pi = int.Parse(currentDanceName.Replace("P", string.Empty));
				checkAnimationName = "P" + string.Format("{0:D2}", pi);
				clip = kumaObj.animation.GetClip(checkAnimationName);
                danceObj.animation.AddClip(clip, checkAnimationName);
				anim = danceObj.animation.CrossFadeQueued(checkAnimationName, 0.5f, QueueMode.CompleteOthers);
			} else {
				
				if (currentDanceName.IndexOf("dance") >= 0) {
					
					checkAnimationName	= currentDanceName;
					clip				= kumaObj.animation.GetClip( checkAnimationName );
					danceObj.animation.AddClip(clip, checkAnimationName);

				} else {
					
					checkAnimationName = danceTable[ currentDanceName ].ToString();
					clip = kumaObj.animation.GetClip(checkAnimationName);
					danceObj.animation.AddClip(clip, checkAnimationName);
				}
				
				anim = danceObj.animation.CrossFadeQueued(checkAnimationName, 0.5f, QueueMode.CompleteOthers);
			}
			
			anim.speed = danceSpeed;
		}
        
        // Rest closes the queue. Once it ends and nothing is playing, checkAnimationQueue calls
        // this method again to start another round.
        checkAnimationName = table[(int)Actions.Rest].ToString();
        clip               = kumaObj.animation.GetClip(checkAnimationName);
		danceObj.animation.AddClip(clip, checkAnimationName);
        AnimationState end = danceObj.animation.CrossFadeQueued(table[(int)Actions.Rest].ToString(), 0.5f, QueueMode.CompleteOthers);
		end.speed = danceSpeed;
		danceObj.animation.wrapMode = WrapMode.Once;
		
		setState(State.Dancing);

	}

	/// <summary>
	/// Sets up the jump from the dance spot back to CheckPoint0 with the same curve rule as the
	/// approach, then plays Float once in PostDance.
	/// </summary>
	private void changeToFreeMode() {
		nextAct.Point = 0;
		nextAct.InterpolateType = 2;
		nextAct.LookAt = lookAtRight.transform.position;
		nextAct.Motion = Actions.Float;
		isJumping = true;
		
		Vector3 velocity = calculateVelocity	( kumaObj.transform.position, positions[0]);
		Vector3 endVelocity = new Vector3(0, -velocity.y * 2, 0);
		setCurve(kumaObj.transform.position, positions[0], velocity, endVelocity);
		
		setMotion(nextAct.Motion, 0.5f, true);
		setState(State.PostDance);
	}

	public void finishDance() {
		kumaObj.rigidbody.isKinematic = false;
		finishInterrupt();
	}

	/// <summary>
	/// After restoring the saved context, this replaces it with a 2.5-second curve jump back to
	/// CheckPoint0. The state is PreMove and the mode is Normal, so checkNormalModeState drives the
	/// landing through updatePosition.
	/// </summary>
	public void finishFeverDance() {
		kumaObj.rigidbody.isKinematic = false;
		finishInterrupt();
		
		currentAct.Point = 0;
		nextAct.Point = 0;
		nextAct.InterpolateType = 2;
		nextAct.LookAt = lookAtFront.transform.position;
		nextAct.Motion = Actions.Float;
		nextAct.LoopClip = false;
		nextAct.MoveTime = 2.5f;
		isJumping = true;
		
		Vector3 velocity = calculateVelocity	( kumaObj.transform.position, positions[0]);
		Vector3 endVelocity = new Vector3(0, -velocity.y * 2, 0);
		setCurve(kumaObj.transform.position, positions[0], velocity, endVelocity);
		setState(State.PreMove);
	}

	private void checkDancePosition() {
		passedDanceStarted += Time.deltaTime;
		// Arrival means within 0.15 units or past moveLimit (3500 ms by default). The body is then
		// snapped onto the spot and turned to face front.
		if ((dancePosition - kumaObj.transform.position).magnitude < 0.15f
		    || Mathf.RoundToInt(passedDanceStarted * 1000.0f) > moveLimit) { 
			
			kumaObj.transform.position = dancePosition;
			kumaObj.transform.rotation = Quaternion.LookRotation( lookAtFront.transform.position );
			
			changeToDanceMode();
		}
	}
	
	private void checkFinishDance() {
		passedDanceStarted += Time.deltaTime;
		// Fever never ends on this timer; only FinishFeverMode or a cancel ends it. Other dances
		// end once danceLimit is exceeded, unless the dance is unlimited.
		if (interMode == InterruptMode.Fever) {
			// none
		} else if (isUnlimitedDance == false
		    && Mathf.RoundToInt(passedDanceStarted * 1000.0f) > danceLimit) {
			
			passedDanceFinished = 0.0f;
			changeToFreeMode();
		}

        // アニメーション再生中は、ここでtriggeredQueue=true に更新される
        checkAnimationQueue();
	}

	/// <summary>
	/// When the watched dance is more than halfway through, this queues it once more followed by
	/// Rest. For example, at 4.1 s of an 8-second clip the ratio is 0.51, so the repeat is queued.
	/// triggeredQueue blocks further queuing until Rest starts.
	/// </summary>
	private void checkAnimationQueue() {
		if (danceObj.animation.IsPlaying(currentDanceName)) {
			float passed = danceObj.animation[currentDanceName].time / danceObj.animation[currentDanceName].length;

			if (passed > 0.5f && triggeredQueue == false) {
                AnimationState state = danceObj.animation.CrossFadeQueued(currentDanceName, 0.5f, QueueMode.CompleteOthers);
                AnimationState idle = danceObj.animation.CrossFadeQueued(table[(int)Actions.Rest].ToString(), 0.5f, QueueMode.CompleteOthers);
				float danceSpeed = GetMotionSpeed();
                state.speed = danceSpeed;
                idle.speed = danceSpeed;
				triggeredQueue = true;
			}
		}
        else if (danceObj.animation.IsPlaying(table[(int)Actions.Rest].ToString())) {
			triggeredQueue = false;
        }

		// When nothing is playing, the queue is rebuilt from scratch.
		if (danceObj.animation.isPlaying == false) {
			changeToDanceMode();
			triggeredQueue = false;
		}
	}
	
	private void checkFinishPostDance() {
		passedDanceFinished += Time.deltaTime;
		// Arrival is measured against positions[nextAct.Point], which changeToFreeMode sets to 0,
		// and the body is snapped to CheckPoint0.
		if ((positions[nextAct.Point] - kumaObj.transform.position).magnitude < 0.15f
		    || Mathf.RoundToInt(passedDanceFinished * 1000.0f) > moveLimit) { 
			
			kumaObj.transform.position = positions[0];
			isJumping = false;
			finishDance();
		}
	}

	/// <summary>
	/// Moves the body along the stored curve during the approach (PreDance) and the return
	/// (PostDance). The first 1.6 s follow an exponential ease-out, then a cubic ease-in on the
	/// time past 1.6 s, with the ratio capped at 1. Within a squared distance of 0.1 (about 0.32
	/// units), it instead moves 10% of the remaining gap each frame.
	/// </summary>
	private void updatePositionAtDance() {
		if (state == State.PreDance) {
			curveTime += Time.deltaTime;
			Vector3 pv = (dancePosition - kumaObj.transform.position);

			if (pv.sqrMagnitude > 0.1f) {
				float passedtimeRatio = 0.0f;
				if (curveTime < 1.6f) {
					passedtimeRatio = Easing.Exponential.EaseOut(curveTime, 0.0f, 0.75f, 1.6f);
				} else {
					passedtimeRatio = Easing.Cubic.EaseIn(curveTime - 1.6f, 0.75f, 1.0f, 0.9f);
				}
				if (passedtimeRatio > 1.0f)
					passedtimeRatio = 1.0f;

				kumaObj.transform.position = Curve.Ferguson(curveStartPos, curveEndPos, curveStartVel, curveEndVel, passedtimeRatio);
			}
            else {
                kumaObj.transform.position = Vector3.Lerp(kumaObj.transform.position, dancePosition, 0.10f);
            }
		} else if (state == State.PostDance) {
			curveTime += Time.deltaTime;
			Vector3 pv = (positions[0] - kumaObj.transform.position);
			
			if (pv.sqrMagnitude > 0.1f) {
				float passedtimeRatio = 0.0f;
				if (curveTime < 1.6f) {
					passedtimeRatio = Easing.Exponential.EaseOut(curveTime, 0.0f, 0.75f, 1.6f);
				} else {
					passedtimeRatio = Easing.Cubic.EaseIn(curveTime - 1.6f, 0.75f, 1.0f, 0.9f);
				}
				if (passedtimeRatio > 1.0f)
					passedtimeRatio = 1.0f;
				
				kumaObj.transform.position = Curve.Ferguson(curveStartPos, curveEndPos, curveStartVel, curveEndVel, passedtimeRatio);
            }
            else {
                kumaObj.transform.position = Vector3.Lerp(kumaObj.transform.position, positions[0], 0.10f);
            }
		}
	}

	
	#endregion
	
	#region [ダンスモード用実装:エサモード]
	/// <summary>
	/// Switches on the field this.state and then moves the body for the approach or return.
	/// </summary>
	public void checkEatModeState(State state) {
		switch (this.state) {
		case State.PreEat:
			checkEatPosition(); 	 
			break;
		case State.Eat:
			checkCurrentEating();
			break;
		case State.EatHappy:
			checkHappyTime();
			break;
		case State.PostEat:
			checkEatPositionAtPost();
			break;
		case State.EatFinished:
			// none 
			break;
		default:
			break;
		
		}
		updatePositionAtEat();
    }

	private void checkEatPosition() {
		interPassedTime += Time.deltaTime;
		// Same arrival rule as the dance approach: within 0.15 units or past moveLimit, measured
		// with interPassedTime.
		if ((eatPosition - kumaObj.transform.position).magnitude < 0.15f
		    || Mathf.RoundToInt(interPassedTime * 1000.0f) > moveLimit) { 
			
			isJumping = false;
			kumaObj.transform.position = eatPosition;
			kumaObj.transform.rotation = Quaternion.LookRotation( lookAtFront.transform.position );
			changeToEatMode();
		}
	}

	/// <summary>
	/// Arrival back at CheckPoint0 hands off to finishEatMode.
	/// </summary>
	private void checkEatPositionAtPost() {
		interPassedTime += Time.deltaTime;
		if ((positions[0] - kumaObj.transform.position).magnitude < 0.15f
		    || Mathf.RoundToInt(interPassedTime * 1000.0f) > moveLimit) { 
			
			isJumping = false;
			kumaObj.transform.position = positions[0];
			kumaObj.transform.rotation = Quaternion.LookRotation( lookAtFront.transform.position );
			finishEatMode();
		}
	}

	/// <summary>
	/// Takes one prize from the queue and spawns its prefab at the spawn point with gravity off. It
	/// then turns off the prefab's own collider, or all child colliders if it has none, so the
	/// prize cannot be knocked away. Eat plays once with a 2-second fade. If the prefab is null,
	/// the state is still Eat and the timer is not reset.
	/// </summary>
	private void changeToEatMode() {
		setState(State.Eat);

		if (SweetsState.getPrizeCount() > 0) {
			eatSweetsNo = SweetsState.dequeuePrize();
			GameObject go = eatSpawnPoint;

			GameObject prizePref = ParameterEditor.sInstance.PrizeList[eatSweetsNo].PrizeObject;
			if (prizePref != null) {
				Vector3 pos = go.transform.position;
				GameObject prizeObj = (GameObject)GameObject.Instantiate(prizePref, pos, prizePref.transform.rotation);
				prizeObj.rigidbody.useGravity = false;
				if (prizeObj.collider != null) {
					prizeObj.collider.enabled = false;
				} else {
					Collider[] cs = prizeObj.GetComponentsInChildren<Collider>();
					if (cs.Length > 0) {
						foreach (Collider child in cs) {
							child.collider.enabled = false;
						}
					}
				}

				setMotion(Actions.Eat, 2f, true);

				eatPassedTime = 0.0f;
				eatingObj = prizeObj;
			}
		}
	}
	
	/// <summary>
	/// After eatTime (2000 ms) the prize bursts into the spawner's particle and sound and is
	/// removed. Its points are added to hunger before the next item or the happy phase is chosen.
	/// </summary>
	private void checkCurrentEating() {
		eatPassedTime += Time.deltaTime;
		
		if (Mathf.RoundToInt(eatPassedTime * 1000.0f) > eatTime) {
			if (eatingObj != null) {
				// エフェクト等はSpawnPointに依存
				GameObject spawnPoint = eatSpawnPoint;
				GameObject particle = (GameObject)GameObject.Instantiate(spawnPoint.GetComponent<EatPointSpawner>().eatParticle.gameObject);
				particle.transform.position = eatingObj.transform.position;
                particle.particleEmitter.Emit();
                GameObject.Instantiate(spawnPoint.GetComponent<EatPointSpawner>().sound);
				deleteEatingObject();
			}
			updateHungryState();
			// PostEat is set first and may be overridden right away by changeNextEatState when
			// more prizes are waiting.
			setState(State.PostEat);
			changeNextEatState();
		}
	}

	private void updateHungryState() {
    	HungryState.addHungryPoint(SweetsState.getPrizePointByIndex(eatSweetsNo));
	}

	/// <summary>
	/// More prizes mean the next one is eaten at once. Otherwise the happy phase starts with
	/// Stuffed looping and the happy timer at zero.
	/// </summary>
	private void changeNextEatState() {
		if (SweetsState.getPrizeCount() > 0) {
			deleteEatingObject();
			setState(State.Eat);
			changeToEatMode();
		} else {
			eatPassedTime = 0.0f;
			setState (State.EatHappy);
			happyTimeFlag = false;

			AnimationClip ac = kumaObj.animation.GetClip(table[(int)Actions.Stuffed].ToString());
			danceObj.animation.AddClip(ac, table[(int)Actions.Stuffed].ToString());
			danceObj.animation.CrossFadeQueued(table[(int)Actions.Stuffed].ToString(), 0.5f, QueueMode.PlayNow);
			danceObj.animation.wrapMode = WrapMode.Loop;
		}
	}

	/// <summary>
	/// At half of happyTime the looping clip switches from Stuffed to Happy, once. At the full
	/// time, newly arrived prizes restart eating; otherwise the walk back begins in PostEat with a
	/// fresh timeout.
	/// </summary>
	private void checkHappyTime() {
		eatPassedTime += Time.deltaTime;

		float passedTime = Mathf.RoundToInt(eatPassedTime * 1000.0f);

		// オーバーライドアニメーション
		if (!happyTimeFlag && passedTime > happyTime / 2) {
			AnimationClip ac = kumaObj.animation.GetClip(table[(int)Actions.Happy].ToString());
			danceObj.animation.AddClip(ac, table[(int)Actions.Happy].ToString());
			danceObj.animation.CrossFadeQueued(table[(int)Actions.Happy].ToString(), 0.5f, QueueMode.PlayNow);
			danceObj.animation.wrapMode = WrapMode.Loop;

			happyTimeFlag = true;
		}

		if (passedTime > happyTime) {
			if (SweetsState.hasPrize()) {
				changeToEatMode();
			} else {
				setState(State.PostEat);
				setVelocity(Vector3.zero);
				interPassedTime = 0.0f;
				kumaObj.rigidbody.isKinematic = false;

				nextAct.Point = 0;
				nextAct.InterpolateType = 1;
				nextAct.LookAt = lookAtFront.transform.position;
				nextAct.Motion = Actions.Walk;

				setMotion(nextAct.Motion, 0.5f, false);
			}
		}
	}
	
	/// <summary>
	/// Sets the walk back to point 0 and destroys any prize. It then restores the saved context and
	/// sets the restored action's point to 0.
	/// </summary>
	private void finishEatMode() {
		nextAct.Point = 0;
		nextAct.InterpolateType = 1;
		nextAct.LookAt = lookAtFront.transform.position;
		nextAct.Motion = Actions.Walk;
		nextAct.LoopClip = true;
		nextAct.MoveTime = 0.6f;
		setVelocity(Vector3.zero);
		
		deleteEatingObject();
		finishInterrupt();
		currentAct.Point = 0;
	}

	/// <summary>
	/// Saves the context before changing anything, then jumps from the current position to
	/// eatPosition with the same curve rule as the dance approach.
	/// </summary>
	private void prepareEatMode() {
		interMode = InterruptMode.Eat;
		interPassedTime = 0.0f;
		saveActionContext();
		
		kumaObj.rigidbody.isKinematic = true;
		isJumping = true;
		setMotion(Actions.Float, 0.5f, true);
		setState(State.PreEat);
		
		Vector3 velocity = calculateVelocity	( kumaObj.transform.position, eatPosition);
		Vector3 endVelocity = new Vector3(0, -velocity.y * 2, 0);
		setCurve(kumaObj.transform.position, eatPosition, velocity, endVelocity);
	}
	
	/// <summary>
	/// Same easing and final 10% approach as updatePositionAtDance, aimed at eatPosition while
	/// approaching and at CheckPoint0 while returning.
	/// </summary>
	private void updatePositionAtEat() {
		if (state == State.PreEat) {
			curveTime += Time.deltaTime;
			Vector3 pv = (eatPosition - kumaObj.transform.position);

			if (pv.sqrMagnitude > 0.1f) {
				float passedtimeRatio = 0.0f;
				if (curveTime < 1.6f) {
					passedtimeRatio = Easing.Exponential.EaseOut(curveTime, 0.0f, 0.75f, 1.6f);
				} else {
					passedtimeRatio = Easing.Cubic.EaseIn(curveTime - 1.6f, 0.75f, 1.0f, 0.9f);
				}
				if (passedtimeRatio > 1.0f)
					passedtimeRatio = 1.0f;

				kumaObj.transform.position = Curve.Ferguson(curveStartPos, curveEndPos, curveStartVel, curveEndVel, passedtimeRatio);
            }
            else {
                kumaObj.transform.position = Vector3.Lerp(kumaObj.transform.position, eatPosition, 0.10f);
            }
		} else if (state == State.PostEat) {
			curveTime += Time.deltaTime;
			Vector3 pv = (positions[0] - kumaObj.transform.position);

			if (pv.sqrMagnitude > 0.1f) {
				float passedtimeRatio = 0.0f;
				if (curveTime < 1.6f) {
					passedtimeRatio = Easing.Exponential.EaseOut(curveTime, 0.0f, 0.75f, 1.6f);
				} else {
					passedtimeRatio = Easing.Cubic.EaseIn(curveTime - 1.6f, 0.75f, 1.0f, 0.9f);
				}
				if (passedtimeRatio > 1.0f)
					passedtimeRatio = 1.0f;

				kumaObj.transform.position = Curve.Ferguson(curveStartPos, curveEndPos, curveStartVel, curveEndVel, passedtimeRatio);
            }
            else {
                kumaObj.transform.position = Vector3.Lerp(kumaObj.transform.position, positions[0], 0.10f);
            }
		}
	}

	/// <summary>
	/// Clears the field after destroying, so a second call does nothing.
	/// </summary>
	public void deleteEatingObject() {
		if (eatingObj != null) {
			GameObject.Destroy(eatingObj);
			eatingObj = null;
		}
	}
	
	#endregion
	
	#region [ダンスモード用実装:ダンスモード]
	/// <summary>
	/// Runs the wander cycle PreMove, Move, PostMove, Stay, then selectAction. Each threshold is in
	/// milliseconds from passedTimeUpdated, which setMotion and selectAction reset. With
	/// fixedRotateTime 1 and MoveTime 2, the thresholds are preMove 1250, move 4050, postMove 6050
	/// and total 9050.
	/// </summary>
	public void checkNormalModeState(State state) {
		passedTimeUpdated += Time.deltaTime;

        // A motion chosen by selectNextMotion starts here on the next frame, honoring its loop
        // flag.
        if (changeMotion) {
            setMotion(nextAct.Motion, 1.0f, !nextAct.LoopClip);
            changeMotion = false;
        }
		
		// CheckPoint から離れた直後はアクションに変わらないように遅延させる
		int preMoveTime = (int)(fixedRotateTime * 1000.0f) + 250;
		int moveTime = preMoveTime + Mathf.CeilToInt(nextAct.MoveTime * 1000.0f) + 800;
		int postMoveTime = moveTime + (int)(fixedRotateTime * 1000.0f) + 1000;
		int totalTime = postMoveTime + Mathf.CeilToInt(nextAct.MoveTime * 1000.0f) + 1000;
		
		switch (this.state) {
		case State.PreMove:
            // The body turns toward nextAct.LookAt until the threshold, then the planned motion
            // starts.
            if (Mathf.RoundToInt(passedTimeUpdated * 1000.0f) > preMoveTime) {
                setMotion(nextAct.Motion, 1.0f, !nextAct.LoopClip);
                setState(State.Move);
            }
			updateRotation();

			break;
		case State.Move:
			updatePosition();
            if (Mathf.RoundToInt(passedTimeUpdated * 1000.0f) > moveTime) {
                setState(State.PostMove);
            }

			// A curve jump lands once within a squared distance of 0.15. The body is snapped to
			// the checkpoint and physics control is handed back.
			if (nextAct.InterpolateType == 2) {
				var dd = positions[nextAct.Point] - kumaObj.transform.position;
				if (dd.sqrMagnitude < 0.15f) {
					isJumping								= false;
					kumaObj.transform.position				= positions[nextAct.Point];
					kumaObj.rigidbody.isKinematic			= false;
					kumaObj.rigidbody.useGravity			= true;

					setState (State.PostMove);
				}
			}

            // If the move clip has stopped and no trip is in progress, Rest takes over.
            if (danceObj != null
             && danceObj.animation != null
             && !danceObj.animation.isPlaying
                && !doTripTriggered)
            {
                setMotion(Actions.Rest, 1.5f);
            }

			// A rolled trip fires once, after half of moveTime. It runs as a 1300 ms Motion
			// interrupt, which parks this machine in Interrupted; finishInterrupt later restores
			// Move.
			if (doTripAtRun && !doTripTriggered && Mathf.RoundToInt(passedTimeUpdated * 1000.0f) > moveTime / 2) {
				doTripAtRun = false;
				doTripTriggered = true;
				InterruptAction(Actions.TripGetup, 1300, false);
			}
			// If the clip stopped after a trip, the planned move motion is restarted.
			if (doTripTriggered && !danceObj.animation.isPlaying) {
				if (Property.logging) {
					Debug.LogWarning("KAM suddenly stopping running motion.. recovery");
				}
				setMotion(nextAct.Motion, 0.5f);
			}

			break;
		case State.PostMove:
            if (Mathf.RoundToInt(passedTimeUpdated * 1000.0f) > postMoveTime) {
                setMotion(Actions.Rest, 1.5f);
                setState(State.Stay);
            }

            updateRotationToFront();

			break;
		case State.Stay:
            // Stay waits for the total cycle time before rolling the next action.
            if (Mathf.RoundToInt(passedTimeUpdated * 1000.0f) > totalTime) {
                selectAction();
            }
			break;
		case State.Interrupted:
			break;
		}

		// A running Motion interrupt, such as the trip, counts down here.
		if (interMode == InterruptMode.Motion) {
			checkFinishInterrupt();
		}
	}
	
	/// <summary>
	/// InterpolateType 1 glides with SmoothDamp, using MoveTime as the smoothing time. Type 2
	/// follows the curve, with ease-out for the first 64% of MoveTime and ease-in for the rest.
	/// With MoveTime 2.5, that split is 1.6 s and 0.9 s, the same split the dance and eat jumps
	/// use.
	/// </summary>
	private void updatePosition() {
		if (nextAct.InterpolateType == 1) {
			kumaObj.transform.position = Vector3.SmoothDamp(kumaObj.transform.position
			                                                , positions[nextAct.Point]
			                                                , ref curveVelocity
			                                                , nextAct.MoveTime
			                                                , Mathf.Infinity, Time.deltaTime);
		} else if (nextAct.InterpolateType == 2) {
			curveTime += Time.deltaTime;
			Vector3 pv = (positions[nextAct.Point] - kumaObj.transform.position);

			if (pv.sqrMagnitude > 0.1f) {
				
				float passedtimeRatio = 0.0f;

				if (curveTime / nextAct.MoveTime < 0.64f) {
					passedtimeRatio = Easing.Exponential.EaseOut(curveTime, 0.0f, 0.64f, nextAct.MoveTime * 0.64f);
				} else {
					passedtimeRatio = Easing.Cubic.EaseIn(curveTime - nextAct.MoveTime * 0.64f, 0.64f, 1.0f, nextAct.MoveTime * 0.36f);
				}
				if (passedtimeRatio > 1.0f)
					passedtimeRatio = 1.0f;
				
				kumaObj.transform.position = Curve.Ferguson(curveStartPos, curveEndPos, curveStartVel, curveEndVel, passedtimeRatio);
			}
            else {
                kumaObj.transform.position = Vector3.Lerp(kumaObj.transform.position, positions[nextAct.Point], 0.10f);
            }
		}
	}

	/// <summary>
	/// The Lerp factor is deltaTime times 2.5, so each frame closes part of the remaining angle.
	/// The target's position is used as a direction from the origin.
	/// </summary>
	private void updateRotation() {
	    kumaObj.transform.rotation = Quaternion.Lerp( kumaObj.transform.rotation, 
                                                      Quaternion.LookRotation( nextAct.LookAt ), 
                                                      Time.deltaTime * 2.5f );
	}

    private void updateRotationToFront()
    {
        kumaObj.transform.rotation = Quaternion.Lerp( kumaObj.transform.rotation, 
                                                      Quaternion.LookRotation( lookAtFront.transform.position ), 
                                                      Time.deltaTime * 2.5f );
    }

    #endregion
    
    #region VariableActionSelector
    /// <summary>
    /// Makes the planned action the current one. It then rolls an index from the checkpoint's
    /// weight table, with three weights when the point is outside 0..6. Index 0 walks, 1 plays a
    /// motion, 2 dances, and 3 throws a coin, falling back to a motion if the throw is refused.
    /// </summary>
    public void selectAction() {
        currentAct = nextAct;
        int[] table = null;
        switch (currentAct.Point) {
            case 0: table = CheckPointInfo0.getNextDice();   break;
            case 1: table = CheckPointInfo1.getNextDice();   break;
            case 2: table = CheckPointInfo2.getNextDice();   break;
            case 3: table = CheckPointInfo3.getNextDice();   break;
            case 4: table = CheckPointInfo4.getNextDice();   break;
            case 5: table = CheckPointInfo5.getNextDice();   break;
            case 6: table = CheckPointInfo6.getNextDice();   break;
            default: table = new int[] { 40, 40, 20 };      break;
        }
        passedTimeUpdated = 0.0f;
        int idx = Util.dice(table);

        // At checkpoint 0, an index of 3 is turned into a walk.
        if (currentAct.Point == 0 && idx == 3) {
            Debug.LogWarning("WARNING: Util.dice value overflow occured? require to survey...");
            idx = 0;
        }

        switch (idx) {
            case 0: // 散歩
                selectNextPosition();
                break;
            case 1: // モーション
                selectNextMotion();
                break;
            case 2: // ダンス
                startDance(InterruptMode.Dance);
                break;
			case 3: // コイン
				if (!StartThrowMode()) {
					selectNextMotion();
				}
				break;
            default:
                break;
        }
    }

    /// <summary>
    /// Fetches the next move from the current checkpoint's table and keeps the old nextAct if none
    /// is returned. At points 1 to 5 the facing is then picked from the direction of travel. Curve
    /// moves also set up the jump, and the move starts with Walk in PreMove.
    /// </summary>
    public void selectNextPosition() {
        ActionInfo act = null;
        bool lookAt = false;

        switch (currentAct.Point) {
            case 0: act = CheckPointInfo0.getNextPosition(); break;
            case 1: act = CheckPointInfo1.getNextPosition(); lookAt = true; break;
            case 2: act = CheckPointInfo2.getNextPosition(); lookAt = true; break;
            case 3: act = CheckPointInfo3.getNextPosition(); lookAt = true; break;
            case 4: act = CheckPointInfo4.getNextPosition(); lookAt = true; break;
            case 5: act = CheckPointInfo5.getNextPosition(); lookAt = true; break;
            case 6: act = CheckPointInfo6.getNextPosition(); break;
            default: break;
        }
        if (act != null) {
            nextAct = act;
            resetVelocity();
        }

        if (nextAct.InterpolateType == 2) {
            Vector3 velocity = calculateVelocity(kumaObj.transform.position, positions[nextAct.Point]);
            Vector3 endVelocity = new Vector3(0, -velocity.y * 2, 0);
            setCurve(kumaObj.transform.position, positions[nextAct.Point], velocity, endVelocity);

            isJumping = true;
        }
        else {
            resetVelocity();
            isJumping = false;
        }

		// MEMO:走行系は一定確率でこけるかも知れない
		if (nextAct.Motion == Actions.Run) {
			// Runs get a two-entry roll, and index 0 arms the trip.
			int[] t = new int[]{70, 30};
			doTripAtRun = (Util.dice(t) == 0);
			doTripTriggered = false;
		} else {
			doTripAtRun = false;
			doTripTriggered = false;
		}

        if (lookAt == true) {
            setNextDirection(kumaObj.transform.position, positions[nextAct.Point]);
        }
        setMotion(Actions.Walk, 1.0f);
        setState(State.PreMove);

    }

    /// <summary>
    /// Converts the horizontal travel direction to an angle from +x toward +z in 0..360 degrees,
    /// then picks one of eight 45-degree sectors. For example, (0,0,1) gives 90 degrees and
    /// lookAtBack. (0,0,-1) gives 360 - 90 = 270 and lookAtFront. (-1,0,0) gives 180 and
    /// lookAtLeft.
    /// </summary>
    private void setNextDirection( Vector3 current, Vector3 next ) {
        Vector3 dir = next - current;
        dir.Normalize();
        float rad = Mathf.Acos(dir.x / Mathf.Sqrt(dir.x * dir.x + dir.z * dir.z));

        rad = rad / Mathf.PI * 180.0f;

        if (dir.z < 0) rad = 360.0f - rad;
        if ( 0.0f <= rad && rad < 22.5f )		nextAct.LookAt = lookAtRight.transform.position;
        else if ( 22.5f <= rad && rad < 67.5f )     nextAct.LookAt = lookAtBR.transform.position;
        else if ( 67.5f <= rad && rad < 112.5f )    nextAct.LookAt = lookAtBack.transform.position;
        else if ( 112.5f <= rad && rad < 157.5f )   nextAct.LookAt = lookAtBL.transform.position;
        else if ( 157.5f <= rad && rad < 202.5f )   nextAct.LookAt = lookAtLeft.transform.position;
        else if ( 202.5f <= rad && rad < 247.5f )   nextAct.LookAt = lookAtFL.transform.position;
        else if ( 247.5f <= rad && rad < 292.5f )   nextAct.LookAt = lookAtFront.transform.position;
        else if ( 292.5f <= rad && rad < 337.5f )   nextAct.LookAt = lookAtFR.transform.position;
        else									    nextAct.LookAt = lookAtRight.transform.position;
    }

    /// <summary>
    /// Stores the checkpoint's chosen motion in nextAct and raises changeMotion. The motion then
    /// plays from Stay on the next frame.
    /// </summary>
    public void selectNextMotion() {
        Actions motion = Actions.Rest;
        switch (currentAct.Point) {
            case 0: motion = CheckPointInfo0.getNextMotion(); break;
            case 1: motion = CheckPointInfo1.getNextMotion(); break;
            case 2: motion = CheckPointInfo2.getNextMotion(); break;
            case 3: motion = CheckPointInfo3.getNextMotion(); break;
            case 4: motion = CheckPointInfo4.getNextMotion(); break;
            case 5: motion = CheckPointInfo5.getNextMotion(); break;
            case 6: motion = CheckPointInfo6.getNextMotion(); break;
            default: break;
        }
        resetVelocity();

        changeMotion = true;

        setState(State.Stay);

		if (Property.motionLog) {
			Debug.Log ("MOTION_CHANGE[selected] " + this.currentAct.Motion + "->" + nextAct.Motion);
		}

		nextAct.Motion = motion;
		// MoveTime 4 stretches the Stay wait. With fixedRotateTime 1 the total becomes 13050 ms,
		// counted from when the motion starts.
		nextAct.MoveTime = 4.0f;
		
		// Sleep and the two wake-up motions play once; every other motion loops.
		if (motion == Actions.AwakeFromSleep || motion == Actions.AwakeFromSnooze || motion == Actions.Sleep) {
			nextAct.LoopClip = false;
		} else {
			nextAct.LoopClip = true;
		}
		
		// Sleeping at checkpoint 0 shifts the body 0.8 units along -x.
		if (nextAct.Point == 0 && nextAct.Motion == Actions.Sleep) {
			Vector3 pos = kumaObj.transform.position;
			pos.x = pos.x - 0.8f;
			kumaObj.transform.position = pos;
		}
    }
    #endregion

	#region [ダンスモード用実装:コイン投げモード]
	/// <summary>
	/// Steps through pick up, turn, throw and react, one handler per state.
	/// </summary>
	public void checkThrowModeState( State state ) {
		switch (state) {
		case State.PreThrow:
			checkPrepareCoinThrow();
			break;
		case State.PreThrowRotate:
			checkRotateCoinThrow();
			break;
		case State.Throwing:
			checkCoinThrow();
			break;
		case State.PostThrow:
			checkFinishCoinThrow();
			break;
		default:
			break;
		}
    }

	/// <summary>
	/// While the pickup clip plays, the coin follows the midpoint of bones 16 and 11 plus
	/// ThrowCoinPos, and takes bone 16's z angle as its x angle. The last pose is saved. When the
	/// clip ends, the coin is pinned to that pose and the turn phase begins.
	/// </summary>
	private void checkPrepareCoinThrow() {
		if (danceObj.animation.isPlaying == false) {		// アニメーション再生終了後
			setMotion(Actions.WalkWithCoin, 0.5f, true);
			passedThrowStart = 0.0f;
			setState(State.PreThrowRotate);
			
			targetCoin.transform.position = throwCoinPosition;
			targetCoin.transform.eulerAngles = throwCoinAngle;
			
			throwStartRotation = kumaObj.transform.rotation;
		} else {
			Vector3 pos = Vector3.Lerp(kumaSkin.bones[16].position, kumaSkin.bones[11].position, 0.5f);
			pos += ThrowCoinPos;
			targetCoin.transform.position = pos;
			
			Vector3 rot = kumaSkin.bones[16].rotation.eulerAngles;
			rot.x = -rot.z;
			rot.y = 0;
			rot.z = 0;
			targetCoin.transform.rotation = Quaternion.Euler(rot);
			throwCoinAngle = rot;
			throwCoinPosition = pos;
		}
	}

	/// <summary>
	/// Turns from the saved rotation toward the chosen target. The factor passedTime * 2 / 1000
	/// reaches 1 at 500 ms, so the turn finishes halfway and is held until 1000 ms, when ThrowCoin
	/// plays.
	/// </summary>
	private void checkRotateCoinThrow() {
		passedThrowStart += Time.deltaTime;
		float passedTime = Mathf.RoundToInt(passedThrowStart * 1000.0f);
		if (passedTime > 1000.0f) {
			setMotion(Actions.ThrowCoin, 0.5f, true);
			passedThrowStart = 0.0f;
			setState(State.Throwing);
			
			throwTime = 0.0f;
		} else {
			Vector3 dest = throwToOK ? throwPointOK.transform.position : throwPointNG.transform.position;
			kumaObj.transform.rotation = Quaternion.Lerp(throwStartRotation, Quaternion.LookRotation(dest), passedTime * 2.0f / 1000.0f);
		}
	}

	/// <summary>
	/// From 0.42 s into the ThrowCoin clip, the coin is detached, given physics and steered toward
	/// the target every frame. When the clip ends, Happy or Angry and the matching feeling follow.
	/// </summary>
	private void checkCoinThrow() {
		if (danceObj.animation.isPlaying == false) {		// アニメーション再生終了後
			passedThrowStart = 0.0f;
			setMotion(throwToOK ? Actions.Happy : Actions.Angry, 0.5f, false);
			feelingManager.ReqStart(throwToOK ? FeelingObjectCtrl.KIND.GOODJOB : FeelingObjectCtrl.KIND.NG);
			setState(State.PostThrow);
		}
		else {
			if (danceObj.animation.IsPlaying(table[(int)Actions.ThrowCoin].ToString())) {
				throwTime += Time.deltaTime;
				if (throwTime > 0.42f) {
					targetCoin.transform.parent = null;
					setThrowCoinPhysics(true);
					updateCoinPosition();
				}
			}
		}
	}

	/// <summary>
	/// Keeps steering the coin for 4000 ms, then ends the throw.
	/// </summary>
	private void checkFinishCoinThrow() {
		passedThrowStart += Time.deltaTime;
		if (Mathf.RoundToInt(passedThrowStart * 1000.0f) > 4000) {
			finishCoinThrow();
		} else {
			updateCoinPosition();
		}
	}
	
	/// <summary>
	/// Smoothly moves the coin toward the target chosen by throwToOK, with a 0.8-second smoothing
	/// time.
	/// </summary>
	private void updateCoinPosition() {
		if (targetCoin != null) {
			Vector3 dest = throwToOK ? throwPointOK.transform.position : throwPointNG.transform.position;
			targetCoin.transform.position = Vector3.SmoothDamp(targetCoin.transform.position, dest, ref coinVelocity,
			                                                   0.8f, 
			                                                   Mathf.Infinity, 
			                                                   Time.deltaTime);
		}
	}

	/// <summary>
	/// Picks the nearest object tagged "coin" by squared distance, locks it, and parents it to bone
	/// 16 with physics off. It rolls success with slightly better odds when hunger is below half,
	/// then saves the context and starts the pickup clip. With no coin, it cancels and finishes at
	/// once.
	/// </summary>
	private void startCoinThrow() {
		Dictionary<int, GameObject> coinList = SpawnedObjectManager.getCoinList();
		GameObject findCoin = null;
		float minDistance = float.MaxValue;
		foreach (GameObject t in coinList.Values) {
			if (t.tag != "coin") {
				continue;
			}

			float distance = (this.kumaObj.transform.position - t.gameObject.transform.position).sqrMagnitude;
			if (minDistance > distance) {
				minDistance = distance;
				findCoin = t;
			}
		}

		if (findCoin == null) {
			cancelInterrupt(InterruptMode.Throw);
		} else {
			targetCoin = findCoin;
			SpawnedObjectManager.addLockCoinList(targetCoin.GetInstanceID());						// ロックしてOK

			setThrowCoinPhysics(false);
			targetCoin.transform.localPosition = new Vector3(2.5f, 5.0f, -2.5f);		// Anchor_R
			targetCoin.transform.parent = kumaSkin.bones[16];								// Add child
		}

        // Index 0 of either weight table means a throw to the OK point.
        if (HungryState.getHungryRatio() < 0.5f) {
			int[] t = new int[]{75, 25};
			throwToOK = (Util.dice(t) == 0);
        }
		else {
			int[] t = new int[]{80, 20};
			throwToOK = (Util.dice(t) == 0);
		}

		if (targetCoin == null) {
			finishCoinThrow();
			return;
		}

		Vector3 dest = throwToOK ? throwPointOK.transform.position : throwPointNG.transform.position;
		// The upward-biased launch velocity plus 20 more in y seeds the SmoothDamp velocity, so
		// the coin first rises.
		coinVelocity = calculateVelocity(targetCoin.transform.position, dest);
		coinVelocity.y += 20.0f;

		interMode = InterruptMode.Throw;
		interPassedTime = 0.0f;
		saveActionContext();
		kumaObj.transform.rotation = Quaternion.LookRotation( lookAtFront.transform.position );
		setMotion(Actions.PickupCoin, 0.5f, true);
		setState(State.PreThrow);
	}

	/// <summary>
	/// Unlocks the coin, gives it physics and detaches it. It then restores the context, sets Stay,
	/// and calls finishInterrupt, which restores the saved context again and returns to Normal.
	/// </summary>
	private void finishCoinThrow() {
		if (targetCoin != null) {
			SpawnedObjectManager.removeLockCoinList(targetCoin.GetInstanceID());				// アンロック
			setThrowCoinPhysics(true);
			targetCoin.transform.parent = null;
			targetCoin = null;
		}

		restoreActionContext();

		setState(State.Stay);
		finishInterrupt();
	}

	/// <summary>
	/// true lets the coin fall under physics with its collider on. false makes it kinematic with
	/// the collider off while it is carried.
	/// </summary>
	private void setThrowCoinPhysics( bool flag ) {
		if (targetCoin != null) {
			targetCoin.rigidbody.useGravity = flag;
			targetCoin.rigidbody.isKinematic = !flag;
			targetCoin.GetComponentInChildren<Collider>().enabled = flag;
		}
	}
	#endregion
}
