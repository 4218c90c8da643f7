/*
 * Spins a slot reel. SetStart(number, time) plays the parent's animation, and Update waits for it
 * to end. SetStart() then tweens the reel angle through ScoreUpdate and finishes in
 * CompleteScoreUpdate, which notifies SlotManager.
 */
using UnityEngine;

public class SlotTest : MonoBehaviour {
    float angle;
    bool started;
    bool startRot;
    int startNumber;
    float startTime;

	public Transform[] ClonePlanes;

	void Start() {
		angle = 0;
		started = false;
    }

	public bool Started
	{
		get{ return started; }
	}

	public int StartNum
	{
		get { return startNumber; }
	}

	/// <summary>
	/// startRot keeps SetStart() from being re-entered every frame once the tween has started.
	/// </summary>
	void Update() {
		if( started && !startRot )
		{
			if( !transform.parent.animation.isPlaying )
			{
				SetStart();
			}
		}
    }

    public void ScoreUpdate( float val ) {
		angle = val;
		angle %= 360;
		transform.localRotation = Quaternion.Euler( angle * -1, 0, 0 );
    }

    public void CompleteScoreUpdate() {
		started = false;
		SlotManager.StopSlot();
    }

    public void SetStart( int number, float time ) {
		started = true;
		startRot = false;
		startNumber = number;
		startTime = time;
		transform.parent.animation.Play();
    }

    public void SetStart() {
		int number = startNumber;
		float time = startTime;
		float delta = number * 360f / SlotParameter.LineLength;
		// Each second beyond two adds one full turn, so time 3 adds 360 degrees.
		delta += (time - 2 ) * 360;

		iTween.ValueTo( gameObject, iTween.Hash(
		"from", angle,
		"to", delta * 1.0f,
		"time", time,
		"onupdate", "ScoreUpdate",
		"oncomplete", "CompleteScoreUpdate"
		));
		startRot = true;
    }
}
