using UnityEngine;

public class Auto : MonoBehaviour {
	public Transform coinPrefabSound;
	private int gemCounter;
	private static int thCount;
	private Transform[] gems;
	static float deltaTime;
	// Use this for initialization
	static int inCount = 0;
	static int resetCount = 0;
	void Start () {
		if(Property.release || !Property.auto){
			Destroy (this.gameObject);
			return;
		}
	}
	
	// Update is called once per frame
	void Update () {
		deltaTime += Time.deltaTime;
		if(Property.auto && DisplayState.getState () == DisplayState.MAIN){
			if(Property.autoReset && CoinState.get() <= 0){
				inCount += LvState.getNowPoint();
				resetCount++;
				CoinState.reset();
				LvState.reset();
				return;
			}else if(CoinState.get() <= 0){
				inCount += LvState.getNowPoint();
				resetCount++;
				CoinState.reset();
				#if UNITY_EDITOR
				Debug.Log ("ResetCount " + resetCount);
				#endif
				return;
			}
			
			if(Data.GetClotheLevel(Data.GetCurrentClothe()) >= 4) {
				int nextId = Data.GetCurrentClothe() + 1;
				if(Data.GetClotheUnlock(nextId) > -1){
					ModelTest.ChangeClothe(nextId);
				}
			}
			if(Data.GetCurrentStage() != Data.GetLatestUnlockStageNum()) {
				StageManager.ReqChangeStage(Data.GetLatestUnlockStageNum(), true);
			}
			

			if(CoinState.get() >= 4 && CoinState.getAllowCoinNum() != 4){
				return;
			}
			
			if(!Property.autoTest) {
				if(deltaTime <= 0.5f){
					return;
				}else {
					deltaTime %= 0.5f;
				}
			}else{
				if(deltaTime <= 4.0f){
					return;
				}else {
					deltaTime %= 4.0f;
				}
			}
			for(int i = 0; i < 4; i++) {
			if(CoinState.subAllowCoin()){
					thCount++;
				
				Transform coin = (Transform)Instantiate(coinPrefabSound, GameObject.Find("CoinPoint"+i).transform.position, transform.rotation);
				CoinState.sub();
				SpawnedObjectManager.addCoinList(coin.gameObject);
				int sFreq = ParameterEditor.getSweetsSpawningFrequency();
			
				if(!GameStateManager.getInstance().m_MainGameState.IsFever (false)) {
					if(gemCounter % sFreq == 0){
						SweetsState.CreateSweets();
					}
					gemCounter++;
				}
				
			}
			}
		}
	}
}
