/*
 * Shows a modal message dialog and turns its button presses into callbacks. Show loads the dialog
 * prefab, configures its buttons and message, records its stacking order in the shared static list
 * and tweens it up to full scale. Each frame Update polls for a button press or the Escape key and
 * sends it to Callback or EscapeCallback. With auto-destroy set, it then shrinks the dialog and
 * destroys it once its scale reaches zero.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class GUIDialog : MonoBehaviour {
	
	public enum GUIDialogButton
	{
		None,
		Panel,
		Yes,
		No,
		YesNo,
		Close,
		Escape,
	};
	
	public GUIDialogCallback Callback;
	public GUIDialogEscapeCallback EscapeCallback;
	public exSpriteFont Message;
	public GameObject ButtonYes;
	public GameObject ButtonNo;
	public GameObject ButtonClose;
	public GameObject ColliderWall;

	private bool mAutoDestroy;
	public int Zindex;
	
	/// <summary>
	/// Holds every live dialog. Each is added in Show and removed in Update just before it is
	/// destroyed.
	/// </summary>
	private static List<GUIDialog> Dialogs = new List<GUIDialog>();
	
	public bool Visible { get { return base.gameObject.active; } }
	private static GUIController m_GUIController;
	
	public static GUIDialog Show(Transform parent, string message, GUIDialogButton button, bool autoDestroy = true)
	{
		GUIDialog dialog = ((GameObject)Object.Instantiate(Resources.Load("GUI/" + "Dialog"))).GetComponent<GUIDialog>();
		if( button == GUIDialogButton.Close )
		{
			dialog.ButtonClose.gameObject.SetActiveRecursively(true);
			dialog.ButtonYes.gameObject.SetActiveRecursively(false);
			dialog.ButtonNo.gameObject.SetActiveRecursively(false);

			// With only the Close button shown, the message moves to y = 0 of its parent.
			Vector3 pos = dialog.Message.transform.localPosition;
			pos.y = 0.0f;

			dialog.Message.transform.localPosition = pos;
		}else{
			dialog.ButtonClose.gameObject.SetActiveRecursively(false);
		}
		
		dialog.Message.text = message;
		
		dialog.mAutoDestroy = autoDestroy;
		
		dialog.ColliderWall.GetComponent<BoxCollider>().size = new Vector3( Screen.width, Screen.height, 1 );
		
		dialog.transform.parent = parent;
		// Counted before the add, so the first dialog gets 0 and the next gets 1.
		dialog.Zindex = Dialogs.Count;
		Dialogs.Add(dialog);
		
		iTween.ScaleTo( dialog.gameObject, iTween.Hash( "x", 1.0f, "y", 1.0f, "time", 0.5f));
		
		return dialog;
	}
	
	private bool isDestroy = false;

	// Update is called once per frame
	void Update()
	{
		if( isDestroy ){
		
			// While shrinking, input is ignored. Both axes must reach zero before the dialog is
			// removed from the list and destroyed.
			Vector3 scale = base.gameObject.transform.localScale;
			
			if( scale.x <= 0.00f && scale.y <= 0.00f )
			{
				isDestroy = false;
				Dialogs.Remove(this);
				Destroy(base.gameObject);
			}
			
			return;
		}


		// When several inputs land in one frame, Yes wins over No, and No wins over Close or
		// Escape.
		GUIDialogButton button = GUIDialogButton.None;
		if (GUIManager.IsButtonPressed("ButtonYes"))
		{
			button = GUIDialogButton.Yes;
		}
		else if (GUIManager.IsButtonPressed("ButtonNo"))
		{
			button = GUIDialogButton.No;
		}
		else if (GUIManager.IsButtonPressed("ButtonClose") || Input.GetKeyDown(KeyCode.Escape))
		{
			button = GUIDialogButton.Escape;
		}

		if (button != GUIDialogButton.None)
		{
			if (button == GUIDialogButton.Escape)
			{
				if (EscapeCallback != null)
				{
					EscapeCallback(this);
				}
			} 
			else
			{
				if (Callback != null)
				{
					Callback(this, button);
				}
			}

			// 自動削除
			if (mAutoDestroy)
			{
				iTween.ScaleTo( base.gameObject, iTween.Hash( "x", 0.0f, "y", 0.0f, "time", 0.5f));
				isDestroy = true;
			}

		}
	}
}
