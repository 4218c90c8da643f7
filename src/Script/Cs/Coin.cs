/*
 * Pushes the coin hard downward on start and, on its first collision only, spawns one of three
 * sound objects at the coin's position.
 */
using UnityEngine;

public class Coin : MonoBehaviour {
	public GameObject sound1;
	public GameObject sound2;
	public GameObject sound3;
	private bool isPlaySound = true;
	// Use this for initialization
	void Start () {
		rigidbody.AddForce(-Vector3.up*20000f);
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnCollisionEnter(Collision collision) {
		if(isPlaySound) {
			int[] percents = new int[]{10, 9, 8};
			GameObject[] sounds = new GameObject[]{sound1, sound2, sound3};
			GameObject sound = sounds[Util.dice(percents)];
			Instantiate(sound, transform.position, Quaternion.identity);
			// Cleared so that later collisions stay silent.
			isPlaySound = false;	
		}
	}
}
