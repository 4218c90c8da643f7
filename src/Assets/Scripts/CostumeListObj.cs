/*
 * Fills one costume list row. Awake finds the costume, capture and bonus text components among
 * named children. The setters then write text, choose an atlas frame from the inherited Index and
 * scale a gauge. Each setter does nothing if its target component is absent.
 */
using UnityEngine;

public class CostumeListObj : ListObjBase {

	private exSpriteFont m_FontCostume = null;
	private exSpriteFont m_FontCapture = null;
	private exSpriteFont m_FontBonus = null;
	public exSprite m_TextureCostume = null;
	public exSprite m_TextureGauge = null;
	public int g_Index = -1;
 	private int s_Index = -1;
	public void SetCostumeText(string str)
	{
		if(m_FontCostume != null)
		{
			m_FontCostume.text = str;
		}
	}
	public void SetCostumeTexture()
	{
		if(m_TextureCostume != null)
		{
			// The sprite's starting frame is stored on the first call only, so later calls add
			// Index to that same base instead of piling offsets up; base 5 with Index 2 shows
			// frame 7 every time.
			if (s_Index == -1) {
				s_Index = m_TextureCostume.index;
			}
			m_TextureCostume.SetSprite(m_TextureCostume.atlas, s_Index + Index, false);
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
	public void SetGaugeValue(float val)
	{
		if(m_TextureGauge != null)
		{
			// Clamping keeps the horizontal scale within 0..1, so 1.4 draws the gauge at full
			// width and -0.2 at zero width.
			if(val < 0) val = 0;
			if(val > 1) val = 1;
			m_TextureGauge.scale = new Vector2(val, 1);
		}
	}
	void Awake()
	{
		Transform trans = null;
		trans = transform.FindChild("CostumeText");
		if(trans != null)
		{
			m_FontCostume = trans.GetComponent<exSpriteFont>();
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
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
