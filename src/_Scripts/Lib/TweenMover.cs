/*
 * Animates its GameObject between inspector-set positions and scales with iTween, and keeps one
 * static count of tweens in flight across all instances. Each of Move, Scale, Back and Close
 * increments the count and names an oncomplete handler that decrements it, so getMoveCounter
 * reports true only when every started tween has finished. When Back finishes, it also forwards a
 * message to a configured object and calls Common.SystemGCCollect.
 */
using UnityEngine;

public class TweenMover : MonoBehaviour {

	public Vector3 m_ListObjPosDef;
	public Vector3 m_ListObjPosToIn;
	public Vector3 m_ListObjScaDef;
	public Vector3 m_ListObjScaToIn;

	public GameObject m_CallBackClass_FinishBack = null;
	public string m_MethodToInvoke_FinishBack = null;

	/// <summary>
	/// Shared by every TweenMover, not kept per object.
	/// </summary>
	static int m_MoveCounter = 0;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {

	}

	public virtual void OnFinishMove(){ 
		m_MoveCounter--;
	}
	
	public virtual void OnFinishBack(){ 
		
		if(!Property.release)	Debug.Log("back");

	    if( (m_CallBackClass_FinishBack != null) && (m_MethodToInvoke_FinishBack!= null && m_MethodToInvoke_FinishBack != string.Empty ))
	    {
	           // Passes this mover as the argument; DontRequireReceiver avoids an error when the
	           // target has no method of that name.
	           m_CallBackClass_FinishBack.SendMessage(m_MethodToInvoke_FinishBack, this, SendMessageOptions.DontRequireReceiver);
	    }
		m_MoveCounter--;
		Common.SystemGCCollect();
	}

	public virtual void OnFinishScale(){ 
		m_MoveCounter--;
	}

	public virtual void OnFinishClose(){ 
		m_MoveCounter--;
	}

	//****************************************
	// 移動
	public virtual void Move(){
		m_MoveCounter++;
		GameObject obj =  gameObject;

		//移動
		iTween.MoveTo(obj,iTween.Hash("x",m_ListObjPosDef.x,"y",m_ListObjPosDef.y,"time",0.4f,"oncomplete","OnFinishMove","easetype",iTween.EaseType.linear));
	}
	public void Scale(){
		
		GameObject obj =  gameObject;
		m_MoveCounter++;
		// Only x and y are tweened, so z keeps its current value.
		iTween.ScaleTo( obj, iTween.Hash( "x", m_ListObjScaDef.x, "y", m_ListObjScaDef.y, "time", 0.5f, "oncomplete", "OnFinishScale" ) );

	}

	public void Back(){
		if(!Property.release)	Debug.Log("m_MoveCounter:"+m_MoveCounter);
		m_MoveCounter++;
		GameObject obj =  gameObject;

		//移動
		iTween.MoveTo(obj,iTween.Hash("x",m_ListObjPosToIn.x,"y",m_ListObjPosToIn.y,"time",0.4f,"oncomplete","OnFinishBack","easetype",iTween.EaseType.linear));
	}

	public void Close(){
		GameObject obj =  gameObject;
		m_MoveCounter++;

		iTween.ScaleTo( obj, iTween.Hash( "x", m_ListObjScaToIn.x, "y", m_ListObjScaToIn.y, "time", 0.3f, "oncomplete", "OnFinishClose" ) );

	}

	public static bool getMoveCounter(){
		if(m_MoveCounter == 0)	return true;
		else					return false;
	}
}
