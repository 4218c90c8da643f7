/*
 * Tracks vertical flick speed from touch and feeds it each frame to OnScroll methods on this
 * GameObject. Update resizes the buffer when SamplingFrame changes, Sampling keeps the last
 * SamplingFrame vertical deltas in a ring, and the signed sample with the largest absolute value
 * becomes mVelocity. While it is nonzero the negated velocity is sent and then scaled by
 * DecayRate; GetVelocity reads the current value.
 */
using UnityEngine;

public class FlickScroll : MonoBehaviour
{
	//--------------------------------------------------
	public bool           Enable        = true;
	public float          DecayRate     = 0.95f;
	public int            SamplingFrame = 8;
	//--------------------------------------------------
	private float         mVelocity;
	private float[]       mSamples;
	private int           mSampleIndex;
	//--------------------------------------------------
	public float GetVelocity()
	{
		return mVelocity;
	}

	public void Stop()
	{
		mVelocity = 0.0f;
		InitializeSamples();
	}

	private void CheckChangeSamplingFrame()
	{
		SamplingFrame = Mathf.Max(SamplingFrame, 1);

		if (mSamples == null || mSamples.Length != SamplingFrame)
		{
			mSamples      = new float[SamplingFrame];
			InitializeSamples();
		}
	}

	private void InitializeSamples()
	{
		for (int i=0; i<SamplingFrame; ++i)
		{
			mSamples[i] = 0.0f;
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
			// The touch count is not checked here, so any touch that Common.GetTouch returns is
			// sampled.
			return false;
		}

		//--------------------------------------------------
		// update phase
		//--------------------------------------------------
		if (TouchInput.phase == TouchPhase.Began)
		{
			// Returning true after this clear sets mVelocity to zero in Update, so a new touch
			// halts the scroll.
			InitializeSamples();
		}
		else
		{
			float v = TouchInput.deltaPosition.y;
		
			if ((v > 0.0f && mVelocity < 0.0f)
			    ||
			    (v < 0.0f && mVelocity > 0.0f))
			{
				// A reversal against the previous velocity drops older samples so the new
				// direction takes over immediately.
				InitializeSamples();
			}

			mSamples[mSampleIndex] = v;

			if (++mSampleIndex >= SamplingFrame)
			{
				mSampleIndex = 0;
			}
		}

		return true;
	}

	void Awake()
	{
		mVelocity    =  0.0f;
		mSamples     =  null;
		mSampleIndex =  0;

		CheckChangeSamplingFrame();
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
				mVelocity = 0.0f;

				for (int i=0; i<mSamples.Length; ++i)
				{
					// Samples 2, -1 and 5 give 5; the sign is kept so the scroll direction
					// survives.
					if (Mathf.Abs(mSamples[i]) > Mathf.Abs(mVelocity))
					{
						mVelocity = mSamples[i];
					}
				}
			}
		}
		else
		{
			InitializeSamples();
		}

		//--------------------------------------------------
		// decaying
		//--------------------------------------------------
		if (mVelocity != 0.0f)
		{
			// Every component on this GameObject with an OnScroll method receives the negated
			// velocity.
			gameObject.SendMessage("OnScroll", -mVelocity);
			// At 0.95 a velocity of 20 becomes 19, then 18.05, so scrolling eases out.
			mVelocity *= DecayRate;
		}
	}
}
