/*
 * Fills one dance list row. Awake finds the dance, capture and bonus text components among named
 * children, and the setters write text or show an atlas frame. A setter does nothing if its child
 * or sprite is missing.
 */
using UnityEngine;

public class DanceListObj : ListObjBase {
	
	private exSpriteFont m_FontDance = null;
	private exSpriteFont m_FontCapture = null;
	private exSpriteFont m_FontBonus = null;
	public exSprite m_TextureDance = null;
	public int g_Index = -1;
	public void SetDanceText(string str)
	{
		if(m_FontDance != null)
		{
			m_FontDance.text = str;
		}
	}
	public void SetDanceTexture()
	{
		if(m_TextureDance != null)
		{
			// The frame number is the inherited Index itself, with no stored base added, so Index
			// 3 shows atlas frame 3.
			m_TextureDance.SetSprite(m_TextureDance.atlas,Index, false);
		}
	}
	public void SetCapText(string str)
	{
		if(m_FontCapture != null)
		{
			m_FontCapture.text = str;
		}
	}
	public void SetBonusText(string str)
	{
		if(m_FontBonus != null)
		{
			m_FontBonus.text = str;
		}
	}
	
	void Awake()
	{
		Transform trans = null;
		trans = transform.FindChild("DanceText");
		if(trans != null)
		{
			m_FontDance = trans.GetComponent<exSpriteFont>();
		}

		trans = transform.FindChild("TextCap");
		if(trans != null)
		{
			m_FontCapture = trans.GetComponent<exSpriteFont>();
		}

		trans = transform.FindChild("TextBonus");
		if(trans != null)
		{
			m_FontBonus = trans.GetComponent<exSpriteFont>();
		}

	}
	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
}
