using UnityEngine;

public class ActionWall : MonoBehaviour {
	// Use this for initialization
	void Start () {
		WallManager wall = GameObject.Find("Wall").GetComponent<WallManager>();
		if(!GameStateManager.getInstance ().m_MainGameState.IsFever (false))
		{
			wall.AppearWall(20000);
		}
	}
	
	// Update is called once per frame
	void Update () {
		Destroy(this.gameObject);
	}
}
