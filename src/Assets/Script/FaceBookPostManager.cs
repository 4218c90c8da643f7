/*
 * Posts a screenshot with a score message to Facebook and reports the outcome in a dialog. The
 * coroutine waits three seconds, captures the full screen as a PNG and builds the text from the
 * game title and the current point value. If no access token is set it takes one from the Android
 * plugin, then posts. The completion handler switches to the dialog state and restores the earlier
 * state when the dialog is closed or escaped.
 */
using UnityEngine;
using System.Collections;

public class FaceBookPostManager : MonoBehaviour
{
	public static FaceBookPostManager	sInstance;
	public GameStateManager.STATE		state;
	
	void Awake() {
		sInstance	= this;
		
	}
	
	public void Post() {
		StartCoroutine(PostImage());
	}
	
	IEnumerator PostImage() {
		yield return new WaitForSeconds(3);
		// ReadPixels needs the frame fully rendered, so the capture waits for the end of the
		// frame.
		yield return new WaitForEndOfFrame();
		
		Texture2D tex	= new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, false);
		
		tex.ReadPixels(new Rect(0,0,Screen.width, Screen.height), 0, 0, false);
		
		byte[]	bytes	= tex.EncodeToPNG();
		Destroy(tex);
		
		string	postMessage = string.Empty;
				postMessage	+= GameStrings.GetString("GAME_TITLE");
				postMessage	+= "\n";
				postMessage	+= string.Format(GameStrings.GetString("FriendFaceBookText"), LvState.getNowPoint());
	
		if (Facebook.instance.accessToken == null || Facebook.instance.accessToken.Length == 0) {
			Facebook.instance.accessToken	= FacebookAndroid.getAccessToken();
		}
		
		Facebook.instance.postImage(bytes, postMessage, completionHandler);
	}
	
	void completionHandler(string error, object result)
	{
		// Store initial scene state 
		state = GameStateManager.getInstance().GetState();
		// The state is saved before this switch, otherwise the dialog callbacks would restore the
		// dialog state itself.
		GameStateManager.getInstance().SetNextState(GameStateManager.STATE.GUIDIALOG);

		GUIDialog msg;
		if (error != null)
		{
			Debug.LogError(error);        
			msg	=GUIDialog.Show(GUIManager.Instance.transform, GameStrings.GetString("FBMiss"), GUIDialog.GUIDialogButton.Close, true);
		}
		else 
		{
			ResultLogger.logObject(result);
			msg = GUIDialog.Show(GUIManager.Instance.transform, GameStrings.GetString("FBSuccess"), GUIDialog.GUIDialogButton.Close, true);
		}

		msg.Callback = delegate( GUIDialog dialog, GUIDialog.GUIDialogButton button ) {
			GUIManager.Instance.onClickSound();
			GameStateManager.getInstance().SetNextState(state);
		};
		
		msg.EscapeCallback = delegate( GUIDialog dialog ) {
			GUIManager.Instance.onClickSound();
			GameStateManager.getInstance().SetNextState(state);
		};
	}
}
