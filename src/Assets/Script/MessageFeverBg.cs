/*
 * Fever message overlay. Show plays the default animation with the combo background and text
 * hidden, while ShowCountUp plays the count-up clip with them left on. SetNumber writes the fever
 * count from GameStateManager into the combo text. Update deactivates the overlay whenever no
 * animation is playing, and re-tints child sprites only when color changes.
 */
using UnityEngine;

public class MessageFeverBg : MonoBehaviour {
	
	AutoSpriteBase[] btns;
	public UIButton	comboBgButton;
	public SpriteText comboText;
	public exSprite	comboBgButtonEx;
	public exSpriteFont comboTextEx;

	public Color color;
	private Color mColor;
	
	public GameObject Message;
	public GameObject ComboBg;
	public GameObject ComboText;
	
	/*--------------------------------------------------------------------------------*/
	void Start()
	{
		// Child sprites are gathered once, so sprites added later are not tinted by Update.
		btns = GetComponentsInChildren<AutoSpriteBase>();
	}
	
	/*--------------------------------------------------------------------------------*/
	public void Show() {
		gameObject.SetActiveRecursively(true);

		ComboBg.active = false;
		ComboText.active = false;
		
		if (gameObject.particleEmitter != null)
		{
			particleEmitter.Emit();
		}
		animation.Play();
	}
	/*--------------------------------------------------------------------------------*/
	public void ShowCountUp() {
		gameObject.SetActiveRecursively(true);
		animation.Play("MessageFeverCountUp");
	}
	/*--------------------------------------------------------------------------------*/
	public void SetNumber() {
		comboTextEx.text = ""+GameStateManager.getInstance().GetFeverCount();
	}
	/*--------------------------------------------------------------------------------*/
	public void Hide() {
		animation.Stop (); // キャンセル時の点滅対策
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
		
		// Alpha is forced opaque, and mColor records the applied color so the tinting runs only
		// once per change.
		color.a = 1;

		for(int i=0;i<btns.Length;i++) {
			btns[i].SetColor(color);
		}
		// The combo button and text are tinted only when comboBgButtonEx is assigned.
		if( comboBgButtonEx != null ) {
			if( comboBgButton != null ) {
				comboBgButton.SetColor(color);
			}
			if( comboText != null ) {
				comboText.SetColor(color);
			}
		}

		mColor = color;
	}

	/*--------------------------------------------------------------------------------*/
	void HideBg() {
		// Zero scale hides the visuals without deactivating the object.
		transform.localScale = Vector3.zero;
	}
}
