/*
 * Deactivates the whole hierarchy at Start when isDeactiveStart is set.
 */
using UnityEngine;

public class PanelOption : PanelBase {
	public bool isDeactiveStart;
	
	void Start() {
		gameObject.SetActiveRecursively(!isDeactiveStart);
	}
	
	void Update() {
	}
}
