using UnityEngine;

public class BigImage : MonoBehaviour {
	public Transform actionBig;
	private float deltaTime;
	private Rect rect;
	int inTime = 500;
	int stopTime = 300;
	int outTime = 300;
	
	// Use this for initialization
	void Start () {
		deltaTime = 0;
	}
	
	// Update is called once per frame
	void Update () {
		deltaTime += Time.deltaTime;
		if(deltaTime*1000 < inTime){
		}else if(deltaTime*1000 < inTime + stopTime + outTime){
		}else {
			Instantiate(actionBig);
			Destroy(this.gameObject);
		}
	}
}
