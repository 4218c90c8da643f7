/*
 * Decides what the character does while staying at checkpoint 4. getNextMotion reads the current
 * motion from manager, set in Start, so a snoozing or sleeping character is woken first and only
 * otherwise is a motion drawn from table by a roll over prob. getNextPosition picks one of four
 * equal cases: float to 0, walk to 1 or 3, or run to 2.
 */
using UnityEngine;

//チェックポイント番号：4のポイントに滞在した時の情報
public class CheckPointInfo4 : MonoBehaviour 
{
	//Use this for initialization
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
		KumaActionManager.Actions nowMotion = manager.getMotion();
		KumaActionManager.Actions rtnMotion;
		//寝ている時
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
			int num = Util.dice(prob);
			// table and prob are paired by index; drawing TempSnooze here means the next call
			// returns AwakeFromSnooze.
			rtnMotion = table[num];
		}
		
		return rtnMotion;
	}
	
	//次の目的地を返す
	static public ActionInfo getNextPosition()
	{
		ActionInfo rtnInfo = new ActionInfo();
		
		int[] rate = {25, 25, 25, 25};
		switch(Util.dice(rate))
		{
			case 0:
			// This float case sets no LookAt, so the LookAtFront position from the ActionInfo
			// constructor is kept, and it turns clip looping off, unlike the walk and run cases.
			rtnInfo.Motion = KumaActionManager.Actions.Float;
			rtnInfo.Point = 0;
			rtnInfo.InterpolateType = 2;
			rtnInfo.MoveTime = 2.5f;
			rtnInfo.LoopClip = false;
			
			break;
			
			case 1:
			rtnInfo.Motion = KumaActionManager.Actions.Walk;
			rtnInfo.Point = 1;
			rtnInfo.InterpolateType = 1;
			rtnInfo.MoveTime = 6.0f;
			rtnInfo.LookAt = manager.lookAtRight.transform.position;
			break;
			
			case 2:
			rtnInfo.Motion = KumaActionManager.Actions.Run;
			rtnInfo.Point = 2;
			rtnInfo.InterpolateType = 1;
			rtnInfo.MoveTime = 3.0f;
			rtnInfo.LookAt = manager.lookAtFR.transform.position;
			break;
			
			case 3:
			rtnInfo.Motion = KumaActionManager.Actions.Walk;
			rtnInfo.Point = 3;
			rtnInfo.InterpolateType = 1;
			rtnInfo.MoveTime = 6.0f;
			rtnInfo.LookAt = manager.lookAtFront.transform.position;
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
		60,		//正面コイン
		10,
	};
	
	static private KumaActionManager.Actions[] table = new KumaActionManager.Actions[]
	{
		KumaActionManager.Actions.TempSnooze,
		KumaActionManager.Actions.Rest,
		KumaActionManager.Actions.RideCoin,
		KumaActionManager.Actions.Fall,
	};
	
	static private int[] prob = new int[]{20, 40, 20, 20};
	
	
	static private KumaActionManager manager = null;
}
