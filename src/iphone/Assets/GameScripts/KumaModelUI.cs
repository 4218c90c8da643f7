/*
 * Shows one bear model for a chosen cloth under this object, on this object's layer, and can loop
 * a dance clip borrowed from the main bear. LoadKuma creates the cloth's model, destroys the
 * previous one through ReleaseKuma and stores the new one in Kuma. PlayDance later restarts
 * playback on that stored instance. Clips are fetched by name from
 * KumaActionManager.Instance.kumaObj, so that object must exist and carry the clip when LoadKuma
 * runs.
 */
using UnityEngine;

public class KumaModelUI : MonoBehaviour {
	string m_DanceName;
	int ClothNum = -1;
	int DanceNum = -1;
	GameObject Kuma;

	// Use this for initialization
	void Start () {
		ClothNum = -1;
		DanceNum = -1;
		m_DanceName = string.Empty;
		Kuma = null;
	}
	
	// Update is called once per frame
	void Update () {

	}

	/// <summary>
	/// Does nothing until LoadKuma has stored a model. When the parameterless Play reports false,
	/// the remembered dance clip is played by name; m_DanceName stays unchanged when the walk clip
	/// was loaded instead.
	/// </summary>
	public void PlayDance() {
		if( Kuma == null ) {
			return;
		}
		if( !Kuma.animation.Play() ) {
			Kuma.animation.Play(m_DanceName);
		}
	}

	public void LoadKuma(int cloth,int dance,bool play) {
		ClotheParam clp = ParamManager.GetClotheParamId(cloth);

		GameObject obj = (GameObject)Object.Instantiate(Resources.Load("kuma/model/"+clp.modelName));
		if( obj != null ) {
			// Reached only once the new instance exists, so the previous model is destroyed just
			// before its replacement is stored.
			ReleaseKuma();
			ClothNum = cloth;
			DanceNum = dance;

			if(!Property.release) {
				Debug.Log(ClothNum+" / "+DanceNum);
			}

			// Layers are copied to the root, to obj_a and its direct children, and to the skinned
			// Root only; deeper descendants keep the prefab's layer.
			obj.layer = gameObject.layer;
			obj.transform.FindChild("obj_a").gameObject.layer = gameObject.layer;
			obj.transform.FindChild("Kuma_base/Scale/kaiten/hip_controll/Root").gameObject.layer = gameObject.layer;
			foreach( Transform child in obj.transform.FindChild("obj_a") ) {
				child.gameObject.layer = gameObject.layer;
			}

			obj.transform.parent = transform;
			obj.transform.localPosition = Vector3.down*110;
			obj.transform.localScale = Vector3.one;
			obj.transform.localRotation = Quaternion.Euler(0,180f,0);

			float fSpeed = KumaActionManager.GetMotionSpeed();

			DanceParam dap = ParamManager.GetDanceParamId(dance);
			if( dap != null ) {
					AnimationClip clip;
					// With play false the model loops the walk clip instead of the dance.
					if( play ) {
						clip = KumaActionManager.Instance.kumaObj.animation.GetClip(dap.loadAnimClipName);
						if( clip != null ) {
							m_DanceName = dap.loadAnimClipName;
							obj.animation.AddClip(clip,dap.loadAnimClipName);
							obj.animation.playAutomatically = play;
							obj.animation.wrapMode = WrapMode.Loop;
							// The speed is set on the returned queued state, so the shared clip on
							// the main bear is not altered.
							AnimationState st = obj.animation.PlayQueued(dap.loadAnimClipName);
							st.speed = fSpeed;
						}
					} else {
						string storeAnim = "02_walk";
						clip = KumaActionManager.Instance.kumaObj.animation.GetClip(storeAnim);

						if( clip != null ) {
							obj.animation.AddClip(clip,storeAnim);
							obj.animation.playAutomatically = play;
							obj.animation.wrapMode = WrapMode.Loop;
							AnimationState st = obj.animation.PlayQueued(storeAnim);
							st.speed = fSpeed;
						}
					}
			}

			Kuma = obj;
		}
	}

	public void ReleaseKuma() {
		if( Kuma != null ) {
			Object.Destroy(Kuma);
			Kuma = null;
		}
	}
}
