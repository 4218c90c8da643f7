/*
 * Shows a seven-page help screen made of children named Page0 to Page6 under m_GUIHelp. Awake
 * fills texts from GameStrings, first by a recursive pass keyed on child names and then through
 * the explicit fields. In the HELP state, Update pages forward or back with wraparound, playing a
 * close animation on the outgoing page and an open animation on the incoming one. The field now
 * holds the outgoing page, and new input waits until its animation stops and the page has been
 * hidden. Move starts on page 0 and loads the atlas, while OnFinishBack releases the atlas and
 * resets Page0.
 */
using System.Text;
using UnityEngine;

public class GUIHelp : TweenMover
{
	private Texture2D m_TitleTex;

	/// <summary>
	/// The outgoing page of the current transition. Update hides it and sets it back to null once
	/// its animation stops.
	/// </summary>
	private Transform now = null;
	private Transform next = null;
	
	public int IndexPage = 0; 
	public Material m_TitleMat;
	
	public GameObject m_GUIHelp;
	
	public exSpriteFont Help_0 = null;
	public exSpriteFont Help_1 = null;
	public exSpriteFont Help_2 = null;
	public exSpriteFont Help_3_0 = null;
	public exSpriteFont Help_3_1 = null;
	public exSpriteFont Help_4 = null;
	public exSpriteFont Help_5 = null;
	public exSpriteFont Help_6 = null;
	private int HelpMax = 7;
	
	// ----------------------------------------------------------
	void Awake()
	{
		now  = null;
		next = null;
		
		// This runs before the explicit assignments below, which overwrite anything it set on
		// those fields.
		CheckObj( transform );
		
		Help_0.text   = GameStrings.GetString("Help_0");
		Help_1.text   = GameStrings.GetString("Help_1");
		Help_2.text   = GameStrings.GetString("Help_2");
		Help_3_0.text = GameStrings.GetString("Help_3_0");
		Help_3_1.text = GameStrings.GetString("Help_3_1");
		Help_4.text   = GameStrings.GetString("Help_4");
		Help_5.text   = GameStrings.GetString("Help_5");
		Help_6.text   = GameStrings.GetString("Help_6");
	}
	
	private void CheckObj( Transform trans )
	{
		exSpriteFont Text = null;
		string Key = "";
		foreach( Transform child in trans )
		{
			Text = child.GetComponent<exSpriteFont>();
			Key = GameStrings.GetString( child.name );
			
			// Objects whose names return a null or empty string keep their existing text.
			if( Text != null && Key != null && Key.Length > 0){
				Text.text = Key;
			}
			
			//再帰的に呼ぶことで末端のオブジェクトまで走査
			//recursively call for end object
			CheckObj( child );
		}
	}
	
	// ----------------------------------------------------------
	// Use this for initialization
	void Start () {
		now = null;
	}
	
	// ----------------------------------------------------------
	// Update is called once per frame
	void Update () {
		if( GameStateManager.getInstance().GetState() == GameStateManager.STATE.HELP ){

			if( now != null && !now.animation.isPlaying ){
				now.gameObject.SetActiveRecursively(false);
				now = null;
			}

			// After the block above, now is either null or still playing, so in effect this passes
			// only when now is null.
			if( ( now == null || !now.animation.isPlaying ) ){
				if( GUIManager.IsButtonPressed("RightButton") || GUIManager.IsLeftToRightSwipe() ){
					int nextpage = IndexPage+1;
					// Moving forward from the last page (6) wraps around to 0.
					if( IndexPage == HelpMax-1 ){nextpage = 0;}
					RightHelpPage( IndexPage, nextpage );
					GUIManager.Instance.onClickSound();
				}else if( GUIManager.IsButtonPressed("LeftButton") || GUIManager.IsRightToLeftSwipe() ){
					int nextpage = IndexPage-1;
					// Moving back from page 0 wraps around to 6.
					if( IndexPage == 0 ){nextpage = HelpMax-1;}
					LeftHelpPage( IndexPage, nextpage );
					GUIManager.Instance.onClickSound();
				}
			}
		}
	}

	private void TitleLoad()
	{
		if (m_TitleTex == null)
		{
			m_TitleTex = Resources.Load("UI/HelpAtlas" , typeof(Texture2D)) as Texture2D;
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
		
		if(m_TitleMat != null)
		{
			m_TitleMat.mainTexture = null;
		}
	}

	/// <summary>
	/// Differs from LeftHelpPage only in the animation clip names. IndexPage is updated even if a
	/// page is not found.
	/// </summary>
	public void RightHelpPage( int nowIndex, int nextIndex )
	{
		now  = m_GUIHelp.transform.FindChild("Page"+nowIndex);
		next = m_GUIHelp.transform.FindChild("Page"+nextIndex);

		if( now  != null ){
			now.transform.gameObject.SetActiveRecursively(true);
			now.animation.Play("HelpMoveClose");
		}
		if( next != null ){
			next.transform.gameObject.SetActiveRecursively(true);
			next.animation.Play("HelpMoveOpen");
		}
		
		IndexPage = nextIndex;
	}
	
	public void LeftHelpPage( int nowIndex, int nextIndex )
	{
		now  = m_GUIHelp.transform.FindChild("Page"+nowIndex);;
		next = m_GUIHelp.transform.FindChild("Page"+nextIndex);;
		
		if( now  != null ){
			now.transform.gameObject.SetActiveRecursively(true);
			now.animation.Play("HelpMoveClose1");
		}
		if( next != null ){
			next.transform.gameObject.SetActiveRecursively(true);
			next.animation.Play("HelpMoveOpen1");
		}
		
		IndexPage = nextIndex;
	}
	
	public override void OnFinishBack () {
		gameObject.SetActiveRecursively(false);
		base.OnFinishBack();
		TitleRelease();
		// Move sets this back to 0.
		IndexPage = -1;
		gameObject.SetActiveRecursively(false);
		
		// Page0 is put back at this position because Move starts on that page and page animations
		// may have moved it.
		Transform page = m_GUIHelp.transform.FindChild("Page0");
		Vector3 vec = new Vector3(0, 0, -40);
		page.transform.localPosition = vec;
	}
	
	
	public override void Move( ){
		gameObject.SetActiveRecursively(true);
		IndexPage = 0;
		
		// For i from 0 to 5, this hides Page1 to Page6 and leaves Page0 active. It searches
		// this.transform rather than m_GUIHelp.
		for( int i = 0; i < HelpMax -1; ++i ){
			Transform GUIHelp = this.transform;
			Transform page    = null;
			page = GUIHelp.FindChild("Page"+(i+1));
			
			page.gameObject.SetActiveRecursively(false);
		}
		
		base.Move();
		
		TitleLoad();
	}
	
	/// <summary>
	/// Returns true when there is no outgoing page or its animation has stopped, which is the same
	/// condition Update uses for input.
	/// </summary>
	public bool anim(){
		if( now == null ){
			return true;
		}else{
			if( !now.animation.isPlaying ){
				return true;
			}else{
				return false;
			}
		}
	}

}
