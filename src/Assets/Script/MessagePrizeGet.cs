/*
 * Prize-get message that plays its animation on Start and deactivates once it stops. Update tints
 * its own UIButton and the child buttons whenever color changes, with alpha forced to 1.
 */
using UnityEngine;

public class MessagePrizeGet : MonoBehaviour {

	public Color color;
	private Color mColor;
	
	private UIButton btn;
	private UIButton[] btns;
	
	/*--------------------------------------------------------------------------------*/
	void Start()
	{
		btn = GetComponent<UIButton>();

		btn.SetColor(color);

		// GetComponentsInChildren also returns this object's own UIButton, so btn is tinted twice
		// per change.
		btns = GetComponentsInChildren<UIButton>();
		Show ();
	}
	
	/*--------------------------------------------------------------------------------*/
	public void Show() {
		gameObject.SetActiveRecursively(true);
		animation.Play();
	}
	/*--------------------------------------------------------------------------------*/
	void Hide() {
		gameObject.SetActiveRecursively(false);
	}
	/*--------------------------------------------------------------------------------*/
	void Update() {
		if(! animation.isPlaying ) {
			Hide();
		}
		
		if( mColor == color ) {
			return;
		}
		
		color.a = 1;
		
		btn.SetColor(color);

		for(int i=0;i<btns.Length;i++) {
			btns[i].SetColor(color);
		}
		
		mColor = color;
	}
}
