using UnityEngine;

public class KumaCheck : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

		Vector3 distance = Vector3.zero - this.transform.position;
		
		if ( distance.sqrMagnitude > 625 )
		{
			KumaActionManager manager = GameObject.Find("KumaAction").GetComponent<KumaActionManager>();
			manager.Respawn();
		}

	}
}
