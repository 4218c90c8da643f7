/*
 * One shop list cell. Awake looks up fixed child paths and fills each text it finds with a
 * GameStrings lookup. The setters let the owning list write the shop, capture and bonus text and
 * pick the cell's sprite. Each setter does nothing when its target reference is null.
 */
using UnityEngine;

public class ShopListObj : ListObjBase {
	public int g_Index = -1;

	private exSpriteFont m_FontShop;
	public exSprite m_TextureShop;
	private exSpriteFont m_FontCapture;
	private exSpriteFont m_FontBonus;

	// ボタン
	public GameObject[] m_ButtonList;

	// 文章
	private exSpriteFont ShopFeverCandyTitle;
	private exSpriteFont ShopFeverCandy;
	private exSpriteFont ShopFeverCandyExplain;
	private exSpriteFont ShopSpeaker;
	private exSpriteFont ShopSpeakerTitle;
	private exSpriteFont ShopSpeakerExplain;
	private exSpriteFont ShopNotes;

	public void SetShopText( string str )
	{
		if( m_FontShop != null ) {
			m_FontShop.text = str;
		}
	}
	public void SetShopTexture() 
	{
		if( m_TextureShop != null ) {
			// Uses the Index inherited from ListObjBase as the sprite index within the sprite's
			// current atlas, so Index must be set before this call, as ShopListView does.
			m_TextureShop.SetSprite(m_TextureShop.atlas , Index, false);
		}
	}
	
	public void SetCapText( string str )
	{
		if( m_FontCapture != null ) {
			m_FontCapture.text = str;
		}
	}

	public void SetBonusText( string str )
	{
		if( m_FontBonus != null ) {
			m_FontBonus.text = str;
		}
	}

	/// <summary>
	/// Each lookup is independent: a missing child path leaves that field null and skips its text,
	/// while the other children are still filled.
	/// </summary>
	private void Awake() {

		Transform tra = null; 

		// 文章
		tra = transform.FindChild("TitleBar_0/ShopText");
		// FindChild paths are relative to this cell's transform, so renaming a child in the prefab
		// silently drops its text.
		if( tra != null ) {
			ShopFeverCandyTitle = tra.GetComponent<exSpriteFont>();
			ShopFeverCandyTitle.text = GameStrings.GetString("ShopFeverCandyTitle");
		}
		tra = transform.FindChild("FeverCandy/TextFrame/CandyTitle");
		if( tra != null ) {
			ShopFeverCandy = tra.GetComponent<exSpriteFont>();
			ShopFeverCandy.text = GameStrings.GetString("ShopFeverCandy");
		}
		tra = transform.FindChild("FeverCandy/TextFrame/CandyGetText");
		if( tra != null ) {
			ShopFeverCandyExplain = tra.GetComponent<exSpriteFont>();
			ShopFeverCandyExplain.text = GameStrings.GetString("ShopFeverCandyExplain");
		}
		tra = transform.FindChild("TitleBar_1/ShopText");
		if( tra != null ) {
			ShopSpeaker = tra.GetComponent<exSpriteFont>();
			ShopSpeaker.text = GameStrings.GetString("ShopSpeaker");
		}
		tra = transform.FindChild("Speaker/TextFrame/SpeakerTitle");
		if( tra != null ) {
			ShopSpeakerTitle = tra.GetComponent<exSpriteFont>();
			ShopSpeakerTitle.text = GameStrings.GetString("ShopSpeakerTitle");
		}
		tra = transform.FindChild("Speaker/TextFrame/SpeakerGetText");
		if( tra != null ) {
			ShopSpeakerExplain = tra.GetComponent<exSpriteFont>();
			ShopSpeakerExplain.text = GameStrings.GetString("ShopSpeakerExplain");
		}
		// The notes text sits directly under the cell root, unlike the titled sections above.
		tra = transform.FindChild("NoteText");
		if( tra != null ) {
			ShopNotes = tra.GetComponent<exSpriteFont>();
			ShopNotes.text = GameStrings.GetString("ShopNotes");
		}
	}
	
	/* ---------------------------------------------------------------------------------- */
	/* Start() */
	/* ---------------------------------------------------------------------------------- */
	void Start () {

	}
	
	/* ---------------------------------------------------------------------------------- */
	/* Update() */
	/* ---------------------------------------------------------------------------------- */
	void Update () {

	}
}
