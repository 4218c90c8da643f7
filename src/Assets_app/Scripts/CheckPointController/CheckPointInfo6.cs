/*
 * Decides what the character does while staying at checkpoint 6. getNextMotion can only yield Cry,
 * the sole table entry, and getNextPosition always climbs back to checkpoint 5 with a looping
 * ClimbLoop over 8 seconds, facing manager.lookAtBack, which Start must have assigned.
 */
using UnityEngine;

//チェックポイント番号：6のポイントに滞在した時の情報
public class CheckPointInfo6 : MonoBehaviour {
	
	// Use this for initialization
	void Start () 
	{
		manager = GameObject.Find("KumaAction").GetComponent<KumaActionManager>();
	}
	
	//サイコロの情報を返す
	static public int[] getNextDice()
	{
		return nextDiceTable;
	}
	
	//次のモーションを返す
	static public KumaActionManager.Actions getNextMotion()
	{
		int num = Util.dice(prob);
		return table[num];
	}
	
	//次の目的地を返す
	static public ActionInfo getNextPosition()
	{
		return new ActionInfo()
		{
			Motion = KumaActionManager.Actions.ClimbLoop,
			Point = 5,
			InterpolateType = 1,
			MoveTime = 8.0f,
			LoopClip = true,
			LookAt = manager.lookAtBack.transform.position
		};
	}
	
	static private int[] nextDiceTable = new int[] 
	{
		90,		//正面
		10,		//正面侍機
		0,		//❍ここには設定されない（寝た時に正面既定の情報を使っているので）
	};
	
	static private KumaActionManager.Actions[] table = new KumaActionManager.Actions[]
	{
		KumaActionManager.Actions.Cry,
	};
	
	static private int[] prob = new int[]{100};
	
	static private KumaActionManager manager = null;
}
