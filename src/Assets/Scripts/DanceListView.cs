/*
 * Builds a grid of dance entries from a template and shows each one as unlocked or locked, based
 * on saved dance data and the current costume. It also turns a short press-and-release into a
 * selected index. Layout, input handling and list upkeep follow the costume list. UpdateList also
 * counts unlocked entries, and on the last dance it updates the overall unlock gauge and the
 * static values that GetNumber and GetScaleNum return.
 */
using UnityEngine;
using System;
public class DanceListView : ListViewBase<DanceListObj>
{
	public Vector2 p_ListOffset = Vector2.zero;
	public Vector2 p_ListSize = Vector2.zero;
	public Vector3 p_ListBlank = Vector2.zero;
	
	public Vector2 p_ScrollElem = Vector2.zero;
	public DanceListObj p_DanceListObj = null;
	public int p_DanceListCount = 0;
	
	public float p_TapMagnitude = 30f;
	
	private int m_PushIndex = -1;
	private float m_PressTime = 0;
	private Vector3 m_StPos = Vector3.zero;
	private Vector3 m_EdPos = Vector3.zero;
	
	private float DanceOpenCount = 0;
	private float DanceSum = 40; //Dance总数
	
	public GameObject Gauge = null;
	public exSpriteFont GaugeText = null;
	
	/// <summary>
	/// Static, so the value is shared by every instance and can be read through GetScaleNum without
	/// an instance.
	/// </summary>
	private static float scalenum;
	
	// Use this for initialization
	void Start ()
	{
		m_PressTime = 0;
		m_StPos = Vector3.zero;
		m_EdPos = Vector3.zero;
		
		exCollisionHelper collision = null;
		
		Vector3 listPos = Vector3.zero;
		int elemX = (int)p_ScrollElem.x;
		int elemY = (int)p_ScrollElem.y;
		int listCount = 0;
		DanceListObj listObj = null;
		
		for(int row=0; row<elemY; row++)
		{
			for(int col=0; col<elemX; col++)
			{
				if(p_DanceListObj == null)
				{
					Debug.Log("ListObj is Null !");
					break;
				}
				
				listCount++;
				
				if(listCount > p_DanceListCount)
				{
					listObj = null;
					break;
				}
				
				listObj = (DanceListObj)Instantiate(p_DanceListObj);
				
				if(listObj != null)
				{
					listPos.x = p_ListOffset.x;
					listPos.y = -p_ListOffset.y;
					
					listPos += p_ListBlank;
					
					listPos.x += p_ListSize.x * col + col * p_ListBlank.x * 2;
					listPos.y -= p_ListSize.y * row + row * p_ListBlank.y * 2;
					listPos.z = -2f;
					
					// horizontal
					if(p_ScrollDir == (int)SCROLL_DIR.HORIZON)
					{
					}
					// vertical
					if(p_ScrollDir == (int)SCROLL_DIR.VERTICAL)
					{
					}
					// scroll
					if(p_ScrollDir == (int)SCROLL_DIR.ALL)
					{
					}
					
					listObj.transform.parent = m_ListObject;
					listObj.transform.localPosition = listPos;
					listObj.name=string.Format("obj{0:D2}", col + row * elemX);
					// Index is col + row * elemX; the collider is refreshed here, before
					// UpdateList sets whether it is enabled.
					listObj.Index = col + row * elemX;
					
					collision = listObj.GetComponent<exCollisionHelper>();
					if(collision != null)
					{
						collision.UpdateCollider();
					}
					UpdateList(listObj);
					
					AddList(listObj);
				}
			}
		}
					
		m_ClipObject.UpdateClipInfo();
		m_ClipObject.UpdateClipList();
	}
	private static int number = 0;
	public override void UpdateArticle()
	{
		DanceListObj listObj = null;
		Vector3 vec = Vector3.zero;
		TouchPhase phase = TouchPhase.Moved;
		
		m_PushIndex = -1;
		
		// Same input rules as the costume list: touch comes first, the mouse is used only on its
		// down or up frame, and any other frame clears the press time and exits.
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
		
		if(m_DialogFlag)
		{
			return;
		}
						
		GameObject oneObject = Common.RaycastNearObject(p_UICamera, vec, 1000f, "ListView", p_ScrollLayer.value);

		if(oneObject != null)
		{
			listObj = oneObject.GetComponent<DanceListObj>();
			
			// Selects only on release of a visible entry that moved less than the square root of
			// p_TapMagnitude pixels; m_PushIndex keeps the value for this frame only.
			if(listObj != null && listObj.renderer.enabled && phase == TouchPhase.Ended)
			{
 				if((m_EdPos - m_StPos).sqrMagnitude < p_TapMagnitude)
				{
					m_PushIndex =  listObj.Index;
				}
			}
		}
	}
	
	public override bool AddList(DanceListObj obj)
	{
		if(obj == null) return false;
		
		m_List.Add(obj);
		
		return true;
	}
	
	public override bool ReleaseList(DanceListObj obj)
	{
		DanceListObj listObj = null;
		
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
		foreach(DanceListObj listObj in m_List)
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

	public void UpdateListAll()
	{
		for(int i=0; i<m_List.Count; i++)
		{
			UpdateList(m_List[i]);
		}
	}
	bool unlock;
	public void UpdateList(DanceListObj obj)
	{
		if(obj == null) return;
		
		ClotheParam clothe= ParamManager.GetClotheParamId(ClothState.CurrentCloth);
		DanceParam param = ParamManager.GetDanceParamId(clothe.danceId);
		DanceParam param2 = ParamManager.GetDanceParamId(obj.Index);
		 // A dance is unlocked when its action is recorded as unlocked, or when it is the dance
		 // tied to the costume currently worn, so that dance is always shown as open.
		 unlock = Data.IsUnlockDance((int)param2.action)|| param.id == obj.Index;	

		obj.SetDanceTexture();
		
		
		Transform trans = null;	
		trans = transform.FindChild("clip/list/"+ obj.name +"/Lock");
		if(unlock){
			if(trans!= null){
				obj.m_TextureDance.color = Color.white;
				trans.gameObject.SetActiveRecursively(false);
				// The view name serves as the format string, with obj.Index * 4 as its only
				// argument.
				obj.SetDanceText(string.Format(param2.viewName[Property.LanguageIndex]+ "",obj.Index*4));
			}	
			// Unlocked entries are counted even when no Lock child is found.
			DanceOpenCount += 1;
			
		}else{
			if(trans!= null){
				obj.m_TextureDance.color = new Color(0, 0, 0, 0.5f);
				trans.gameObject.SetActiveRecursively(true);
				obj.SetDanceText("???");
			}
				
		}
		obj.collider.enabled = unlock;
		
		// 打开节目Dance列表时 获取一次DanceOpenCount数值     s
		if(obj.Index == DanceSum - 1)
		{
			number=(int)(DanceOpenCount / DanceSum * 100);
			GaugeText.text =(int) (Data.GetDanceUnlockRate() * 100) + "%";
			scalenum = number;  
			Gauge.transform.localScale = new Vector3(Data.GetDanceUnlockRate(), 1, 1);
			DanceOpenCount = 0;
		}
		// 打开节目Dance列表时 获取一次DanceOpenCount数值      e

	}
	/// <summary>
	/// Returns the last percentage computed by any instance, or 0 before a last dance has been
	/// updated.
	/// </summary>
	public static int GetNumber ()
	{	
		return number;
	}
	public static float GetScaleNum()
	{
		return scalenum;
	}
}
