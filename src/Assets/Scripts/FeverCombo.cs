/*
 * Plays a fever-combo message as a state machine driven by animation completion. A start clip
 * plays first, then a success or failure clip chosen by the result given to SetResult, and then
 * the object is deactivated. On success it emits particles once and asks the camera controller for
 * its combo camera.
 */
using UnityEngine;

public class FeverCombo : MonoBehaviour {

	public enum STATE
	{
		WAIT = 0,
		START,
		SELECT,
		SUCCESS,
		FAILED,
		CLOSE,
		END,
	}
	
	private STATE m_State;
	private bool m_EmitFlag;
	private bool m_Result;
	private KumaCameraCtrl m_KumaCameraCtrl;

	// Use this for initialization
	void Start () {
	
		m_State = STATE.START;
		m_EmitFlag = false;
		animation.Play("MessageFeverComboStart");
		GameObject obj = GameObject.Find("KumaCameraCtrl");
		if (obj != null) {
			m_KumaCameraCtrl = obj.GetComponent<KumaCameraCtrl>();
		}
	}
	
	// Update is called once per frame
	void Update () {
	
		switch(m_State)
		{
		case STATE.START:
			animation.Play("MessageFeverComboStart");
			m_EmitFlag = false;
			m_State = STATE.SELECT;
			break;
		case STATE.SELECT:
			if(!animation.isPlaying)
			{
				if(m_Result)
				{
					animation.Play("MessageFeverComboSelectSuccess");
					m_State = STATE.SUCCESS;
				}
				else
				{
					animation.Play("MessageFeverComboSelectFailed");
					m_State = STATE.FAILED;
				}
			}
			break;
		case STATE.SUCCESS:
			// Fires once per run, after 1.5 seconds of the success clip.
			if(!m_EmitFlag && animation["MessageFeverComboSelectSuccess"].time > 1.5f)
			{
				m_EmitFlag = true;
				particleEmitter.Emit();
				if (m_KumaCameraCtrl != null) {
					m_KumaCameraCtrl.ReqComboCamera();
				}
			}
			if(!animation.isPlaying)
			{
				m_State = STATE.CLOSE;
			}
			break;
		case STATE.FAILED:
			if(!animation.isPlaying)
			{
				m_State = STATE.CLOSE;
			}
			break;
		case STATE.CLOSE:
			if(!animation.isPlaying)
			{
				gameObject.SetActiveRecursively(false);
				// Returning to START makes the sequence replay if the object is activated again;
				// m_Result is kept until SetResult changes it.
				m_State = STATE.START;
			}
			break;
		}		
	}
	
	public void SetResult(bool result)
	{
		m_Result = result;
	}
}
