using UnityEngine;


public class UISound : MonoBehaviour
{
	void Start()
	{
			int muteBgm		= PlayerPrefs.GetInt(Property.SaveVersion() + "SOUND_SE_MUTE", 0);
			if ( muteBgm == 0 )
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
			int muteBgm		= PlayerPrefs.GetInt(Property.SaveVersion() + "SOUND_SE_MUTE", 0);
			
			if(muteBgm == 1)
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
