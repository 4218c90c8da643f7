/*
 * Keeps one bear model under this object in step with the selected cloth and hooks it into the
 * KumaActionManager. The static ChangeClothe and OnChange only record a request in changeFlag and
 * changeId. Update consumes that request on the next frame and calls ChangeModel, which destroys
 * the old model, instantiates the new one, saves the choice through Data, points KAM at the new
 * object and resets it. On the first Update m_CurrentClothe is still -1, so the saved cloth is
 * loaded; the cloth-change effect plays only on later changes.
 */
using UnityEngine;
using System.Collections;

public class ModelTest : MonoBehaviour {

	public KumaActionManager KAM;

	/// <summary>
	/// Awake replaces this with the inspector's modelNameList, so ids are wrapped by that list's
	/// length.
	/// </summary>
	static string[]  modelName     =
	{
		"kuma_00",
		"kuma_01",
	};

	public string[] modelNameList;
	public string[] danceAnimNameList;
	private GameObject model;
	private AnimationClip[] anim;

	private int modelNo;
	/// <summary>
	/// These are static so the static request methods can set them without an instance.
	/// </summary>
	static int changeId;
	static bool changeFlag;
	private int m_CurrentClothe;
	private bool m_FirstLoad;

	private string[] animName  =
	{
		"zero",
		"good",
		"very",
		"moon",
		"dance1",
		"ALL",
		"00_idle",
		"01_rest",
		"02_walk",
		"03_run",
		"04_eat",
		"05_stuffed",
		"06_hungryAppeal",
		"07_float",
		"08_tempSnooze",
		"09_awakeFromSnooze",
		"10_sleep",
		"11_awakwFromSleep",
		"12_trip",
		"13_getup",
		"14_pickupCoin",
		"15_walkWithCoin",
		"16_throwCoin",
		"17_rideCoin",
		"18_pain",
		"19_happy",
		"20_clap",
		"21_cry",
		"22_angry",
		"23_fall",
		"24_climb",
		"25_climbLoop",
		"26_tripGetup",
		"27_grab",
		"99_all",
		"L01",
		"L02",
		"L03",
		"L04",
		"L05",
		"L06",
		"L07",
		"L08",
		"L09",
		"L10",
		"L11",
		"L12",
		"L13",
		"L14",
		"L15",
		"L16",
		"L17",
		"L18",
		"L19",
		"L20",
		"L21",
		"L22",
		"L23",
		"L24",
		"L01",
		"P02",
		"P03",
		"P04",
		"P05",
		"P06",
		"P07",
		"P08",
		"P09",
		"P10",
		"P11",
		"P12",
		"P13",
		"P14",
		"P15",
		"P16",
		"P17",
		"P18",
		"P19",
		"P20",
		"P21",
		"P22",
		"P23",
		"P24"
	};

	void Awake() {
		modelName = modelNameList;
		m_CurrentClothe = -1;
		modelNo = 0;
		m_FirstLoad = true;
	}

	// Update is called once per frame
	void Update () {
		// m_CurrentClothe stays -1 until the first ChangeModel finishes, so this branch loads the
		// saved cloth and discards any request made before that.
		if( m_CurrentClothe == -1 ) {
			modelNo = Data.GetCurrentClothe();
			ChangeModel();
			changeFlag = false;
		}

		if( changeFlag ) {
			changeFlag = false;
			if( changeId != -1 ) {
				modelNo = changeId;
				ChangeModel();
			}
			// This runs when changeId is -1 or when ChangeModel fell back to 0, and it reloads the
			// current modelNo. Example: changeId 5 with no DanceParam ends with modelNo 0, and
			// model 0 is then loaded a second time.
			if( changeId != modelNo ) {
				ChangeModel();
			}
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
	}

	public static void OnChange() {
		int num = Random.Range(0,modelName.Length);
		ChangeClothe(num);
	}

	public static void ChangeClothe(int id) {
		changeFlag = true ;
		// Modulo keeps non-negative ids inside the list: with 2 names, id 5 becomes 1. C# keeps
		// the sign, so a negative id gives zero or a negative value, and -1 is ignored by Update.
		changeId = id%modelName.Length;
	}

	private void ChangeModel() {
		if( model != null ) {
			Object.Destroy(model);
			model = null;
		}

		ClotheParam clp = ParamManager.GetClotheParamId(modelNo);
		DanceParam dap = ParamManager.GetDanceParamId(clp.danceId);
		// A cloth whose dance id has no DanceParam falls back to cloth 0, and that fallback id is
		// what gets saved below.
		if( dap == null ) {
			modelNo = 0;
			clp = ParamManager.GetClotheParamId(modelNo);
		}

		Data.SetCurrentClothe(modelNo);

		model = (GameObject)Object.Instantiate(Resources.Load("kuma/model/"+clp.modelName));
		model.transform.parent = transform;
		model.transform.localPosition = Vector3.zero;
		model.transform.localRotation = Quaternion.Euler(Vector3.zero);
		model.transform.localScale = Vector3.one;

		KAM.danceObj = model;
		KAM.shadowCasterObj = model.transform.FindChild("Kuma_base/Scale").gameObject;

		System.Collections.Hashtable nt = KAM.NormalTable;
		System.Collections.Hashtable dt = KAM.DanceTable;

		anim = null;
		// There is one slot per normal action, followed by one per dance action, so dance i lands
		// at Actions.MAX + i. The tables are indexed with int keys 0 to MAX-1.
		anim = new AnimationClip[(int)KumaActionManager.Actions.MAX + (int)KumaActionManager.DanceActions.MAX];
		for( int i = 0; i < (int)KumaActionManager.Actions.MAX; i++ ) {
			anim[i] = animation.GetClip(nt[i].ToString());
		}
		for( int i = 0; i < (int)KumaActionManager.DanceActions.MAX; i++ ) {
			anim[(int)KumaActionManager.Actions.MAX+i] = animation.GetClip(dt[i].ToString());
		}

		// Reset is called only after danceObj and shadowCasterObj already point at the new model.
		KAM.Reset();

		m_CurrentClothe = modelNo;

		KumaActionManager.Instance.kumaSkin = model.transform.FindChild("Kuma_base/Scale/kaiten/hip_controll/Root").GetComponent<SkinnedMeshRenderer>();

		// The first load skips the effect. The effect is parented to the model, so it is destroyed
		// along with the model on the next change.
		if( m_FirstLoad ) {
			m_FirstLoad = false;
		} else {
			// エフェクト
			GameObject obj = GameStateManager.getInstance().p_EffClothChange;
			if( obj != null ) {
				GameObject newObj = (GameObject)Instantiate(obj);
				newObj.transform.parent = model.transform;
			}
		}
	}
}
