// The scene's menu (MenuList from the HUD's MenuButton) and its screens: help, options, shop, friend, ranking; the
// GUI dialog (Resources "GUI/Dialog") and the Facebook post manager. Screens are TweenMover panels at z -10, so their
// buttons lie in front of the menu's; labels on buttons are their art.
using System;
using UnityEngine;

static partial class Scene {
	// a GUIController button with its label
	static GameObject Labelled(string name, GameObject parent, float x, float y, string label) {
		GameObject b = Button(name, parent, x, y);
		Text("Label", b, 0, 0, label);
		return b;
	}
	// a TweenMover screen in front of the menu
	static T MenuScreen<T>(string name) where T : TweenMover {
		T t = Panel<T>(name);
		t.gameObject.layer = UI;
		t.transform.localPosition = new Vector3(1000, 0, -10);
		return t;
	}
	// a list view: clip/list under it, rows made from the prefab at Start
	static T ListView<T>(string name, GameObject parent, float y) where T : Component {
		T v = Add<T>(name, parent, 0, y);
		v.gameObject.layer = UI;
		Obj("list", Add<exSoftClip>("clip", v.gameObject).gameObject);
		Set(v, "p_UICamera", UICamera);
		Set(v, "p_ScrollLayer", (LayerMask)(1 << UI));
		return v;
	}

	static void BuildMenu() {
		// the menu: shown from MenuButton (MenuOpen), hidden when MenuClose has played
		GameObject menu = Gui.MenuList;
		menu.layer = UI;
		menu.transform.localPosition = Vector3.zero;
		Labelled("HelpButton", menu, 0, 200, "HELP");
		Labelled("OptionButton", menu, 0, 120, "OPTION");
		Labelled("ShopButton", menu, 0, 40, "SHOP");
		Labelled("FriendButton", menu, 0, -40, "FRIEND");
		Labelled("RankingButton", menu, 0, -120, "RANKING");
		Labelled("MenuCloseButton", menu, 0, -200, "CLOSE");
		Labelled("BackButton", menu, -180, 340, "BACK");	// back from any menu screen
		Gui.MenuEndingNewIcon = Obj("MenuEndingNewIcon", menu, 60, -270);
		menu.SetActive(false);

		// help: pages Page0..Page6 with the texts GUIHelp fills in
		GUIHelp help = (GUIHelp)Gui.Help;
		help.gameObject.layer = UI;
		help.transform.localPosition = new Vector3(1000, 0, -10);
		help.m_GUIHelp = help.gameObject;
		help.m_TitleMat = new Material();
		exSpriteFont[][] texts = { new[] { help.Help_0 }, new[] { help.Help_1 }, new[] { help.Help_2 }, new[] { help.Help_3_0, help.Help_3_1 },
			new[] { help.Help_4 }, new[] { help.Help_5 }, new[] { help.Help_6 } };
		for (int i = 0; i < texts.Length; i++) {
			GameObject page = Obj("Page" + i, help.gameObject);
			Clips(page, 0.3f, "HelpMoveOpen", "HelpMoveClose", "HelpMoveOpen1", "HelpMoveClose1");
			for (int j = 0; j < texts[i].Length; j++) {
				texts[i][j].transform.parent = page.transform;
				texts[i][j].transform.localPosition = new Vector3(0, 100 - 120 * j, 0);
			}
		}
		Labelled("LeftButton", help.gameObject, -160, -280, "<");
		Labelled("RightButton", help.gameObject, 160, -280, ">");

		// options: the four toggles that GUIManager finds under the Option panel
		Gui.Option = MenuScreen<PanelBase>("Option");
		string[,] toggles = { { "OptionSEButton", "SOUND EFFECTS" }, { "OptionBGMButton", "BGM" }, { "OptionVibeButton", "VIBRATION" }, { "OptionWakeLockButton", "SCREEN LOCK" } };
		for (int i = 0; i < 4; i++) {
			UIStateToggleBtn t = Control<UIStateToggleBtn>(toggles[i, 0], Gui.Option.gameObject, 140, 150 - 100 * i);
			t.scriptWithMethodToInvoke = Gui;
			t.methodToInvoke = "onPressOptionToggleButton";
			Text("Label", Gui.Option.gameObject, -80, 150 - 100 * i, toggles[i, 1]);
		}

		// shop: one page of rows (fever candy, speakers, notes); buying asks the store (GUIManager.onPressShopButton)
		Gui.Shop = MenuScreen<PanelBase>("Shop");
		ShopListView shop = ListView<ShopListView>("ShopListView", Gui.Shop.gameObject, 300);
		GameObject row = Obj("ShopListObj");
		row.layer = UI;
		Text("ShopText", Obj("TitleBar_0", row));
		GameObject candy = Obj("TextFrame", Obj("FeverCandy", row, 0, -80));
		Text("CandyTitle", candy);
		Text("CandyGetText", candy, 0, -30);
		Text("ShopText", Obj("TitleBar_1", row, 0, -200));
		GameObject speaker = Obj("TextFrame", Obj("Speaker", row, 0, -280));
		Text("SpeakerTitle", speaker);
		Text("SpeakerGetText", speaker, 0, -30);
		Text("NoteText", row, 0, -420);
		ShopListObj obj = Add<ShopListObj>(row);
		string[] buy = { "FeverCandyBuyButton", "SpeakerBuyButton" };
		for (int i = 0; i < 2; i++) {
			UIButton b = Control<UIButton>(buy[i], row, 170, -95 - 200 * i);
			b.scriptWithMethodToInvoke = Gui;
			b.methodToInvoke = "onPressShopButton";
		}
		shop.p_ShopListObj = Prefab(obj);
		shop.p_ShopListCount = 1;
		shop.p_ScrollElem = new Vector2(1, 1);

		// friend: Facebook post and invites
		GUIFriend friend = MenuScreen<GUIFriend>("Friend");
		Gui.Friend = friend;
		friend.FriendShareTitle = Text("FriendShareTitle", friend.gameObject, 0, 300);
		friend.FriendShareExplain = Text("FriendShareExplain", friend.gameObject, 0, 250);
		friend.FriendFaceBook = Text("FriendFaceBook", Button("FBButton", friend.gameObject, 120, 120));
		friend.FriendPhoto = Text("FriendPhoto", friend.gameObject, -80, 120);
		friend.FriendInvite = Text("FriendInvite", Button("InviteButton", friend.gameObject, 120, 0));
		friend.IDButton = Button("IDButton", friend.gameObject, 120, -120);
		friend.FriendID = Text("FriendID", friend.IDButton);
		Add<FaceBookPostManager>("FaceBookPostManager");

		// ranking: rows by RankingListView
		Gui.Ranking = MenuScreen<PanelBase>("Ranking");
		RankingListView ranking = ListView<RankingListView>("RankingListView", Gui.Ranking.gameObject, 250);
		GameObject rank = Obj("RankingListObj");
		rank.layer = UI;
		Text("RankingText", rank);
		ranking.p_RankingListObj = Prefab(Add<RankingListObj>(rank));
		ranking.p_RankingListCount = 5;
		ranking.p_ScrollElem = new Vector2(1, 5);
		ranking.p_ListSize = new Vector2(400, 80);

		// the dialog GUIDialog.Show makes (over the screens)
		GameObject dialog = Obj("Dialog", null, 0, 0, -30);
		dialog.layer = UI;
		GUIDialog d = Add<GUIDialog>(dialog);
		d.Message = Text("Message", dialog, 0, 40);
		d.ButtonYes = Labelled("ButtonYes", dialog, -80, -60, "YES");
		d.ButtonNo = Labelled("ButtonNo", dialog, 80, -60, "NO");
		d.ButtonClose = Labelled("ButtonClose", dialog, 0, -60, "CLOSE");
		d.ColliderWall = Obj("ColliderWall", dialog, 0, 0, 5);
		Box(d.ColliderWall, 1, 1, 1);
		Host.AddResource("GUI/Dialog", dialog);
	}
}
