/*
 * Runs the costume screen. Each frame it refreshes the coin label, and once
 * TweenMover.getMoveCounter() is true it polls named button presses for the current
 * GameStateManager state. In COSTUME state, a press on an obj## or Lock## entry stores that index
 * in CosNumber, fills and opens the costume dialog or the lock dialog, and switches to
 * COSTUMEDIALOG or COSTUMELOCKDIALOG. Those states handle closing, wearing and purchase
 * confirmation, then return to COSTUME or MAIN. CosNumber is the shared selection read by the
 * title, text, button and wear handlers, so the list-press branch must set it before any dialog
 * action runs. Move and OnFinishBack bracket the screen by loading the title atlas onto m_TitleMat
 * and unloading it again.
 */
using UnityEngine;

public class GUICostume : TweenMover
{
	public CostumeListView ListView;

	private exSpriteFont CostumeDialogText;

	public int CoinCount;

	public TweenMover Dialog;

	public TweenMover PurchaseDialog;
	public TweenMover LockDialog;

	/// <summary>
	/// Index of the selected costume; the loop in IsButton writes it, and every dialog helper and
	/// the wear and purchase handlers read it afterwards.
	/// </summary>
	int CosNumber;
	/// <summary>
	/// Number of list entries polled, so the names checked run from obj00 to obj19 and Lock00 to
	/// Lock19.
	/// </summary>
	int CosNum = 20;

	private Texture2D m_TitleTex = null;
	private Texture2D m_CosTex = null;

	public exSpriteFont m_CoinFont;

	public exSpriteFont TitleName;
	public exSpriteFont DialogText;
	public KumaModelUI KumaUI;

	public Material m_TitleMat;	//タイトルUVアニメマテリアル
	public Material m_CosMat;

	/// <summary>
	/// Set true only when the purchase button is pressed inside the costume dialog; every close,
	/// wear and confirm path checks it to shut PurchaseDialog too.
	/// </summary>
	bool PurchaseDialogOpenJudge;

	//ElementId
	public exSprite m_ButtonTexture;
	public exSpriteFont m_ButtonText;

	public GameObject m_Button;
	public GameObject m_CostumeDialogButton;

	/// <summary>
	/// Base sprite frame of the dialog button; GetButtonInfo adds an offset of 0 to 2 to it.
	/// </summary>
	int m_ButtonIndex;

	void Awake()
	{
	}
	// Use this for initialization
	void Start()
	{
		// The base frame is taken from whatever frame m_ButtonTexture shows at start, so that
		// frame must be followed by the two frames used for the other button states.
		m_ButtonIndex = -1;

		if (m_ButtonIndex == -1)
		{
			m_ButtonIndex = m_ButtonTexture.index;
		}
	}

	void Update()
	{
		GetCoinNum();

		// Buttons are handled only when this returns true; the coin label still refreshes every
		// frame regardless.
		if (TweenMover.getMoveCounter())
		{
			IsButton();
		}
	}

	public void GetCoinNum()
	{
		if (m_CoinFont != null)
		{
			m_CoinFont.text = CoinState.get() + "";
		}
	}

	public void GetTitleName()
	{
		// The parameter name is used as a format string, so a {0} inside it becomes CosNumber * 4;
		// for example, costume 3 yields 12.
		if (TitleName != null)
		{
			//タイトルを入力
			//clothes_parameter.name
			TitleName.text = string.Format(ParamManager.GetClotheParamName(CosNumber) + "", CosNumber * 4);
		}
	}

	public void UpdateList()
	{
		ListView.UpdateListAll();
	}

	/// <summary>
	/// Activates the whole hierarchy first, then runs the base tween, refreshes every list entry
	/// and loads the title texture.
	/// </summary>
	public override void Move()
	{
		base.gameObject.SetActiveRecursively(true);

		base.Move();

		UpdateList();

		TitleLoad();
	}

	/// <summary>
	/// Counterpart of Move: after the base back-tween finishes, the title texture is unloaded and
	/// the hierarchy is deactivated.
	/// </summary>
	public override void OnFinishBack()
	{
		base.OnFinishBack();

		TitleRelease();

		base.gameObject.SetActiveRecursively(false);
	}

	/// <summary>
	/// Loads the costume atlas only while m_TitleTex is null, so repeated Move calls reuse it; if
	/// nothing is found, the material is left untouched.
	/// </summary>
	void TitleLoad()
	{
		//ロード
		if (m_TitleTex == null)
		{
			m_TitleTex = (Texture2D)Resources.Load("UI/CostumeAtlas", typeof(Texture2D));
			if (m_TitleTex != null)
			{
				m_TitleMat.mainTexture = m_TitleTex;
			}
		}
	}

	/// <summary>
	/// The material texture is cleared even when nothing was loaded.
	/// </summary>
	void TitleRelease()
	{
		if (m_TitleTex != null)
		{
			Resources.UnloadAsset(m_TitleTex);
			m_TitleTex = null;
		}
		m_TitleMat.mainTexture = null;
	}

	/// <summary>
	/// Maps the unlock state to the dialog button. 2 hides m_Button and shows the worn label, 1
	/// shows dress-up, and -1 or 0 shows purchase and renames the button so IsButton routes its
	/// press to the purchase dialog. Any other value leaves the label as it was and uses offset 0.
	/// </summary>
	public void GetButtonInfo(int judge)
	{
		m_Button.SetActiveRecursively(true);

		// The plain name is restored on every call, because an earlier purchase-state costume may
		// have left the _Purchase name on the object.
		m_CostumeDialogButton.name = "CostumeDialogButton";

		if (judge == 2)
		{	//着用済み
			m_Button.SetActiveRecursively(false);	//非表示
		}

		if (m_ButtonText != null)
		{
			if (judge == 2)
			{	//着用済み
				m_ButtonText.text = GameStrings.GetString("CostumeWearhave");
			}
			else if (judge == 1)
			{	//着る
				m_ButtonText.text = GameStrings.GetString("CostumeDressUp");

			}
			else if (judge == -1 || judge == 0)
			{	//取得する
				m_ButtonText.text = GameStrings.GetString("CostumePurchase");
				m_CostumeDialogButton.name = "CostumeDialogButton_Purchase";
			}
		}

		// Frame offset from m_ButtonIndex: with a base of 10, judge 1 shows frame 11 and judge 0
		// shows frame 12.
		int Adder = 0;

		if (judge == 2)
		{	//選択済み
			Adder = 0;
		}
		else if (judge == 1)
		{	//着る
			Adder = 1;
		}
		else if (judge == -1 || judge == 0)
		{	//取得する
			Adder = 2;
		}

		m_ButtonTexture.SetSprite(m_ButtonTexture.atlas, m_ButtonIndex + Adder, false);
	}

	//SubDialogのボタン情報を変更する
	public void DialogButtonInfo()
	{
		//direct child
		Transform btn_ntp = null;

		// Finds the dialog button under either name GetButtonInfo may have given it, then tints it
		// white and enables the collider on its renderer so it can be tapped.
		btn_ntp = this.transform.FindChild("CostumeDialog/" + "CostumeDialogButton_Purchase");
		if (btn_ntp == null)
		{
			btn_ntp = this.transform.FindChild("CostumeDialog/" + "CostumeDialogButton");
			exSprite btn_sp_1 = btn_ntp.GetComponent<exSprite>();

			btn_sp_1.color = Color.white;
			btn_ntp.renderer.collider.enabled = true;

			return;
		}

		//オブジェクトが変更されている

		if (btn_ntp != null)
		{
			exSprite btn_sp_2 = btn_ntp.GetComponent<exSprite>();
			btn_sp_2.color = Color.white;

			btn_ntp.renderer.collider.enabled = true;
		}
	}

	/// <summary>
	/// Only one break is inserted in language 0: a 20-character description becomes 15 characters,
	/// a newline, then 5 characters. Other languages turn every underscore into a line break.
	/// </summary>
	public void SetText()
	{
		ClotheParam param = ParamManager.GetClotheParameter().GetParamId(CosNumber);

		//テキスト入力
		DialogText.text = param.description[Property.LanguageIndex];

		if(Property.LanguageIndex==0){	//日本語
			//文字列＞15であれば
			if(DialogText.text.Length>15){
				DialogText.text = DialogText.text.Insert( 15, "\n");
			}
		}else{	//英語などそれ以外
			DialogText.text = DialogText.text.Replace( "_", "\n");
		}

	}

	/// <summary>
	/// Dispatches on GetState(), so at most one state branch runs per call.
	/// </summary>
	public void IsButton()
	{

		if (GameStateManager.getInstance().GetState() == GameStateManager.STATE.COSTUME)
		{
			//リストビューでのタップで値が動くので確認する
			if (ListView.CheckMagnitude() == true)
			{
				//このif文を入れないと一回のタップで別のウインドウEnableになると思ったらallclickedしてて一瞬でウインドウがEnableされる
				for (CosNumber = 0; CosNumber < CosNum; CosNumber++)
				{
					// The first index whose obj## button was pressed is handled, and break stops
					// the scan so only one dialog opens per frame.
					if (GUIManager.IsButtonPressed(string.Format("obj{0:D2}", CosNumber)) == true)
					{
						GetTitleName();

						ListView.m_DialogFlag = true;

						Data.SetNewClothe(CosNumber);

						Dialog.Scale();

						SetText();

						// GetButtonInfo may rename the button that DialogButtonInfo then searches
						// for, so these two calls must stay in this order.
						int Judge = Data.GetClotheUnlock(CosNumber);

						GetButtonInfo(Judge);

						DialogButtonInfo();

						KumaUI.LoadKuma(CosNumber, 0, false);

						GameStateManager.getInstance().SetNextState(GameStateManager.STATE.COSTUMEDIALOG);
						GUIManager.Instance.onClickSound();
						break;
					}
					else if (GUIManager.IsButtonPressed("CostumeDialogButton_Purchase") == true)
					{	//買えるかどうか確認ダイアログ
						// Opened from the list state, the confirmation dialog does not set
						// PurchaseDialogOpenJudge.
						PurchaseDialog.Scale();
						break;
					}
					//ロックダイアログ
					else if (GUIManager.IsButtonPressed(string.Format("Lock{0:D2}", CosNumber)) == true)
					{
						ListView.m_DialogFlag = true;

						LockDialog.Scale();

						ClotheParam clotheParam = ParamManager.GetClotheParameter().GetParamId(CosNumber);

						// Collects one line per unlock condition that applies (stage, costume,
						// coin, fever), adding a newline only between lines, never before the
						// first.
						string message = string.Empty;

						if (clotheParam.isStage)
						{
							// The stored stage is shown plus one, so stage 0 reads as 1.
							message += string.Format(GameStrings.GetString("CostumeIsStage"), clotheParam.targetStage + 1);
						}

						if (clotheParam.isCostume)
						{
							if (message.Length > 0)
							{
								message += "\n";
							}

							ClotheParam targetParam = ParamManager.GetClotheParameter().GetParamId(clotheParam.targetCosID);

							// A target costume whose unlock state is above 0 is named by its view
							// name; otherwise a placeholder built from its id plus one is shown.
							if (Data.GetClotheUnlock(clotheParam.targetCosID) > 0)
							{
								message += string.Format(GameStrings.GetString("CostumeIsCostume"), targetParam.viewName[Property.LanguageIndex]);
							}
							else
							{
								//未入手衣装
								string targetName = string.Format(GameStrings.GetString("UnlockCostumeName"), targetParam.id + 1);
								message += string.Format(GameStrings.GetString("CostumeIsCostume"), targetName);
							}
						}

						if (clotheParam.isCoin)
						{
							if (message.Length > 0)
							{
								message += "\n";
							}
							message += string.Format(GameStrings.GetString("CostumeIsCoin"), clotheParam.targetCoinCount);
						}

						if (clotheParam.isFever)
						{
							if (message.Length > 0)
							{
								message += "\n";
							}
							message += string.Format(GameStrings.GetString("CostumeIsFever"), clotheParam.targetFeverCoin);
						}

						LockDialog.gameObject.GetComponentInChildren<exSpriteFont>().text = message;

						GUIManager.Instance.onClickSound();

						GameStateManager.getInstance().SetNextState(GameStateManager.STATE.COSTUMELOCKDIALOG);

						break;

					}

				}

			}
		}
		else if (GameStateManager.getInstance().GetState() == GameStateManager.STATE.COSTUMELOCKDIALOG)
		{
			if (GUIManager.IsButtonPressed("Close") || Input.GetKeyDown(KeyCode.Escape))
			{

				ListView.m_DialogFlag = false;

				LockDialog.Close();

				GameStateManager.getInstance().SetNextState(GameStateManager.STATE.COSTUME);
				GUIManager.Instance.onClickSound();
			}
		}
		else if (GameStateManager.getInstance().GetState() == GameStateManager.STATE.COSTUMEDIALOG)
		{
			// Closing also shuts a purchase dialog that is still open and releases the preview
			// model that LoadKuma created.
			if (GUIManager.IsButtonPressed("CloseButton") || Input.GetKeyDown(KeyCode.Escape))
			{

				ListView.m_DialogFlag = false;

				Dialog.Close();

				if (PurchaseDialogOpenJudge == true)
				{
					PurchaseDialog.Close();
					PurchaseDialogOpenJudge = false;
				}


				KumaUI.ReleaseKuma();

				GameStateManager.getInstance().SetNextState(GameStateManager.STATE.COSTUME);
				GUIManager.Instance.onClickSound();

			}
			else if (GUIManager.IsButtonPressed("CostumeDialogButton"))
			{	//着る
				GUIManager.Instance.onClickSound();

				// During fever the click sound plays, but the press is otherwise ignored and the
				// dialog stays open.
				if( GameStateManager.IsFever( false ) ){

					return;
				}


				ListView.m_DialogFlag = false;

				Dialog.Close();

				if (PurchaseDialogOpenJudge == true)
				{
					PurchaseDialog.Close();
					PurchaseDialogOpenJudge = false;
				}
				// Wearing applies the costume, leaves for MAIN, stops any meal in progress, hides
				// the balloon and requests a preview of the dance linked to this costume under the
				// costume's name.
				ModelTest.ChangeClothe(CosNumber);

				GUIManager.Instance.Costume.Back();
				GameStateManager.getInstance().SetNextState(GameStateManager.STATE.MAIN);

				//食事中なら食事を中止する
				if( GameStateManager.getInstance().p_KumaActionManager.IsEating() ){

					GameStateManager.getInstance().p_KumaActionManager.deleteEatingObject();	//BUG : HIDE消える食事アイテム
					GameStateManager.getInstance().p_KumaActionManager.FinishEatMode();
				}

				KumaActionManager.Instance.SetActiveBalloon(false);//	フキダシ消去

				ClotheParam clotheParam = ParamManager.GetClotheParamId(CosNumber);
				DanceParam danceParam = ParamManager.GetDanceParamId(clotheParam.danceId);
				KumaActionManager.DanceActions setAction = danceParam.action;
				GameStateManager.getInstance().ReqPreView(setAction);
				GUIManager.Instance.DanceNameText.text = clotheParam.viewName[Property.LanguageIndex];


				GUIManager.HideFaceGUI();



			}
			else if (GUIManager.IsButtonPressed("Yes"))
			{

				// A confirmed purchase runs the same wear steps as the dress-up path, minus the
				// fever check and balloon hiding, and then stores the unlock state.
				ListView.m_DialogFlag = false;

				Dialog.Close();

				if (PurchaseDialogOpenJudge == true)
				{
					PurchaseDialog.Close();
					PurchaseDialogOpenJudge = false;
				}


				ModelTest.ChangeClothe(CosNumber);

				GUIManager.Instance.onClickSound();

				GUIManager.Instance.Costume.Back();

				GameStateManager.getInstance().SetNextState(GameStateManager.STATE.MAIN);


				if (GameStateManager.getInstance().p_KumaActionManager.IsEating())
				{
					//食事中なら食事を中止する
					GameStateManager.getInstance().p_KumaActionManager.deleteEatingObject();	//BUG : HIDE消える食事アイテム
					GameStateManager.getInstance().p_KumaActionManager.FinishEatMode();
				}

				ClotheParam clotheParam = ParamManager.GetClotheParamId(CosNumber);
				DanceParam danceParam = ParamManager.GetDanceParamId(clotheParam.danceId);
				KumaActionManager.DanceActions setAction = danceParam.action;
				GameStateManager.getInstance().ReqPreView(setAction);
				GUIManager.Instance.DanceNameText.text = clotheParam.viewName[Property.LanguageIndex];


				GUIManager.HideFaceGUI();

				// State 1 is the value GetButtonInfo maps to the dress-up button, so the next
				// visit offers wearing instead of purchase.
				Data.SetClotheUnlock(CosNumber, 1);

			}
			else if (GUIManager.IsButtonPressed("CostumeDialogButton_Purchase") == true)
			{
				// Tracked here so the close, wear and Yes paths also shut the purchase dialog.
				PurchaseDialog.Scale();
				PurchaseDialogOpenJudge = true;
			}
			else if (GUIManager.IsButtonPressed("No"))
			{
				PurchaseDialog.Close();
				PurchaseDialogOpenJudge = false;
			}
		}
	}

}
