using UnityEngine;

public class ProjectorShadowCtrl : MonoBehaviour {
	private GameObject			m_Kuma;
	private	bool				m_Enable;
	
	void Awake()
	{
		SetEnable(false);		// まずは非表示.
	}

	// Use this for initialization
	void Start () {
		m_Kuma		= GameObject.Find("Kuma");
	}
	
	// Update is called once per frame
	void Update () {
		if(m_Enable==false){
			return;	// 無効.
		}

		if(m_Kuma==null){
			return;	// 無効.
		}

		Vector3 pos	= m_Kuma.transform.position;
		pos.y		+= 1.5f;
		transform.position	= pos;
	}

	// 有効フラグの設定をする.
	public void SetEnable(bool flg)
	{
		m_Enable				= flg;
		gameObject.active		= flg;
	}
}
