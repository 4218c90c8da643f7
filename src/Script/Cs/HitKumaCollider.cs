/*
 * When a collider tagged coin, childCollider or sweets enters the trigger, this may start an anger
 * feeling and interrupt the Kuma action with Pain, passing 1000.
 */
using UnityEngine;

public class HitKumaCollider : MonoBehaviour {
	KumaActionManager manager;
	FeelingManager FeelingMan;
	// Use this for initialization
	void Start () {
		FeelingMan = GameObject.Find("FeelingManager").GetComponent<FeelingManager>();
		manager = GameObject.Find("KumaAction").GetComponent<KumaActionManager>();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	void OnTriggerEnter(Collider other) {
		string tag = other.gameObject.tag;
		if(tag.StartsWith("coin") || tag.StartsWith("childCollider") || tag.StartsWith("sweets")){
			if(!manager.IsInterrupted()){
				// Nothing happens while the action is already interrupted or the current motion is
				// Float.
				if(manager.getMotion()==KumaActionManager.Actions.Float)
				{
					return;
				}

				int[] percents = new int[]{25,75};
				if(Util.dice(percents) == 0){
					FeelingMan.ReqStart(FeelingObjectCtrl.KIND.ANGER);
					manager.InterruptAction(KumaActionManager.Actions.Pain, 1000, false);
				}
			}
		}
	}
}
