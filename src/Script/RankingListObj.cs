/*
 * One entry of the ranking list. Awake caches the font components of the RankingText, TextCap and
 * TextBonus children when present, and each setter writes only when its child was found.
 * SetRankingTexture chooses the sprite in m_TextureRanking's current atlas by the entry's Index.
 */
using UnityEngine;

public class RankingListObj : ListObjBase {
	public int g_Index = -1;

	private exSpriteFont m_FontRanking;
	public exSprite m_TextureRanking;
	private exSpriteFont m_FontCapture;
	private exSpriteFont m_FontBonus;

	public void SetRankingText( string str )
	{
		if( m_FontRanking != null ) {
			m_FontRanking.text = str;
		}
	}
	public void SetRankingTexture( ) 
	{
		if( m_TextureRanking != null ) {
			m_TextureRanking.SetSprite(m_TextureRanking.atlas , Index, false);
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
	/// Lookups run in Awake, which Unity calls during Instantiate, so RankingListView can call the
	/// setters right after creating an entry.
	/// </summary>
	private void Awake() {

		Transform tra = null; 

		tra = transform.FindChild("RankingText");
		if( tra != null ) {
			m_FontRanking = tra.GetComponent<exSpriteFont>();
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
