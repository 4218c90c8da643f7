using UnityEngine;

public class PlusImage : MonoBehaviour {
	float startTime;
	public int pos;
	int x;
	public float displayTime = 1000;

	// Use this for initialization
	void Start () {
		startTime = 0;
		x = (Screen.width-128)*pos/10;
	}
	
	// Update is called once per frame
	void Update () {
		startTime += Time.deltaTime;
		double y = startTime*1000*Screen.height*0.5f/displayTime;
		guiTexture.pixelInset = new Rect(x, (int)(-128 + y) , 128, 128);
		if (startTime*1000 > displayTime) {
			Destroy(this.gameObject);
		}
	}
}
