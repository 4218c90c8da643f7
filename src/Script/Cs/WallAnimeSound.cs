using UnityEngine;

public class WallAnimeSound : MonoBehaviour {
	public GameObject sound;
	// Use this for initialization
	void Start () {
	
	}

	public void soundPlay() {
		Instantiate(sound);
	}
	// Update is called once per frame
	void Update () {
	
	}
}
