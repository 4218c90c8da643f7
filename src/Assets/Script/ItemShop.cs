/*
 * Applies store purchases and invitation rewards to the saved item state. buyItem strips the
 * bundle-identifier prefix and dispatches on a substring: ids containing "fcan" add fever candy,
 * otherwise ids containing "sp" unlock a speaker and show it. The invitation handlers grant candy,
 * track page views and show dialogs. The inviter's reward is capped by inviteLimit, and the count
 * already paid out is kept in PlayerPrefs under "InviteCount".
 */
using UnityEngine;

public class ItemShop : MonoBehaviour
{
	private static int			inviteLimit	= 5;

	public void buyItem(string productId)
	{
		// E.g. the bundle identifier plus ".fcan10" leaves "fcan10" and then "10" for
		// buyFeverCandy, and "spfr" becomes "FR" for buySpeaker. "fcan" is tested first, so it
		// wins if both substrings occur.
		string strippedId	= productId.Replace(Property.BundleIdentifier + ".", string.Empty);

		// fcan means FeverCandy
		if (strippedId.IndexOf("fcan") >= 0)
		{
			string	num	= strippedId.Replace("fcan", string.Empty);
			buyFeverCandy(num);
		}
		else if (strippedId.IndexOf("sp") >= 0)
		{
			string spType = strippedId.Replace("sp", string.Empty);
			buySpeaker(spType.ToUpper());

			//--------------
			//スピーカー表示
			showSpeaker();
		}
	}

	public void buyFeverCandy(string num)
	{
		// int.Parse throws if the text left after removing "fcan" is not a whole number.
		int feverNum = int.Parse(num);

		PurchasedItemState.addFeverCandyNum(feverNum);
	}


	public void buySpeaker(string spType)
	{
		PurchasedItemState.Speaker speaker;
		switch (spType)
		{
		case "FR" : speaker = PurchasedItemState.Speaker.FR; break;
		case "FL" : speaker = PurchasedItemState.Speaker.FL; break;
		case "BR" : speaker = PurchasedItemState.Speaker.BR; break;
		case "BL" : speaker = PurchasedItemState.Speaker.BL; break;
		// An unknown code leaves the saved state untouched, though buyItem still calls showSpeaker
		// afterwards.
		default : return ;
		}
		PurchasedItemState.setSpeakerState(speaker, 1);
	}

	private void showSpeaker() {
		GameObject	spawner	= GameObject.Find("Speakers") as GameObject;
		if (spawner != null) {
			SpeakerCtrl	sp	= spawner.GetComponent<SpeakerCtrl>();
			if (sp != null) {
				sp.ShowSpeaker();
			}
		}
	}

	//インビテーション報酬受取成功
	public void InvitationSucceed(string value)
	{
		Native.TrackPageView("/invited");
		PurchasedItemState.addFeverCandyNum( 1 );
		PlayerPrefs.SetInt("InvitationSuccess",1);

		//GUIFriend 画面を外す ,MenuClose
		GUIManager guiManager = ((GUIManager)GameObject.Find("GUIManager").GetComponent("GUIManager"));

		if (guiManager.Friend != null)
		{
			GUIFriend trg = (GUIFriend)guiManager.Friend;
			trg.Back();
		}

		GameObject MenuList = guiManager.MenuList;
		if (MenuList != null)
		{
			MenuList.animation.Play("MenuClose");
			guiManager.isOpenJudgeMenu = false;
		}
		  
		GameStateManager.getInstance().SetNextState(GameStateManager.STATE.GUIDIALOG);
		GUIDialog msg = GUIDialog.Show(guiManager.transform,GameStrings.GetString("InvitationSucceed"),GUIDialog.GUIDialogButton.Close,true);
		msg.Callback = delegate( GUIDialog dialog, GUIDialog.GUIDialogButton button ) {
			GUIManager.Instance.onClickSound();
			GameStateManager.getInstance().SetNextState(GameStateManager.STATE.MAIN);
		};
		
		msg.EscapeCallback = delegate( GUIDialog dialog ) {
			GUIManager.Instance.onClickSound();
			GameStateManager.getInstance().SetNextState(GameStateManager.STATE.MAIN);
		};

		
	}
	//インビテーションをしたユーザーが成功したとき
	public void InvitationOwnerSucceed(string aCountString)
	{
		int aCount = int.Parse(aCountString);
		// aCount is the reported total. Above the limit it is clamped only while fewer than
		// inviteLimit rewards have been paid, and once they are all paid a larger count skips the
		// block. E.g. stored 2, reported 7: clamped to 5, grants 3, stores 5.
		if (aCount > inviteLimit && PlayerPrefs.GetInt("InviteCount",0) < inviteLimit)
		{
			aCount = inviteLimit;
		}
		if (aCount <= inviteLimit)
		{
			PurchasedItemState.addFeverCandyNum(aCount - PlayerPrefs.GetInt("InviteCount",0) );
			GUIManager.SpawnerRayEnable(false);
			GUIDialog msg = GUIDialog.Show(GUIManager.Instance.gameObject.transform,GameStrings.GetString("InvitationOwnerSucceed"),GUIDialog.GUIDialogButton.Close,true);
			msg.Callback = delegate( GUIDialog dialog, GUIDialog.GUIDialogButton button ) {
				GUIManager.SpawnerRayEnable(true);
				GUIManager.Instance.onClickSound();
			};
			
			msg.EscapeCallback = delegate( GUIDialog dialog ) {
				GUIManager.SpawnerRayEnable(true);
				GUIManager.Instance.onClickSound();
			};

			// This is checked before InviteCount is overwritten below, so the page view fires only
			// when this call granted candy.
			if ( aCount - PlayerPrefs.GetInt("InviteCount",0) > 0 )
			{
				Native.TrackPageView("/invite/" + aCount );
			}

			PlayerPrefs.SetInt("InviteCount",aCount);
			PlayerPrefs.Save();
		};
	}

	public static int GetLastInviteCount()
	{
		// Gives the invites still rewardable, e.g. stored 3 gives 2, and stored 5 or more gives 0.
		if ( inviteLimit > PlayerPrefs.GetInt("InviteCount",0) )
		{
			return inviteLimit-PlayerPrefs.GetInt("InviteCount",0);
		}
		else
		{
			return 0;
		}
	}

}
