/*
 * Decides what the character does while staying at checkpoint 2, and needs Start to have filled
 * manager before any static call. getNextMotion rolls over prob and returns the table entry at
 * that index, so table and prob must stay the same length. getNextPosition rolls four equal
 * weights to walk to 1 or 3, or run to 4 or 5, each with interpolation type 1.
 */
using UnityEngine;

//チェックポイント番号：2のポイントに滞在した時の情報
public class CheckPointInfo2 : MonoBehaviour {
	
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
			rtnInfo.Motion = KumaActionManager.Actions.Walk;
			rtnInfo.Point = 1;
			rtnInfo.InterpolateType = 1;
			rtnInfo.MoveTime = 6.0f;
			// No case here sets LoopClip, so the constructor default of true stays.
			rtnInfo.LookAt = manager.lookAtBack.transform.position;
			break;
			
			case 1:
			rtnInfo.Motion = KumaActionManager.Actions.Walk;
			rtnInfo.Point = 3;
			rtnInfo.InterpolateType = 1;
			rtnInfo.MoveTime = 6.0f;
			rtnInfo.LookAt = manager.lookAtLeft.transform.position;
			break;
			
			case 2:
			rtnInfo.Motion = KumaActionManager.Actions.Run;
			rtnInfo.Point = 4;
			rtnInfo.InterpolateType = 1;
			rtnInfo.MoveTime = 3.0f;
			rtnInfo.LookAt = manager.lookAtBL.transform.position;
			break;
			
			case 3:
			rtnInfo.Motion = KumaActionManager.Actions.Run;
			rtnInfo.Point = 5;
			rtnInfo.InterpolateType = 1;
			rtnInfo.MoveTime = 2.5f;
			rtnInfo.LookAt = manager.lookAtFL.transform.position;
			break;
			
			default:
			// Returns null when the roll lands outside cases 0 to 3.
			rtnInfo = null;
			break;
		}
		
		return rtnInfo;
	}
	
	static private int[] nextDiceTable = new int[] 
	{
		30,		//正面
		55,		//後ろ
		0,		//❍ここには設定されない（寝た時に正面既定の情報を使っているので）
		15,		//左回り
	};
	
	
	static private KumaActionManager.Actions[] table = new KumaActionManager.Actions[]
	{
		KumaActionManager.Actions.Clap,
		KumaActionManager.Actions.HungryAppeal,
		KumaActionManager.Actions.Angry,
		KumaActionManager.Actions.RideCoin,
	};
	
	static private int[] prob = new int[]{33, 34, 18, 15};
	
	static private KumaActionManager manager = null;
	
}
