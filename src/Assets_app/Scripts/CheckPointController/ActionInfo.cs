/*
 * Carries one move order for the character: target checkpoint, motion, path interpolation, travel
 * time, facing target and clip looping. The CheckPointInfo classes build one per roll and
 * overwrite only the fields their case needs, so any field they leave unset keeps the default from
 * the parameterless constructor.
 */
using UnityEngine;

//スロットから出た目のチェックポイントで遷移する時に使用する行動情報のクラス
public class ActionInfo{
	public ActionInfo()
	{
		point = 0;
		motion = KumaActionManager.Actions.Walk;
		interpolateType = 0; 
		moveTime = 5.0f;
		// Needs a scene object named LookAtFront at construction, or the transform access throws;
		// this default facing stays whenever a builder leaves LookAt unset.
		lookAt = GameObject.Find("LookAtFront").transform.position;
		loopClip = true;
	}
	
	//コピーコンストラクタ
	public ActionInfo(ActionInfo cp)
	{
		point = cp.Point;
		motion = cp.Motion;
		interpolateType = cp.InterpolateType; 
		moveTime = cp.MoveTime;
		lookAt = cp.LookAt;
		loopClip = cp.LoopClip;
	}
	
	//モーション
	public KumaActionManager.Actions Motion
	{
		get
		{
			return motion;
		}
		set
		{
			motion = value;
		}
	}
	
	//目指す場所
	public int Point
	{
		get
		{
			return point;
		}
		set
		{
			point = value;
		}
	}
	
	//どう補完するのか
	public int InterpolateType
	{
		get
		{
			return interpolateType;
		}
		set
		{
			interpolateType = value;
		}
	}
	
	//移動時間
	public float MoveTime
	{
		get
		{
			return moveTime;
		}
		set
		{
			moveTime = value;
		}
	}
	
	//見る方向
	public Vector3 LookAt
	{
		get
		{
			return lookAt;
		}
		set
		{
			lookAt = value;
		}
	}
	
	//リピートする設定かどうか
	public bool LoopClip
	{
		get
		{
			return loopClip;
		}
		set
		{
			loopClip = value;
		}
	}
	
	//目指す場所
	private int point;
	
	//モーション
	private KumaActionManager.Actions motion;
	
	//どう補完するのか
	//0：補間なし
	//1：キャットモール
	//2：ベジェ
	private int interpolateType; 
	
	//移動時間
	private float moveTime;
	
	//見る方向
	private Vector3 lookAt;
	
	//リピートする設定かどうか
	private bool loopClip;
}
