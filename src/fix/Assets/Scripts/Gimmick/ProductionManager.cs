/*
 * Runs a lighting show as a state machine that Update advances once per frame. ReqStart moves it
 * from READY to START. The ambient colour then blends toward the fever colour, the spotlight
 * widens and brightens, an eruption fires at the Kuma object, and the requested FEVER state holds
 * until ReqEnd. The end path restores the directional light, shrinks the spotlight to nothing,
 * blends the ambient colour back and returns to READY. m_AmbientLightTime and m_SpotLightAlpha
 * carry progress across frames and are shared by the start and end phases, so an end requested
 * mid-ramp fades from the current levels. OnGUI draws a debug button panel outside release builds.
 */
using UnityEngine;

public class ProductionManager : MonoBehaviour {
	/// <summary>
	/// States in the order the show visits them: READY waits, START to START_SPOTLIGHT ramp up, one
	/// FEVER state holds, and END to END_AMBIENT ramp down back to READY. Update has no case for
	/// NONE or NUM, and FEVER02 to FEVER04 run empty handlers.
	/// </summary>
	public enum STATE{
		NONE = 0,
		READY,				// 通常演出開始待ち.
		START,				// 演出開始.
		START_AMBIENT,		// 環境光光
		START_SPOTLIGHT,	// スポットライト光
		END,				// 演出終了.
		END_SPOTLIGHT,		// スポットライト終了.
		END_AMBIENT,		// 環境光終了

		FEVER01,			// 光りラッシュ.
		FEVER02,			// 光りラッシュ01終了後光りラッシュ02.
		FEVER03,			// 光りラッシュ02終了後光り01+ラッシュ.
		FEVER04,			// 光り01+02ラッシュ

		NUM,
	}

	/// <summary>
	/// Prefabs set in the Inspector. Start instantiates the directional light, spotlight, spot line
	/// and particle prefabs once and keeps the instances below, while StartEruption creates a new
	/// p_BombSound instance on each eruption.
	/// </summary>
	public GameObject	p_DirectionalLight;
	public GameObject	p_ProjectorShadow;
	public GameObject	p_SpotLight;
	public GameObject	p_SpotLineRender;

	public GameObject	p_ParticleEruption;
	public GameObject	p_ParticleDragOn;
	public GameObject	p_BombSound;

	/// <summary>
	/// m_SpotLightAlphaSpeed is added to the 0–255 spotlight level each frame, and
	/// m_AmbientLightSpeed to the 0–1 ambient blend, both scaled by m_DeltaRate. m_SpotLightAngle
	/// is the cone angle at full level. Awake and Start overwrite m_AmbientLightTime and
	/// m_AmbientLightColor, so Inspector values for those two do not survive.
	/// </summary>
	public float		m_SpotLightAlphaSpeed;
	public Color		m_LightColor;
	public Color		m_AmbientLightColor;
	public Color		m_AmbientNormal;
	public Color		m_AmbientFever;
	public float		m_SpotLightAngle;
	public float		m_AmbientLightTime;
	public float		m_AmbientLightSpeed;
	
	private GameObject			m_DirectionalLight;
	private GameObject			m_ProjectorShadow;
	private GameObject			m_SpotLight;
	private GameObject			m_SpotLineRender;
	private SpotLightCtrl		m_SpotLightCtrl;
	private SpotLineRenderCtrl	m_SpotLineRenderCtrl;
	private GameObject			m_ParticleEruption;
	private GameObject			m_ParticleDragOn;
	private GameObject			m_Kuma;
	
	/// <summary>
	/// Culling masks for the directional light. The normal mask lights five layers, while the fever
	/// mask keeps only PUSHOBJECT and UI, so the other layers lose directional light during
	/// FEVER01.
	/// </summary>
	private int					m_DirectLayerNum = Common.LayerMask(new Common.Layer[]{Common.Layer.BACKGROUND, Common.Layer.DEFAULT, Common.Layer.PRIZEDETAIL, Common.Layer.PUSHOBJECT, Common.Layer.UI});
	private int					m_DirectLayerNumFever = Common.LayerMask(new Common.Layer[]{Common.Layer.PUSHOBJECT, Common.Layer.UI});
	
	private SoundManager			m_SoundManager;
	private Vector3				m_SpotLightRotate;	// 回転面も変更する必要があるので.
	private float				m_SpotLightAlpha;
	private STATE				m_State;		// ステータス.
	/// <summary>
	/// Fever state stored by ReqStart and entered once the spotlight reaches full level.
	/// </summary>
	private STATE				m_StateNextFever;
	/// <summary>
	/// Frame scaling from Util.GetFrameRate, applied to every ramp speed and to the spotlight
	/// rotation step.
	/// </summary>
	private					float m_DeltaRate=0f;

	/// <summary>
	/// Static, so all instances share it. The Debug button toggles it, and it gates every other
	/// debug button.
	/// </summary>
	public static bool isOnGui = false;

	/// <summary>
	/// Resets the machine to READY with both ramps at zero before any request can arrive.
	/// </summary>
	void Awake(){
		m_State 			= STATE.READY;
		m_StateNextFever	= STATE.NONE;

		m_AmbientLightTime	= 0.0f;
		m_DeltaRate 		= 0.0f;
		m_SpotLightAlpha	= 0.0f;
	}

	void Start () {
		m_AmbientLightColor	= m_AmbientNormal;

		// 光の初期位置
		m_DirectionalLight 	= (GameObject)Object.Instantiate(p_DirectionalLight); 
		m_SpotLight 		= (GameObject)Object.Instantiate(p_SpotLight);
		m_SpotLineRender 	= (GameObject)Object.Instantiate(p_SpotLineRender);
		m_ParticleEruption	= (GameObject)Object.Instantiate(p_ParticleEruption);
		m_ParticleDragOn 	= (GameObject)Object.Instantiate(p_ParticleDragOn);

		m_SpotLightCtrl 	= m_SpotLight.GetComponent<SpotLightCtrl>();
		m_SpotLineRenderCtrl= m_SpotLineRender.GetComponent<SpotLineRenderCtrl>();

		m_Kuma				= GameObject.Find("Kuma");

		GameObject soundManager	= GameObject.Find("SoundManager");
		m_SoundManager			= soundManager.GetComponent<SoundManager>();

		m_SpotLightRotate	= Vector3.zero;

		// Returns at once outside release builds.
		Native.RequestInviteCheck();
	}

	void Update () {

		// While paused through timeScale, neither the ambient colour nor the state advances.
		if (Time.timeScale <= 0) {
			return;
		}
		m_DeltaRate = Util.GetFrameRate(Time.deltaTime);

		// Pushed every frame, so the colour last computed by a ramp stays in effect while READY
		// and the fever states run.
		RenderSettings.ambientLight 		= m_AmbientLightColor;

		// Handlers advance through SetState, so each transition takes effect on the next frame.
		// For example, START only switches to START_AMBIENT, and the blend begins a frame later.
		switch(m_State){
		case STATE.READY:			break;	// 開始まちなにもしない.
		case STATE.START:			ExecStart();			break;
		case STATE.START_AMBIENT:	ExecStartAmbient();		break;	// アンビエント.
		case STATE.START_SPOTLIGHT:	ExecStartSpotLight();	break;	// スポットライト.
		case STATE.FEVER01:			ExecFever01();			break;
		case STATE.FEVER02:			ExecFever02();			break;
		case STATE.FEVER03:			ExecFever03();			break;
		case STATE.FEVER04:			ExecFever04();			break;
		case STATE.END:				ExecEnd();				break;
		case STATE.END_SPOTLIGHT:	ExecEndSpotLight();		break;	// スポットライト終了.
		case STATE.END_AMBIENT:		ExecEndAmbient();		break;	// アンビエント終了.
		}
	}

	/// <summary>
	/// Buttons form two columns at x = 0 and x = 60, stacked up from the bottom. With screen height
	/// 800, baseY is 740 and the top row (width*8) sits at y = 260.
	/// </summary>
	void OnGUI(){
		if (Property.release || !Property.drawOnGui) {
			return;
		}

		int width = 60;
		int baseX = width;
		int baseY = Screen.height - width;

		if(GUI.Button(new Rect(baseX+width, 0+width/2, width, width), "Debug")){
			isOnGui = !isOnGui;
		}

		if (!isOnGui) {
			return;
		}

		if(GUI.Button(new Rect(baseX-width, baseY-width*8, width, width), "SP FR")){
			for (int i=0; i<60; i++) {
				GameObject.Find("ItemShop").GetComponent<ItemShop>().buyItem(Property.BundleIdentifier+".spfr");
			}
		}
		if(GUI.Button(new Rect(baseX-width, baseY-width*7, width, width), "SP FL")){
			for (int i=0; i<60; i++) {
				GameObject.Find("ItemShop").GetComponent<ItemShop>().buyItem(Property.BundleIdentifier+".spfl");
			}
		}
		if(GUI.Button(new Rect(baseX-width, baseY-width*6, width, width), "SP BR")){
			for (int i=0; i<60; i++) {
				GameObject.Find("ItemShop").GetComponent<ItemShop>().buyItem(Property.BundleIdentifier+".spbr");
			}
		}
		if(GUI.Button(new Rect(baseX-width, baseY-width*5, width, width), "SP BL")){
			for (int i=0; i<60; i++) {
				GameObject.Find("ItemShop").GetComponent<ItemShop>().buyItem(Property.BundleIdentifier+".spbl");
			}
		}

		// The limit, next point minus current point, is evaluated again on every pass of the loop.
		if(GUI.Button(new Rect(baseX, baseY-width*8, width+20, width), "KumaLv:"+KumaLvState.getKumaLv())){
			for (int i=0;i<KumaLvState.getNextPoint()-KumaLvState.getNowPoint();++i) {
				LvState.addNowPoint();
			}
		}
		
		if(GUI.Button(new Rect(baseX, baseY-width*7, width, width), "777")){
			SlotManager.AttachSlotForceSeven();
		}

		if(GUI.Button(new Rect(baseX, baseY-width*6, width, width), "ALL C")){
			ClothState.UnlockAllClothe();
		}

		// Marks stages 0–4 as unlocked and complete with every piece owned. It loads the map-piece
		// texture for the following stage after each of stages 0–3.
		if(GUI.Button(new Rect(baseX, baseY-width*5, width, width), "ALL S")){
			for (int i=0; i<5;++i ) {
				Data.SetStagePieceComplete(i, 1);
				Data.SetStageUnlock(i, 1);
				Data.SetNewStageNum(i, 1);
				if(i+1<5){
					StageManager.Instance.LoadMappieceTexture(i+1);
				}
				for (int j=0; j<StageParameter.pieceCount;++j ) {
					Data.SetStagePiecePossession(i, j, 1);
				}
				Data.SetStagePieceComplete(i, 1);
			}
		}

		if(GUI.Button(new Rect(baseX-width, baseY-width*4, width, width), "ALL D")){
			KumaLvState.unlockAllDance();
		}		

		if(GUI.Button(new Rect(baseX, baseY-width*4, width, width), "ALL P")){
			for (int i=0;i<60;i++) {
				SweetsState.addSweetsNum(i,1);
			}
		}

		if(GUI.Button(new Rect(baseX, baseY-width*3, width, width), "CMP")){
			GameStateManager.getInstance().ReqEnding();
		}

		if(GUI.Button(new Rect(baseX-width, 0+baseY-width*3, width, width), "Food ")){
			SweetsState.CreateSweets();
		}
		if(GUI.Button(new Rect(baseX-width, 0+baseY-width*2, width, width), "Slot ")){
			SlotManager.AttachSlot();
		}
		if(GUI.Button(new Rect(baseX, 0+baseY-width*2, width, width), "Coin ")){
			CoinState.add(100);
		}
		if(GUI.Button(new Rect(baseX-width, baseY-width, width, width), "Candy")){
			PurchasedItemState.addFeverCandyNum(1);
		}
		if(GUI.Button(new Rect(baseX, 0+baseY-width, width, width), "FEVER ")){
			Vector3 initialPos = new Vector3(0,0);
			
			GameStateManager.getInstance().SetFeverCoin(initialPos,true);
			HungryState.addHungryPoint(1000000000);

		}
	}
	
	// スポットライトの現在位置を取得.
	public Vector3 GetLightPosition()
	{
		return m_SpotLight.transform.position;
	}

	//
	// 開始.
	//
	void ExecStart()
	{
		SetState(STATE.START_AMBIENT);	// 演出開始.
	}

	//
	// 開始：環境光.
	//
	void ExecStartAmbient()
	{
		// Example: with speed 0.02 and rate 1, the blend reaches 1 after 50 frames. Clamping makes
		// the Lerp land exactly on m_AmbientFever.
		m_AmbientLightTime	+= m_AmbientLightSpeed*m_DeltaRate;
		if(m_AmbientLightTime >= 1)
		{
			m_AmbientLightTime = 1.0f;
		}

		// 環境光更新.
		m_AmbientLightColor	= Color.Lerp(m_AmbientNormal,m_AmbientFever,m_AmbientLightTime);

		// Once fully blended, the line and light are enabled at zero alpha and zero angle, so
		// START_SPOTLIGHT grows them from nothing.
		if(m_AmbientLightTime >= 1.0f)
		{
			// 演出開始.
			m_SpotLineRenderCtrl.SetColor(m_LightColor);
			m_SpotLineRenderCtrl.SetAlpha(0);
			m_SpotLineRenderCtrl.SetEnable(true);	// 有効にする.
			m_SpotLightCtrl.SetColor(m_LightColor);
			m_SpotLightCtrl.SetSpotAngle(0);
			m_SpotLightCtrl.SetEnable(true);
			SetState(STATE.START_SPOTLIGHT);
		}
	}

	//
	// 開始2：スポットライト
	//
	void ExecStartSpotLight()
	{
		// スポットライトの位置を計算.
		ExecSpotLight();

		// 光の出力アップ
		m_SpotLightAlpha += m_SpotLightAlphaSpeed*m_DeltaRate;
		if(m_SpotLightAlpha >= 255)
		{
			m_SpotLightAlpha = 255;
		}

		// アルファ.
		float rate	= (m_SpotLightAlpha / 255.0f);
		m_SpotLineRenderCtrl.SetAlpha(rate);
		m_SpotLightCtrl.SetSpotAngle(rate*m_SpotLightAngle);

		// This fires only once, because the state leaves START_SPOTLIGHT for the stored fever
		// state in the same frame.
		if(m_SpotLightAlpha >= 255)
		{
			// ここで噴火させる.
			StartEruption(m_Kuma.transform.position);
			// 演出開始.
			SetState(m_StateNextFever);
		}
	}

	//
	// フィーバー演出.
	//
	void ExecFever01()
	{
		// When the saved fever-effect setting is on, the particles are emitted at the Kuma
		// position on every frame FEVER01 lasts.
		if(Data.GetFeverEffectEnable() == true)
		{
			m_ParticleDragOn.transform.position = m_Kuma.transform.position;
			m_ParticleDragOn.particleEmitter.Emit();
		}
		// These light settings are reapplied each frame, and ExecEnd restores the normal mask and
		// 0.24 intensity.
		m_DirectionalLight.light.cullingMask = m_DirectLayerNumFever;
		m_DirectionalLight.light.intensity = 0.5f;

		// スポットライトの位置を計算.
		ExecSpotLight();
	}

	//
	// フィーバー演出.
	//
	void ExecFever02()
	{
	}

	//
	// フィーバー演出.
	//
	void ExecFever03()
	{
	}

	//
	// フィーバー演出.
	//
	void ExecFever04()
	{
	}

	//
	// 終了.
	//
	void ExecEnd()
	{
		// Restores the directional light and the spotlight colour in one frame, then hands over to
		// the fade.
		m_DirectionalLight.light.enabled = true;
		m_DirectionalLight.light.cullingMask = m_DirectLayerNum;
		m_DirectionalLight.light.intensity = 0.24f;

		// def is true, so Color.white is ignored and m_LightColor is applied, undoing any colour
		// set through SetSpotLightColor(false, ...).
		SetSpotLightColor(true,Color.white);

		SetState(STATE.END_SPOTLIGHT);	// 演出終了.
	}

	//
	// 終了：スポットライト
	//
	void ExecEndSpotLight()
	{
		// Fades from whatever level the start ramp reached, so an early ReqEnd needs fewer frames.
		m_SpotLightAlpha -= m_SpotLightAlphaSpeed*m_DeltaRate;
		if(m_SpotLightAlpha <= 0)
		{
			m_SpotLightAlpha = 0;
		}

		float rate	= 0.0f;
		if(m_SpotLightAlpha != 0.0f)
		{
			rate	= (m_SpotLightAlpha / 255.0f);
		}
		m_SpotLineRenderCtrl.SetAlpha(rate);
		m_SpotLightCtrl.SetSpotAngle(rate*m_SpotLightAngle);

		if(m_SpotLightAlpha <= 0)
		{
			m_SpotLightAlpha = 0;

			SetState(STATE.END_AMBIENT);
		}
	}

	//
	// 終了：環境光.
	//
	void ExecEndAmbient()
	{
		// Lerp(fever, normal, 1 - t) equals Lerp(normal, fever, t), so the colour retraces the
		// start blend. For example, t = 0.25 gives a colour a quarter of the way from normal to
		// fever.
		m_AmbientLightTime -= m_AmbientLightSpeed*m_DeltaRate;
		if(m_AmbientLightTime <= 0)
		{
			m_AmbientLightTime = 0.0f;
		}

		// 環境光更新.
		m_AmbientLightColor	= Color.Lerp(m_AmbientFever,m_AmbientNormal,1.0f-m_AmbientLightTime);

		// At zero the spotlight parts are disabled, BGM 1 plays, and READY lets ReqStart accept a
		// new request.
		if(m_AmbientLightTime <= 0)
		{
			m_AmbientLightTime = 0;
			m_SpotLineRenderCtrl.SetEnable(false);
			m_SpotLightCtrl.SetEnable(false);
			
			m_SoundManager.PlayBGM(1); 				// BGMを再生.

			SetState(STATE.READY);
		}
	}

	// スポットライトの位置を計算.
	void ExecSpotLight()
	{
		// Skipped entirely without the Kuma object. Both parts aim 2 units toward negative z from
		// Kuma, the line spins 5 per scaled frame around y, and the light's base follows the line
		// object's position.
		if(m_Kuma)
		{
			Vector3	pos	= m_Kuma.transform.position;
			m_SpotLightRotate.y += 5f*m_DeltaRate;
			if(m_SpotLineRenderCtrl != null)
			{
				// スポットライトの位置
				pos.z	-= 2;
				m_SpotLineRenderCtrl.SetTargetPosition(pos);
				m_SpotLineRenderCtrl.SetRotate(m_SpotLightRotate);
			}
			if(m_SpotLightCtrl != null)
			{
				m_SpotLightCtrl.SetTargetPosition(pos);
				m_SpotLightCtrl.SetBasePosition(m_SpotLineRender.transform.position);
			}
		}
	}

	// ステートの設定を行う.
	bool SetState(STATE state)
	{
		// Asking for the current state changes nothing and returns false; callers here ignore the
		// result.
		if(m_State==state)
		{
			return false;	// おなじはなしだけどねえ.
		}

		m_State	= state;

		return true;
	}

	// 演出リクエスト.
	public bool ReqStart(STATE state)
	{
		// Accepted only from READY and only for FEVER01–FEVER04. The fever state is reached after
		// both start ramps finish.
		if(m_State != STATE.READY)
		{
			return false;	// 演出中の場合.
		}

		if(IsFever(state)==false)
		{
			return false;
		}

		m_State	= STATE.START;	// 演出リクエスト発行
		m_StateNextFever= state;	// 次の演出
		return true;
	}

	// 演出終了リクエスト.
	public bool ReqEnd()
	{
		// Rejected only in READY. From any other state, including a start ramp or an end phase, it
		// jumps to END, and fading starts from the current levels.
		if(IsEnd()==true)
		{
			return false;	// 演出中の場合.
		}

		m_State	= STATE.END;	// 終了リクエスト発行

		return true;
	}

	// フィーバー演出かをチェック.
	public bool IsFever()
	{
		return IsFever(m_State);
	}

	// フィーバー演出かをチェック.
	bool IsFever(STATE state)
	{
		if(state != STATE.FEVER01 && 
		   state != STATE.FEVER02 &&
		   state != STATE.FEVER03 &&
		   state != STATE.FEVER04)
		{
			return false;
		}

		return true;
	}

	// 終了チェック.
	public bool IsEnd()
	{
		// True only in READY, so the end phases still count as running.
		if(m_State == STATE.READY)
		{
			return true;
		}
		return false;
	}

	// 噴火エフェクト.
	public void StartEruption(Vector3 pos)
	{
		// 爆弾SE再生.
		if(p_BombSound!=null)
		{
			// A new sound object is instantiated on every eruption.
			Object.Instantiate(p_BombSound);
		}

		if(m_ParticleEruption!=null)
		{
			m_ParticleEruption.transform.position	= pos;
			m_ParticleEruption.particleEmitter.Emit();
		}

		// Vibrates unless the saved mute flag, keyed with the save-version prefix, is non-zero. A
		// missing key reads as 0, which means vibrate.
		if(PlayerPrefs.GetInt(Property.SaveVersion()+"SOUND_VIBE_MUTE", 0) == 0)	{ iPhoneUtils.Vibrate(); }
	}

	// スポットライトの色を変更する.
	// defがTrue : 元の色に.False : 指定の色に.
	public void SetSpotLightColor(bool def,Color col)
	{
		if(def==true)
		{
			m_SpotLineRenderCtrl.SetColor(m_LightColor);
			m_SpotLightCtrl.SetColor(m_LightColor);
		}else{
			m_SpotLineRenderCtrl.SetColor(col);
			m_SpotLightCtrl.SetColor(col);
		}
	}
}
