// The scene's Extra part: the bear on its own (J25), the ending (J23), the ura mode (J24) and the EZ GUI collection
// screen with the 3D prize detail (J28); and the start's watch, which prints what the screen shows but no text says.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using UnityEngine;

// What the screen shows that no text says (the bear's motion and feelings, ...): a line `name: value` on stdout when a
// watched value has changed (from what it held at the start) and held for a few frames.
class Watch : MonoBehaviour {
	class Probe { public string name; public Func<string> value, detail; public string seen, shown; public int held; }
	List<Probe> probes = new List<Probe>();
	public int frames = 3;

	// value: what is watched (null: no change this frame); detail: added to the printed line
	public void Add(string name, Func<string> value, Func<string> detail = null) {
		probes.Add(new Probe { name = name, value = value, detail = detail });
	}

	void LateUpdate() {
		foreach (Probe p in probes) {
			string v = p.value();
			if (v == null) continue;
			p.held = v == p.seen ? p.held + 1 : 1;
			p.seen = v;
			if (p.held == frames && v != p.shown) {
				bool first = p.shown == null && Time.frameCount <= frames;
				p.shown = v;
				if (first) continue;
				Console.WriteLine(p.name + ": " + v + (p.detail != null ? p.detail() : ""));
			}
		}
	}

	public static string Round(Vector3 v) {
		return string.Format(CultureInfo.InvariantCulture, "({0:0.0}, {1:0.0}, {2:0.0})", v.x, v.y, v.z);
	}
}

static partial class Scene {
	static Watch Watcher;

	static void BuildExtra() {
		// the dice of a run: the same commands play the same game
		UnityEngine.Random.seed = 34;
		Watcher = Add<Watch>("Watch");
		BuildKumaWatch();
		BuildEnding();
		BuildCollectionScreen();
	}

	// an EZ GUI button that calls a GUIManager method
	static UIButton EzButton(string name, GameObject parent, float x, float y, string method, string label, float w = 120, float h = 40) {
		UIButton b = Control<UIButton>(name, parent, x, y, w, h);
		b.scriptWithMethodToInvoke = Gui;
		b.methodToInvoke = method;
		b.Text = label;
		return b;
	}
	// a list item's box: its height lays the list out; it lies behind the item's controls so that taps reach them
	static GameObject ListItem(GameObject g, float h, float top = 0) {
		g.layer = UI;
		BoxCollider b = Box(g, 460, h, 1);
		b.center = new Vector3(0, top - h / 2, 2);
		return g;
	}

	// J28 (and J24's ura panel): GUIManager's older EZ GUI panels. Their entry buttons sit on the HUD; each panel has a back
	// button; the collection list (dances, sweets, then the ending and the ura items) starts at the top of the screen; a
	// sweet opens the 3D prize detail: a camera of its own (PinchZoom moves its Locator) with the prize on a FlickRotation.
	static void BuildCollectionScreen() {
		EzButton("GUICollectionButton", FacePanel, 170, 250, "onPressCollectionMenu", "COLLECTION");
		EzButton("GUIHelpButton", FacePanel, 170, 200, "onPressHelpButton", "HELP");
		EzButton("GUIOptionButton", FacePanel, 170, 150, "onPressOptionButton", "OPTION");
		// EZ panels come in where they stand (the stand-in's BringIn only shows them): the manager sits on the screen
		Transform panels = GameObject.Find("UIPanelManager").transform;
		panels.position = Vector3.zero;
		foreach (Transform p in panels) EzButton("GUIBackButton", p.gameObject, 170, 370, "onPressBackButton", "BACK");
		panels.Find("GUICollection/CollectionList").localPosition = new Vector3(0, 350, 0);
		Gui.BlankListItem = Prefab(Obj("BlankListItem"));
		ListItem((GameObject)Resources.Load("Collection/DanceHeader"), 50, 25);
		ListItem((GameObject)Resources.Load("Collection/PrizeHeader"), 50, 25);
		ListItem((GameObject)Resources.Load("Collection/DanceItemList"), 110, 50);
		ListItem(Gui.PrizeListItemPrefab, 250, 70);

		// the ending's list item (its button is bound by assignAchieveList), the ura mode's header, status and ending
		GameObject ending = ListItem(Obj("EndingPrefab"), 80, 40);
		Control<UIListItem>("EndingButton", ending, 0, 0, 300, 60).Text = "ENDING";
		Gui.EndingPrefab = Prefab(ending);
		GameObject uraHeader = ListItem(Obj("UraHeader"), 50, 25);
		Add<SpriteText>("UraDanceLv", uraHeader);
		Gui.UraHeaderPrefab = Prefab(uraHeader);
		UraModeStatus ura = Add<UraModeStatus>(ListItem(Obj("UraModeStatus"), 150, 60));
		ura.stars = new UIStateToggleBtn[10];
		for (int i = 0; i < 10; i++) ura.stars[i] = Control<UIStateToggleBtn>("Star" + i, ura.gameObject, -180 + 40 * i, 30, 36, 36);
		ura.slider = Control<UISlider>("UraSpeedSlider", ura.gameObject, 0, -20, 300, 30);
		ura.text = Add<SpriteText>("UraSpeed", ura.gameObject, 190, -20);
		ura.sliderDesc = Control<UIStateToggleBtn>("UraSpeedDescription", ura.gameObject, 0, -60, 300, 30);
		Gui.UraModePrefab = Prefab(ura.gameObject);
		GameObject uraEnding = ListItem(Obj("UraEnding"), 50, 25);
		Add<SpriteText>("Label", uraEnding).Text = "URA MODE COMPLETE";
		Gui.UraEndingPrefab = Prefab(uraEnding);
		Watcher.Add("UraModeStatus", () => {
			UnityEngine.Object[] found = UnityEngine.Object.FindObjectsOfType(typeof(UraModeStatus));
			if (found.Length == 0) return null;
			UraModeStatus u = (UraModeStatus)found[0];
			string stars = "";
			foreach (UIStateToggleBtn b in u.stars) stars += b.StateName == "On" ? "*" : "-";
			return (Gui.mUraDanceLvText != null ? Gui.mUraDanceLvText.Text + " " : "") + stars + " " + u.text.Text;
		});

		// the prize detail: panel, camera, zoom and turn
		GameObject detail = Obj("PrizeDetailPanel", null, 0, 0, -10);
		detail.layer = UI;
		Add<UIPanel>(detail);
		Gui.PrizeDetailPanel = detail;
		Gui.PrizeDetailName = Add<SpriteText>("PrizeDetailName", detail, 0, 300);
		Gui.PrizeDetailDescription = Add<SpriteText>("PrizeDetailDescription", detail, 0, -250);
		Add<SpriteText>("Explain", detail, 0, -300).Text = "ドラッグでまわるよ";
		EzButton("GUIDetailBackButton", detail, 0, -300, "onPressPrizeDetailBackButton", "BACK");
		foreach (Transform t in detail.GetComponentsInChildren<Transform>()) t.gameObject.layer = UI;
		detail.SetActive(false);
		Camera cam = Add<Camera>("GUIPrizeDetailCamera", null, 0, -100, 0);
		cam.gameObject.layer = PrizeDetail;
		cam.cullingMask = 1 << PrizeDetail | 1 << PushObject;
		cam.depth = -2;
		Add<PrizeDetailCamera>(cam.gameObject);
		GameObject locator = Obj("Locator", cam.gameObject, 0, 0, 5);
		Gui.PrizeItemLocator = Obj("PrizeItemLocator", locator);
		PinchZoom zoom = Add<PinchZoom>(cam.gameObject);
		zoom.Enable = true;
		zoom.ZoomDefault = 5;
		zoom.ZoomMin = 3;
		zoom.ZoomMax = 10;
		zoom.ZoomSpeed = 0.02f;
		zoom.ZoomRate = 0.2f;
		zoom.AnimationDuration = 1;
		zoom.flickRotation = Add<FlickRotation>(Gui.PrizeItemLocator);
		Gui.PrizeDetailCamera = cam;
		Gui.PrizeDetailPinchZoom = zoom;
		Watcher.Add("Prize zoom", () => locator.activeInHierarchy ? locator.transform.localPosition.z.ToString("0.0", CultureInfo.InvariantCulture) : null);
		Watcher.Add("Prize turn", () => locator.activeInHierarchy ? Watch.Round(Gui.PrizeItemLocator.transform.localRotation.eulerAngles) : null);
	}

	// J23: the menu's ending button (GUIManager finds it under MenuList and shows it once the ending is open), the ending's
	// messages (tapping either ends it), what rains (sweets, the slot's stock)
	static void BuildEnding() {
		GameObject button = Button("EndingButton", Gui.MenuList, 0, -250, "Button", 200, 50);
		Text("Label", button, 0, 0, "ENDING");
		Gui.UraEndingMessage = Obj("UraEndingMessage", Gui.EndingMessage.transform.parent.gameObject);
		foreach (GameObject m in new[] { Gui.EndingMessage, Gui.UraEndingMessage }) {
			Text("Label", Button("GUIConguratulationEx", m, 0, 100, "Button", 400, 100), 0, 0, m == Gui.EndingMessage ? "CONGRATULATIONS!" : "URA COMPLETE!");
			Text("Label", Button("GUIThankYouEx", m, 0, -100, "Button", 400, 100), 0, 0, "THANK YOU FOR PLAYING");
			m.SetActiveRecursively(false);
		}
		Watcher.Add("Main Camera", () => Watch.Round(MainCamera.transform.position) + " turned " + Watch.Round(MainCamera.transform.eulerAngles));
		Watcher.Add("Gravity", () => Physics.gravity.y.ToString("0.00", CultureInfo.InvariantCulture));
		FieldInfo bgm = typeof(SoundManager).GetField("NowBGM", BindingFlags.Instance | BindingFlags.NonPublic);
		SoundManager sound = GameObject.Find("SoundManager").GetComponent<SoundManager>();
		Watcher.Add("BGM", () => { GameObject g = (GameObject)bgm.GetValue(sound); return g != null ? g.name : "-"; });
		Watcher.Add("Stage", () => StageManager.Instance != null ? StageManager.GetStageNum().ToString() : null);
		Watcher.Add("Fever effect", () => { GameObject e = GameObject.Find("EffFever(Clone)"); return e != null && e.particleEmitter.emit ? "on" : "off"; });
	}

	// the bear: the clip its model plays (and its speed), where it stands; the feeling over its head
	static void BuildKumaWatch() {
		string[] places = { "CheckPoint0", "CheckPoint1", "CheckPoint2", "CheckPoint3", "CheckPoint4", "CheckPoint5", "CheckPoint6", "DancePoint", "EatPoint" };
		// the clip started last (the stand-in's cross-fades do not stop the others)
		Watcher.Add("Kuma", () => {
			AnimationState clip = null;
			if (Kuma.danceObj != null)
				foreach (AnimationState s in Kuma.danceObj.animation) if (Kuma.danceObj.animation.IsPlaying(s.name) && (clip == null || s.time <= clip.time)) clip = s;
			return clip == null ? null : clip.name + (clip.speed != 1 ? " x" + clip.speed.ToString("0.00", CultureInfo.InvariantCulture) : "");
		}, () => {
			Vector3 at = Kuma.kumaObj.transform.position;
			string near = null;
			float d = 0.4f;
			foreach (string p in places) {
				GameObject g = GameObject.Find(p);
				if (g != null && (g.transform.position - at).magnitude < d) { near = p; d = (g.transform.position - at).magnitude; }
			}
			return " at " + (near ?? Watch.Round(at));
		});
		Watcher.Add("Kuma feels", () => {
			GameObject love = GameObject.Find("FeelingLove(Clone)"), anger = GameObject.Find("FeelingAnger(Clone)");
			return anger != null && anger.particleEmitter.emit ? "anger" : love != null && love.particleEmitter.emit ? "love" : "-";
		});
	}
}
