// Stand-in for the EZ GUI / SpriteManager 2 plug-in (Above and Beyond Software): sprites and controls keep their state
// (colour, texture, Text, Data, Value, toggle state, list items); a UIManager in the scene turns a tap released on a
// control into its toggle step or slider value, then its input delegate, then its methodToInvoke; panels come and go
// with transitions that end on the next frame. Nothing is drawn.
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public delegate void EZInputDelegate(ref POINTER_INFO ptr);
public delegate void TransitionCompleteDelegate(UIPanelBase panel, EZTransition transition);

public struct POINTER_INFO {
	public enum INPUT_EVENT { TAP, DRAG, RELEASE, RELEASE_OFF }
	public INPUT_EVENT evt;
	public AutoSpriteControlBase targetObj;
	public Vector3 devicePos;
	public RaycastHit hitInfo;
	public bool isTap;
}

public class EZAnimator {
	public static float timeScale = 1f;
}

public class EZTransition {
}

// Sprites: what they are given is kept (nothing to draw).
public class SpriteRoot : MonoBehaviour {
	public Color color = Color.white;
	public Texture2D texture;
	public Texture pixelToUVTexture;

	public void SetColor(Color c) { color = c; }
	public void SetTexture(Texture2D tex) { texture = tex; }
	public void SetPixelToUV(Texture tex) { pixelToUVTexture = tex; }
}

public class SimpleSprite : SpriteRoot {
}

public class AutoSpriteBase : SpriteRoot {
}

// Controls: a tap from the UIManager goes through Tap().
public class AutoSpriteControlBase : AutoSpriteBase {
	public string text = "";
	public object Data;
	public MonoBehaviour scriptWithMethodToInvoke;
	public string methodToInvoke = "";
	EZInputDelegate inputDelegate;

	public virtual string Text {
		get { return text; }
		set { text = value; }
	}

	public void SetInputDelegate(EZInputDelegate del) { inputDelegate = del; }

	// What the control itself does with a tap before telling anyone (toggle step, slider value).
	protected virtual void OnTap(ref POINTER_INFO ptr) { }

	public void Tap(POINTER_INFO ptr) {
		ptr.targetObj = this;
		OnTap(ref ptr);
		if (inputDelegate != null) {
			inputDelegate(ref ptr);
		}
		if (scriptWithMethodToInvoke != null && !string.IsNullOrEmpty(methodToInvoke)) {
			scriptWithMethodToInvoke.SendMessage(methodToInvoke);
		}
	}
}

public class UIButton : AutoSpriteControlBase {
}

// The toggle's states in order; a tap steps to the next one (after the last, the first).
public class UIStateToggleBtn : AutoSpriteControlBase {
	public string[] states = { "On", "Off" };
	public int curStateIndex;

	public string StateName {
		get { return states[curStateIndex]; }
	}

	public void SetToggleState(string stateName) {
		int i = System.Array.IndexOf(states, stateName);
		if (i < 0) {
			Debug.LogWarning("UIStateToggleBtn " + name + ": no state \"" + stateName + "\"");
			return;
		}
		curStateIndex = i;
	}

	protected override void OnTap(ref POINTER_INFO ptr) {
		curStateIndex = (curStateIndex + 1) % states.Length;
	}
}

public class UIProgressBar : AutoSpriteControlBase {
	float value;

	public float Value {
		get { return value; }
		set { this.value = Mathf.Clamp(value, 0f, 1f); }
	}
}

// The slider's value (0..1) is where the finger is along its collider's box, left to right.
public class UISlider : AutoSpriteControlBase {
	float value;

	public float Value {
		get { return value; }
		set { this.value = Mathf.Clamp(value, 0f, 1f); }
	}

	protected override void OnTap(ref POINTER_INFO ptr) {
		Collider box = collider;
		if (box == null || box.bounds.size.x <= 0f) {
			return;
		}
		Value = (ptr.hitInfo.point.x - box.bounds.min.x) / box.bounds.size.x;
	}
}

public class SpriteText : MonoBehaviour {
	public enum Alignment_Type { Left, Center, Right }

	public string text = "";
	public Color color = Color.white;
	public float characterSize = 1f;
	public float characterSpacing = 1f;
	public float lineSpacing = 1.1f;
	public Alignment_Type alignment = Alignment_Type.Left;

	public string Text {
		get { return text; }
		set { text = value; }
	}

	public Color Color {
		get { return color; }
		set { color = value; }
	}

	public float CharacterSpacing {
		get { return characterSpacing; }
		set { characterSpacing = value; }
	}

	public void SetColor(Color c) { color = c; }
	public void SetCharacterSize(float size) { characterSize = size; }
	public void SetLineSpacing(float spacing) { lineSpacing = spacing; }
	public void SetAlignment(Alignment_Type a) { alignment = a; }
}

// Lists: items become children of the list, laid out downwards by the height of their colliders.
public interface IUIListObject {
}

public class UIListItem : UIButton, IUIListObject {
}

public class UIListItemContainer : MonoBehaviour, IUIListObject {
}

public class UIScrollList : MonoBehaviour {
	public float scrollPosition;
	List<GameObject> items = new List<GameObject>();
	float extent;

	public void AddItem(GameObject item) {
		item.transform.parent = transform;
		item.transform.localPosition = new Vector3(0f, -extent, 0f);
		Collider box = item.collider;
		if (box != null) {
			extent += box.bounds.size.y;
		}
		items.Add(item);
	}

	public IUIListObject CreateItem(GameObject prefab, string text) {
		GameObject item = (GameObject)Instantiate(prefab);
		AddItem(item);
		UIListItem listItem = item.GetComponent<UIListItem>();
		if (listItem != null) {
			listItem.Text = text;
			return listItem;
		}
		return item.GetComponent<UIListItemContainer>();
	}

	public void ClearList(bool destroy) {
		foreach (GameObject item in items) {
			if (item == null) {
				continue;
			}
			if (destroy) {
				Destroy(item);
			} else {
				item.transform.parent = null;
			}
		}
		items.Clear();
		extent = 0f;
		scrollPosition = 0f;
	}

	public void ScrollToItem(int index, float scrollTime) {
		if (index < 0 || index >= items.Count) {
			return;
		}
		scrollPosition = items.Count > 1 ? (float)index / (items.Count - 1) : 0f;
	}
}

// Panels: BringIn shows the panel, Dismiss hides it when its transition ends (the next frame); the delegates added
// with AddTempTransitionDelegate run once, when the next transition ends.
public class UIPanelBase : MonoBehaviour {
	enum Move { None, BringIn, Dismiss }
	Move moving = Move.None;
	int movedAt;
	List<TransitionCompleteDelegate> tempDelegates = new List<TransitionCompleteDelegate>();

	public void AddTempTransitionDelegate(TransitionCompleteDelegate del) { tempDelegates.Add(del); }

	public virtual void BringIn() {
		gameObject.SetActive(true);
		Begin(Move.BringIn);
	}

	public virtual void Dismiss() {
		if (gameObject.activeSelf) {
			Begin(Move.Dismiss);
		}
	}

	void Begin(Move m) {
		moving = m;
		movedAt = Time.frameCount;
	}

	protected void Update() {
		if (moving == Move.None || Time.frameCount <= movedAt) {
			return;
		}
		Move ended = moving;
		moving = Move.None;
		if (ended == Move.Dismiss) {
			gameObject.SetActive(false);
		}
		List<TransitionCompleteDelegate> run = tempDelegates;
		tempDelegates = new List<TransitionCompleteDelegate>();
		foreach (TransitionCompleteDelegate del in run) {
			del(this, new EZTransition());
		}
	}
}

public class UIPanel : UIPanelBase {
}

// Brings in one of its child panels by name and dismisses the others that are showing.
public class UIPanelManager : MonoBehaviour {
	public void BringIn(string panelName) {
		UIPanelBase found = null;
		foreach (Transform child in transform) {
			UIPanelBase panel = child.GetComponent<UIPanelBase>();
			if (panel == null) {
				continue;
			}
			if (found == null && child.name == panelName) {
				found = panel;
			} else if (child.gameObject.activeSelf) {
				panel.Dismiss();
			}
		}
		if (found == null) {
			Debug.LogWarning("UIPanelManager " + name + ": no panel \"" + panelName + "\"");
			return;
		}
		found.BringIn();
	}

	public void Dismiss() {
		foreach (Transform child in transform) {
			UIPanelBase panel = child.GetComponent<UIPanelBase>();
			if (panel != null && child.gameObject.activeSelf) {
				panel.Dismiss();
			}
		}
	}
}

// Turns a finger that touched and let go without moving (a tap) into a tap on the control under it: the ray goes out
// from the cameras (highest depth first) through the release point; the nearest collider a camera sees takes the
// tap, and if it belongs to a control the control gets it. uiCameras empty: every enabled camera in the scene.
public class UIManager : MonoBehaviour {
	public Camera[] uiCameras = new Camera[0];
	public float dragThreshold = 8f;
	Dictionary<int, Vector2> downAt = new Dictionary<int, Vector2>();

	void Update() {
		for (int i = 0; i < Input.touchCount; i++) {
			Touch touch = Input.GetTouch(i);
			if (touch.phase == TouchPhase.Began) {
				downAt[touch.fingerId] = touch.position;
			} else if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled) {
				Vector2 start;
				if (downAt.TryGetValue(touch.fingerId, out start)) {
					downAt.Remove(touch.fingerId);
					if (touch.phase == TouchPhase.Ended && (touch.position - start).magnitude <= dragThreshold) {
						Tap(touch.position);
					}
				}
			}
		}
	}

	void Tap(Vector2 pos) {
		foreach (Camera cam in Cameras()) {
			RaycastHit hit;
			if (!Physics.Raycast(cam.ScreenPointToRay(pos), out hit, Mathf.Infinity, cam.cullingMask)) {
				continue;
			}
			AutoSpriteControlBase control = hit.transform.GetComponent<AutoSpriteControlBase>();
			if (control != null && control.enabled) {
				POINTER_INFO ptr = new POINTER_INFO();
				ptr.evt = POINTER_INFO.INPUT_EVENT.TAP;
				ptr.devicePos = pos;
				ptr.hitInfo = hit;
				ptr.isTap = true;
				control.Tap(ptr);
			}
			return;
		}
	}

	List<Camera> Cameras() {
		List<Camera> cams = new List<Camera>();
		if (uiCameras != null && uiCameras.Length > 0) {
			cams.AddRange(uiCameras);
		} else {
			foreach (Object o in FindObjectsOfType(typeof(Camera))) {
				cams.Add((Camera)o);
			}
		}
		cams.RemoveAll(c => c == null || !c.enabled || !c.gameObject.activeInHierarchy);
		return cams.OrderByDescending(c => c.depth).ToList();
	}
}
