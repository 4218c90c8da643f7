/*
 * Builds a grid of costume entries from a template and fills each entry's lock state, name,
 * texture, level gauge and button from saved costume data. It also turns a short press-and-release
 * into a selected index. Start lays out and fills the grid once, and UpdateArticle leaves the
 * tapped entry's Index in m_PushIndex for GetPushIndex to read. UpdateList finds children by path
 * under clip/list, including a Lock child that Start renames per entry, and it updates the overall
 * unlock gauge when it reaches the last costume.
 */
using UnityEngine;
using System;
public class CostumeListView : ListViewBase<CostumeListObj> {
	
	public Vector2 p_ListOffset = Vector2.zero;
	public Vector2 p_ListSize = Vector2.zero;
	public Vector3 p_ListBlank = Vector2.zero;
	
	public Vector2 p_ScrollElem = Vector2.zero;
	public CostumeListObj p_CostumeListObj = null;
	public int p_CostumeListCount = 0;
	
	public float p_TapMagnitude = 30f;

	private float CostumeOpenCount = 0;
	private float CostumeSum = 20f; //Costume总数
	
	/// <summary>
	/// Index of the entry tapped in the current input frame, or -1; it is reset at the start of
	/// every UpdateArticle call.
	/// </summary>
	private int m_PushIndex = -1;
	private float m_PressTime = 0;
	private Vector3 m_StPos = Vector3.zero;
	private Vector3 m_EdPos = Vector3.zero;
	
	public Material m_ButtonMat = null;
	public GameObject Gauge = null;
	public exSpriteFont GaugeText = null;
	public GameObject CostumeNewIcon = null;
	public GameObject CollectionNewIcon = null;
	
	// Use this for initialization
	void Start () {
		
		m_ButtonIndex = -1;
		m_PressTime = 0;
		m_StPos = Vector3.zero;
		m_EdPos = Vector3.zero;
		
		Vector3 listPos = Vector3.zero;
		// The grid is p_ScrollElem.x columns by p_ScrollElem.y rows, capped at p_CostumeListCount
		// entries; once the cap is passed, every remaining row breaks on its first column.
		int elemX = (int)p_ScrollElem.x;
		int elemY = (int)p_ScrollElem.y;
		int listCount = 0;
		CostumeListObj listObj = null;
		
		for(int row=0; row<elemY; row++)
		{
			for(int col=0; col<elemX; col++)
			{
				if(p_CostumeListObj == null)
				{
					Debug.Log("ListObj is Null !");
					break;
				}
				
				listCount++;
				
				if(listCount > p_CostumeListCount)
				{
					listObj = null;
					break;
				}
				
				listObj = (CostumeListObj)Instantiate(p_CostumeListObj);
				
				
				if(listObj != null)
				{
					// Example: offset (10,20), blank (5,5), size (100,80), col 1, row 2 gives x =
					// 10 + 5 + 100 + 10 = 125 and y = -20 + 5 - (160 + 20) = -195, with z fixed at
					// -2.
					listPos.x = p_ListOffset.x;
					listPos.y = -p_ListOffset.y;
					
					listPos += p_ListBlank;
					
					listPos.x += p_ListSize.x * col + col * p_ListBlank.x * 2;
					listPos.y -= p_ListSize.y * row + row * p_ListBlank.y * 2;
					listPos.z = -2f;
					
					// horizontal 0
					if(p_ScrollDir == (int)SCROLL_DIR.HORIZON)
					{
					}
					// vertical   1
					if(p_ScrollDir == (int)SCROLL_DIR.VERTICAL)
					{
					}
					// scroll 2
					if(p_ScrollDir == (int)SCROLL_DIR.ALL)
					{
					}
					
					listObj.transform.parent = m_ListObject;
					listObj.transform.localPosition = listPos;
					// Name and Index both come from col + row * elemX, so with 4 columns the entry
					// at col 1, row 2 is obj09 with Index 9; the child paths below depend on this
					// name.
					listObj.name=string.Format("obj{0:D2}", col + row * elemX);
					listObj.Index = col + row * elemX;
					
					Transform trans = null;
					trans=transform.FindChild("clip/list/"+listObj.name+"/Lock");
					// Renames the entry's Lock child to LockNN so that UpdateList can find it by
					// Index; the lookup expects m_ListObject to sit at clip/list under this
					// transform.
					trans.name= string.Format("Lock{0:D2}", col + row * elemX);
					
					// The first entry's CostumeButton sprite index becomes the base that
					// GetButtonInfo offsets by 0, 1 or 2.
					if(m_ButtonIndex == -1)
					{
						trans = null;
						trans = transform.FindChild("clip/list/obj00/CostumeButton");
						exSprite sp = trans.GetComponent<exSprite>();                 
						m_ButtonIndex = sp.index;
					}
					
					UpdateList(listObj);
					
					AddList(listObj);
				}
			}
		}
					
		m_ClipObject.UpdateClipInfo();
		m_ClipObject.UpdateClipList();
	}
	
	public override void UpdateArticle()
	{
		
		CostumeListObj listObj = null;
		Vector3 vec = Vector3.zero;
		TouchPhase phase = TouchPhase.Moved;
		
		m_PushIndex = -1;
		
		// Touch takes priority. A mouse is handled only on the frames its left button goes down or
		// up, and any other frame clears m_PressTime and exits.
		if(Input.touchCount > 0)
		{
			vec = Input.GetTouch(0).position;
			phase = Input.GetTouch(0).phase;
			
			if(m_PressTime == 0)
			{
				m_PressTime = Time.time;
			}
		}
		else if(Input.GetMouseButtonDown (0))
		{
			phase = TouchPhase.Began;
			vec = Input.mousePosition;
			
			if(m_PressTime == 0)
			{
				m_PressTime = Time.time;

			}
		}
		else if(Input.GetMouseButtonUp(0))
		{
			phase = TouchPhase.Ended;
			vec = Input.mousePosition;
		}
		else
		{
			m_PressTime = 0;
		
			return;
		}
		
		if(phase == TouchPhase.Began)
		{
			m_StPos = vec;
			m_EdPos = m_StPos;
		}
		
		if(phase == TouchPhase.Ended)
		{
			m_EdPos = vec;
		}
		
		// Start and end positions are still recorded while a dialog is open, but no raycast or
		// selection happens.
		if(m_DialogFlag)
		{
			return;
		}
		
		GameObject oneObject = Common.RaycastNearObject(p_UICamera, vec, 1000f, "ListView", p_ScrollLayer.value);
		
		if(oneObject != null)
		{
			listObj = oneObject.GetComponent<CostumeListObj>();
			
			// A hit counts only on release, for an entry whose renderer is visible and whose
			// squared movement since the press is below p_TapMagnitude; with 30 that is about 5.5
			// pixels.
			if(listObj != null && listObj.renderer.enabled && phase == TouchPhase.Ended)
			{
 				if((m_EdPos - m_StPos).sqrMagnitude < p_TapMagnitude)
				{
					m_PushIndex =  listObj.Index;
				}
			}
		}
	}
	
	public override bool AddList(CostumeListObj obj)
	{
		if(obj == null) return false;
		
		m_List.Add(obj);
		
		return true;
	}
	
	public override bool ReleaseList(CostumeListObj obj)
	{
		CostumeListObj listObj = null;
		
		int index = m_List.IndexOf(obj);
		listObj = m_List[index];
		
		if(listObj != null)
		{
			m_List.Remove(listObj);
			
			Destroy(listObj.gameObject);
			
			listObj = null;
		}
		
		return true;
	}
	
	public override void ClearList()
	{
		foreach(CostumeListObj listObj in m_List)
		{
			Destroy(listObj.gameObject);
		}
		
		m_List.Clear();
	}
	
	public int GetPushIndex()
	{
		return m_PushIndex;
	}
	
	public bool CheckMagnitude()
	{
		return (m_EdPos - m_StPos).sqrMagnitude < p_TapMagnitude;
	}

	/// <summary>
	/// Walks m_List in order, so the last costume is processed after the others and the gauge sees
	/// the full unlocked count.
	/// </summary>
	public void UpdateListAll()
	{
		for(int i=0; i<m_List.Count; i++)
		{
			UpdateList(m_List[i]);
		}
	}
	
	public void UpdateList(CostumeListObj obj)
	{
		if(obj == null) return;

		exCollisionHelper collision = null;
		ClotheParam cloParam = ParamManager.GetClotheParamId(obj.Index);
			// A negative Data.GetClotheUnlock result marks a locked costume: its collider is
			// disabled, its texture is dimmed to half-transparent black and a numbered placeholder
			// name is shown.
			int OpenIndex = Data.GetClotheUnlock(obj.Index);
			obj.collider.enabled = OpenIndex >=0 ? true : false;
			obj.m_TextureCostume.color = OpenIndex >=0 ? Color.white : new Color(0, 0, 0, 0.5f);			
			obj.SetCostumeText(OpenIndex >=0 ? cloParam.viewName[Property.LanguageIndex] : string.Format(GameStrings.GetString("UnlockCostumeName"), obj.Index + 1));
			obj.SetCostumeTexture();
			
			
			Transform trans = null;	
			trans=transform.FindChild(string.Format("clip/list/"+ obj.name + "/Lock{0:D2}", obj.Index));
			Transform NewSprite = null;
			// The New marker is hidden first. It is shown again only for an unlocked entry whose
			// Lock child exists and that Data.IsNewClothe reports as new.
			NewSprite=transform.FindChild("clip/list/"+ obj.name +"/New");
			NewSprite.gameObject.SetActiveRecursively(false);
			if(OpenIndex >=0 ){	
				if(trans!= null)
				{
					trans.gameObject.SetActiveRecursively(false);
			
			
					CostumeOpenCount += 1;
			
					Data.IsNewClothe(obj.Index);
					if (Data.IsNewClothe(obj.Index))	
						NewSprite.gameObject.SetActiveRecursively(true);
				}

			}		
		else {
			if(trans!= null)
			trans.gameObject.SetActiveRecursively(true);
		}
		

		float value = 0f;

		// At level MaxLevel - 1 or higher the gauge is full. Below that, the fill is exp divided
		// by the expTable entry for the current level, so 30 exp with a next value of 120 gives
		// 0.25.
		if(Data.GetClotheLevel(obj.Index) >= ClotheParameter.MaxLevel - 1)
		{
			value = 1f;
		}
		else
		{
			float exp = Data.GetClotheExp(obj.Index);
			float next = cloParam.expTable[Data.GetClotheLevel(obj.Index)];
			value = exp / next;
		}
		
		obj.SetGaugeValue(value);
		
		collision = obj.GetComponent<exCollisionHelper>();
		if(collision != null)
		{
			collision.UpdateCollider();
		}
		
		GetButtonInfo(OpenIndex,obj);
		
		// 打开节装扮Costume列表时 获取一次CostumeOpenCount数值     s
		if (obj.Index == CostumeSum - 1) {
			int number=(int)(CostumeOpenCount / CostumeSum * 100);
			GaugeText.text =(int) (Data.GetClotheUnlockRate() * 100) + "%";
			float scalenum = number;  
			Gauge.transform.localScale = new Vector3(Data.GetClotheUnlockRate(), 1, 1);         
			CostumeOpenCount = 0;
		}
		// 打开节装扮Costume列表时 获取一次CostumeOpenCount数值  
	}
	private int m_ButtonIndex;
	private exSpriteFont m_CostumeWear= null;
	private Texture2D m_ButtonTex = null;
	private exSpriteFont m_CosLvText = null;
	private int m_CurrentClothLevel = 0;
	
	public void GetButtonInfo(int judge, CostumeListObj obj)
	{
		Transform trans = null;

		trans = transform.FindChild("clip/list/" + obj.name + "/CostumeButton/ButtonText");
		if(trans != null)
		{                                                                                   
			m_CostumeWear = trans.GetComponent<exSpriteFont>();
			
			// A value of 2 selects the CostumeWearhave string, 1 selects CostumeDressUp, and 0 or
			// -1 selects CostumePurchase; any other value leaves the text unchanged.
			if(judge == 2)
			{
				m_CostumeWear.text = GameStrings.GetString("CostumeWearhave");
			}
			else if(judge == 1)
			{
				m_CostumeWear.text = GameStrings.GetString("CostumeDressUp");
			}
			else if(judge == -1 || judge == 0)
			{
				m_CostumeWear.text = GameStrings.GetString("CostumePurchase");	
			}
		}

		trans = transform.FindChild("clip/list/" + obj.name + "/CostumeButton");
		exSprite sp = trans.GetComponent<exSprite>();
		int add = 0;
		
		// The same values pick a sprite offset from m_ButtonIndex: 2 adds 0, 1 adds 1, and 0 or -1
		// add 2. With a base of 10, a value of 1 shows sprite 11.
		if(judge == 2)
		{
			add = 0;
		}
		else if(judge == 1)
		{
			add = 1;
		}
		else if(judge == -1 || judge == 0)
		{
			add = 2;
		}
		
		sp.SetSprite(sp.atlas, m_ButtonIndex + add, false);
		
		
		// Every call moves obj19's CostumeTexture to a fixed local position, whichever entry is
		// being updated.
		trans = transform.FindChild("clip/list/obj19/CostumeTexture");
		if(trans != null)
		{
			trans.localPosition = new Vector3(-15f,-30f,-1);
		}
		
		Transform cosLv = null;
		cosLv = transform.FindChild("clip/list/"+obj.name+"/CostumeGauge/GaugeP");
		m_CosLvText = cosLv.GetComponent<exSpriteFont>();
		
		m_CurrentClothLevel = ClothState.GetClothLevel();
		// Stored levels count from zero, so level 0 is shown as Lv.1.
		m_CosLvText.text = "Lv." + (Data.GetClotheLevel(obj.Index)+1);
		
		Transform compTest = null;
		compTest = transform.FindChild("clip/list/"+obj.name+"/BarComp");
		Transform comp = null;
		comp = transform.FindChild("clip/list/"+obj.name+"/Comp");
		if(compTest !=null&&comp!=null){
			compTest.gameObject.SetActiveRecursively(false);
			comp.gameObject.SetActiveRecursively(false);
			// BarComp and Comp are hidden, then shown again only when the stored level is exactly
			// 4.
			if (Data.GetClotheLevel(obj.Index) == 4){
				compTest.gameObject.SetActiveRecursively(true);
				comp.gameObject.SetActiveRecursively(true);

			}
		}
					
	}
}
