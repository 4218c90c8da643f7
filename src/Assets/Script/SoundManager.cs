/*
 * Keeps at most one background-music object alive and rebuilds it on demand. PlayBGM destroys the
 * current one, records the kind, and instantiates a fever or stage prefab loaded from Resources
 * unless the saved mute flag is set. Each frame Update polls a native resume flag: zero calls
 * ResumeBGM, which rebuilds music for the recorded kind only when none exists, and any other value
 * destroys it.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour
{
	private static SoundManager	sInstance;

	public GameObject	g_BGMFever;
	public GameObject	g_BGMFeverOld;
	public GameObject	g_BGMTuiDawn;

	public GameObject[]	BGMs;
	
	public enum			SOUND_KIND
	{
		SE = 0,
		BGM,
		NUM
	};

	/// <summary>
	/// Minus one means no kind recorded; PlayBGM with a kind other than 0 or 1 leaves it there, so
	/// ResumeBGM then plays nothing.
	/// </summary>
	private int			BGMKind = -1;

	private	GameObject	NowBGM;
	private int			nowBgmIndex;

	public	float		VolumeBGM	= 0.6f;
	public	float		VolumeBonus	= 0.2f;
	public	float		VolumeStage	= 0.4f;
	public	float		VolumeSE	= 0.5f;

	public static SoundManager Instance
	{
		get{return sInstance;}
		// Assignments are discarded; Awake is the only place that sets the instance, and the last
		// one to wake wins.
		set{}
	}

	void Awake()
	{
		sInstance	= this;
		nowBgmIndex = -1;
	}

	void Update()
	{
		Property.soundResume = Native.getSoundResume();

		if(Property.soundResume == 0)
		{
			// While muted, NowBGM stays null, so this reruns every frame and starts music on the
			// first frame after the mute flag is cleared.
			ResumeBGM();
		}
		else
		{
			StopBGM();
		}
	}

	//----------------------------------------
	//フィーバーモードのBGM取得
	//----------------------------------------
	public GameObject	GetBgmFever(bool isOld)
	{
		GameObject	obj = null;

		if (isOld)
		{
			// Loads the prefab only; callers instantiate it.
			obj = (GameObject)Resources.Load("Sound/BGM/BGMFeverOldPrefab");
		}
		else
		{
			obj = (GameObject)Resources.Load("Sound/BGM/BGMFeverPrefab");
		}

		return obj;
	}


	//----------------------------------------
	//ステージBGM取得(ついんだうんとべんりーだうん)
	//----------------------------------------
	public GameObject	GetBgmTuiDawn()
	{
		GameObject	obj = null;

		int stageID = Data.GetCurrentStage();
		StageParam	pm = ParamManager.GetStageParamId(stageID);
		if ( pm == null )
		{
			return null;
		}
		
		// Example: with three BGMs entries and stage 5, nothing is loaded and null is returned, so
		// callers fall back to g_BGMTuiDawn, as they do when no stage parameters exist.
		if(BGMs.Length > stageID)
		{
			obj	= (GameObject)Resources.Load("Sound/BGM/" + pm.bgmName);
		}

		return obj;
	}

	//----------------------------------------
	//BGM再生(0 = フィーバータイム , 1 = 通常)
	//----------------------------------------
	public void PlayBGM(int kind)
	{
		if(NowBGM != null)
		{
			Destroy(NowBGM);
			NowBGM = null;
			BGMKind	= -1;
		}

		if(kind == 0)
		{
			BGMKind = 0;
			// The key is prefixed with the save version; any nonzero value mutes, leaving NowBGM
			// null.
			int muteBgm		= PlayerPrefs.GetInt(Property.SaveVersion() + "SOUND_BGM_MUTE", 0);

			if (muteBgm == 0)
			{
				// The fever-enable flag is passed as isOld, so true selects the old fever prefab.
				GameObject	obj	= GetBgmFever(Data.GetFeverBGMEnable());

				if ( obj != null)
				{
					NowBGM	= (GameObject)Instantiate(obj);
				}
			}
		}

		if(kind == 1)
		{
			BGMKind = 1;
			int muteBgm		= PlayerPrefs.GetInt(Property.SaveVersion() + "SOUND_BGM_MUTE", 0);

			if (muteBgm == 0)
			{
				GameObject	obj = GetBgmTuiDawn();

				if ( obj != null )
				{
					NowBGM 	= (GameObject)Instantiate(obj);
				}
				else
				{
					NowBGM 	= (GameObject)Instantiate(g_BGMTuiDawn);
				}
			}
		}

	}

	//----------------------------------------
	//-BGM停止-
	//----------------------------------------
	public void StopBGM()
	{
		if(NowBGM != null)
		{
			Destroy(NowBGM);
			NowBGM = null;
		}
	}

	public void ResumeBGM()
	{
		// Returning here keeps a playing track from being restarted on every frame.
		if ( NowBGM != null )
		{
			return;
		}

		StopBGM();

		if(BGMKind == 0)
		{
			int muteBgm		= PlayerPrefs.GetInt(Property.SaveVersion() + "SOUND_BGM_MUTE", 0);
			
			if (muteBgm == 0)
			{
				GameObject	obj	= GetBgmFever(Data.GetFeverBGMEnable());

				if ( obj != null )
				{
					NowBGM	= (GameObject)Instantiate(obj);
				}
			}
		}
		
		if(BGMKind == 1)
		{
			int muteBgm		= PlayerPrefs.GetInt(Property.SaveVersion() + "SOUND_BGM_MUTE", 0);

			if (muteBgm == 0)
			{
				GameObject	obj = GetBgmTuiDawn();

				if ( obj != null )
				{
					NowBGM 	= (GameObject)Instantiate(obj);
				}
				else
				{
					NowBGM 	= (GameObject)Instantiate(g_BGMTuiDawn);
				}
			}
		}
	}
}
