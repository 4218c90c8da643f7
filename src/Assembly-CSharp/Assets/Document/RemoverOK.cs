/*
 * Collection trigger that credits coins, prizes and pieces for objects entering it, and pays
 * queued coins into CoinState over several frames. On entry it spawns a hit effect and may force
 * the fever slot. It then reads the object's name prefix or the parent's tag, records prize, piece
 * or coin state, and renames the object with fs_, fp_ or fc_; it does not destroy anything itself.
 * Coin pickups and purchases pile up in counters that Update drains one coin at a time. Update
 * also shows the level-up image whenever LvState reports a level-up.
 */
using UnityEngine;

public class RemoverOK : MonoBehaviour
{
	public GameObject particl;
	public Transform ExplosionSound;
	public Transform plusOneImage;
	public Transform plusTwoImage;
	public Transform plusFiveImage;
	public Transform lvUpImage;
	public Transform kumaLvUpImage;
	public Transform actionCoinCh;
	public Transform actionWall;
	public Transform actionCoin4;
	public Transform actionCoinCenter4;

	/// <summary>
	/// Time.time of the last counted coin pickup, used by the three-in-a-row check in
	/// OnTriggerEnter.
	/// </summary>
	private float oldCoinTime;
	private double continuationSpanms = 700;
	private int continuation;
	/// <summary>
	/// Coins earned by pickups but not yet paid into CoinState; Update drains it one at a time.
	/// </summary>
	private int addCoinNum;
	/// <summary>
	/// Purchased coins not yet paid out, kept in PlayerPrefs under the save-version key so the
	/// balance survives a restart.
	/// </summary>
	private int boughtCoinNum;
	private float coinAddDate;
	private float coinBoughtDate;

	// Use this for initialization
	void Start ()
	{
		oldCoinTime = -0.1f;
		continuation = 0;
		coinAddDate = 0f;
		coinBoughtDate = 0f;

		boughtCoinNum = PlayerPrefs.GetInt (Property.SaveVersion () + "boughtCoinNum", 0);
	}

	// Update is called once per frame
	void Update ()
	{	
		if (addCoinNum > 0) {
			coinAddDate += Time.deltaTime;
			// Pays at most one coin per frame once more than 150 ms has built up. At 60 fps, about
			// 0.0167 s per frame, that is every 9th frame, and resetting to zero drops the
			// overshoot.
			if (coinAddDate * 1000 > 150) {
				addCoinNum--;
				CoinState.add (1);
				GUIManager.SetMessageCoin (1);
				Instantiate (ExplosionSound);
				coinAddDate = 0f;
			}
		}

		// Bought coins are held back while the main camera's "Camera" animation plays, and the
		// stored count is rewritten after every payout.
		if (boughtCoinNum > 0 
			&& Camera.main.animation.IsPlaying("Camera") != true) {
			coinBoughtDate += Time.deltaTime;
			if (coinBoughtDate * 1000 > 150) {
				boughtCoinNum--;
				CoinState.buy (1);
				GUIManager.SetMessageCoin (1);
				Instantiate (ExplosionSound);
				coinBoughtDate = 0f;
				PlayerPrefs.SetInt (Property.SaveVersion () + "boughtCoinNum", boughtCoinNum);
			}
		}

		if (LvState.getLvupFlag ()) {
			//レベルアップ演出.
			Instantiate (lvUpImage);
			Native.TrackLevelCount (LvState.getLv ());

			if (LvState.getLv () >= 8) {
				GameStateManager.getInstance ().m_MainGameState.AttachSevenFl = true;
			}
		}
	}

	void OnTriggerEnter (Collider other)
	{
		//衝突エフェクト表示.
		Instantiate (particl, other.transform.position + Vector3.up * 2, other.transform.rotation);

		// Outside fever, when FeverCoinFirst is set and no "coinFever" objects are left in the
		// scene, the fever slot is forced.
		if (GameStateManager.getInstance ().m_MainGameState.IsFever (false) != true
			&& GameStateManager.getInstance ().m_MainGameState.FeverCoinFirst) {
			if (GameObject.FindGameObjectsWithTag ("coinFever").Length <= 0) {
				SlotManager.AttachSlotForce (SLOT_KIND.FEVER);
			} 
		}
		
		string objName = other.gameObject.name;
		
		// Prizeで先頭文字が Food なら削除対象.
		bool parentIsPrize = other.transform.parent != null && other.transform.parent.gameObject.name.StartsWith ("Food");
		bool parentIsPiece = other.transform.parent != null && other.transform.parent.gameObject.name.StartsWith ("Piece");

		if (objName.StartsWith ("Food") || parentIsPrize) {
			if (!parentIsPrize) {
				// The digits after "Food" are the prize index; for example "Food12(Clone)" gives
				// 12. int.Parse throws if anything else is left.
				string num = objName.Replace ("Food", string.Empty).Replace ("(Clone)", string.Empty);
				int prizeNum = int.Parse (num);
				updatePrizeState (prizeNum);
				GUIManager.SetPrizeMessage (prizeNum);
				other.gameObject.name = "fs_" + other.gameObject.name;
			} else {
				GameObject parentObj = other.transform.parent.gameObject;
				objName = parentObj.name;
				string num = objName.Replace ("Food", string.Empty).Replace ("(Clone)", string.Empty);
				int prizeNum = int.Parse (num);
				updatePrizeState (prizeNum);
				GUIManager.SetPrizeMessage (prizeNum);
				//子要素も含め、タグを外して再度当たり判定が発生しないようにする.
				Collider[] cols = parentObj.GetComponentsInChildren<Collider>();
				foreach(Collider col in cols ) {
					col.gameObject.tag = "fall";
				}
				// The "fs_" prefix stops parentIsPrize from matching on later hits by the same
				// parent.
				parentObj.name = "fs_" + parentObj.name;
			}
		} else if (objName.StartsWith ("Piece") || parentIsPiece) { 
			// Piece numbers pack stage and piece together: "Piece2015(Clone)" gives 2015, so stage
			// is 2015/1000 = 2 and piece is 2015%1000 = 15.
			int pieceNum = int.Parse ((parentIsPiece ? other.transform.parent.gameObject.name : objName).Replace ("Piece", string.Empty).Replace ("(Clone)", string.Empty));
			int stageNum = pieceNum / 1000;
			int num = pieceNum % 1000;
			if(Property.release != true) {
				Debug.Log ("GetPiece!   Stage : " + stageNum + " / Piece" + num);
			}
			if(parentIsPiece != true) {
				other.gameObject.name = "fp_" + other.gameObject.name;
			} else {
				//子のオブジェクトと認識させたいので親に付ける.
				GameObject parentObj = other.transform.parent.gameObject;
				parentObj.name = "fp_" + parentObj.name;
			}
			GUIManager.SetPieceMessage (pieceNum);
			PieceState.AddPiece (stageNum, num);
		} else {
			// It runs before the tag check, so objects that hit the returns below still add
			// experience.
			ClothState.AddClothExp ();	//これ以下のオブジェクトは対象外なのでEXPは正しく加算する.

			// コインで先頭が coin の時はコインゲット.
			string tag = other.gameObject.tag;

			// Coins are counted only through their child colliders; the coin kind comes from the
			// parent's tag.
			if (tag == "childCollider") {
				tag = other.transform.parent.tag;
				
				// For coin and coinLong the payout is the parent's local Y scale truncated, so a
				// scale of 3.0 queues 3 coins and 0.9 queues none.
				float coinHeight = other.transform.parent.transform.localScale.y;
				switch (tag) {
				case "coin":
				case "coinLong":                       //縦長のもの（下位互換用）.
					addCoinNum += (int)coinHeight;
					break;
				case "coinSilver":                     //クマロケットのもの.
					Instantiate (ExplosionSound, this.transform.position, Quaternion.identity);
					CoinState.add (2);
					GUIManager.SetMessageCoin (2);
					Instantiate (actionCoinCh);
					break;
				case "coinSlot":                        //ラッキースロット.
					Instantiate (ExplosionSound, this.transform.position, Quaternion.identity);
					CoinState.add (1);
					GUIManager.SetMessageCoin (-1);
					SlotManager.AttachSlot ();
					GUIManager.ShowTutorialSlot();
					break;
				case "coinBig":                     //コイン大発射のもの.
					Instantiate (ExplosionSound, this.transform.position, Quaternion.identity);
					CoinState.add (5);
					GUIManager.SetMessageCoin (5);
					Instantiate (actionCoinCenter4);
					break;
				case "coinBox":                    //ボックス内部のコイン.
					GUIManager.SetMessage (MESSAGETYPE.WALL);
					break;
				case "coinFever":                    //フィーバータイムのコイン.
					addCoinNum += 1;
					if (Property.combo != true) {
						GameStateManager.getInstance ().SetFeverCoin (other.transform.parent.transform.position, false);
					} else {
						GameStateManager.getInstance ().SetFeverCoin (other.transform.parent.transform.position, true);
					}

					break;
				case "coinBlue":                     //長押し一段目.
					addCoinNum += 1;
					GUIManager.SetMessage (MESSAGETYPE.LONG);
					break;
				case "coinRed":                      //長押し二段目（ここでカレッジタイム突入）.
					addCoinNum += 1;
					GUIManager.SetMessage (MESSAGETYPE.BIG);
					break;
				// Any other parent tag returns here, including the "fall" set below on a counted
				// coin, so a coin is never paid twice and CheckUnlock is skipped.
				default:
					return;
				}
				
				// 連続してCoinを取得時、演出.
				float spantime = Time.time - oldCoinTime;
				// Example: pickups at 10.0, 10.5 and 11.0 s push the streak to 1, 2, 3, which
				// shows COIN3 and restarts it. A gap of 700 ms or more resets the streak to 1.
				if (spantime * 1000 < continuationSpanms) {
					continuation++;
				} else {
					continuation = 1;
				}
				oldCoinTime = Time.time;
				if (continuation == 3) {
					continuation = 0;
					GUIManager.SetMessage (MESSAGETYPE.COIN3);
					oldCoinTime = 0f;
				}
				
				// Coinで先頭文字が coin の時は削除&反映.
				other.transform.parent.gameObject.name = "fc_" + other.transform.parent.gameObject.name;
				other.transform.parent.gameObject.tag = "fall";
			} else {
				return;
			}
		}

		ClothState.CheckUnlock ();
	}
	
	void updatePieceState (int num)
	{
	}
	
	/// <summary>
	/// Queues the prize index and credits that prize's point value to its count.
	/// </summary>
	void updatePrizeState (int tagNum)
	{
		SweetsState.enqueuePrize (tagNum);			//get.
		SweetsState.addSweetsNum (tagNum, SweetsState.getPrizePointByIndex (tagNum));//0回目.
	}

	/// <summary>
	/// Only queues and saves the purchase; Update pays it out coin by coin.
	/// </summary>
	public void BuyCoins (int n)
	{
		boughtCoinNum += n;//セーブのロードより後で呼ばれると初めだけ反映に失敗するので先に加算.
		PlayerPrefs.SetInt (Property.SaveVersion () + "boughtCoinNum", boughtCoinNum);
		PlayerPrefs.Save ();
	}

}
