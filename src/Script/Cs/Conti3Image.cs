using UnityEngine;

public class Conti3Image : MonoBehaviour {
	private Rect rect;
	private float deltaTime;
	public Transform actionCoinCh;
	public GameObject sound;
	public int time = 1000;
	// Use this for initialization
	void Start () {
		deltaTime = 0;
		Instantiate(sound);
	}
	
	// Update is called once per frame
	void Update () {
		deltaTime += Time.deltaTime;
		if(deltaTime*1000 > time) {
			Debug.Log ("Conti3Image");
			Instantiate(actionCoinCh);
			Destroy(this.gameObject);
		}
	}
}
