/*
 * Counts down the period in which hunger does not drop. ReqFeverTime looks up a base time by Kuma
 * level, then lengthens it by reward and sweets bonuses. Update then sends the remaining fraction
 * to HungryState until it reaches zero. Reset and ReqNormal stop the countdown.
 */
using UnityEngine;

public class HungryTimer : MonoBehaviour
{
	private float			deltaTime;		// すでに経過した時間
	private float			feverTime;		// とまらない時間
	private bool			feverFlg;		// とまらないかどうか
	public	SpeakerCtrl		SpeakerController;	// しゃべり
	
	// Use this for initialization
	void Start ()
	{
		Reset();
	}
	
	public void Reset()
	{
		deltaTime = 0;
		feverTime = 0;
		feverFlg = false;
	}
	
	// Update is called once per frame
	void Update ()
	{
		if(true == feverFlg){
			deltaTime -= Time.deltaTime;
			if(0 >= deltaTime){
				deltaTime = 0;
				HungryState.setHungryRatio(0.0f);
			}else{
				// With a 30 s fever and 10 s left, the ratio is 0.333.
				HungryState.setHungryRatio(deltaTime/feverTime);
			}
		}
	}
	
	// 空腹度通り
	public bool ReqNormal()
	{
		Reset();
		
		return true;
	}
	
	// 空腹度とまらない
	public bool ReqFeverTime()
	{
		// 時間取得
		int[] timeTable = ParameterEditor.getFeverTimeTable();
		int lv = KumaLvState.getKumaLv();
		float bonus = 1.0f;
		
		Reset();
		
		// The level is clamped to the table, so level 7 with five entries uses index 4.
		if(0 > lv) 						lv = 0;				// Lvが0より少ない
		if((timeTable.Length-1) < lv)	lv = timeTable.Length-1;		// Lvがテーブルの長さを超えている
		feverTime = timeTable[lv];
		bonus += SpeakerController.GetRewardRatio();
		bonus += SweetsState.getBonusRatio(SweetsState.BONUS.FEVER_TIME);
		// Bonuses add to 1.0. A 0.2 reward plus a 0.3 sweets bonus turns 20 s into 30 s.
		feverTime = feverTime * bonus;					// ボーナス分時間をあげる
		deltaTime = feverTime;							// 残り時間をセット
		feverFlg = true;
		
		return true;
	}
}
