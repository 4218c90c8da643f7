/*
 * On creation, picks and posts a level-up message, handles new dance unlocks and ura mode
 * messages, then destroys itself after time plus stopTime milliseconds, which is 3000 by default.
 */
using UnityEngine;

public class LvUpImage : MonoBehaviour {
	private Rect rect;
	private float deltaTime;
	public int time = 2000;
	public int stopTime = 1000;
	private int bType;
	public Transform actionCoin4;
	public Transform actionCoinCh;
	public Transform actionCoinBig;
	public Transform actionWall;
	public GameObject sound;
	public WallManager wallManager;
	// Use this for initialization
	
	void Awake () {
		// Index 0 is the wall message, 1 many and 2 big; at level 20 or below with 40 coins or
		// fewer, index 0 gets 1000 against 10 and 10, and during fever it gets 0.
		int[] percents = new int[] {4,10,10};

		wallManager = GameObject.Find("Wall").GetComponent<WallManager>();
		if (LvState.getLv ()<= 20 && CoinState.get() <= 40) {
			percents[0] = 1000; 
		}
		if (GameStateManager.getInstance().m_MainGameState.IsFever (false)) {
			percents[0] = 0; 
		}

		bType = Util.dice(percents);
		switch(bType){
		case 0:
			GUIManager.SetMessage(MESSAGETYPE.LVUPWALL);
			break;
		case 1:
			GUIManager.SetMessage(MESSAGETYPE.MANY);
			break;
		case 2:
			GUIManager.SetMessage(MESSAGETYPE.LVUPBIG);
			break;
		}
		if(KumaLvState.getLvupFlag()){
			GUIManager.SetMessage(MESSAGETYPE.NEWDANCE);
			KumaActionManager manager = GameObject.Find("KumaAction").GetComponent<KumaActionManager>();

			// The dance parameter is looked up with the Kuma level minus one, then that dance is
			// played, saved as unlocked and tracked.
			DanceParam param = ParamManager.GetDanceParamId(KumaLvState.getKumaLv() - 1);
			manager.InterruptAction(param.action, 15000, true);
			Data.SetUnlockDance((int)param.action, 1);
			Data.Save();

			Native.TrackDanceCount(KumaLvState.getKumaLv());
		}
		if(LvState.getUraModeEnable() && LvState.getUraModeLvupFlag())
		{
			GUIManager.SetMessage(MESSAGETYPE.URAMODELVUP);
		}

	}

	void Start () {
		deltaTime = 0;
	}
	// Update is called once per frame
	void Update () {
		deltaTime += Time.deltaTime;
		if (deltaTime * 1000 > time + stopTime) {
			Destroy (this.gameObject);
		}
	}
}
