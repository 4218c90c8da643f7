/*
 * Drives the friend screen: Start fills its labels from GameStrings and looks up the GUIManager.
 * Update polls three buttons, but only while the game state is FRIEND. Move and OnFinishBack show
 * or hide the whole panel around the base tween. The Facebook button either flags an image send
 * and returns to MAIN when a session exists, or starts a login asking for two permissions.
 */
using System.Text;
using UnityEngine;

public class GUIFriend : TweenMover
{
	public exSpriteFont FriendShareTitle;
	public exSpriteFont FriendShareExplain;
	public exSpriteFont FriendInvite;
	public exSpriteFont FriendID;
	public exSpriteFont FriendFaceBook;
	public exSpriteFont FriendPhoto;
	public GameObject IDButton;
	
	private GUIManager Manager;
	
	// Use this for initialization
	private void Start () {
		FriendShareTitle.text    = GameStrings.GetString("FriendShareTitle");
		FriendInvite.text        = GameStrings.GetString("FriendInvite");
		FriendID.text            = GameStrings.GetString("FriendID");
		FriendFaceBook.text      = GameStrings.GetString("FriendFaceBook");
		FriendPhoto.text         = GameStrings.GetString("FriendPhoto");
		SetLastInviteCountText();
		// InFBButtonPressed reads MenuList through this reference, so Start has to run before the
		// first Facebook press.
		Manager = (GUIManager)GameObject.Find("GUIManager").GetComponent("GUIManager");
	}
	
	// Update is called once per frame
	private void Update () {

		if( GameStateManager.getInstance().GetState() == GameStateManager.STATE.FRIEND ){
			
			if( GUIManager.IsButtonPressed("FBButton")) {
				InFBButtonPressed();
				
				
				GUIManager.Instance.onClickSound();
			} else if( GUIManager.IsButtonPressed("InviteButton")) {
				
				GUIManager.Instance.onClickSound();
				
				Native.RequestInviteCreate();
				
			// ID 入力ボタン
			}else if( GUIManager.IsButtonPressed("IDButton")) {

				GUIManager.Instance.onClickSound();
								
				Native.ShowInviteInput();
			}
			
		}

	}

	public override void Move( ){
		base.Move();
		gameObject.SetActiveRecursively(true);
		
		if( IDButton != null ){
			// The ID entry button is hidden once the stored InvitationSuccess value is above zero;
			// with no saved key the default 0 keeps it visible.
			IDButton.gameObject.SetActiveRecursively(PlayerPrefs.GetInt("InvitationSuccess", 0) > 0 ? false : true);
		}
	}
	
	public override void OnFinishBack () {
		base.OnFinishBack();
		gameObject.SetActiveRecursively(false);
	}
	
	
	/// <summary>
	/// fbのボタンが押されたときの
	/// </summary>
	private void InFBButtonPressed()
	{
		// Outside release builds the Facebook button does nothing beyond the click sound that
		// Update plays.
		if(!Property.release) return;
		
		if(FacebookAndroid.isSessionValid()){
			// フェイスブックのログイン済みの時。
			GUIManager.SendImage = true;
			Back();
			
			// Back() has already run here; only the menu close and the switch to MAIN depend on
			// MenuList being set.
			if(Manager.MenuList != null)
			{	
				Manager.MenuList.animation.Play("MenuClose");
				Manager.isOpenJudgeMenu = false;
				GameStateManager.getInstance().SetNextState(GameStateManager.STATE.MAIN);
			}
			
		}else{
			// まだログインしていないとき。
			string[] permissions = new string[2] { "publish_stream", "photo_upload" };
			FacebookAndroid.loginWithRequestedPermissions(permissions);
		}
	}
	
	public void SetLastInviteCountText(){
		// ItemShop's last invite count is formatted into the localized text, so call this again
		// whenever that count changes to refresh the label.
		FriendShareExplain.text  = string.Format(GameStrings.GetString("FriendShareExplain"), ItemShop.GetLastInviteCount());
	}
}
