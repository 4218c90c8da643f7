/*
 * Runs the dance screen. In DANCE state, pressing list entry obj00 to obj39 leaves for MAIN and
 * requests a preview of that dance, stopping any meal and hiding the balloon first. In DANCEDIALOG
 * state, the close button releases the preview model and the play button plays its dance. Move and
 * OnFinishBack bracket the screen by loading two atlases onto their materials and unloading them
 * again.
 */
using UnityEngine;

public class GUIDance :TweenMover{

	public DanceListView ListView;

	int DanceNumber;
	int DanceNum = 40;

	private Texture2D m_TitleTex=null;
	private Texture2D m_DanceTex=null;


	public TweenMover Dialog;
	public exSpriteFont TitleName;
	public KumaModelUI KumaUI;


	public Material m_TitleMat;	//タイトルUVアニメマテリアル
	public Material m_DanceMat;

	private exSpriteFont DanceDialogButton;

	/// <summary>
	/// Localizes the dialog play-button label only if the child path exists; otherwise
	/// DanceDialogButton stays null.
	/// </summary>
	void Start()
	{
		Transform btn_ntp = null;
		
		btn_ntp = this.transform.FindChild("DanceDialog/DanceButton/DanceButtonText");
		if (btn_ntp != null)
		{
			DanceDialogButton = btn_ntp.GetComponent<exSpriteFont>();
			DanceDialogButton.text = GameStrings.GetString("DanceDialogButton");
		}
	}



	void Update(){

		//リストビューでのタップで値が動くので確認する
		if(GameStateManager.getInstance().GetState()==GameStateManager.STATE.DANCE && ListView.CheckMagnitude()==true){

				// DanceNumber is both the loop counter and the selected dance; the first pressed
				// entry is handled and break ends the scan.
				for(DanceNumber=0;DanceNumber<DanceNum;DanceNumber++){
				
					if( GUIManager.IsButtonPressed(string.Format("obj{0:D2}",DanceNumber)) == true ){

						GUIManager.Instance.onClickSound();

						// During fever the press only plays the click sound, and the screen stays
						// open.
						if( GameStateManager.IsFever( false ) ){

							return;
						}

						GUIManager.Instance.Dance.Back();
						GameStateManager.getInstance().SetNextState(GameStateManager.STATE.MAIN);

						//食事中なら食事を中止する
						if( GameStateManager.getInstance().p_KumaActionManager.IsEating() ){
	
							GameStateManager.getInstance().p_KumaActionManager.deleteEatingObject();	//BUG : HIDE消える食事アイテム
							GameStateManager.getInstance().p_KumaActionManager.FinishEatMode();
						}

						KumaActionManager.Instance.SetActiveBalloon(false);//	フキダシ消去


						// The dance parameter is looked up directly by list index, so entry obj05
						// plays dance parameter 5.
						DanceParam danceParam = ParamManager.GetDanceParamId(DanceNumber);
						KumaActionManager.DanceActions setAction = danceParam.action;
						GameStateManager.getInstance().ReqPreView(setAction);
						GUIManager.Instance.DanceNameText.text = danceParam.viewName[Property.LanguageIndex];

						GUIManager.HideFaceGUI();

						break;
					}
			}

		}else if(GameStateManager.getInstance().GetState()==GameStateManager.STATE.DANCEDIALOG){

			if( GUIManager.IsButtonPressed("CloseButton") || Input.GetKeyDown(KeyCode.Escape) ){

				ListView.m_DialogFlag = false;

				Dialog.Close();

				KumaUI.ReleaseKuma();

				GameStateManager.getInstance().SetNextState(GameStateManager.STATE.DANCE);
				GUIManager.Instance.onClickSound();

			}else if( GUIManager.IsButtonPressed("DanceButton") ){

				KumaUI.PlayDance();
				GUIManager.Instance.onClickSound();

			}
		}


	}

	public void GetTitleName()
	{
		// The dance parameter name is used as a format string whose {0} becomes DanceNumber * 4.
		if (TitleName != null)
		{
			//タイトルを入力
			//dance_parameter.name
			TitleName.text = string.Format(ParamManager.GetDanceParamName(DanceNumber)+"", DanceNumber*4);
		}
	}

	public void UpdateList(){
		ListView.UpdateListAll();

	}
	
	public override void Move(){

		base.gameObject.SetActiveRecursively(true);

		base.Move();

		UpdateList();

		TitleLoad();

		
	}
	
	public override void OnFinishBack(){
		base.OnFinishBack();

		TitleRelease();

		base.gameObject.SetActiveRecursively(false);

	}
	
	/// <summary>
	/// Each atlas is loaded only while its field is null, so repeated Move calls reuse it.
	/// </summary>
	void TitleLoad(){
		//ロード
		if( m_TitleTex == null ){
			m_TitleTex = (Texture2D)Resources.Load("UI/MainAtlas", typeof(Texture2D));
			if( m_TitleTex !=  null ){ 
				m_TitleMat.mainTexture = m_TitleTex;
			}
		}
		
		if( m_DanceTex == null ){
			m_DanceTex = (Texture2D)Resources.Load("UI/DanceCollectionAtlas", typeof(Texture2D));
			if( m_DanceTex !=  null ){
				
				m_DanceMat.mainTexture = m_DanceTex;
			}
		}


	}
	
	/// <summary>
	/// Both materials are cleared even when their textures never loaded.
	/// </summary>
	void TitleRelease(){
		if( m_TitleTex != null ){	
			Resources.UnloadAsset( m_TitleTex );
			m_TitleTex = null;
		}
		m_TitleMat.mainTexture = null;


		if( m_DanceTex != null ){	
			Resources.UnloadAsset( m_DanceTex );
			m_DanceTex = null;

		}
		m_DanceMat.mainTexture = null;
	}


}
