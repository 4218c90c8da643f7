// The scene's Collection part: the collection menu on the HUD (CollectionButton; its CollectionLast holds Arrow and the
// Costume, Dance, Food and Stage buttons with their gauges) and the four collection screens: TweenMover panels, each with
// an ex2D list view (clip, clip/list, a list item prefab with the children the view looks up by name), a BackButton, the
// screen's gauge, and the dialogs the screen opens. Also the map piece prefabs and the cameras of the dance preview.
// A screen lies nearer the UI camera than the HUD (z -10, its dialogs -20), so its buttons take the touch; every list
// fits the screen, so nothing needs to scroll. Hidden dialogs have scale 0 (TweenMover Scale/Close).
using System;
using UnityEngine;

static partial class Scene {
	static void BuildCollection() {
		// the menu: CollectionButton and Arrow play CollectionOpen/Close; the gauges are scaled by the collection rates
		GameObject last = Obj("CollectionLast", Gui.CollectionButton = Button("CollectionButton", FacePanel, -200, 220, "Button", 60, 60));
		Clips(last, 0.3f, "CollectionOpen", "CollectionClose");
		Button("Arrow", last, 50, 0, "Button", 40, 60);
		string[] kinds = { "Costume", "Dance", "Food", "Stage" };
		for (int i = 0; i < kinds.Length; i++) {
			GameObject b = Button(kinds[i], last, 10, -80 - 60 * i, "Button", 100, 50);
			typeof(GUIManager).GetField(kinds[i] + "Gauge").SetValue(Gui, Obj(kinds[i] + "Gauge", b, 0, -20));
			typeof(GUIManager).GetField(i == 3 ? "StageeGaugeText" : kinds[i] + "GaugeText").SetValue(Gui, Text(kinds[i] + "GaugeText", b, 70));
		}
		BuildCostumeScreen();
		BuildDanceScreen();
		BuildFoodScreen();
		BuildStageScreen();

		// map pieces' shapes (the piece itself is the slot part's)
		for (int i = 0; i < StageParameter.pieceCount; i++) {
			GameObject shape = Obj("map_p" + i.ToString("D3"));
			Add<Renderer>(shape);
			Host.AddResource("Piece/map_p" + i.ToString("D3"), shape);
		}
		// a piece in the tray shows PIECE and the map piece tutorial, which first asks whether the sweets one plays
		Gui.TutPrize = Tutorial("TutPrize", FacePanel);
		Gui.TutMapPiece = Tutorial("TutMapPiece", FacePanel);

		// the dance preview: the main camera goes from GameCamera (the play view) to PreViewCamera and back; the name shown
		Obj("GameCamera", null, 0, 9, -7).transform.rotation = MainCamera.transform.rotation;
		Obj("PreViewCamera", null, 0, 7, 2).transform.rotation = Quaternion.Euler(20, 0, 0);
		Gui.DanceNameText = Text("DanceNameText", Gui.DanceName);
	}

	// a collection screen (at x 1000 until Move) with its BackButton, gauge and rate text
	static T CollectionPanel<T>(string name, out GameObject gauge, out exSpriteFont rate) where T : TweenMover {
		T panel = Panel<T>(name);
		GameObject g = panel.gameObject;
		g.layer = UI;
		g.transform.localPosition = new Vector3(1000, 0, -10);
		Button("BackButton", g, -200, 370);
		gauge = Obj("Gauge", g, 40, 370);
		rate = Text("GaugeText", g, 160, 370);
		return panel;
	}
	// the screen's list view: clip and clip/list; rows x cols cells of w x h, the first centred at (-240 + w/2, top)
	static T ListView<T>(GameObject panel, Component item, int count, int cols, int rows, float w, float h, float top, GameObject gauge, exSpriteFont rate) where T : Component {
		T view = Add<T>("List", panel);
		exSoftClip clip = Add<exSoftClip>("clip", view.gameObject);
		clip.width = 480;
		clip.height = 720;
		Obj("list", clip.gameObject);
		Set(view, "p_UICamera", UICamera);
		Set(view, "p_ScrollLayer", (LayerMask)(1 << UI));
		Set(view, "p_ScrollWidth", clip.width);
		Set(view, "p_ScrollHeight", clip.height);
		Set(view, "p_ScrollElem", new Vector2(cols, rows));
		Set(view, "p_ListSize", new Vector2(w, h));
		Set(view, "p_ListOffset", new Vector2(-240 + w / 2, -top));
		Set(view, "Gauge", gauge);
		Set(view, "GaugeText", rate);
		string kind = typeof(T).Name.Replace("ListView", "");
		Set(view, "p_" + kind + "ListObj", Prefab(item));
		Set(view, "p_" + kind + "ListCount", count);
		return view;
	}
	// a list item: a box on the UI layer (tagged Button when GUIController takes it by its name objNN)
	static T ListItem<T>(string name, float w, float h, string tag) where T : Component {
		GameObject g = Obj(name);
		g.layer = UI;
		g.tag = tag;
		Box(g, w, h, 1);
		Add<Renderer>(g);
		return Add<T>(g);
	}
	// a dialog that TweenMover scales in (Scale) and out (Close), in front of the list; Shut once its parts are in
	static TweenMover Dialog(string name, GameObject panel) {
		TweenMover t = Add<TweenMover>(name, panel, 0, 0, -10);
		t.m_ListObjScaDef = Vector3.one;
		t.m_ListObjScaToIn = new Vector3(0, 0, 1);
		return t;
	}
	static void Shut(params TweenMover[] dialogs) {
		foreach (TweenMover t in dialogs) t.transform.localScale = t.m_ListObjScaToIn;
	}
	static GameObject Label(string name, GameObject parent, float x, float y, string text) {
		GameObject g = Obj(name, parent, x, y);
		Text("Label", g, 0, 0, text);
		return g;
	}

	// costumes: 20 in 4 x 5; an item has its name, wear button text, level and exp gauge, NEW sign, and a Lock that opens
	// the unlock conditions; the dialog shows the costume's model and wears it
	static void BuildCostumeScreen() {
		GameObject gauge;
		exSpriteFont rate;
		GUICostume panel = CollectionPanel<GUICostume>("GUICostume", out gauge, out rate);
		Gui.Costume = panel;
		GameObject g = panel.gameObject;
		panel.m_TitleMat = new Material();
		panel.m_CosMat = new Material();

		CostumeListObj item = ListItem<CostumeListObj>("CostumeItem", 110, 130, "Button");
		GameObject it = item.gameObject;
		item.m_TextureCostume = Add<exSprite>("CostumeTexture", it, 0, 15);
		Text("CostumeText", it, 0, 48);
		Label("New", it, 40, 60, "NEW");
		Text("ButtonText", Add<exSprite>("CostumeButton", it, 0, -22).gameObject);
		GameObject bar = Obj("CostumeGauge", it, 0, -50);
		Text("GaugeP", bar, -30);
		item.m_TextureGauge = Add<exSprite>("Bar", bar, 20);
		Button("Lock", it, 0, 0, "Button", 110, 130).transform.localPosition = new Vector3(0, 0, -1);
		panel.ListView = ListView<CostumeListView>(g, item, 20, 4, 5, 120, 135, 270, gauge, rate);

		TweenMover dialog = panel.Dialog = Dialog("CostumeDialog", g);
		GameObject d = dialog.gameObject;
		panel.TitleName = Text("TitleName", d, 0, 150);
		panel.DialogText = Text("DialogText", d, 0, 110);
		panel.KumaUI = Add<KumaModelUI>("KumaUI", d, 0, 0);
		GameObject wear = panel.m_Button = panel.m_CostumeDialogButton = Button("CostumeDialogButton", d, 0, -130, "Button", 160, 50);
		panel.m_ButtonTexture = Add<exSprite>(wear);
		panel.m_ButtonText = Text("ButtonText", wear);
		Button("CloseButton", d, 170, 170, "Button", 50, 50);

		panel.LockDialog = Dialog("LockDialog", g);
		Text("LockText", panel.LockDialog.gameObject, 0, 20);
		Button("Close", panel.LockDialog.gameObject, 0, -80);
		Shut(dialog, panel.LockDialog);
		g.SetActiveRecursively(false);
	}

	// dances: 40 in 4 x 10, the name or ??? (locked: no collider); a tap previews the dance
	static void BuildDanceScreen() {
		GameObject gauge;
		exSpriteFont rate;
		GUIDance panel = CollectionPanel<GUIDance>("GUIDance", out gauge, out rate);
		Gui.Dance = panel;
		panel.m_TitleMat = new Material();
		panel.m_DanceMat = new Material();
		DanceListObj item = ListItem<DanceListObj>("DanceItem", 110, 60, "Button");
		item.m_TextureDance = Add<exSprite>("DanceTexture", item.gameObject);
		Text("DanceText", item.gameObject, 0, -15);
		Obj("Lock", item.gameObject);
		panel.ListView = ListView<DanceListView>(panel.gameObject, item, 40, 4, 10, 120, 65, 300, gauge, rate);
		panel.gameObject.SetActiveRecursively(false);
	}

	// sweets: 20 rows of 3 flavours and the set's reward; a sweet's box FoodBg_objNN (no collider while unseen) opens the
	// dialog with its model, name, description, count and reward
	static void BuildFoodScreen() {
		GameObject gauge;
		exSpriteFont rate;
		GUIFood panel = CollectionPanel<GUIFood>("GUIFood", out gauge, out rate);
		Gui.Food = panel;
		panel.m_TitleMat = new Material();
		FoodListObj item = ListItem<FoodListObj>("FoodItem", 480, 34, "Untagged");
		GameObject it = item.gameObject;
		exSprite[] shapes = new exSprite[3];
		for (int i = 0; i < 3; i++) {
			GameObject bg = Button("FoodBg_" + i, it, -180 + 120 * i, 0, "Button", 110, 30);
			Text("FoodText", Obj("FoodFrame_" + i, bg), 0, 6);
			Text("FoodSum_" + i, bg, 0, -8);
			shapes[i] = Add<exSprite>("FoodTexture_" + i, bg);
		}
		item.m_TextureFood_0 = shapes[0];
		item.m_TextureFood_1 = shapes[1];
		item.m_TextureFood_2 = shapes[2];
		Text("Text", Obj("StarFrame", it, 180, 0));
		Obj("FoodStar", Obj("StarBg", it, 230, 0));
		panel.ListView = ListView<FoodListView>(panel.gameObject, item, 20, 1, 20, 480, 34, 300, gauge, rate);

		TweenMover dialog = panel.Dialog = Dialog("FoodDialog", panel.gameObject);
		GameObject d = dialog.gameObject;
		panel.TitleName = Text("TitleName", d, 0, 150);
		panel.DescriptionText = Text("DescriptionText", d, 0, 110);
		panel.AstaText = Text("AstaText", d, -20, 70);
		panel.FoodCountText = Text("FoodCountText", d, 20, 70);
		panel.DialogRewardText = Text("DialogRewardText", d, 0, 30);
		panel.FoodUI = Add<FoodModelUI>("FoodUI", d, 0, -50);
		panel.TraceText = Text("TraceText", d, 0, -140);
		Button("CloseButton", d, 170, 170, "Button", 50, 50);
		Shut(dialog);
		panel.gameObject.SetActiveRecursively(false);
	}

	// stages: 5 rows with the name (Stage<n> until its 12 pieces are in), pieces N/12, the missing pieces, badge and NEW
	// sign; a plain TweenMover screen, so it stays active and its list is made once, at the start
	static void BuildStageScreen() {
		GameObject gauge;
		exSpriteFont rate;
		TweenMover panel = CollectionPanel<TweenMover>("GUIStage", out gauge, out rate);
		Gui.Stage = panel;
		StageListObj item = ListItem<StageListObj>("StageItem", 460, 120, "ListView");
		GameObject it = item.gameObject;
		Text("StageText", it, -100, 40);
		Text("StageNumText", it, 150, 40);
		item.m_TextureStage = Add<exSprite>("StageTexture", it, -150, -10);
		for (int i = 0; i < StageParameter.pieceCount; i++) Add<exSprite>("Peace_" + i, it, -60 + 30 * (i % 6), i < 6 ? 0 : -30);
		Label("StageBadge", it, 170, -10, "CLEAR");
		Label("New", it, 200, 40, "NEW");
		Obj("Lock", it);
		ListView<StageListView>(panel.gameObject, item, 5, 1, 5, 480, 130, 260, gauge, rate);
	}
}
