/*
 * Decides what the character does while staying at checkpoint 3, reading facing targets through
 * manager, which only Start assigns, so the component must have started before any static call.
 * getNextMotion maps a roll over prob onto table by index, giving RideCoin the largest weight.
 * getNextPosition picks one of four equal cases: run to 1 or 5, or walk to 2 or 4, all with
 * interpolation type 1 and the looping default left in place.
 */
using UnityEngine;

//チェックポイント番号：3のポイントに滞在した時の情報
public class CheckPointInfo3 : MonoBehaviour {
	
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
		//戻り値を作る。
		ActionInfo rtnInfo = new ActionInfo();
		
		int[] rate = {25, 25, 25, 25};
		switch(Util.dice(rate))
		{
			
			case 0:
			rtnInfo.Motion = KumaActionManager.Actions.Run;
			rtnInfo.Point = 1;
			rtnInfo.InterpolateType = 1;
			rtnInfo.MoveTime = 3.0f;
			rtnInfo.LookAt = manager.lookAtBR.transform.position;
			break;
			
			case 1:
			rtnInfo.Motion = KumaActionManager.Actions.Walk;
			rtnInfo.Point = 2;
			rtnInfo.InterpolateType = 1;
			rtnInfo.MoveTime = 6.0f;
			rtnInfo.LookAt = manager.lookAtRight.transform.position;
			break;
			
			case 2:
			rtnInfo.Motion = KumaActionManager.Actions.Walk;
			rtnInfo.Point = 4;
			rtnInfo.InterpolateType = 1;
			rtnInfo.MoveTime = 6.0f;
			rtnInfo.LookAt = manager.lookAtBack.transform.position;
			break;
			
			case 3:
			rtnInfo.Motion = KumaActionManager.Actions.Run;
			rtnInfo.Point = 5;
			rtnInfo.InterpolateType = 1;
			rtnInfo.MoveTime = 2.5f;
			rtnInfo.LookAt = manager.lookAtFR.transform.position;
			break;
			
			default:
			// Null comes back if Util.dice returns an index with no case, so callers must check
			// for it.
			rtnInfo = null;
			break;
		}
		
		return rtnInfo;
	}
	
	static private int[] nextDiceTable = new int[] 
	{
		40,		//右
		40,		//後ろ
		0,		//❍ここには設定されない（寝た時に正面既定の情報を使っているので）
		20,		//右回り。
	};
	
	
	static private KumaActionManager.Actions[] table = new KumaActionManager.Actions[]
	{
		KumaActionManager.Actions.Cry,
		KumaActionManager.Actions.TempSnooze,
		KumaActionManager.Actions.Happy,
		KumaActionManager.Actions.RideCoin,
	};
	
	static private int[] prob = new int[]{15, 15, 20, 50};
	
	
	static private KumaActionManager manager = null;
}
