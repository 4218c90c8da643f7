/*
 * One entry of a stage list. Awake caches the font components of the StageText, TextCap and
 * TextBonus children, and each text setter writes only when its child was found. SetStageTexture
 * picks the atlas sprite by the entry's Index. SetPieceCount reduces a per-piece array to an owned
 * count shown as count/StageParameter.pieceCount.
 */
using UnityEngine;

public class StageListObj : ListObjBase {
	public int g_Index = -1;

	private exSpriteFont m_FontStage;
	public exSprite m_TextureStage;
	private exSpriteFont m_FontCapture;
	private exSpriteFont m_FontBonus;

	// アイテム表示用
	public exSpriteFont m_FontPiece;

	public void SetStageText( string str )
	{
		if( m_FontStage != null ) {
			m_FontStage.text = str;
		}
	}
	public void SetStageTexture() 
	{
		if( m_TextureStage != null ) {
			// Index is used directly as the sprite index, so entry 3 shows sprite 3 of the current
			// atlas.
			m_TextureStage.SetSprite(m_TextureStage.atlas , Index, false);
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

	public void SetPieceCount( int[] pos )
	{
		if (pos == null) {
			return;
		}

		string tmp = string.Empty;
		int count = 0;
		for (int i = 0; i < pos.Length; i++) {
			// Any positive value counts as owned: {2,0,1} logs 101 and counts 2.
			int has = (pos[i] > 0) ? 1 : 0;
			tmp += has.ToString();
			count += has;
		}
		// The per-piece 0/1 string is logged only in non-release builds.
		if (!Property.release) {
			Debug.Log(tmp);
		}
		SetPieceCountText(count);
	}

	public void SetPieceCountText( int count )
	{
		if( m_FontPiece != null ) {
			m_FontPiece.text = count.ToString() + "/" + StageParameter.pieceCount;
		}
	}

	private void Awake() {

		Transform tra = null; 
		
		tra = transform.FindChild("StageText");
		if( tra != null ) {
			m_FontStage = tra.GetComponent<exSpriteFont>();
		}
		tra = transform.FindChild("TextCap");
		if( tra != null ) {
			m_FontCapture = tra.GetComponent<exSpriteFont>();
		}
		
		tra = transform.FindChild("TextBonus");
		if( tra != null ) {
			m_FontBonus = tra.GetComponent<exSpriteFont>();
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
