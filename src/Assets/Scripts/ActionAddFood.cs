using UnityEngine;

public class ActionAddFood : MonoBehaviour {

	public Transform coinPrefab;
	public int addCoinCount;
	public Transform effObj;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		GameObject gameObject = SweetsState.CreateSweets();

		if (gameObject != null && effObj != null) {
			Transform effObj2 = (Transform)Instantiate( effObj );
			effObj2.parent = gameObject.transform;
			effObj2.localPosition = Vector3.zero;
			effObj2.localScale = Vector3.one;
		}

		Destroy( this.gameObject );
	}
}
