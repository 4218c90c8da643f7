/*
 * Plays the DancePusher animation at pusherSpeed and treats 2.0–3.8 seconds into each loop as a
 * checkpoint. On the first frame in that window it saves hungry state and, once 30 seconds have
 * passed since the last switch, flips m_Switch. Switching on calls IsFever(false) on the main game
 * state, and switching off saves PlayerPrefs. m_ReleaseFlag blocks repeats until the time leaves
 * 1.99–3.81.
 */
using UnityEngine;
using System;

public class Pusher : MonoBehaviour {
	public float	pusherSpeed		= 1.0f;		// 押し器の移動速度.

	private bool m_ReleaseFlag;
	private bool m_Switch;
	private DateTime m_DateTime;

	// Use this for initialization
	void Start () {
		m_ReleaseFlag = false;
		m_Switch = false;
		m_DateTime = DateTime.Now;
	}
	
	// Update is called once per frame
	void Update () {
		AnimationState	state	= animation["DancePusher"];
		float demoplayTerm = 30f;
		// エディット上、ない場合はdemoplayはOFFにしておく
		if (state == null) {
			return;
		}

		state.speed = pusherSpeed;

		float	time	= 0.0f;
		if(state.time!=0.0f)
		{
			// Gives the position within the current loop. For example, time 13.5 in a 5-second
			// clip is 3.5, inside the window.
			time = state.time % state.clip.length;
		}
		if ( !m_ReleaseFlag ) {
			if(time >= 2.0f && time<= 3.8f)
			{
				HungryState.save();

				if(m_Switch) {
					// A clock moved backwards gives a negative span, and restarting the timer
					// avoids waiting for it to catch up.
					TimeSpan rowTime = DateTime.Now - m_DateTime;
					
					// 連続落下でエラーが出るならとりあえずこの辺で回避.
					if( rowTime.TotalSeconds < 0.0f) {
						m_DateTime = DateTime.Now;
					}

					if( rowTime.TotalSeconds >= demoplayTerm) {
						m_Switch = false;
						PlayerPrefs.Save ();
						m_DateTime = DateTime.Now;
					}
				} else {
					TimeSpan dt = DateTime.Now - m_DateTime;

					// 連続落下でエラーが出るならとりあえずこの辺で回避
					if( dt.TotalSeconds < 0.0f) {
						m_DateTime = DateTime.Now;
					}

					if( dt.TotalSeconds >= demoplayTerm) {
						m_Switch = true;
						GameStateManager.getInstance().m_MainGameState.IsFever(false);
						m_DateTime = DateTime.Now;
					}
				}
				m_ReleaseFlag = true;
			}
		}
		else if (time < 1.99f || time > 3.81f){
			m_ReleaseFlag = false;
		}
	}
}
