/*
 * Shows a message background that plays its animation and spawns prizeEvent callCount times on a
 * staggered schedule. Show resets the spawn counter and starts one coroutine per spawn; Update
 * hides the object once the animation stops and the counter has reached callCount.
 */
using UnityEngine;
using System.Collections;

public class MessageBg : MonoBehaviour {

	public int callCount = 1;
	/// <summary>
	/// Captures the inspector callCount once, so the level reduction in Show is always taken from
	/// that base and never compounds.
	/// </summary>
	private int m_callCountBase = -1;

	public Color color;
	private Color mColor;
	
	public float callDelay = 0.5f;
	public float eventDelay = 0.0f;

	public GameObject prizeEvent;
	private int m_calledCount = 0;
	
	public void Start() {
		if ( m_callCountBase < 0 ) {
			m_callCountBase = callCount;
		}
	}
	
	public void Show() {
		
		m_calledCount = 0;
		
		if( m_callCountBase < 0 ) {
			m_callCountBase = callCount;
		}
		// At KumaLv 12 or more one fewer spawn is made, but never below one: base 3 gives 2, base
		// 1 stays 1.
		if( 12 <= KumaLvState.getKumaLv() ) {
			callCount = m_callCountBase-1;
			if( callCount < 1 ) {
				callCount = 1;
			}
		}

		if( prizeEvent == null ) {
			m_calledCount = callCount;
		}
		gameObject.SetActiveRecursively(true);
		
		if (gameObject.particleEmitter != null)
		{
			particleEmitter.Emit();
		}
		animation.Play();

		for(int i=0; i<callCount; i++ ){
			StartCoroutine( createEvent( i ) );
		}
	}

	public void ExecOnly() {
		gameObject.active = true;
		if( prizeEvent != null ) {
			Instantiate(prizeEvent);
			m_calledCount++;
		}
		Hide ();
	}

	IEnumerator createEvent(int i){

		if( prizeEvent != null ) {
			// Spawn i waits eventDelay + callDelay*i; with defaults 0 and 0.5 that is 0, 0.5 and
			// 1.0 seconds.
			if( i == 0 )	yield return new WaitForSeconds(eventDelay);
			else			yield return new WaitForSeconds(eventDelay+ callDelay*i);
			Instantiate(prizeEvent);
			m_calledCount++;
		}
	}

	public void Hide() {
		gameObject.SetActiveRecursively(false);
	}

	public virtual void Update() {
		if(! animation.isPlaying ) {
			if( m_calledCount >= callCount ) {
				Hide();
			}
		}
		
		if( mColor == color ) {
			return;
		}
		
		color.a = 1;
		mColor = color;
	}
}
