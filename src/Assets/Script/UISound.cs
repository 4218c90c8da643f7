/*
 * Plays the attached AudioSource unless the SE mute preference is set, then destroys its
 * GameObject once muted or once playback has stopped.
 */
using UnityEngine;


public class UISound : MonoBehaviour
{
	void Start()
	{
			int muteSe		= PlayerPrefs.GetInt(Property.SaveVersion() + "SOUND_SE_MUTE", 0);
			if ( muteSe == 0 )
			{
				audio.Play();
			}
			else
			{
				Destroy(gameObject);
			}
	}
	
	void Update()
	{
			int muteSe		= PlayerPrefs.GetInt(Property.SaveVersion() + "SOUND_SE_MUTE", 0);
			
			if(muteSe == 1)
			{
				Destroy(gameObject);
			}
			else
			{
				if ( !audio.isPlaying )
				{
					Destroy(gameObject);
				}
			}
		
	}
}
