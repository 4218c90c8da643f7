/*
 * Decides what the character does while staying at checkpoint 0. The static methods rely on
 * manager, which Start fills from the KumaAction object, so a CheckPointInfo0 component must have
 * started before getNextMotion or getNextPosition is called. getNextMotion first wakes a snoozing
 * or sleeping character, then favors hunger reactions at the gauge extremes, and otherwise draws
 * from a motion table; getNextPosition floats to checkpoint 1 or 4.
 */
using UnityEngine;

//チェックポイント番号：0のポイントに滞在した時の情報
public class CheckPointInfo0 : MonoBehaviour {
	
	//Use this for initialization
	void Start () 
	{
		manager = GameObject.Find("KumaAction").GetComponent<KumaActionManager>();
	}
	
	//サイコロの情報を返す
	static public int[] getNextDice()
	{
		// Hands out the shared static array itself, not a copy, so a caller that edits it changes
		// it for every later call.
		return nextDiceTable;
	}
	
	//次のモーションを返す
	static public KumaActionManager.Actions getNextMotion()
	{
		KumaActionManager.Actions nowMotion = manager.getMotion();
		float hungryRatio = HungryState.getHungryRatio();
		
		//空腹ゲージが0の時は「おなかすいた」
		//空腹ゲージが満タンの時は「おなかいっぱい」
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
		else if(hungryRatio < 0.1f)
		{
			int[] rate = {40, 60};
			if(Util.dice(rate) == 0)
			{
				rtnMotion = KumaActionManager.Actions.HungryAppeal;
			}
			else
			{
				rtnMotion = table[Util.dice(prob)];
			}
		}
		else if(hungryRatio > 0.9f)
		{
			int[] rate = {40, 60};
			
			if(Util.dice(rate) == 0)
			{
				rtnMotion = KumaActionManager.Actions.Stuffed;
			}
			else
			{
				rtnMotion = table[Util.dice(prob)];
			}
		}
		else
		{
			rtnMotion = table[Util.dice(prob)];
		}
		
		return rtnMotion;
	}
	
	//次の目的地を返す
	static public ActionInfo getNextPosition()
	{
		//戻り値を作る。
		ActionInfo rtnInfo = new ActionInfo();
		
		int[] rate = {50, 50};
		switch(Util.dice(rate))
		{
			case 0:
			rtnInfo.Motion = KumaActionManager.Actions.Float;
			rtnInfo.Point = 1;
			rtnInfo.InterpolateType = 2;
			rtnInfo.MoveTime = 2.5f;
			rtnInfo.LookAt = manager.lookAtFront.transform.position;
			rtnInfo.LoopClip = false;
			break;
			
			case 1:
			rtnInfo.Motion = KumaActionManager.Actions.Float;
			rtnInfo.Point = 4;
			rtnInfo.InterpolateType = 2;
			rtnInfo.MoveTime = 2.5f;
			rtnInfo.LookAt = manager.lookAtFront.transform.position;
			rtnInfo.LoopClip = false;
			break;
			
			default:
			// Reached only if Util.dice returns an index other than 0 or 1; callers must cope with
			// null.
			rtnInfo = null;
			break;
		}
		
		return rtnInfo;
	}
	
	static private int[] nextDiceTable = new int[] 
	{
		62,		//左
		28,		//正面
		10,		//右
	};
	
	static private KumaActionManager.Actions[] table = new KumaActionManager.Actions[]
	{
		KumaActionManager.Actions.Rest,
		KumaActionManager.Actions.Stuffed,
		KumaActionManager.Actions.HungryAppeal,
		KumaActionManager.Actions.TempSnooze,
		KumaActionManager.Actions.Sleep,
		KumaActionManager.Actions.Happy,
		KumaActionManager.Actions.Clap,
		KumaActionManager.Actions.Cry,
		KumaActionManager.Actions.Angry,
	};
	
	static private int[] prob = new int[]{10, 10, 10, 10, 10, 10, 10, 10, 10};
	
	static private KumaActionManager manager = null;
}
