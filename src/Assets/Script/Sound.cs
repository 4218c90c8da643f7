/*
 * Plays one sound effect, looping or once. It removes its own GameObject when there is no clip,
 * when the SE mute preference or Property.soundResume is set, or when a non-looping clip's length
 * has elapsed. Update rechecks these every frame.
 */
using UnityEngine;

public class Sound : MonoBehaviour
{
	public AudioClip	Source;
	public	bool		m_Loop;
	private	float		Timer;

	void Start()
	{
		if ( Source == null )
		{
			Destroy(gameObject);
			return;
		}

		int muteSe	= PlayerPrefs.GetInt(Property.SaveVersion() + "SOUND_SE_MUTE", 0);
		if ( muteSe == 0 && Property.soundResume == 0)
		{
			if(m_Loop == true)
			{
				audio.Play();
			}
			else
			{
				audio.PlayOneShot(Source);
			}
			Timer	= Source.length;

			audio.loop = m_Loop;
		}
		else
		{
			Destroy(gameObject);
		}
	}

	void Update()
	{
		int muteSe	= PlayerPrefs.GetInt(Property.SaveVersion() + "SOUND_SE_MUTE", 0);

		if(muteSe == 1 || Property.soundResume == 1)
		{
			Destroy(gameObject);
		}
		else
		{
			Timer	-= Time.deltaTime;
			if ( Timer <= 0.0f && !m_Loop)
			{
				Destroy(gameObject);
			}
		}

	}

	public void Stop()
	{
		Destroy(gameObject);
	}
}
