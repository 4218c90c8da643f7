/*
 * Debug panel that attaches itself under GUICamera at GUIHelp's position, moves 35 units left per
 * back press, and on button 1 triggers fever coins at the origin and adds hungry points.
 */
using UnityEngine;

public class GUIDebug : MonoBehaviour {

	// Use this for initialization
	void Start () {

		transform.parent = GameObject.Find("GUICamera").transform;
		transform.localPosition = GameObject.Find("GUIHelp").transform.localPosition;


	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void onPressBackButton()
	{
	Vector3 pos = gameObject.transform.localPosition;

		pos.x -= 35.0f;

		gameObject.transform.localPosition = pos;
	}

	public void onPressButton1()
	{
		//And Feveron
		Vector3 pos = new Vector3(0.0f,0.0f);

		GameStateManager.getInstance().SetFeverCoin( pos, true );

		HungryState.addHungryPoint( 1000000000.0f );
	}

}
