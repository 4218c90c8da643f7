/*
 * Tracks one finger by its ID. Update finds that finger among the Input touches, raycasts from the
 * camera against the GUI layer mask, and records the tagged GUI object under it. The object's name
 * is stored per phase in m_ObjectNames (start, move, end), and IsPressed reports a press only when
 * all three match. Callers must set the ID with SetFingerID before Update does anything; Clear
 * resets the ID and the names and runs whenever the finger disappears. SetAnim drives iTween scale
 * animations on the current object.
 */
using UnityEngine;

public class TouchParameter
{
	public enum ANIM_KIND
	{
		DEFAULT = 0,
		START,
		MOVE,
		END,
		NUM,
	};

	public enum UI_KIND
	{
		NONE = 0,
		TYPE_HIDE,
		TYPE_A,
		TYPE_B,
		NUM,
	};

	public enum UI_ACTION
	{
		START = 0,
		MOVE,
		END,
		NUM,
	};

	private UI_KIND m_UIKind;

	Camera m_Camera;
	LayerMask m_GUILayerMask;

	GameObject m_Object;

	/// <summary>
	/// -1 means no finger is tracked: Update returns early and every phase query returns false.
	/// </summary>
	int m_FingerID;
	TouchPhase m_Phase;
	Vector2 m_Position;
	string m_ObjectName;
	/// <summary>
	/// Last animation applied, which SetAnim compares against to skip repeats; Init resets it,
	/// Clear does not.
	/// </summary>
	ANIM_KIND m_UIAnimKind;

	public TouchParameter(Camera camera, LayerMask layerMask)
	{
		Init(camera, layerMask);
	}

	public void Init(Camera camera, LayerMask layerMask)
	{
		m_Camera = camera;
		m_GUILayerMask = layerMask;
		m_UIAnimKind = ANIM_KIND.DEFAULT;

		Clear();
	}

	public void Clear()
	{
		if (m_Object != null)
		{
			Common.ClearAnim(m_Object);
		}

		m_UIKind = UI_KIND.NONE;
		m_Object = null;
		m_FingerID = -1;//invalid
		m_Phase = TouchPhase.Stationary;
		m_Position = Vector2.zero;
		m_ObjectName = string.Empty;
		m_ObjectNames = null;
		m_ObjectNames = new string[(int)UI_ACTION.NUM];
	}

	public void Set(TouchPhase phase, Vector2 pos, string str)
	{
		m_Phase = phase;
		m_Position = pos;
	}

	/// <summary>
	/// Button, GUI_A and GUI_C give TYPE_A, GUI_B gives TYPE_B, GUI_HIDE gives TYPE_HIDE, and any
	/// other tag gives NONE.
	/// </summary>
	public static UI_KIND GetUIKind(string tagName)
	{
		if (tagName == "Button")
		{
			return UI_KIND.TYPE_A;
		}
		else if (tagName == "GUI_A")
		{
			return UI_KIND.TYPE_A;
		}
		else if (tagName == "GUI_B")
		{
			return UI_KIND.TYPE_B;
		}
		else if (tagName == "GUI_C")
		{
			return UI_KIND.TYPE_A;
		}
		else if (tagName == "GUI_HIDE")
		{
			return UI_KIND.TYPE_HIDE;
		}

		return UI_KIND.NONE;
	}

	public bool CheckUIAnim(UI_KIND kind)
	{
		//TYPE_HIDEが付いたUIはアニメーションしない
		if (kind == UI_KIND.NONE || kind == UI_KIND.TYPE_HIDE)
		{
			return false;
		}

		return true;
	}

	public void Update()
	{
		//タッチの更新
		Touch touch = new Touch();
		bool isFound = false;

		if (m_FingerID == -1)
		{
			return;
		}

		// Touch indices can change between frames, so the tracked touch is matched by fingerId
		// rather than by index.
		for (int i = 0; i < Input.touchCount; ++i)
		{
			if (Input.GetTouch(i).fingerId == m_FingerID)
			{
				touch = Input.GetTouch(i);
				Set(touch.phase, touch.position, string.Empty);
				isFound = true;
				break;
			}
		}

		//検出したIDが発見できない場合は初期化
		if (!isFound)
		{
			Clear();
			return;
		}

		if (m_Phase == TouchPhase.Began || m_Phase == TouchPhase.Moved || m_Phase == TouchPhase.Stationary ||
				m_Phase == TouchPhase.Ended || m_Phase == TouchPhase.Canceled)
		{   // 全部

			GameObject obj = null;
			int cnt = 0;

			UI_KIND uikind = UI_KIND.NONE;

			Ray ray = m_Camera.ScreenPointToRay(m_Position);
			// Only colliders on the GUI layers within 10000 units are hit.
			RaycastHit[] hits = Physics.RaycastAll(ray, 10000.0f, m_GUILayerMask.value);

			//カメラから指定した方向にレイを撃つ
			if (hits.Length > 0)
			{
				// The first hit with a recognized tag becomes the candidate, and cnt ends one past
				// it. With tags untagged, GUI_A, GUI_B, the candidate is hit 1 and cnt is 2, so
				// the next loop starts at hit 2.
				for (int i = 0; i < hits.Length; i++)
				{
					//サーチする
					//検出したGUIのtag検出
					cnt++;
					UI_KIND kind = GetUIKind(hits[i].transform.tag);
					if (kind != UI_KIND.NONE)
					{
						//kind has possession of GUI index
						obj = hits[i].transform.gameObject;
						uikind = kind;
						break;
					}
				}
			}

			//最初の対象のGUIから続けて検出
			for (int i = cnt; i < hits.Length; i++)
			{
				// Later tagged hits replace the candidate when their transform z is smaller (z 5
				// replaced by z 2), so the tagged hit with the smallest z wins.
				UI_KIND kind = UI_KIND.NONE;
				if (obj != null)
				{
					kind = GetUIKind(hits[i].transform.tag);
					if (kind == UI_KIND.NONE)
					{
						continue;
					}
				}

				//現在位置より小さい場合は行き過ぎなので
				if (obj.transform.position.z > hits[i].transform.position.z)
				{
					obj = hits[i].transform.gameObject;
					uikind = kind;
				}
			}

			// PlayDef runs before the fields are replaced, so it resets the previous object with
			// its previous kind whenever the object under the finger changes or either side is
			// missing.
			if (obj == null || m_Object == null)	//at least one is null
			{
				//At first, default anim is played.
				PlayDef();
			}
			else if (m_Object.GetInstanceID() != obj.GetInstanceID())
			{
				//when the position is out of all GUI, default anim is played.
				PlayDef();
			}

			m_Object = obj;
			m_UIKind = uikind;

			// Began fills the START slot, while Moved and Stationary overwrite the MOVE slot every
			// frame, so MOVE holds the name from the latest held frame.
			if (m_Phase == TouchPhase.Began || m_Phase == TouchPhase.Moved || m_Phase == TouchPhase.Stationary)
			{	//Start と Move
				if (m_Object != null)
				{
					m_ObjectName = m_Object.name;
				}
				else
				{
					m_ObjectName = string.Empty;
				}

				//current frame is Start, or Move.
				if (m_Phase == TouchPhase.Began)
				{
					m_ObjectNames[(int)UI_ACTION.START] = m_ObjectName;
				}
				else
				{
					m_ObjectNames[(int)UI_ACTION.MOVE] = m_ObjectName;
				}
			}
			else
			{	//END
				if (m_Object != null)
				{
					m_ObjectName = m_Object.name;
				}
				else
				{
					m_ObjectName = string.Empty;
				}

				m_ObjectNames[(int)UI_ACTION.END] = m_ObjectName;
			}
		}
	}


	//GetMethod
	public int GetFingerID()
	{
		return m_FingerID;
	}

	//SetMethod
	public void SetFingerID(int id)
	{
		m_FingerID = id;
	}

	public void SetPhase(TouchPhase phase)
	{
		m_Phase = phase;
	}

	public void SetPosition(Vector2 pos)
	{
		m_Position = pos;
	}


	/// <summary>
	/// Each phase query clears objName first and fills it only when the tracked phase matches.
	/// </summary>
	public bool IsStart(ref string objName)
	{
		objName = string.Empty;
		if (m_FingerID == -1)
		{
			return false;
		}

		if (m_Phase == TouchPhase.Began)
		{
			objName = m_ObjectName;
			return true;
		}
		return false;
	}
	public bool IsMove(ref string objName)
	{
		objName = string.Empty;
		if (m_FingerID == -1)
		{
			return false;
		}

		if (m_Phase == TouchPhase.Moved || m_Phase == TouchPhase.Stationary)
		{
			objName = m_ObjectName;
			return true;
		}
		return false;
	}
	public bool IsEnd(ref string objName)
	{
		objName = string.Empty;
		if (m_FingerID == -1)
		{
			return false;
		}

		if (m_Phase == TouchPhase.Ended || m_Phase == TouchPhase.Canceled)
		{
			objName = m_ObjectName;
			return true;
		}
		return false;
	}

	public bool IsPressed(ref string objName)
	{
		objName = string.Empty;
		if (m_FingerID == -1)
		{
			return false;
		}

		// True when start, latest move and end hold the same name. Sliding off button A and back
		// onto it before lifting counts, ending on B does not, and a touch that hit no GUI in all
		// three phases matches with an empty name.
		if (m_ObjectNames[(int)UI_ACTION.START] == m_ObjectNames[(int)UI_ACTION.MOVE] &&
				m_ObjectNames[(int)UI_ACTION.START] == m_ObjectNames[(int)UI_ACTION.END])
		{
			objName = m_ObjectNames[(int)UI_ACTION.END].ToString();	//どれでも同じ
			return true;
		}
		return false;
	}

	// UIがHITしていなければnull
	public GameObject GetOject()
	{
		return m_Object;
	}

	public UI_KIND GetUIKind()
	{
		return m_UIKind;
	}

	public void PlayDef()
	{
		if (!CheckUIAnim(m_UIKind))
		{
			return;
		}
		SetAnim(ANIM_KIND.DEFAULT);
	}


	/// <summary>
	/// Restarts iTween on m_Object. DEFAULT eases back to scale 1 over 1 s, START leaves it
	/// stopped, MOVE loops up to 1.2 in 0.4 s and back in 0.8 s, and END pops to 1.5 in 0.2 s then
	/// returns in 0.4 s.
	/// </summary>
	public void SetAnim(ANIM_KIND kind)
	{
		//同じアニメーション
		if (m_UIAnimKind == kind)
		{
			return;
		}

		if( !Property.release ){
		Debug.Log( "SetAnim : " + kind );
		}

		m_UIAnimKind = kind;

		//アニメーションを初期化
		iTween.Init(m_Object);
		iTween.Stop(m_Object);


		switch (kind)
		{
			case ANIM_KIND.DEFAULT:
				//デフォルトのサイズに戻る

				iTween.ScaleTo(m_Object, iTween.Hash("x", 1.0f, "y", 1.0f, "time", 1.0f));

				break;
			case ANIM_KIND.START:
				//何もしない
				break;

			case ANIM_KIND.MOVE:

				iTween.ScaleTo(m_Object, iTween.Hash("x", 1.2f, "y", 1.2f,
							"time", 0.4f, "delay", 0.0f, "looptype", iTween.LoopType.loop));
				iTween.ScaleTo(m_Object, iTween.Hash("x", 1.0f, "y", 1.0f,
							"time", 0.8f, "delay", 0.4f, "looptype", iTween.LoopType.loop));
				break;

			case ANIM_KIND.END:
				//ちょいでかくなって戻る
				iTween.ScaleTo(m_Object, iTween.Hash("x", 1.5f, "y", 1.5f,
							"time", 0.2f, "delay", 0.0f));
				iTween.ScaleTo(m_Object, iTween.Hash("x", 1.0f, "y", 1.0f,
							"time", 0.4f, "delay", 0.2f));
				break;
		}

	}

	public GameObject LoadObject(string path)
	{
		return (GameObject) Resources.Load(path);
	}

	/// <summary>
	/// Name hit per UI_ACTION slot: Update fills it, IsPressed compares it, and Clear rebuilds it
	/// as three nulls.
	/// </summary>
	private string[] m_ObjectNames;
}
