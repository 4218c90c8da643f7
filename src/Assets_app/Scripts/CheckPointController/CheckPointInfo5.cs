/*
 * Decides what the character does while staying at checkpoint 5; manager, filled in Start, must
 * exist before getNextPosition uses its look targets. getNextMotion returns the table entry at the
 * index a roll over prob gives. getNextPosition rolls over three weights for a fall to 6, a run to
 * 2 or a walk to 3.
 */
using UnityEngine;

//チェックポイント番号：5のポイントに滞在した時の情報
public class CheckPointInfo5 : MonoBehaviour {
	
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
		//戻り値
		ActionInfo rtnInfo = new ActionInfo();
		
		int[] rate = {0, 50, 50};
		switch(Util.dice(rate))
		{
			case 0:
			// Without a LookAt the fall keeps the constructor's LookAtFront facing; it uses
			// interpolation type 2 and the shortest move time in this file.
			rtnInfo.Motion = KumaActionManager.Actions.Fall;
			rtnInfo.Point = 6;
			rtnInfo.InterpolateType = 2;
			rtnInfo.MoveTime = 1.5f;
			rtnInfo.LoopClip = true;
			break;
			
			case 1:
			rtnInfo.Motion = KumaActionManager.Actions.Run;
			rtnInfo.Point = 2;
			rtnInfo.InterpolateType = 1;
			rtnInfo.MoveTime = 2.0f;
			rtnInfo.LookAt = manager.lookAtBR.transform.position;
			break;
			
			case 2:
			rtnInfo.Motion = KumaActionManager.Actions.Walk;
			rtnInfo.Point = 3;
			rtnInfo.InterpolateType = 1;
			rtnInfo.MoveTime = 4.0f;
			rtnInfo.LookAt = manager.lookAtBL.transform.position;
			break;
			
			default:
			// Null is returned for any roll outside 0 to 2.
			rtnInfo = null;
			break;
		}
		
		return rtnInfo;
	}
	
	static private int[] nextDiceTable = new int[] 
	{
		85,		//正面
		15,		//正面侍機
		0,		//❍ここには設定されない（寝た時に正面既定の情報を使っているので）
	};
	
	static private KumaActionManager.Actions[] table = new KumaActionManager.Actions[]
	{
		KumaActionManager.Actions.Clap,
		KumaActionManager.Actions.Happy,
		KumaActionManager.Actions.HungryAppeal,
		KumaActionManager.Actions.Angry,
	};
	
	static private int[] prob = new int[]{30, 20, 20, 30};
	
	static private KumaActionManager manager = null;
}
