/*
 * Runs a three-reel slot machine fed by a stock counter. The Attach methods add stock; each Update
 * with no spin running and stock left uses one stock, picks a result, and starts every reel with a
 * stop index and a spin time. Each stopped reel calls StopSlot, which counts down the reels still
 * running and sets a pause before the next spin. Once no reel is started, it reads the panel each
 * reel shows and sorts the spin into hit, miss or replay. Almost all state is static, so the
 * static entry points depend on Awake having set sInstance.
 */
using System;
using UnityEngine;

public class SlotManager : MonoBehaviour 
{
	/// <summary>
	/// Reels, indexed like ParamManager.GetSlotParameter().lines; Update calls Slot[i] for every
	/// line, and StopSlot records results in a three-entry array.
	/// </summary>
	public SlotTest[] Slot;
    /// <summary>
    /// Lamp pairs indexed 0 to stockMax-1 by SerStockLamp, so both arrays need at least stockMax
    /// entries.
    /// </summary>
    public Renderer[] StockOff;
    public Renderer[] StockOn;
    /// <summary>
    /// Sound prefabs indexed by the SLOTSE value; PlaySe ignores any value past the end of this
    /// array.
    /// </summary>
    public GameObject[] SlotSe;

    /// <summary>
    /// StopSlot copies this into m_Wait after every reel stop, and Update does nothing until that
    /// time has run down.
    /// </summary>
    public static float RollWait = 1f;                      // 私位の待ち時間
    /// <summary>
    /// StopSlot subtracts 0.3 for each replay since the last stock was added: with 0.5 the chance
    /// is 0.5, then 0.2, then below zero, which allows no further replay.
    /// </summary>
    public static float ReplayPer = 0.5f;                   // リプレイ抽選確率；

	/// <summary>
	/// Set in Awake; every static method that plays sounds, lights lamps or reads reels goes
	/// through it.
	/// </summary>
	private static SlotManager sInstance;
	public static SlotManager Instance
	{
		get{ return sInstance;}
	}

    private static int slotStock;                           // ストック数
    private static bool isSlot;                             // スロットを回してるか
	/// <summary>
	/// Reels still to stop before isSlot clears: 3 for a normal or random spin, 1 for a replay.
	/// </summary>
	private static int numRot;                              // 何台目で止めるか

    private static float m_Wait;                            // 止まって次のスロットを回すまでの間
    /// <summary>
    /// StopSlot evaluates the reels only while this is not NONE. It replaces it with reel 0's kind
    /// and clears it when the evaluation ends.
    /// </summary>
    private static SLOT_KIND m_Next;                        // 次のスロットの種類
    /// <summary>
    /// Kind picked for the spin in progress. While it is FEVER, AttachSlotForce refuses, and Update
    /// uses it to keep a second fever from starting.
    /// </summary>
    private static SLOT_KIND m_NowRot;                      // 今回ったスロットの種類
    /// <summary>
    /// Set by AttachSlotForce and used by the next normal spin instead of
    /// SlotParameter.GetNextPanel; a second call before that spin overwrites the first.
    /// </summary>
    private static SLOT_KIND m_ForceKind;                   // 強制的にフェバーのスロットに乗る（ジジババ用）
    private static bool m_isFever;                          // フェバー時か
    /// <summary>
    /// Set by AttachSlotRandom and cleared by the next spin, which then ignores the drawn or forced
    /// kind.
    /// </summary>
    private static bool m_Random;                           // スロットをランダムにまわす（ボス戦用）

    private static bool m_isReplay;                          // リプレイか
    private static int m_ReplayCount;                        // リプレイ回数
    /// <summary>
    /// Index of the one reel that a replay spins again; set to -1 after the replay starts.
    /// </summary>
    private static int m_RollIndex;                          // リールの配列インデックス
    
    public static int m_RotCount;                           // 回転した数 デバッグ用

    public static bool IsRot
    {
        get { return isSlot; }
    }

    public static int Stock
    {
        get { return slotStock; }
    }
    
    // 起動？
	void Awake()
	{
		// Static fields keep their values across instances, so Awake resets the spin state here.
		sInstance = this;
		slotStock = 0;
        isSlot = false;
        m_Wait = 0;
        m_Next = SLOT_KIND.NONE;
        m_ForceKind = SLOT_KIND.NONE;
        m_Random = false;
        m_isReplay = false;
        m_RotCount = 0;
        // With 0 + 0 lamps to light, every lamp shows its off renderer.
        SerStockLamp( 0, 0 );
    }

    void Update()
    {
		// Pauses all slot logic, including a pending replay, until the wait set by StopSlot has
		// run out.
		if( m_Wait > 0 )
		{
			m_Wait -= Time.deltaTime;
			return;
		}

        // リプレイ
        if( m_isReplay )
        {
            // The flag is cleared first, so the replay runs once even when no matching panel is
            // found.
            m_isReplay = false;
            SLOT_KIND tKind = SLOT_KIND.NONE;
            const float tTime = 5;

            if( GameStateManager.IsFever( true ) )
            {
                // Random.Range with ints excludes the upper bound, so 13 is never drawn.
                tKind = (SLOT_KIND)UnityEngine.Random.Range( (int)SLOT_KIND.CHERRY, 13 );
            }
            else
            {
                // クマだけはリーチしない
                tKind = (SLOT_KIND)UnityEngine.Random.Range( (int)SLOT_KIND.CHERRY, (int)SLOT_KIND.FEVER );
            }
            

            // ランダムで選択した種類が含まれるインデックスを調べる
            int tIndex = -1;
            // Looks for the first panel of the chosen kind on the replay reel. If none is found,
            // no reel starts and isSlot stays false, so a later frame goes on to normal stock
            // handling.
            for( int i=0; i<ParamManager.GetSlotParameter().lines[m_RollIndex].kinds.Length; i++ )
            {
                if( ParamManager.GetSlotParameter().lines[m_RollIndex].kinds[i] == tKind )
                {
                    tIndex = i;
                    break;
                }
            }

            if( tIndex != -1 )
            {
                // Spins only the odd reel out, for 5 seconds, leaving the other two reels where
                // they stopped.
                Slot[m_RollIndex].SetStart( tIndex, tTime );
                sInstance.StopSe();
                sInstance.PlaySe( SLOTSE.REACH, true );

                isSlot = true;
                numRot = 1;     // 一回だけ回転するので1回に設定
                // Raises the count that lowers the chance of another replay in StopSlot; only the
                // Attach methods reset it.
                m_ReplayCount++;
            }

            m_RollIndex = -1;

            return;
        }

        // スロット回転
        if( !isSlot )
        {
            // One stock is used per spin, and only when no spin is running.
            if( slotStock > 0 )
            {
                GUIManager.ShowTutorialSlot();

                PlaySe( SLOTSE.ROTATE, true );

                // Called before the decrement: with slotStock at 3 it lights 3 + (-1) = 2 lamps,
                // matching the value after the next line.
                SerStockLamp( slotStock, -1 );
                slotStock--;

                SlotParameter param = ParamManager.GetSlotParameter();

                // ボス戦用
                SLOT_KIND tKind = m_ForceKind;
                // Random spin: each reel stops at a random index with spin times of 1, 2 and 3
                // seconds. m_Next is set to a non-NONE value so StopSlot still evaluates the
                // outcome.
                if( m_Random )
                {
                    m_Random = false;
                    // ランダムに決定
                    for( int i=0; i<param.lines.Length; i++ )
                    {
                        // クマだけは出ていないので( + 1 )
                        Slot[i].SetStart( UnityEngine.Random.Range( (int)SLOT_KIND.CHERRY, 13 ), i + 1 );
                    }

                    isSlot = true;
                    numRot = 3;
                    m_Next = SLOT_KIND.BIG;
                    
                    return;
                }

                //今、強制的な停止をしていない場合は、パラメータで停止位置を決める
                if( m_ForceKind != SLOT_KIND.NONE )
                {
                    // A forced kind serves one spin only; tKind already holds it.
                    m_ForceKind = SLOT_KIND.NONE;
                }
                if( tKind == SLOT_KIND.NONE )
                {
                    // Without a forced kind, the outcome comes from the slot parameters.
                    tKind = SlotParameter.GetNextPanel();
                }

                if( !Property.release )
                {
                    Debug.Log( "next : " + tKind );
                }

                // Stored so StopSlot knows an outcome is pending; StopSlot then replaces it with
                // what the reels actually show.
                m_Next = tKind;

                // tSpin holds the stop index per reel and tSpinTime its spin time; the default
                // times are 3, 4 and 5 seconds, so the reels stop in order.
                int[] tSpin = new int[param.lines.Length];
                float[] tSpinTime = new float[param.lines.Length];

                m_isFever = false;
                int tRand = -1;
                // A FEVER draw fully hits only when fever is not already running, this is not a
                // second fever spin, and no coinFever objects remain. Otherwise GetFeverContinue
                // decides, and tRand picks which near miss to show if that refuses.
                if( tKind == SLOT_KIND.FEVER )
                {
                    if( !GameStateManager.IsFever( false ) &&
                        m_NowRot != SLOT_KIND.FEVER &&
                        GameObject.FindGameObjectsWithTag( "coinFever" ).Length <= 0 )
                    {
                        m_isFever = true;
                    }
                    else
                    {
                        m_isFever = GameStateManager.getInstance().m_MainGameState.GetFeverContinue();
                        tRand = UnityEngine.Random.Range( 0, 2 );
                    }
                }
                for( int i = 0; i < param.lines.Length; i++ )
                {
                    // デフォルト
                    tSpin[i] = 0;
                    tSpinTime[i] = i + 3;

                    for( int j = 0; j < param.lines[i].kinds.Length; j++ )
                    {
                        // If fever is not running, a FEVER draw skips this block and lands on
                        // every reel through the general hit branch below.
                        if( tKind == SLOT_KIND.FEVER && GameStateManager.IsFever(false) )
                        {
                            // All reels stop on their FEVER panel, and the third reel gets
                            // GetRandRotCount(2, true), so 4 or 5 seconds more.
                            if( m_isFever )
                            {
                                if( param.lines[i].kinds[j] == tKind )
                                {
                                    // あたり
                                    if( i == 2 )
                                    {
                                        tSpinTime[i] += GetRandRotCount(i, true);
                                    }
                                        
                                    tSpin[i] = j;

                                    break;
                                }
                            }
                            else
                            {
                                //また、フィーバーをやるか
                                if (tRand == 0)
                                {
                                    //もし３台目ならハズレを出す
                                    if (i > 1)
                                    {
                                        // tRand 0: the first two reels stop on FEVER and the third
                                        // stops on a random value with 2 or 3 extra seconds,
                                        // giving a near miss.
                                        tSpinTime[i] += GetRandRotCount(i,false);
                                        tSpin[i] = UnityEngine.Random.Range( (int)SLOT_KIND.CHERRY, (int)SLOT_KIND.NUM7 );
                                        break;
                                    }
                                    else
                                    {
                                        if( param.lines[i].kinds[j] == tKind )
                                        {
                                            tSpin[i] = j;
                                            break;
                                        }
                                    }
                                }
                                else if(tRand == 1)
                                {
                                    //2台目以降ならハズレを出す
                                    if (i >= 1)
                                    {
                                        // tRand 1: only the first reel shows FEVER; the other two
                                        // get random stop values.
                                        tSpin[i] = UnityEngine.Random.Range((int)SLOT_KIND.CHERRY, (int)SLOT_KIND.NUM7);
                                        break;
                                    }
                                    else
                                    {
                                        if (param.lines[i].kinds[j] == tKind)
                                        {
                                            tSpin[i] = j;
                                            break;
                                        }
                                    }
                                }
                                else
                                {
                                    // ハズレ
                                    int tKind1 = 0;
                                    // Redraws until each later reel differs from reel 0, so this
                                    // outcome can never show three of a kind.
                                    do
                                    {
                                        tKind1 = UnityEngine.Random.Range((int)SLOT_KIND.CHERRY, (int)SLOT_KIND.NUM7);
                                    } while (i != 0 && tSpin[0] == tKind1);
                                    tSpin[i] = tKind1;
                                    break;
                                }
                            }
                        }
                        else
                        {
                            // はずれ
                            if( tKind == SLOT_KIND.MISS_0 ||
                                tKind == SLOT_KIND.MISS_1 )
                            {
                                // For MISS_0 and MISS_1, reels 1 and 2 are redrawn until they
                                // differ from reel 0, though they may match each other.
                                int tKind1 = 0;
                                do
                                {
                                    tKind1 = UnityEngine.Random.Range( (int)SLOT_KIND.CHERRY, (int)SLOT_KIND.NUM7 );
                                } while( i != 0 && tSpin[0] == tKind1 );
                                tSpin[i] = tKind1;
                                break;
                            }
                            else if( tKind == SLOT_KIND.MISS_2 ||
                                     tKind == SLOT_KIND.MISS_3 )
                            {
                                // For MISS_2 and MISS_3, reel 1 copies reel 0 four times in five
                                // (Range(0, 5) > 0 for 1 to 4), building a near hit that reel 2
                                // then breaks.
                                int tNumber = 0;

                                // 一台目はランダム
                                if( i == 0 )
                                {
                                    tNumber = UnityEngine.Random.Range( (int)SLOT_KIND.CHERRY, (int)SLOT_KIND.NUM7 );
                                }
                                else if( i == 1 )
                                {
                                    // リーチを発生させる
                                    if( UnityEngine.Random.Range( 0, 5 ) > 0 )
                                    {
                                        tNumber = tSpin[0];
                                    }
                                    else
                                    {
                                        tNumber = UnityEngine.Random.Range( (int)SLOT_KIND.CHERRY, (int)SLOT_KIND.NUM7 );
                                    }
                                }
                                else 
                                {
                                    // 一台目で止めた個体と同じならハズレにする
                                    if( tSpin[0] == tSpin[1] )
                                    {
                                        
                                        // Both first reels match, so reel 2 is redrawn until it
                                        // differs and spins 2 seconds longer for suspense.
                                        do
	                                    {
                                            tNumber = UnityEngine.Random.Range( (int)SLOT_KIND.CHERRY, (int)SLOT_KIND.NUM7 );
	                                    } while( tSpin[0] == tNumber );
                                        tSpinTime[i] += 2;
                                    }
                                    else
                                    {
                                        // リーチを発生させる
                                        tNumber = tSpin[0];
                                        // Reels 0 and 1 differ, so reel 2 copies reel 0 and stops
                                        // one second sooner.
                                        tSpinTime[i]--;
                                    }
                                }

                                tSpin[i] = tNumber;
                                break;
                            }
                            // あたり
                            else if( param.lines[i].kinds[j] == tKind )
                            {
                                // Stops on the first panel of the chosen kind; if a line lacks
                                // that kind, tSpin[i] stays 0.
                                tSpin[i] = j;
                            
                                // あたり
                                if( i == 2 )
                                {
                                    // Only the third reel is extended: for a normal hit 5 + 2 or 3
                                    // seconds, for FEVER 5 + 4 or 5.
                                    tSpinTime[i] += GetRandRotCount(i, tKind == SLOT_KIND.FEVER);
                                }
                                break;
                            }
                        }
                    }
                }
                
                // スロットセット
                for ( int i = 0; i < param.lines.Length; i++ )
                {
                    Slot[i].SetStart( tSpin[i], tSpinTime[i] );
                }

                isSlot = true;
				// StopSlot must be called once for each reel before isSlot clears and another
				// stock can be used.
				numRot = 3;	// 3つともまわります
                m_NowRot = tKind;

                m_RotCount++;
            }
        }
    }

    /// <summary>
    /// スロットをストックできるか確認してストック数を増やす
    /// </summary>
    public static bool AttachSlot()
    {
        // Fails once stock would pass stockMax: with stockMax 4 and 4 in stock it returns false
        // and changes nothing.
        if (slotStock + 1 > SlotParameter.Instance.stockMax)
            return false;

        // Lights slotStock + 1 lamps before the increment, so the lamps match the new count.
        sInstance.SerStockLamp(slotStock, +1);
        slotStock++;
        m_ReplayCount = 0;

        if( !Property.release )
        {
            Debug.Log("Slot stock : " + slotStock);
        }
        return true;
    }

    /// <summary>
    /// スロットをストックできるか確認してストック数を増やす
    /// （強制的に止める用）
    /// </summary>
    public static bool AttachSlotForce( SLOT_KIND kind )
    {
        // フェバー以外でストックを増やす
        if( m_NowRot == SLOT_KIND.FEVER )
        {
            // Unlike AttachSlot, this does not check stockMax; it is refused only while a FEVER
            // spin is in progress.
            return false;
        }

        sInstance.SerStockLamp( slotStock, +1 );
        slotStock++;
        m_ReplayCount = 0;

        // スロットの次の生成種類
        m_ForceKind = kind;

        if( !Property.release )
        {
            Debug.Log( "Slot stock : " + slotStock );
        }
        return true;
    }

    /// <summary>
    /// スロットをストックできるか確認してストック数を増やす
    /// （ボス戦用）
    /// </summary>
    public static bool AttachSlotRandom()
    {
        // Always succeeds, with no stockMax check; the next spin taken from stock is the random
        // one.
        sInstance.SerStockLamp( slotStock, +1 );
        slotStock++;
        m_ReplayCount = 0;

		// ランダム生成用
		m_Random = true;

        if( !Property.release )
        {
            Debug.Log( "Slot stock : " + slotStock );
        }
        return true;
    }

    /// <summary>
    /// スロットをストックできるか確認してストック数を増やす
    /// （777確定。ネタ成功報酬） 
    /// </summary>
    public static bool AttachSlotForceSeven()
    {
        // Same refusal rule as AttachSlotForce: returns false while a FEVER spin is in progress.
        return AttachSlotForce( SLOT_KIND.KUMA777 );
    }

    /// <summary>
    /// スロット停止
    /// </summary>
	public static void StopSlot()
	{
        // Each call accounts for one stopped reel; the stop sound plays on every call.
        numRot--;
        sInstance.PlaySe( SLOTSE.STOP, false );
		if( numRot == 0 )
		{
			isSlot = false;
		}

        // Every reel stop restarts the pause, so Update starts nothing new until RollWait after
        // the last stop.
        m_Wait = RollWait;

        SLOT_KIND[] tKinds = new SLOT_KIND[3];
        int lError = 0;
		if( m_Next != SLOT_KIND.NONE )
		{
			bool tAppear = true;
			// If any reel is still spinning, tAppear turns false and only the near-hit sound check
			// below runs.
			for( int i = 0; i < sInstance.Slot.Length; i++ )
			{
				if( sInstance.Slot[i].Started )
				{
					tAppear = false;
					break;
				}

				for( int j = 0; j < ParamManager.GetSlotParameter().lines[0].kinds.Length; j++ )
				{
					Transform tTrs = sInstance.Slot[i].transform.FindChild( "Plane" + j );
					if( tTrs != null )
					{
						if( Mathf.RoundToInt( tTrs.eulerAngles.x ) == 270 )
						{
                            tKinds[i] = ParamManager.GetSlotParameter().lines[i].kinds[j];
							break;
						}
					}
				}
			}

            // With one reel left and the first two showing the same kind, the looping reach sound
            // replaces the rotate sound.
            if(numRot == 1 && tKinds[0] == tKinds[1])
            {
                sInstance.StopSe();
                sInstance.PlaySe(SLOTSE.REACH, true);
            }

			if( tAppear )
			{
                sInstance.StopSe();

				// From here m_Next holds what reel 0 shows, not what Update picked.
				m_Next = tKinds[0];

                // ハズレの場合はリプレイ判定をする
                for( int i=0; i<3; i++ )
                {
                    // lError counts the later reels that differ from reel 0. Reels 1 and 2
                    // matching each other but not reel 0 give 2 and count as a full miss.
                    if( i > 0 && tKinds[0] != tKinds[i] )
                    {
                        lError++;
                    }
                }


                if( lError == 0 )
                {
                    // あたり
                }
                else if( lError == 1 )
                {
                    //0.0 - 1.0でランダムに出た値がReplayPer以下だったら、リプレイフラグを立てる
                    float rand = UnityEngine.Random.Range(0.0f, 1.0f);
                    
                    // With one reel off, a replay may be granted, but never when reel 0 shows
                    // FEVER.
                    if( (rand <  (ReplayPer - (m_ReplayCount * 0.3f))) && tKinds[0] != SLOT_KIND.FEVER )
                    {
                        m_isReplay = true;
                        // Overrides the RollWait pause so the replay starts after half a second.
                        m_Wait = 0.5f;
                        // リーチを消す
                        if( tKinds[0] == tKinds[1] )
                        {
                            // Picks the reel that differs from the other two as the one to spin
                            // again.
                            m_RollIndex = 2;
                        }
                        else if( tKinds[0] == tKinds[2] )
                        {
                            m_RollIndex = 1;
                        }
                        else
                        {
                            m_RollIndex = 0;
                        }
                        // Returns with m_Next still set, so the stop of the replay reel is
                        // evaluated again.
                        return;
                    }
                    else
                    {
                        // はずれ
                        m_Next = SLOT_KIND.MISS_2;
                    }
                    
                }
                else
                {
                    // はずれ
                    m_Next = SLOT_KIND.MISS_0;
                }

                // エフェクト＆サウンド
                if( m_Next != SLOT_KIND.NONE &&
                    m_Next != SLOT_KIND.MISS_0 &&
                    m_Next != SLOT_KIND.MISS_1 &&
                    m_Next != SLOT_KIND.MISS_2 &&
                    m_Next != SLOT_KIND.MISS_3 )
                {
                    // Miss kinds get no hit effect or hit sound; KUMA777 and FEVER get the big-hit
                    // sound instead of the normal one.
                    GameObject.Instantiate( GameStateManager.getInstance().p_EffSlot );
                    
                    // 大アタリ
                    if( m_Next == SLOT_KIND.KUMA777 || 
                        m_Next == SLOT_KIND.FEVER )
                    {
                        sInstance.PlaySe( SLOTSE.BIGHIT, false );
                    }
                    else
                    {
                        sInstance.PlaySe( SLOTSE.HIT, false );
                    }
                }

                // アクションエフェクト
                SlotPanel param = ParamManager.GetSlotPanel( m_Next );
                // Looked up for every result, misses included; nothing is spawned if the panel or
                // its action prefab is not configured.
                if( param != null )
                {
                    GameObject tObj = ParamManager.GetSlotAction( param.actionKind );
                    if( tObj != null )
                    {
                        GameObject.Instantiate( tObj );
                    }
                }

                // Clearing both ends this spin's evaluation and lets AttachSlotForce accept stock
                // again after a FEVER spin.
                m_Next = SLOT_KIND.NONE;
                m_NowRot = SLOT_KIND.NONE;
			}
		}
	}

    /// <summary>
    /// ストックランプの設置
    /// </summary>
    /// <param name="num">現在のストック数</param>
    /// <param name="add">増加されたストック数</param>
    public void SerStockLamp( int num, int add )
    {
        // Lights lamps 0 to num + add - 1 and turns off the rest: num 2 with add +1 lights lamps
        // 0, 1 and 2.
        for( int i=0; i<SlotParameter.Instance.stockMax; i++ )
        {
            if( i < ( num + add ) )
            {
                // 点灯
                StockOn[i].enabled = true;
                StockOff[i].enabled = false;
            }
            else
            {
                // 消灯
                StockOn[i].enabled = false;
                StockOff[i].enabled = true;
            }
        }
    }

    /// <summary>
    /// ループしているＳＥのオブジェクトを格納
    /// </summary>
    private GameObject m_SeObj;
    /// <summary>
    /// ループしているＳＥのオブジェクトを取得
    /// </summary>
    public GameObject GetSeObj()
    {
        // Returns the last looping sound started, or null after StopSe.
        return m_SeObj;
    }

    /// <summary>
    /// スロットのＳＥを演奏
    /// </summary>
    /// <param name="num">演奏したい番号</param>
    public void PlaySe( SLOTSE num, bool loop )
    {
        // An unknown index and any call during fever play nothing, and the looping reference is
        // left unchanged.
        if( SlotSe == null || (int)num >= SlotSe.Length )
        {
            return;
        }

        if( GameStateManager.IsFever( false ) )
        {
            return;
        }

        GameObject obj = (GameObject)GameObject.Instantiate( SlotSe[(int)num] );
        // ループ
        if( loop )
        {
            // Only looping sounds are stored. A new loop replaces the reference, so StopSe
            // destroys only the latest one; one-shot sounds are never tracked.
            m_SeObj = obj;
            // The sound prefab must carry a Sound component.
            m_SeObj.GetComponent<Sound>().m_Loop = loop;
        }

    }

    /// <summary>
    /// スロットのＳＥを止める 
    /// </summary>
    public void StopSe()
    {
        if( m_SeObj == null ) return;

        // Destroying the object ends the looping sound, and clearing the field makes later calls
        // do nothing.
        GameObject.Destroy( m_SeObj );
        m_SeObj = null;
    }

    public int GetRandRotCount(int index, bool fever)
    {
        // Integer Range excludes the upper bound: for index 2, fever gives 4 or 5 and a normal hit
        // gives 2 or 3.
        if (fever) return UnityEngine.Random.Range(index + 2,index + 4);
        return UnityEngine.Random.Range(index, index + 2 );
    }

};
