/*
 * Runs the food selection screen and its detail dialog. Update calls IsButton only while
 * TweenMover.getMoveCounter() is true. In the FOOD state, IsButton scans the item buttons, and a
 * press opens the dialog: it fills the texts through GetText, loads the model and moves the state
 * to FOODDIALOG. In FOODDIALOG, the close button or Escape undoes those steps, and the decide
 * button passes the chosen number to ModelTest.ChangeClothe. FoodNumber is shared between these
 * steps, and Move and OnFinishBack load and release the title texture.
 */
using System.Text;
using UnityEngine;

public class GUIFood : TweenMover
{
	/// <summary>
	/// Count of item buttons scanned, so the ids run from 00 to 59.
	/// </summary>
	int FoodNum = 60;
	/// <summary>
	/// Serves both as the scan index and as the selected item. The return inside the scan leaves it
	/// at the pressed id, and GetText and the decide button read that value.
	/// </summary>
	private int FoodNumber;
	private exSpriteFont FoodDialogText;
	private exSpriteFont FoodPriceText;
	
	private Texture2D m_TitleTex;
	public FoodListView ListView;
	public TweenMover Dialog;
	public exSpriteFont TitleName;
	public exSpriteFont DescriptionText;
	public exSpriteFont DialogRewardText;
	public exSpriteFont FoodCountText;
	public exSpriteFont AstaText;
	public exSpriteFont TraceText;
	public FoodModelUI FoodUI;
	public Material m_TitleMat;

	// Use this for initialization
	void Awake () {
	}
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		if( TweenMover.getMoveCounter() ){
			IsButton();
		}
	}
	
	public void GetText()
	{
		PrizeParam data = ParamManager.GetPrizeParamId(FoodNumber);
		// Integer division makes three items share one reward entry; for example, items 6, 7 and 8
		// all read reward 2.
		PrizeRewardParam RewardData = ParamManager.GetPrizeParameter().GetRewardParamId(FoodNumber/3);
		
		if(TitleName!=null)
		{
			// "\r\n" is replaced first, so a CRLF pair becomes one space rather than two.
			this.TitleName.text = data.viewName[Property.LanguageIndex].Replace("\r\n"," ")
			                                                    .Replace("\r"," ")
			                                                    .Replace("\n"," ");
			this.DescriptionText.text = data.description[Property.LanguageIndex];
			this.DialogRewardText.text = RewardData.rewardDescription[Property.LanguageIndex];

			FoodCountText.text = SweetsState.getSweetsNum( FoodNumber ) + "";
			AstaText.text = GameStrings.GetString("ShopX");
			
			TraceText.text = GameStrings.GetString("FoodRotation");
			
			// For language index 0, a newline is inserted after the 15th character; a 20-character
			// description becomes 15 characters, a newline and the last 5. Other languages mark
			// their line breaks with "_".
			if( Property.LanguageIndex == 0 ) // 日本語のとき
			{
				if( DescriptionText.text.Length > 15 ){
					DescriptionText.text = DescriptionText.text.Insert( 15 , "\n");
				}
			}
			else
			{
				DescriptionText.text = DescriptionText.text.Replace("_" , "\n");
			}

		}

	}
	
	public void UpdateList() {
		ListView.UpdateListAll();
	}
	
	
	public override void Move( ){
		gameObject.SetActiveRecursively(true);
		base.Move();
		UpdateList();
		
		TitleLoad();
	}
	
	public override void OnFinishBack () {
		base.OnFinishBack();
		TitleRelease();
		gameObject.SetActiveRecursively(false);
	}
	
	private void TitleLoad()
	{
		// The texture is loaded only once until TitleRelease clears it, so repeated Move calls
		// reuse it.
		if (m_TitleTex == null)
		{
			m_TitleTex = Resources.Load("UI/FoodAtlas" , typeof(Texture2D)) as Texture2D;
			
			if (m_TitleTex != null)
			{
				m_TitleMat.mainTexture = m_TitleTex;
			}
		}
	}
	
	private void TitleRelease()
	{
		if (m_TitleTex != null)
		{
			Resources.UnloadAsset(m_TitleTex);
			m_TitleTex = null;
		}
		
		m_TitleMat.mainTexture = null;
		
	}

	public void IsButton(){
		if( GameStateManager.getInstance().GetState() == GameStateManager.STATE.FOOD ){
			if( ListView.CheckMagnitude() ){
				FoodNumber = 0;
				while( FoodNumber < FoodNum ){
					// For example, FoodNumber 7 checks the button named "FoodBg_obj07".
					if( GUIManager.IsButtonPressed( string.Format("FoodBg_obj{0:D2}",FoodNumber))) {
						ListView.m_DialogFlag = true;
						
						Dialog.Scale();
				
						GetText();

						FoodUI.LoadFood( FoodNumber );
						
						GameStateManager.getInstance().SetNextState(GameStateManager.STATE.FOODDIALOG);
						
						GUIManager.Instance.onClickSound();
						return;
					}
					FoodNumber++;
				}
			}
		}

		// This block runs in the same call as the scan above, but a press in the scan returns
		// first.
		if( GameStateManager.getInstance().GetState() == GameStateManager.STATE.FOODDIALOG ){
			// dialog 閉じるボタン
			if((GUIManager.IsButtonPressed("CloseButton")) || (Input.GetKeyDown(KeyCode.Escape))) {

	            // This undoes the list state that the opening press set.
	            ListView.enabled = true;
				ListView.m_DialogFlag = false;

				Dialog.Close();
				FoodUI.ReleaseFood();
				
				GameStateManager.getInstance().SetNextState(GameStateManager.STATE.FOOD);
				
				GUIManager.Instance.onClickSound();
			// 決定ボタン
			}else if(GUIManager.IsButtonPressed("FoodDialogButton")) {
				
				ModelTest.ChangeClothe( FoodNumber );
				
				GUIManager.Instance.onClickSound();
			}
		}
		
		
	}
	
}
