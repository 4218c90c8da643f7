// The scene's Slot part: the slot machine (SlotManager, three reels, stock lamps, sounds), the bonus actions (SlotParam's
// actionList by ACTION_KIND, the tray's and the level-up messages' actions), the sweets (Resources Food/FoodNNN), the map
// piece, the fever's GUI parts (FEVER message, combo, summary, candy dialog), and the start's `list` command.
// The machine stands behind the bear's stage, facing the main camera.
using System;
using UnityEngine;

static partial class Scene {
	static void BuildSlot() {
		// reel j's planes: SlotTest turns the reel to -j*360/L (Euler x) to show plane j, and SlotManager.StopSlot reads the
		// plane whose eulerAngles.x is 270: plane j sits at j*360/L - 90
		SlotManager slot = Add<SlotManager>("SlotManager", null, 0, KumaY + 3, 8);
		GameObject sm = slot.gameObject;
		int reels = SlotParam.lines.Length, planes = SlotParam.lines[0].kinds.Length;
		slot.Slot = new SlotTest[reels];
		for (int i = 0; i < reels; i++) {
			GameObject reel = Obj("Reel" + i, sm, i - 1, 0, 0);
			Clips(reel, 0.3f, "SlotStart");
			slot.Slot[i] = Add<SlotTest>("Slot", reel);
			for (int j = 0; j < planes; j++)
				Obj("Plane" + j, slot.Slot[i].gameObject).transform.localRotation = Quaternion.Euler(j * 360f / planes - 90, 0, 0);
		}
		slot.StockOn = new Renderer[SlotParam.stockMax];
		slot.StockOff = new Renderer[SlotParam.stockMax];
		for (int i = 0; i < SlotParam.stockMax; i++) {
			slot.StockOn[i] = Add<Renderer>("StockOn" + i, sm, -1.4f + 0.4f * i, -1, 0);
			slot.StockOff[i] = Add<Renderer>("StockOff" + i, sm, -1.4f + 0.4f * i, -1, 0);
		}
		slot.SlotSe = new GameObject[] { Sound("SlotSeReach"), Sound("SlotSeRotate"), Sound("SlotSeStop"), Sound("SlotSeHit"), Sound("SlotSeBigHit", 2) };

		// the actions by ACTION_KIND
		Spawner sp = CoinSpawner;
		GameObject[] act = SlotParam.actionList;
		ActionAddCoin add = Add<ActionAddCoin>("ActionAddCoin");
		add.coinPrefab = sp.coinPrefab;
		add.coinPrefabs = new Transform[0];
		add.addCoinCount = 4;
		act[(int)ACTION_KIND.ADD_COIN] = Prefab(add.gameObject);
		ActionCoin4 c4 = Add<ActionCoin4>("ActionCoin4");
		c4.coinPrefab = sp.coinPrefab; c4.coinSilverPrefab = sp.coinSilverPrefab; c4.coinBigPrefab = sp.coinBigPrefab; c4.coinSlotPrefab = sp.coinSlotPrefab;
		act[(int)ACTION_KIND.COIN4] = Prefab(c4.gameObject);
		ActionCoinCenter4 cc4 = Add<ActionCoinCenter4>("ActionCoinCenter4");
		cc4.coinPrefab = sp.coinPrefab; cc4.coinSilverPrefab = sp.coinSilverPrefab; cc4.coinBigPrefab = sp.coinBigPrefab; cc4.coinSlotPrefab = sp.coinSlotPrefab;
		act[(int)ACTION_KIND.COIN_CENTER4] = Prefab(cc4.gameObject);
		// the big coin dropped from CoinPointBig shakes the stand when it lands
		ActionCoinBig big = Add<ActionCoinBig>("ActionCoinBig");
		big.coinBigPrefab = Coin("CoinBig", "coinBig");
		Add<CoinShake>(big.coinBigPrefab.gameObject).sound = Sound("SoundShake");
		act[(int)ACTION_KIND.COIN_BIG] = Prefab(big.gameObject);
		ActionCoinCh ch = Add<ActionCoinCh>("ActionCoinCh");
		ch.coinPrefab = sp.coinPrefab; ch.coinSilverPrefab = sp.coinSilverPrefab; ch.coinBigPrefab = sp.coinBigPrefab; ch.coinSlotPrefab = sp.coinSlotPrefab;
		ch.particle = Particle("ParticleCoinChange", true).transform;
		act[(int)ACTION_KIND.COIN_CH] = Prefab(ch.gameObject);
		ActionLong lng = Add<ActionLong>("ActionLong");
		lng.sound = Sound("SoundLong");
		lng.particle = Particle("ParticleLong", true);
		act[(int)ACTION_KIND.LONG] = Prefab(lng.gameObject);
		act[(int)ACTION_KIND.WALL] = Prefab(Add<ActionWall>("ActionWall").gameObject);
		act[(int)ACTION_KIND.ADD_FOOD] = Prefab(Add<ActionAddFood>("ActionAddFood").gameObject);
		act[(int)ACTION_KIND.ADD_PIECE] = Prefab(Add<ActionAddPiece>("ActionAddPiece").gameObject);
		ActionAddCoin fever = Add<ActionAddCoin>("ActionFeverCoin");
		fever.coinPrefab = sp.coinFeverPrefab;
		fever.coinPrefabs = new Transform[0];
		fever.addCoinCount = 1;
		act[(int)ACTION_KIND.FEVER_COIN] = Prefab(fever.gameObject);

		// a silver coin in the tray changes a coin, a big one drops four; level-up messages bring their action
		Tray.actionCoinCh = act[(int)ACTION_KIND.COIN_CH].transform;
		Tray.actionCoinCenter4 = act[(int)ACTION_KIND.COIN_CENTER4].transform;
		Gui.MessageItems[(int)MESSAGETYPE.LVUPWALL].GetComponent<MessageBg>().prizeEvent = act[(int)ACTION_KIND.WALL];
		Gui.MessageItems[(int)MESSAGETYPE.MANY].GetComponent<MessageBg>().prizeEvent = act[(int)ACTION_KIND.COIN4];
		Gui.MessageItems[(int)MESSAGETYPE.LVUPBIG].GetComponent<MessageBg>().prizeEvent = act[(int)ACTION_KIND.COIN_BIG];

		// sweets and map pieces drop here; sweet i is Resources Food/Food<i:D3>, named Food<i:D2> as CreateSweets names it
		Obj("SweetsSpawnPoint", null, 1.5f, KumaY + 2.5f, 0);
		GameObject hit = Sound("SoundSweetHit");
		for (int i = 0; i < SweetsState.MAX_SWEETS_NUM; i++) {
			GameObject f = Obj("Food" + i.ToString("D2"));
			f.tag = "sweets";
			f.layer = PushObject;
			Add<Rigidbody>(f);
			Box(f, 0.8f, 0.8f, 0.8f);
			Add<SweetSound>(f).sound = hit;
			Host.AddResource("Food/Food" + i.ToString("D3"), f);
		}
		GameObject piece = Obj("Piece");
		piece.layer = PushObject;
		Add<Rigidbody>(piece);
		Box(piece, 0.8f, 0.2f, 0.8f);
		Host.AddResource("Piece/Piece", piece);

		// fever: the FEVER message's combo parts (hidden by Show, shown by ShowCountUp; the count is written by SetNumber, an
		// animation event), the summary at the end, the combo's label
		MessageFeverBg fm = Gui.FeverMessage.GetComponent<MessageFeverBg>();
		fm.ComboBg = Add<exSprite>("ComboBg", Gui.FeverMessage, 0, -60).gameObject;
		fm.comboTextEx = Text("ComboText", Gui.FeverMessage, 0, -60);
		fm.ComboText = fm.comboTextEx.gameObject;
		Text("Label", Gui.FeverComboComponet, 0, 0, "COMBO");
		Gui.FeverEnd = Obj("FeverEnd", Messages, 0, -100);
		Clips(Gui.FeverEnd, 3, "FeverEnd").playAutomatically = true;
		Add<AnimationEndDeactive>(Gui.FeverEnd);
		Text("Label", Gui.FeverEnd, 0, 40, "FEVER COINS");
		Gui.FeverEndNum = Text("FeverEndNum", Gui.FeverEnd).gameObject;
		Gui.FeverEnd.SetActiveRecursively(false);

		// the fever candy dialog (shown by activating it): Yes uses a candy, No closes it
		GameObject dialog = Gui.FeverCandyDialog;
		dialog.transform.localPosition = Vector3.zero;
		Text("Label", dialog, 0, 60, "FEVER CANDY?");
		Button("Yes", dialog, -80, -40);
		Button("No", dialog, 80, -40);
		dialog.SetActiveRecursively(false);
	}
}
