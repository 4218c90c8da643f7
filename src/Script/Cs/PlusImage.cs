using UnityEngine;

public class PlusImage : MonoBehaviour {
	float elapsedTime;
	public int pos;
	int x;
	public float displayTime = 1000;

	// Use this for initialization
	void Start () {
		elapsedTime = 0;
		// x is pos tenths of the free width. For example, pos 5 places it halfway.
		x = (Screen.width-128)*pos/10;
	}
	
	// Update is called once per frame
	void Update () {
		elapsedTime += Time.deltaTime;
		// The image rises half the screen height over displayTime ms, starting 128 px below the
		// bottom.
		double y = elapsedTime*1000*Screen.height*0.5f/displayTime;
		guiTexture.pixelInset = new Rect(x, (int)(-128 + y) , 128, 128);
		if (elapsedTime*1000 > displayTime) {
			Destroy(this.gameObject);
		}
	}
}
