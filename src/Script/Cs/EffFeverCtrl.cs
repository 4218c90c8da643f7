using UnityEngine;

public class EffFeverCtrl : MonoBehaviour {
	bool isOffset;
	// Use this for initialization
	void Start () {
		isOffset = false;
	}
	
	// Update is called once per frame
	void Update () {
		if(isOffset) return;
		if(animation.isPlaying) return;
		int offset = ClotheParameter.MaxLevel - 1 - Data.GetClotheLevel(Data.GetCurrentClothe());
		Vector3 offsetPos = Vector3.zero;
		offsetPos.y -= offset * 1f;
		offsetPos.z += offset * 1f;
		transform.position += offsetPos;
		isOffset = true;
	}
}
