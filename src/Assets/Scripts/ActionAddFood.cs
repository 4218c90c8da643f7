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
		// Runs once on the first Update and then destroys itself. The effect is attached only when
		// a sweet was created.
		GameObject sweets = SweetsState.CreateSweets();

		if (sweets != null && effObj != null) {
			Transform eff = (Transform)Instantiate( effObj );
			eff.parent = sweets.transform;
			eff.localPosition = Vector3.zero;
			eff.localScale = Vector3.one;
		}

		Destroy( this.gameObject );
	}
}
