// The scene's GUI: GUIManager with GUIController, the HUD (FacePanel), messages, the EZ GUI panels.
// The UI camera is orthographic: world x -240..240, y -400..400 is the 480 x 800 screen; off-screen panels wait at x 1000.
using System;
using UnityEngine;

static partial class Scene {
	public static GUIManager Gui;
	public static GameObject FacePanel, Messages;

	// a message shown by GUIManager (MessageBg): inactive, with its label as art
	static GameObject Message(string name, string label, float seconds = 2) {
		// The message is parented under Messages, so BuildGui must create Messages before its
		// first call here.
		GameObject g = Obj(name, Messages, 0, 100);
		g.layer = UI;
		Add<MessageBg>(g).callCount = 1;
		Clips(g, seconds, name);
		Text("Label", g, 0, 0, label);
		// This comes after the label is added, so the label is deactivated along with the message.
		g.SetActiveRecursively(false);
		return g;
	}
	// an object that hides itself when its animation ends
	static GameObject Tutorial(string name, GameObject parent) {
		// Tutorials sit at y -200, below the screen centre.
		GameObject g = Obj(name, parent, 0, -200);
		g.layer = UI;
		Clips(g, 2, name);
		Add<AnimationEndDestroy>(g);
		return g;
	}
	// a panel that TweenMover moves in from x 1000 (or the given TweenMover kind)
	static T Panel<T>(string name, GameObject parent = null) where T : TweenMover {
		// x 1000 lies far right of the visible -240..240, so the panel starts off screen.
		T t = Add<T>(name, parent, 1000, 0);
		t.m_ListObjPosDef = Vector3.zero;
		t.m_ListObjPosToIn = new Vector3(1000, 0, 0);
		t.m_ListObjScaDef = Vector3.one;
		t.m_ListObjScaToIn = Vector3.zero;
		return t;
	}

	static void BuildGui() {
		GameObject go = Obj("GUIManager");
		Gui = Add<GUIManager>(go);
		// GUIController and UIManager sit on the same object as GUIManager and share the UI camera
		// and the UI layer mask.
		GUIController ctrl = Add<GUIController>(go);
		ctrl.UICamera = UICamera;
		ctrl.GUILayerMask = 1 << UI;
		Add<UIManager>(go).uiCameras = new Camera[] { UICamera };
		Gui.UICamera = UICamera;
		Gui.ParamEditor = ParamEditor;
		Gui.spawner = CoinSpawner;
		Gui.LocalizeMaterial = new Material();
		Gui.CoinLocalizeMaterial = new Material();
		Gui.HelpMaterial = new Material();
		Gui.UraMaterial = new Material();
		// This finds the object BuildField made; if BuildField has not run, Find returns null and
		// GetComponent throws.
		Gui.m_SoundMan = GameObject.Find("SoundManager").GetComponent<SoundManager>();
		Gui.SoundGetLevel3 = Sound("SoundGetLevel3");
		Gui.SoundFeverStart = Sound("SoundFeverStart");
		Gui.SoundNewDance = Sound("SoundNewDance");
		Gui.SoundConti3 = Sound("SoundConti3");
		Gui.SoundWallGet = Sound("SoundWallGet");
		Gui.SoundSpecialCoinGet = Sound("SoundSpecialCoinGet");
		Gui.SoundButton000 = Sound("SoundButton000");

		// HUD
		FacePanel = Obj("FacePanel");
		Gui.FacePanel = FacePanel;
		// y 360 is near the top edge (400): coin count top left, level in the centre, cloth top
		// right at x 160.
		Gui.CoinBg = Obj("CoinBg", FacePanel, -160, 360);
		Clips(Gui.CoinBg, 0.5f, "CoinBg");
		Gui.TextCoinNum = Text("TextCoinNum", Gui.CoinBg);
		Gui.TextCoinUpCounter = Text("TextCoinUpCounter", Gui.CoinBg, 0, -30);
		Gui.TextPlayerLevel = Text("TextPlayerLevel", FacePanel, 0, 360);
		Gui.TextPlayerExp = Text("TextPlayerExp", FacePanel, 0, 330);
		Gui.GaugePlayerExp = Obj("GaugePlayerExp", FacePanel, 0, 340).transform;
		Gui.CurrentCloth = Add<exSprite>("CurrentCloth", FacePanel, 160, 360);
		Gui.TextClothLevel = Text("TextClothLevel", FacePanel, 160, 330);
		Gui.TopPanelCoins = new GameObject[CoinState.allowMaxNum];
		// There is one icon per CoinState.allowMaxNum, 40 apart from x -60, so icon 3 sits at x
		// 60.
		for (int i = 0; i < Gui.TopPanelCoins.Length; i++) Gui.TopPanelCoins[i] = Obj("TopPanelCoin" + i, FacePanel, -60 + 40 * i, 300);
		Gui.HungryMetor = Add<exSpriteBorder>("HungryMetor", FacePanel, -200, 0);
		Gui.HungryPosition = Add<exViewportPosition>("HungryPosition", FacePanel, -200, 0);
		Clips(Gui.HungryPosition.gameObject, 1, "HungryFull");
		// The NO COIN text sits at screen centre, with TouchHere 100 below it.
		Gui.NoCoin = Text("NoCoin", FacePanel, 0, 0, "NO COIN").gameObject;
		Gui.TouchHere = Button("TouchHere", FacePanel, 0, -100);
		// MenuButton and FeverCandy take the bottom corners at y -360.
		Gui.MenuButton = Button("MenuButton", FacePanel, 200, -360);
		Gui.FeverCandy = Button("FeverCandy", FacePanel, -200, -360);
		Text("Num", Gui.FeverCandy);
		// Both gauges are parked off screen at x 1000.
		Gui.DanceCollectionGauge = Control<UIProgressBar>("DanceCollectionGauge", FacePanel, 1000, 0);
		Gui.PrizeCollectionGauge = Control<UIProgressBar>("PrizeCollectionGauge", FacePanel, 1000, 0);
		foreach (string n in new[] { "CollectionNewIcon", "CostumeNewIcon", "MainCostumeNewIcon", "DanceNewIcon", "FoodNewIcon", "StageNewIcon", "EndingNewIcon" })
			typeof(GUIManager).GetField(n).SetValue(Gui, Obj(n, FacePanel, 1000, 0));
		foreach (string n in new[] { "TutFeverCandy", "TutCompMapPiece", "TutCostumeMAX", "TutNewDance" })
			typeof(GUIManager).GetField(n).SetValue(Gui, Tutorial(n, FacePanel));

		// what is shown over the HUD, outside FacePanel
		GameObject over = Obj("Overlay");
		Gui.TutorialController = Obj("TutorialController", over);
		Gui.TutFever = Tutorial("TutFever", over);
		Gui.TutFeverChance = Tutorial("TutFeverChance", over);
		// Unlike the FacePanel tutorials, these two start inactive.
		Gui.TutFever.SetActive(false);
		Gui.TutFeverChance.SetActive(false);
		// DanceName is a UIButton kept only as a GameObject and hidden at start.
		Gui.DanceName = Control<UIButton>("DanceName", over, 0, 250).gameObject;
		Gui.DanceName.SetActive(false);
		Gui.EndingMessage = Obj("EndingMessage", over);
		Gui.EndingPrefab = Prefab(Obj("EndingPrefab"));
		Gui.MessageCoin = Obj("MessageCoin", over, 0, 200);
		Gui.MessageCoins = new GameObject[4];
		// The index order of MessageCoins is 0 for +1, 1 for +2, 2 for +5 and 3 for SLOT.
		string[] plus = { "+1", "+2", "+5", "SLOT" };
		for (int i = 0; i < 4; i++) {
			GameObject m = Obj("MessageCoin" + plus[i]);
			Clips(m, 1, "MessageCoin");
			// playAutomatically makes each instance start its default clip when it is enabled.
			m.animation.playAutomatically = true;
			Add<AnimationEndDeactive>(m);
			Text("Label", m, 0, 0, plus[i]);
			Gui.MessageCoins[i] = Prefab(m);
		}
		Gui.MenuList = Obj("MenuList", over, 1000, 0);
		Clips(Gui.MenuList, 0.3f, "MenuOpen", "MenuClose");
		Gui.FeverCandyDialog = Obj("FeverCandyDialog", over, 1000, 0);
		Clips(Gui.FeverCandyDialog, 0.3f, "MenuOpen", "MenuClose");

		// messages, indexed by MESSAGETYPE; 16 is the ura mode's last level
		Messages = Obj("Messages", over);
		Gui.MessageItems = new GameObject[17];
		for (int i = 0; i < 17; i++) {
			// Slots 0..15 take their MESSAGETYPE member name; slot 16 is named by hand, giving
			// MessageURAMODEMAX with label URAMODEMAX.
			string n = i == 16 ? "URAMODEMAX" : ((MESSAGETYPE)i).ToString();
			Gui.MessageItems[i] = Message("Message" + n, n);
		}
		Gui.PrizeMessage = Message("PrizeMessage", "PRIZEGET");
		// The prize and piece messages both hold a sprite named PrizeImage, under different
		// parents.
		Add<exSprite>("PrizeImage", Gui.PrizeMessage);
		Gui.PrizeMessageText = Text("PrizeMessageText", Gui.PrizeMessage, 0, -40).gameObject;
		Gui.PieceeMessage = Message("PieceeMessage", "PIECE");
		Add<exSprite>("PrizeImage", Gui.PieceeMessage);
		Gui.FeverMessage = Obj("FeverMessage", Messages, 0, 100);
		Add<MessageFeverBg>(Gui.FeverMessage);
		Clips(Gui.FeverMessage, 2, "MessageFever", "MessageFeverCountUp");
		Text("Label", Gui.FeverMessage, 0, 0, "FEVER");
		// It is deactivated after its label and component are added, like the messages built by
		// Message.
		Gui.FeverMessage.SetActiveRecursively(false);
		Gui.FeverComboComponet = Obj("FeverCombo", Messages, 0, 100);
		Add<FeverCombo>(Gui.FeverComboComponet);
		Clips(Gui.FeverComboComponet, 2, "MessageFeverComboStart", "MessageFeverComboSelectSuccess", "MessageFeverComboSelectFailed");
		Gui.FeverComboComponet.SetActiveRecursively(false);

		// the EZ GUI panels that GUIManager finds under UIPanelManager, and the collection list's items
		GameObject panels = Obj("UIPanelManager", null, 1000, 0);
		Add<UIPanelManager>(panels);
		foreach (string n in new[] { "GUICollection", "GUIHelp", "GUIOption" }) {
			GameObject p = Obj(n, panels);
			Add<UIPanel>(p);
			// GUIHelp gets a HelpList; GUICollection and GUIOption both get a CollectionList.
			Add<UIScrollList>(Obj(n == "GUIHelp" ? "HelpList" : "CollectionList", p));
			p.SetActive(false);
		}
		Gui.DanceItemListButtonRowCount = 4;
		Gui.DanceItemListButtonOffsetX = -150;
		Gui.DanceItemListButtonDeltaX = 100;
		GameObject dance = Obj("DanceItemButton");
		dance.layer = UI;
		Box(dance, 90, 90, 1);
		Add<UIButton>(dance).scriptWithMethodToInvoke = null;
		DanceListItemButton d = Add<DanceListItemButton>(dance);
		d.label = Add<SpriteText>("Label", dance, 0, -40);
		d.thumb = Add<SimpleSprite>("Thumb", dance);
		// The dance button is built once and handed over as a prefab; its label sits 40 below the
		// 90 x 90 box.
		Gui.DanceItemButton = Prefab(dance);
		GameObject prize = Obj("PrizeListItem");
		prize.layer = UI;
		PrizeListItem pi = Add<PrizeListItem>(prize);
		pi.thumb = new UIButton[3];
		pi.label = new SpriteText[3];
		pi.count = new SpriteText[3];
		for (int j = 0; j < 3; j++) {
			// The three thumbs are 150 apart, at x -150, 0 and 150, each with its label 70 below
			// and its count 90 below.
			pi.thumb[j] = Control<UIButton>("Thumb" + j, prize, -150 + 150 * j, 0, 120, 120);
			pi.label[j] = Add<SpriteText>("Label" + j, prize, -150 + 150 * j, -70);
			pi.count[j] = Add<SpriteText>("Count" + j, prize, -150 + 150 * j, -90);
		}
		pi.description = Add<SpriteText>("Description", prize, 0, -110);
		pi.star = Control<UIStateToggleBtn>("Star", prize, 200, 50);
		// Like the dance button, the prize row becomes a prefab; its star toggle sits top right at
		// (200, 50).
		Gui.PrizeListItemPrefab = Prefab(prize);
		foreach (string n in new[] { "DanceHeader", "PrizeHeader", "DanceItemList" }) {
			GameObject h = Obj(n);
			h.layer = UI;
			// DanceItemList is the only one without a Percent label.
			if (n != "DanceItemList") Add<SpriteText>("Percent", h);
			// Each object is registered under Collection/<name>, for example
			// Collection/DanceHeader.
			Host.AddResource("Collection/" + n, h);
		}

		// the help panel (TweenMover with GUIHelp), its texts by GameStrings id
		GUIHelp help = Panel<GUIHelp>("Help");
		Gui.Help = help;
		foreach (string n in new[] { "Help_0", "Help_1", "Help_2", "Help_3_0", "Help_3_1", "Help_4", "Help_5", "Help_6" })
			typeof(GUIHelp).GetField(n).SetValue(help, Text(n, help.gameObject));
	}
}
