/*
 * Raises and lowers two wall objects by animation and times how long they stay up. AppearWall
 * starts a raise or, while the walls are up, resets the timer for a time at or below zero or else
 * queues a request; Update compares elapsed seconds with the millisecond time, lowers the walls
 * when it runs out and raises them again per queued request. Instance stays null until Start runs.
 */
using UnityEngine;

//壁管理クラス（Singleton）
public class WallManager : MonoBehaviour {

	//現在SceneにアタッチされているInstance
	private static WallManager sInstane;

	//出現する時間
	private int appearTime;

	//壁の出現からの経過時間
	private float started;
	
	//壁が出現しているかどうか
	private bool isAppeared;

	//SEフラグ
	private bool soundFlag;
	
	//壁が泣く何秒と壁が出現した数が合わない時のエラー対策のカウント
	private int wallReqCount;

	//右側の壁
	public GameObject wallRight;
	
	//左側の壁
	public GameObject wallLeft;
	
	//Scene上のWallManagerの実体を返す
	public static WallManager Instance
	{
		get
		{
			return sInstane;
		}
	}
	
	// Use this for initialization
	void Start () {
		sInstane = this;
		soundFlag = true;
		wallReqCount = 0;
	}

	public AudioClip[] clip = new AudioClip[2];
	
	// Update is called once per frame
	void Update () {
		if(isAppeared)
		{
			// A negative time keeps the walls up until DisappearWall is called; soundFlag lets
			// clip[0] play once, after the left raise animation has stopped.
			if(appearTime < 0)
			{
				if(soundFlag && !wallLeft.animation.IsPlaying("WallLeftAppear"))
				{
					int se = PlayerPrefs.GetInt(Property.SaveVersion()+"SOUND_SE_MUTE", 0);

					if(se == 0)
					{
						audio.PlayOneShot(clip[0]);
					}

					soundFlag = false;
				}
				return;
			}
			
			started += Time.deltaTime;
			// appearTime is in milliseconds: with 20000 the walls drop on the first frame where
			// started passes 20 seconds.
			if(started * 1000 > appearTime)
			{
				DisappearWall();
			}
		}
		
		if(!isAppeared)
		{
			// Can run in the same frame as a drop, so a queued request is raised for a fixed 20000
			// ms whatever time was asked; PlayQueued makes the raise follow the lowering.
			if(wallReqCount > 0)
			{
				AppearWall (20000);
				wallReqCount--;
			}
		}
	}

	//壁の出現時間延長
	private void ExtendAppearTime(int time)
	{
		appearTime = time;
		started = 0;
		return;
	}

	//壁を出現させる
	public void AppearWall(int time)
	{
		//壁が出現させられない時は延長と後で出現させる用に設定しておく。
		if(isAppeared)
		{
			if(time <= 0)
			{
				ExtendAppearTime(time);
			}
			else
			{
				wallReqCount++;
			}
			return;
		}

		int se = PlayerPrefs.GetInt(Property.SaveVersion()+"SOUND_SE_MUTE", 0);
		
		if(se == 0)
		{
			audio.PlayOneShot(clip[1]);
		}

		soundFlag = true;
		isAppeared = true;
		appearTime = time;
		started = 0;

		//自動テスト中の時は繋げて再生する
		if(!Property.autoTest)
		{
			wallLeft.animation.PlayQueued("WallLeftAppear");
			wallRight.animation.PlayQueued("WallRightAppear");
		}
		else
		{
			wallLeft.animation.Play ("WallLeftAppear");
			wallRight.animation.Play ("WallRightAppear");
		}
		return;
	}

	//壁を消す
	public void DisappearWall()
	{
		if(!isAppeared)
		{
			return;
		}

		soundFlag = true;

		isAppeared = false;
		appearTime = 0;

		//自動テスト中の時は繋げて再生する
		if(!Property.autoTest)
		{
			wallLeft.animation.PlayQueued("WallLeftDisappear");
			wallRight.animation.PlayQueued("WallRightDisappear");
		}
		else
		{
			wallLeft.animation.Play ("WallLeftDisappear");
			wallRight.animation.Play ("WallRightDisappear");
		}
		return;
	}
	
	//壁の上げ下げが終了しているかどうか
	public bool IsFinish()
	{
		if(wallLeft.animation.isPlaying == true || wallRight.animation.isPlaying == true)
		{
			return false;
		}
		return true;
	}

	//状態を返す
	public bool IsAppeared()
	{
		return isAppeared;
	}
}
