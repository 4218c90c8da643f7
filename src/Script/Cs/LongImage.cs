using UnityEngine;

public class LongImage : MonoBehaviour {
	public Transform action;
	private float deltaTime;
	private Rect rect;
	int stopTime = 500;
	int outTime = 600;
	
	// Use this for initialization
	void Start () {
		deltaTime = 0;
	}
	
	// Update is called once per frame
	void Update () {
		deltaTime += Time.deltaTime;
		if(deltaTime*1000 < stopTime){
		}else if(deltaTime*1000 < outTime + stopTime){
		}else {
			Instantiate(action);
			Destroy(this.gameObject);
		}
	}
}
