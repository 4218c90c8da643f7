/*
 * Supplies the next dice weights, motion and destination for checkpoint 1 as static lookups. Start
 * stores the KumaActionManager in a static field that getNextMotion and getNextPosition read, so
 * those two calls need a Start to have run first.
 */
using UnityEngine;

//チェックポイント番号：1のポイントに滞在した時の情報
public class CheckPointInfo1 : MonoBehaviour 
{
	//Use this for initialization
	void Start () 
	{
		// The static manager is shared by every instance and is set only here, so the last Start
		// to run decides its value.
		manager = GameObject.Find("KumaAction").GetComponent<KumaActionManager>();
	}
	
	//サイコロの情報を返す
	static public int[] getNextDice()
	{
		// Returns the table array itself, so a caller that writes into it changes it for every
		// later call.
		return nextDiceTable;
	}
	
	//次のモーションを返す
	static public KumaActionManager.Actions getNextMotion()
	{
		KumaActionManager.Actions nowMotion = manager.getMotion();
		KumaActionManager.Actions rtnMotion;
		//居眠り中
		if(nowMotion == KumaActionManager.Actions.TempSnooze)
		{
			rtnMotion = KumaActionManager.Actions.AwakeFromSnooze;
		}
		//寝ている時
		else if(nowMotion == KumaActionManager.Actions.Sleep)
		{
			rtnMotion = KumaActionManager.Actions.AwakeFromSleep;
		}
		else
		{
			// prob and table are index-paired: prob holds four weights for the four table motions,
			// so both arrays must keep the same length and order.
			int num = Util.dice(prob);
			rtnMotion = table[num];
		}
		
		return rtnMotion;
	}
	
	//次の目的地を返す
	static public ActionInfo getNextPosition()
	{
		//戻り値を作る。
		ActionInfo rtnInfo = new ActionInfo();
		
		int[] rate = {25, 25, 25, 25};
		// Any result outside 0 to 3 reaches default and makes the method return null.
		switch(Util.dice(rate))
		{
			case 0:
			rtnInfo.Motion = KumaActionManager.Actions.Float;
			rtnInfo.Point = 0;
			rtnInfo.InterpolateType = 2;
			rtnInfo.MoveTime = 2.5f;
			rtnInfo.LoopClip = false;
			break;
			
			case 1:
			rtnInfo.Motion = KumaActionManager.Actions.Walk;
			rtnInfo.Point = 2;
			rtnInfo.InterpolateType = 1;
			rtnInfo.MoveTime = 6.0f;
			break;
			
			case 2:
			rtnInfo.Motion = KumaActionManager.Actions.Run;
			rtnInfo.Point = 3;
			rtnInfo.InterpolateType = 1;
			rtnInfo.MoveTime = 3.0f;
			rtnInfo.LookAt = manager.lookAtFL.transform.position;
			break;
			
			case 3:
			rtnInfo.Motion = KumaActionManager.Actions.Walk;
			rtnInfo.Point = 4;
			rtnInfo.InterpolateType = 1;
			rtnInfo.MoveTime = 6.0f;
			rtnInfo.LookAt = manager.lookAtLeft.transform.position;
			break;
			
			default:
			rtnInfo = null;
			break;
		}
		
		return rtnInfo;
	}
	
	static private int[] nextDiceTable = new int[] 
	{
		30,		//正面
		60,		//正面侍機
		10,		//正面コイン
	};
	
	
	
	static private KumaActionManager.Actions[] table = new KumaActionManager.Actions[]
	{
		KumaActionManager.Actions.TempSnooze,
		KumaActionManager.Actions.Rest,
		KumaActionManager.Actions.RideCoin,
		KumaActionManager.Actions.Fall,
	};
	
	static private int[] prob = new int[]{15, 30, 25, 30};
	
	
	static private KumaActionManager manager = null;
}
