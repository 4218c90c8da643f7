/*
 * Fills one list entry's texts and food images. Awake looks up the FoodText, TextCap and TextBonus
 * children and caches their sprite fonts; the text setters write to those fonts and do nothing
 * when a child was not found. SetFoodTexture points three sprites at consecutive frames of their
 * own atlases, chosen from the inherited Index.
 */
using UnityEngine;

public class FoodListObj : ListObjBase
{
	//--------------------------------------------------
	public exSprite m_TextureFood_0;
	public exSprite m_TextureFood_1;
	public exSprite m_TextureFood_2;

	public GameObject m_ObjName;

	//--------------------------------------------------
	private exSpriteFont m_FontFood;
	private exSpriteFont m_FontCapture;
	private exSpriteFont m_FontBonus;

	public	int	g_Index = -1;

	public FoodListObj()
	{

	}

	public void SetFoodText( string str )
	{
		if( m_FontFood != null )
		{
			m_FontFood.text = str;
		}
	}

	public void SetFoodTexture()
	{
		// All three sprites must be assigned, or none is changed.
		if( m_TextureFood_0 != null && m_TextureFood_1 != null && m_TextureFood_2 != null )
		{
			// Each entry owns three atlas slots: Index 2 uses 6, 7 and 8.
			m_TextureFood_0.SetSprite( m_TextureFood_0.atlas, 3 * Index, false );
			m_TextureFood_1.SetSprite( m_TextureFood_1.atlas, 3 * Index + 1, false );
			m_TextureFood_2.SetSprite( m_TextureFood_2.atlas, 3 * Index + 2, false );
		}
	}

	public void SetCapText( string str )
	{
		if( m_FontCapture != null )
		{
			m_FontCapture.text = str;
		}
	}

	public void SetBonusText( string str )
	{
		if( m_FontBonus != null )
		{
			m_FontBonus.text = str;
		}
	}

	private void Awake()
	{
		Transform FoodTransform = null;

		// FindChild matches direct children by name only.
		FoodTransform = transform.FindChild( "FoodText" );
		if( FoodTransform != null )
		{
			m_FontFood = FoodTransform.GetComponent<exSpriteFont>();
		}

		FoodTransform = transform.FindChild( "TextCap" );
		if( FoodTransform != null )
		{
			m_FontCapture = FoodTransform.GetComponent<exSpriteFont>();
		}

		FoodTransform = transform.FindChild( "TextBonus" );
		if( FoodTransform != null )
		{
			m_FontBonus = FoodTransform.GetComponent<exSpriteFont>();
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
