/*
 * Turns one-finger drags into a rotation that keeps coasting after the finger lifts. Each frame
 * Update resizes the sample buffer if SamplingFrame changed, and Sampling stores the current touch
 * delta in a ring of the last SamplingFrame deltas. The sample with the largest magnitude becomes
 * mVelocity, which is applied as a rotation and then scaled by DecayRate, so the spin slows once
 * sampling stops returning true.
 */
using UnityEngine;

public class FlickRotation : MonoBehaviour
{
	//--------------------------------------------------
	public bool           Enable        = true;
	public float          Speed         = 0.5f;
	public float          DecayRate     = 0.95f;
	/// <summary>
	/// Clamped to at least 1 each frame; changing it, even at runtime, rebuilds and clears the
	/// buffer.
	/// </summary>
	public int            SamplingFrame = 8;
	//--------------------------------------------------
	private Transform     mTransform;
	private Vector2       mVelocity;
	private Vector2[]     mSamples;
	/// <summary>
	/// Next slot to write; it wraps, so with 8 frames slot 7 is followed by slot 0.
	/// </summary>
	private int           mSampleIndex;
	//--------------------------------------------------
	public void Stop()
	{
		mVelocity = Vector2.zero;
		InitializeSamples();
	}

	private void CheckChangeSamplingFrame()
	{
		SamplingFrame = Mathf.Max(SamplingFrame, 1);

		if (mSamples == null || mSamples.Length != SamplingFrame)
		{
			mSamples = new Vector2[SamplingFrame];
			InitializeSamples();
		}
	}

	private void InitializeSamples()
	{
		for (int i=0; i<SamplingFrame; ++i)
		{
			mSamples[i] = Vector2.zero;
		}

		mSampleIndex = 0;
	}

	private bool Sampling()
	{
		Common.CustomTouch TouchInput;

		//--------------------------------------------------
		// get touch
		//--------------------------------------------------
		if (!Common.GetTouch(out TouchInput))
		{
			return false;
		}

		// value is multiple touch ?
		if (Input.touchCount != 1)
		{
			// With several fingers down nothing is sampled and the velocity is not recomputed, so
			// the current spin keeps decaying.
			return false;
		}

		//--------------------------------------------------
		// update phase
		//--------------------------------------------------
		if (TouchInput.phase == TouchPhase.Began)
		{
			// Clearing here makes Update compute a zero velocity, so touching the object stops any
			// coasting spin.
			InitializeSamples();
		}
		else
		{
			Vector2 Velocity = TouchInput.deltaPosition;
		
			// A sign flip on either axis against the previous velocity drops the older samples, so
			// the flick follows the new direction at once.
			if ((Velocity.x > 0.0f && mVelocity.x < 0.0f)
			    ||
			    (Velocity.x < 0.0f && mVelocity.x > 0.0f)
			    ||
			    (Velocity.y > 0.0f && mVelocity.y < 0.0f)
			    ||
			    (Velocity.y < 0.0f && mVelocity.y > 0.0f))
			{
				InitializeSamples();
			}

			mSamples[mSampleIndex] = Velocity;

			if (++mSampleIndex >= SamplingFrame)
			{
				mSampleIndex = 0;
			}
		}

		return true;
	}

	void Awake()
	{
		mTransform   =  null;
		mVelocity    =  Vector2.zero;
		mSamples     =  null;
		mSampleIndex =  0;

		CheckChangeSamplingFrame();
	}

	// Use this for initialization
	void Start()
	{
		mTransform = transform;
	}
	// Update is called once per frame
	void Update()
	{
		//--------------------------------------------------
		CheckChangeSamplingFrame();

		//--------------------------------------------------
		// sampling
		//--------------------------------------------------
		if (Enable)
		{
			if (Sampling())
			{
				mVelocity = Vector2.zero;

				for (int i=0; i<mSamples.Length; ++i)
				{
					if (mSamples[i].sqrMagnitude > mVelocity.sqrMagnitude)
					{
						mVelocity = mSamples[i];
					}
				}
			}
		}
		else
		{
			// Only the samples are cleared; the current velocity still rotates the object and
			// decays.
			InitializeSamples();
		}

		//--------------------------------------------------
		// rotating
		//--------------------------------------------------
		if (mVelocity.sqrMagnitude != 0.0f)
		{
			// Left-multiplied, so the turn is about the parent axes: a delta of (10, 0) with Speed
			// 0.5 yaws by -5 degrees.
			mTransform.localRotation = Quaternion.Euler(mVelocity.y * Speed, -mVelocity.x * Speed, 0.0f) * mTransform.localRotation;
			mVelocity *= DecayRate;
		}
	}
}
