/*
 * Adds no behaviour to TweenMover; Start and Update are empty.
 */
using UnityEngine;

/*
 * TweenMover使用時の基底
 * */
public class PanelBase : TweenMover {
	
	void Start () {
	}
	
	void Update () {
	}
}
