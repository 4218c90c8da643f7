using UnityEngine;

/// <summary>
/// リストの表示オブジェクト
/// </summary>
public class ListObjBase : MonoBehaviour
{ 
	private int	m_Index  = -1;

	/// <summary>
	///Index
	/// </summary>
	public int Index {
		get {
			return m_Index;
		}
		set{
			if(value < 0){
				return;
			}
			m_Index = value;
		}
	}

	/// <summary>
	/// Awake
	/// </summary>
	private void Awake()
	{
		m_Index = -1;
	} 
}
