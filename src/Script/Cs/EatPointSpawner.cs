/*
 * Holds a particle object and a sound object set in the inspector.
 */
using UnityEngine;

public class EatPointSpawner : MonoBehaviour {
	public GameObject eatParticle;
	public GameObject sound;
}
